namespace BRIDATO.SQL
{
    /// <summary>
    /// Table pour les LOGS
    /// </summary>
    [BRIDATOAttributTableBdd("LOG", false)]
    public class BRIDATOEnrLog : BRIDATOEnr
    {
        /// <summary>
        /// Positional attribute arguments; on LOG_ID the second one is true, unlike on the other
        /// columns, which matches its use as the identifier.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("LOG_ID", true, null, true, false)]
        public long idId;

        [BRIDATOAttributRubriqueBdd("REP_ID", false, null, true, false)]
        public long idRep;	                                // ID de l'enregistrement or main record

        [BRIDATOAttributRubriqueBdd("LOG_TABLE", false, null, true, false)]
        public string sTable;			                    // Table of record

        [BRIDATOAttributRubriqueBdd("LOG_I_TYPEREQ", false, null, true, false)]
        public int iTypereq;                   	            // Type of request
        [BRIDATOAttributRubriqueBdd("LOG_DATE", false, null, true, false)]
        public string sDate;				                // LOG Date

        [BRIDATOAttributRubriqueBdd("LOG_HEURE", false, null, true, false)]
        public string sHeure;			                	// LOG Hour

        [BRIDATOAttributRubriqueBdd("LOG_NOM_PRIMARY", false, null, true, false)]
        public string sNomPrimary;	                        // Nom of field primary key

        [BRIDATOAttributRubriqueBdd("LOG_MEMO_SQL", false, null, true, false)]
        public string sRequete;		             		// Memo SQL
        /// <summary>
        /// Links this record type to its table class, which handles the LOG table.
        /// </summary>
        public override System.Type getTypeBRIDATOTable()
        {
            return (typeof(BRIDATOTableLog));
        }
    }
}
