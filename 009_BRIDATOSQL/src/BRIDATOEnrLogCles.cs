/*
 * Maps one row of the LOG_CLES table: its own LOGCLES_ID, the LOG_ID of the parent log row, the
 * primary-key value of the logged record, and the COL_CODE, ADR_ID and EXO_CODE values attached to
 * it. getTypeBRIDATOTable ties the row to BRIDATOTableLogCles as its table type.
 */
namespace BRIDATO.SQL
{
    /// <summary>
    /// Table pour les LOGSCLES
    /// </summary>
    [BRIDATOAttributTableBdd("LOG_CLES", false)]
    internal class BRIDATOEnrLogCles : BRIDATOEnr
    {
        /// <summary>
        /// This is the only private field, and the only column whose second attribute argument is
        /// true, as LOG_ID is in the log table.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("LOGCLES_ID", true, null, true, false)]
        private long private_idId;

        [BRIDATOAttributRubriqueBdd("LOG_ID", false, null, true, false)]
        public long idLog;	                            // Code du LOG

        [BRIDATOAttributRubriqueBdd("LOGCLES_PRIMARY_VAL", false, null, true, false)]
        public string sPrimaryVal;	                    // Value of Primary Field in table

        [BRIDATOAttributRubriqueBdd("COL_CODE", false, null, true, false)]
        public string sColCode;	                        // Code Colonne

        [BRIDATOAttributRubriqueBdd("ADR_ID", false, null, true, false)]
        public long idAdr;	                            // Adresse

        [BRIDATOAttributRubriqueBdd("EXO_CODE", false, null, true, false)]
        public string sExoCode;	                        // Code Exo
        public override System.Type getTypeBRIDATOTable()
        {
            return (typeof(BRIDATOTableLogCles));
        }
    }
}
