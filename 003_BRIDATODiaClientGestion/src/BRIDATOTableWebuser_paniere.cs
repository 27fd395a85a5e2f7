using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table WEBUSER_PANIERE
    /// </summary>
    internal class BRIDATOTableWebuser_paniere : BRIDATOTable<BRIDATOEnrWebuser_paniere>
    {
        public BRIDATOTableWebuser_paniere(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrWebuser_paniere);
        }

        /// <summary>
        /// Paniers (types de dépôt) ouverts à l'utilisateur web, tous dossiers confondus
        /// </summary>
        public BRIDATOEnrWebuser_paniere[] Recuperer(long idWebuser)
        {
            SQLSelectEnregistrements("WEBUSER_PANIERE.WUSER_ADRESSE_ID IN (SELECT WUSER_ADRESSE_ID FROM WEBUSER_ADRESSE WHERE " + outilSQL.construitConditionEgal(idWebuser, "WUSER_ID") + ")");
            return enregistrements;
        }
    }
}
