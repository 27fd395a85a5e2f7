/*
 * Maps one DOCBLOB row, an auto-increment id and a single text column, onto a record. Two computed
 * properties read that same text column in different ways, and both of them write straight back to
 * it. The id setter records a change only when the value actually differs.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion {

    // Generee par BRIDATO.SQL
    [BRIDATOAttributTableBdd("DOCBLOB", false, false)]
    public  class BRIDATOEnrDocblob : BRIDATOEnr {
        #region Declaration
        [BRIDATOAttributRubriqueBdd("DOCBLOB_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.AutoIncrement, true, false, 1, 0)]
        private long private_idId;
        
        [BRIDATOAttributRubriqueBdd("DOCBLOB_BLOB", false, null, true, false, 0, 0)]
        private string _Stockage;
        #endregion

        #region ChampCalculé
        public string sCodeDeloc {
            get { return _Stockage.Substring(0, 10); }
            set { _Stockage = value; }
        }
        #endregion

        public const string PrefixSharepoint = "[SHAREPOINT]_";

        /// <summary>
        /// Reading strips the prefix wherever it occurs, so "[SHAREPOINT]_abc" reads as "abc".
        /// Writing stores the value as given, so a caller who wants the prefix kept must include
        /// it.
        /// </summary>
        public string IdentifiantPartageSharepoint { 
            get { return _Stockage.Replace(BRIDATOEnrDocblob.PrefixSharepoint, String.Empty); } 
            set { _Stockage = value; }
        }

        #region Constructeur
        public BRIDATOEnrDocblob() : base() {}
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableDocblob); }
        
        public override string ToString() { return private_idId.ToString(); }
        #endregion
        
        /// <summary>
        /// Setting the same id again leaves the modification history untouched. Only a different
        /// value is stored and recorded under the field name "private_idId".
        /// </summary>
        public long idId { get { return private_idId; } set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } } }
    }
}
