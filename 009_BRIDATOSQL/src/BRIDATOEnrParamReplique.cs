/*
 * Maps one row of PARAM_REPLIQUE, keyed by table name, holding that table's filter columns, linked
 * columns and master table. The three bool properties tell whether the filter text names ADR_ID,
 * EXO_CODE or COL_CODE, the same columns that a LOG_CLES row stores.
 */
namespace BRIDATO.SQL
{
    /// <summary>
    /// Table pour les PARAM_REPLIQUE
    /// </summary>
    [BRIDATOAttributTableBdd("PARAM_REPLIQUE", false)]
    internal class BRIDATOEnrParamReplique : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("PARAMREP_TABLE", true, null, true, false)]
        public string sTable;

        [BRIDATOAttributRubriqueBdd("PARAMREP_RUBRIQUE", false, null, true, false)]
        public string sRubriquesFiltre;

        [BRIDATOAttributRubriqueBdd("PARAMREP_RUBRIQUELIAISON", false, null, true, false)]
        public string sRubriquesLiée;
                        
        [BRIDATOAttributRubriqueBdd("PARAMREP_TABLEMAITRE", false, null, true, false)]
        public string sTableMaitre;

        /// <summary>
        /// Recuperation du type de la table associé a l'enregistrement
        /// </summary>
        /// <returns></returns>
        public override System.Type getTypeBRIDATOTable()
        {
            return (typeof(BRIDATOTableParamReplique));
        }

        public bool bAdrId
        {
            // This is a case-sensitive substring test on the filter text, and a null
            // sRubriquesFiltre throws NullReferenceException; bExoCode and bColCode work the same
            // way.
            get { return (sRubriquesFiltre.Contains("ADR_ID")); }
        }

        public bool bExoCode
        {
            get { return (sRubriquesFiltre.Contains("EXO_CODE")); }
        }

        public bool bColCode
        {
            get { return (sRubriquesFiltre.Contains("COL_CODE")); }
        }
    }
}
