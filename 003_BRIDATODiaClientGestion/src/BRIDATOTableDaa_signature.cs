using BRIDATO.Util;
using System;
using BRIDATO.DiaClient.Gestion.Dossier.Filtre;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableDaa_signature : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrDaa_signature>
    {

        #region Méthodes d'instances

        /// <summary>
        /// Matches the transaction id across all providers. Use the overload with a provider when
        /// ids could repeat between providers.
        /// </summary>
        public BRIDATOEnrDaa_signature[] RecupererParTransactionId(string transactionId)
        {
            var outil = new BRIDATOChaineSQL(cnx);
            var condition = outil.construitConditionEgal(transactionId, "DAA_SIG_TRANSACTION_ID");
            SQLSelectEnregistrements(condition);
            return enregistrements;
        }

        public BRIDATOEnrDaa_signature[] RecupererParTransactionId(BRIDATOEnumDaaSignatureFournisseur fournisseur, string transactionId)
        {
            BRIDATOChaineSQL outil = new BRIDATOChaineSQL(cnx);
            // Both conditions are joined with AND, so a row must match the provider and the
            // transaction id.
            string condition = outil.construitConditionEgal((int)fournisseur, "DAA_SIG_I_TYPE_FOURNISSEUR") + " AND " + outil.construitConditionEgal(transactionId, "DAA_SIG_TRANSACTION_ID");
            SQLSelectEnregistrements(condition);
            return enregistrements;
        }

        public BRIDATOEnrDaa_signature[] RecupererParDaaId(long daaId)
        {
            var outil = new BRIDATOChaineSQL(cnx);
            // The id is cast to decimal to pick the numeric overload of construitConditionEgal.
            var condition = outil.construitConditionEgal((decimal)daaId, "DAA_ID");
            SQLSelectEnregistrements(condition);
            return enregistrements;
        }

        public BRIDATOEnrDaa_signature[] RecupererParFournisseur (BRIDATOEnumDaaSignatureFournisseur fournisseur)
        {
            var outil = new BRIDATOChaineSQL(cnx);
            var condition = outil.construitConditionEgal((int)fournisseur, "DAA_SIG_I_TYPE_FOURNISSEUR");
            SQLSelectEnregistrements(condition);
            return enregistrements;
        }

        /// <summary>
        /// Deletes each record one by one. Nothing happens if no record matches.
        /// </summary>
        public void SupprimerParTransactionId(BRIDATOEnumDaaSignatureFournisseur fournisseur, string transactionId)
        {
            var infos = RecupererParTransactionId(fournisseur, transactionId);
            foreach (var info in infos)
            {
                DeleteEnregistrement(info);
            }
        }

        #endregion

        #region constructeurs
        /// <remarks> 
        /// A l'issue de cette méthode :
        /// la table peut être créée.
        /// A l'issue d'une création, l'appellant aura l'obligation de détruire la table 
        /// si la base globale est différente de la base du dossier. 
        /// </remarks>
        /// <param name="bddcnx"> 
        /// Connexion à la BDD. 
        /// </param>
        public BRIDATOTableDaa_signature(BRIDATO.SQL.BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableDaa_signature(BRIDATO.SQL.BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }


        #endregion

        #region Méthodes abstraites implémentées

        /// <summary> 
        /// Renvoie le type d'un enregistrement couplé.
        /// </summary>
        /// <returns> 
        /// Un objet type de classe dérivée de BRIDATOEnr
        /// </returns>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrDaa_signature);
        }





        #endregion


    }
}
