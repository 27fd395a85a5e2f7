using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Liaisons entre utilisateurs web et dossiers clients : table WEBUSER_ADRESSE
    /// </summary>
    internal class BRIDATOTableWebuser_adresse : BRIDATOTable<BRIDATOEnrWebuser_adresse>
    {
        public BRIDATOTableWebuser_adresse(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrWebuser_adresse);
        }

        /// <summary>
        /// Liaison de l'utilisateur au dossier, ou null s'il n'y est pas affecté
        /// </summary>
        public BRIDATOEnrWebuser_adresse RecupererLiaisonUtilisateur(BRIDATOEnrWebuser_isuite webuser, BRIDATOEnrAdresse adresse)
        {
            SQLSelectEnregistrements(outilSQL.construitConditionEgal(webuser.idId, "WEBUSER_ADRESSE.WUSER_ID") + "AND " + outilSQL.construitConditionEgal(adresse.idId, "WEBUSER_ADRESSE.ADR_ID"));
            return PremierEnregistrementOuNull();
        }

        /// <summary>
        /// Liaisons de tous les utilisateurs affectés au dossier
        /// </summary>
        public BRIDATOEnrWebuser_adresse[] RecupererLiaisonsUtilisateurs(BRIDATOEnrAdresse adresse)
        {
            SQLSelectEnregistrements(outilSQL.construitConditionEgal(adresse.idId, "WEBUSER_ADRESSE.ADR_ID"));
            return enregistrements;
        }
    }
}
