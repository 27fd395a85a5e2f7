using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Linq;
using BRIDATO.Secu;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Access to these rows is tied to the dossier through ADR_ID.
    /// </summary>
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    internal class BRIDATOTableChifcles : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrChifcles>
    {

        #region méthodes d'instances

        /// <summary>
        /// Returns every key-figure row of the dossier, in no fixed order. The result is empty if
        /// the dossier has none.
        /// </summary>
        public BRIDATOEnrChifcles[] RecupererChiffresCles(long idDossier)
        {
            base.SQLSelectEnregistrements(string.Format("ADR_ID={0}", idDossier));
            return enregistrements;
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
        public BRIDATOTableChifcles(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableChifcles(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }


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
            return typeof(BRIDATOEnrChifcles);
        }

        #endregion


        #region BRIDATOEnrFormule[] formules
        /// <summary> 
        /// Renvoie le tableau de classes BRIDATOTableFormule détenues dans les champs de la classe BRIDATOEnrChifcles.
        /// </summary>
        /// <returns> 
        /// Un tableau de classe BRIDATOTableFormule.
        /// </returns>
        public BRIDATOEnrFormule[] formules
        {
            // Reads the linked table registered under "formules". The name must match the link
            // declared for this table.
            get { return getArrayTableLie("formules").Cast<BRIDATOEnrFormule>().ToArray(); }
        }

        #endregion
    }
}
