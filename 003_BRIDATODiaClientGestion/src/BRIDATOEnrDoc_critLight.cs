/*
 * Maps a DOC_CRIT row to a light record: an id, a DAA_ID, the CRITGED record joined through its
 * code, and a text value. The attributes declare the columns and the join, and getTypeBRIDATOTable
 * ties the record to its table class. Of the four setters, only daaId records its change through
 * AjouteHistoriqueModification. The setters of idId, oCritged and sValeur just assign.
 */
using System;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Enregistrement de la table des critgeds attachés aux documents avec projection pour optimisation
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("DOC_CRIT", true)]
    public class BRIDATOEnrDoc_critLight : BRIDATO.SQL.BRIDATOEnr
    {
        /// <summary>
        /// Key column DOC_CRIT_ID, which ToString also returns.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("DOC_CRIT_ID", true, default(BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 1, 0)]
        private long private_idId; // id .............................

        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("DAA_ID", false, default(BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst), false, false, 301, 0)]
        private long private_daaId; // daa_id ..................

        /// <summary>
        /// Foreign key named "critgeds" that links DOC_CRIT.CRITGED_CODE to CRITGED.CRITGED_CODE to
        /// fill this record.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributCleExterneBdd("critgeds", "DOC_CRIT.CRITGED_CODE", "CRITGED.CRITGED_CODE", 0, 1)]
        private BRIDATOEnrCritged private_oCritged;

        /// <summary>
        /// The sValeur setter turns null into "" and keeps only the first 50 characters of a longer
        /// value, so a 60-character string is stored as its first 50.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("DOC_CRIT_VALEUR", false, default(BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 1, 0)]
        private string private_sValeur = "";




        /// <summary>
        /// Constructeur
        /// </summary> 
        public BRIDATOEnrDoc_critLight()
        { }



        public override Type getTypeBRIDATOTable()
        {
            // Lets the base record find the table class that loads and saves this record type.
            return typeof(BRIDATOTableDoc_critLight);
        }



        /// <summary>
        /// Gives the id as decimal text, so an id of 42 gives "42".
        /// </summary>
        public override String ToString() { return private_idId.ToString(); }



        // Propriétés *************************************************
        /// <summary>
        /// Id
        /// </summary>
        ///<remarks>Interdit la modification</remarks>
        public long idId { get { return this.private_idId; } set { if (value != this.private_idId) { this.private_idId = value; } } }

        /// <summary>
        /// Id
        /// </summary>
        ///<remarks>Interdit la modification</remarks>
        public long daaId { get { return this.private_daaId; } set { if (value != this.private_daaId) { this.private_daaId = value; AjouteHistoriqueModification("private_daaId"); } } }

        /// <summary>
        /// Critère associé
        /// </summary>
        ///<remarks>Interdit la modification</remarks>
        public BRIDATOEnrCritged oCritged { get { return this.private_oCritged; } set { if (value != this.private_oCritged) { this.private_oCritged = value; } } }

        /// <summary>
        /// Valeur du Critère associé
        /// </summary>
        public string sValeur { get { return this.private_sValeur; } set { if (value == null) { value = ""; } if (value != private_sValeur) { if (!string.IsNullOrEmpty(value) && value.Length > 50) { value = value.Substring(0, 50); } private_sValeur = value; } } }
    }
}
