using System;
using System.Linq;

using BRIDATO.SQL;
using BRIDATO.Util;



namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table class for tracking entries; the archive flag is fixed to false by the public
    /// constructor.
    /// </summary>
    internal class BRIDATOTableAvcproductionsuivi : BRIDATOTable<BRIDATOEnrAvcproductionsuivi>
    {

        /// <summary>
        /// Only delegates to the base save, so saving behaves exactly as in the base table.
        /// </summary>
        public override BRIDATOEnrAvcproductionsuivi[] SauvegardeEnregistrements(BRIDATOEnrAvcproductionsuivi[] enregistrements)
        {
            return base.SauvegardeEnregistrements(enregistrements);
        }

        #region methodes

        public BRIDATOTableAvcproductionsuivi(BRIDATOBddCnx bddcnx) : base(bddcnx, false) // Appel des classes parents
        {
        }

        // Dans les classes faites à la main :
        // Ce constructeur doit être placé dans les classes faites à la main pour faire en sorte que :
        // - Ce constructeur ne puisse pas être utilisé ailleurs que dans la classe qui étend cette classe...
        // - ...puisqu'il y a le paramètre booléen barchive qui doit être fixe dans la classe lorsqu'elle est créée.

        internal BRIDATOTableAvcproductionsuivi(BRIDATOBddCnx bddcnx, bool barchive=false) : base(bddcnx, barchive) // Appel des classes parents
        {
        }


        protected override Type getTypeEnregistrement() // Récupération du [Type] de l'enregistrement, utilisé pour la création dynamique
        {
            return typeof(BRIDATOEnrAvcproductionsuivi);
        }

        #endregion methodes


        #region propriétés

        /// <summary>
        /// Linked records are fetched by the name "avcproductionadrs", which must match the
        /// relation name known to the base table.
        /// </summary>
        public BRIDATOEnrAvcproductionadr[] avcproductionadrs
        {
            get { return ((BRIDATOEnrAvcproductionadr[])getArrayTableLie(
                    "avcproductionadrs").Cast<BRIDATOEnrAvcproductionadr>().ToArray()); }
        }



        #endregion propriétés
    }
}
