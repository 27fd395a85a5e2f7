using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Options web affectées à un utilisateur web pour un dossier : table WEBUSER_AFFECTATION
    /// </summary>
    internal class BRIDATOTableWebuser_affectation : BRIDATOTable<BRIDATOEnrWebuser_affectation>
    {
        public BRIDATOTableWebuser_affectation(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrWebuser_affectation);
        }

        /// <summary>
        /// Options affectées à la liaison utilisateur / dossier
        /// </summary>
        public BRIDATOEnrWebuser_affectation[] RecupererAffectations(BRIDATOEnrWebuser_adresse liaison)
        {
            SQLSelectEnregistrements(outilSQL.construitConditionEgal(liaison.id, "WEBUSER_AFFECTATION.WUSER_ADRESSE_ID"));
            return enregistrements;
        }
    }
}
