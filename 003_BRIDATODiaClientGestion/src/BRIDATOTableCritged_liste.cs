using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Rows are restricted by address through ADR_ID when the secured select is used.
    /// </summary>
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    internal class BRIDATOTableCritged_liste : BRIDATOTable<BRIDATOEnrCritged_liste>
    {

        #region Méthodes Criteres
        /// <summary>
        ///  Methode appelée par le webDia pour récupérer des criteres de la table critged_liste.
        /// </summary>
        /// <param name="value">C'est le code du critère</param>
        /// <param name="adrid">C'est l'identifiant de l'adresse pour laquelle on souhaite récupérer le critère</param>
        /// <returns>Retourne le critère de la table critged_liste</returns>
        public BRIDATOEnrCritged_liste[] getValeursCritereDossier(string value, long adrid = 0)
        {
            // With adrid 0 the secured select applies the address rights; with an explicit adrid
            // the rights filter is not applied.
            if (adrid == 0)
                base.SQLSelectEnregistrementsAvecSecurite("critged_liste.critged_code = " + outilSQL.Quote(value));
            else
                base.SQLSelectEnregistrements("critged_liste.critged_code = " + outilSQL.Quote(value) + " AND critged_liste.ADR_ID=" + outilSQL.Quote(adrid.ToString()));

            return base.enregistrements;
        }

        /// <summary>
        /// Methode appelée par le webDia pour enregistrer des criteres dans la table critged_liste.
        /// </summary>
        /// <param name="value">C'est le code du critère</param>
        /// <param name="adrid">C'est l'identifiant de l'adresse pourlaquelle on souhaite récupérer le critère</param>
        /// <param name="critereCode">C'est le code de l'identifiant du critére</param>
        /// <param name="ordre">Numero de l'ordre qu'on souhaite enregistrer dans la liste de critére</param>
        /// <param name="critereId">Identifiant de la table des critères auquel appartient la liste</param>
        public BRIDATOEnrCritged_liste setValeursCritereDossier(string value, long adrid, string critereCode, int ordre, long critereId)
        {
            // Each call adds a row; the table has no column for critereId, which is not the row's id.
            BRIDATOEnrCritged_liste liste = new BRIDATOEnrCritged_liste { idAdr = adrid, sValeur = value, sCritgedCode = critereCode, iOrdre = ordre };
            return base.SauvegardeEnregistrement(liste);
        }

        /// <summary>
        /// Cette méthode n'est accessible que par la GED et appelée par les partenaires pour récupérer la liste des valeurs.
        /// </summary>
        /// <param name="adrids"></param>
        /// <returns></returns>
        public BRIDATOEnrCritged_liste[] recupererCritereListeAvecAdrid(params long[] adrids)
        {
            // A null or empty list loads every row of the table, not none.
            if (adrids == null || adrids.Length == 0)
                SQLSelectEnregistrements();
            else
            {
                string condIn = outilSQL.construitConditionIn(adrids, "critged_liste.ADR_ID");
                SQLSelectEnregistrements(condIn);
            }
            return base.enregistrements;
        }
        #endregion Méthodes Criteres

        public BRIDATOTableCritged_liste(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableCritged_liste(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrCritged_liste);
        }
    }
}
