/*
 * Time segmentation for statistics: Jour 0, Mois 1, Annee 2.
 */
using Newtonsoft.Json.Schema;
using System.Linq.Expressions;

namespace BRIDATO.DiaClient.Gestion.Statistiques.Utilitaires
{
    public enum BRIDATOStatistisquesSegmentation
    {
        Jour = 0,
        Mois = 1,
        Annee = 2
    }
}
