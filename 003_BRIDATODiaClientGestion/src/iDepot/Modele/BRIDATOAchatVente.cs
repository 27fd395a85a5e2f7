/*
 * Pairs a purchase amount and a sale amount with the deposit date of each; the constructor's
 * dateDepot parameter fills DateDepotAchat.
 */
using System;

namespace BRIDATO.DiaClient.Gestion.iDepot.Modele
{
    public class BRIDATOAchatVente
    {
        public double Achat;
        public double Vente;
        public DateTime DateDepotAchat;
        public DateTime DateDepotVente;

        public BRIDATOAchatVente(double achat, double vente, DateTime dateDepot, DateTime dateDepotVente)
        {
            Achat = achat;
            Vente = vente;
            DateDepotAchat = dateDepot;
            DateDepotVente = dateDepotVente;
        }
    }
}
