using System;
using System.Linq;

using BRIDATO.SQL;
using BRIDATO.Util;



namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableAvcproductionsuivilog : BRIDATOTable<BRIDATOEnrAvcproductionsuivilog>
    {

        /// <summary>
        /// Builds an IN condition on the address links, then returns whatever the select left in
        /// the records array.
        /// </summary>
        public BRIDATOEnrAvcproductionsuivilog[] recupValeursSuiviLog(long[] tabAvcProdAdrId)
        {
            string sCondition = outilSQL.construitConditionIn(tabAvcProdAdrId, "AVCPRODUCTIONSUIVI.AVCPRODADR_ID");
            this.SQLSelectEnregistrements(sCondition);
            return this.enregistrements;
        }

        /// <summary>
        /// Empty strings and nulls skip their condition, but the tracking type is always added, so
        /// every call filters on one type.
        /// </summary>
        public BRIDATOEnrAvcproductionsuivilog[] recupValeursSuiviLog(string sInfent, string sDestinataire, int iTypeSuivi)
        {
            // Starting from "1" lets each condition be appended with " AND " without checking
            // whether it is the first.
            string sCondition = "1";

            if (!string.IsNullOrEmpty(sInfent))
                sCondition += @" AND " + outilSQL.construitConditionEgal(sInfent, "AVCPRODSUIVI_INFENT");

            if (!string.IsNullOrEmpty(sDestinataire))
                sCondition += @" AND " + outilSQL.construitConditionEgal(sDestinataire, "AVCPRODSUIVI_DESTINATAIRE");

            sCondition += @" AND " + outilSQL.construitConditionEgal(iTypeSuivi, "AVCPRODSUIVILOG_TYPE_SUIVI");

            this.SQLSelectEnregistrements(sCondition);
            return this.enregistrements;
        }

        public BRIDATOEnrAvcproductionsuivilog[] recupValeursSuiviLogFromFiltre(BRIDATOAvcSuiviFiltre filtre)
        {
            string sCondition = filtre.getConditionSQL(this.cnx);
            this.SQLSelectEnregistrements(sCondition);
            return this.enregistrements;
        }

        /// <summary>
        /// Récupère les enregistrements ayant un AVCPRODSUIVILOG_ID contenu dans le tableau passé en paramètre
        /// </summary>
        /// <param name="tblId">Tableau contenant les AVCPRODSUIVILOG_ID à récupérer</param>
        /// <returns>Tableau des enregistrements</returns>
        public BRIDATOEnrAvcproductionsuivilog[] recupValeursSuiviLogFromSuiviId(long[] tblId)
        {
            // An empty IN list is avoided by returning an empty array before any select is run.
            if (tblId.Length == 0) return new BRIDATOEnrAvcproductionsuivilog[0];

            string sCondition = outilSQL.construitConditionIn(tblId, "AVCPRODUCTIONSUIVI.AVCPRODSUIVI_ID");
            this.SQLSelectEnregistrements(sCondition);
            return this.enregistrements;
        }

        public override BRIDATOEnrAvcproductionsuivilog[] SauvegardeEnregistrements(BRIDATOEnrAvcproductionsuivilog[] enregistrements)
        {
            return base.SauvegardeEnregistrements(enregistrements);
        }

        #region methodes

        public BRIDATOTableAvcproductionsuivilog(BRIDATOBddCnx bddcnx) : base(bddcnx, false) // Appel des classes parents
        {
        }

        // Dans les classes faites à la main :
        // Ce constructeur doit être placé dans les classes faites à la main pour faire en sorte que :
        // - Ce constructeur ne puisse pas être utilisé ailleurs que dans la classe qui étend cette classe...
        // - ...puisqu'il y a le paramètre booléen barchive qui doit être fixe dans la classe lorsqu'elle est créée.

        internal BRIDATOTableAvcproductionsuivilog(BRIDATOBddCnx bddcnx, bool barchive=false) : base(bddcnx, barchive) // Appel des classes parents
        {
        }


        protected override Type getTypeEnregistrement() // Récupération du [Type] de  l'enregistrement, utilisé pour la création dynamique
        {
            return typeof(BRIDATOEnrAvcproductionsuivilog);
        }

        #endregion methodes


        #region propriétés

        /// <summary>
        /// The relation name "avcproductionsuivis" must match the one known to the base table.
        /// </summary>
        public BRIDATOEnrAvcproductionsuivi[] avcproductionsuivis
        {
            get { return ((BRIDATOEnrAvcproductionsuivi[])getArrayTableLie(
                    "avcproductionsuivis").Cast<BRIDATOEnrAvcproductionsuivi>().ToArray()); }
        }



        #endregion propriétés
    }
}
