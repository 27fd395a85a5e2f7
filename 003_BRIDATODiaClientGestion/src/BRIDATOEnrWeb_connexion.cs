/*
 * Maps a row of WEB_CONNEXION onto a BRIDATOEnr record holding an id, an integer option, a mobile
 * flag, a timestamp, two further ids and a code of up to 10 characters. Each public property
 * guards a private field. Its setter ignores a value equal to the stored one; otherwise it stores
 * the value and hands the private field's name to AjouteHistoriqueModification. Only the string
 * setter normalises input, turning null into "" and truncating to the size declared on its column
 * attribute.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributTableBdd("WEB_CONNEXION", false, true)]
    public class BRIDATOEnrWeb_connexion : BRIDATO.SQL.BRIDATOEnr
    {
        /// <summary>
        /// Only this field passes true as the second attribute argument. Its last argument is 0,
        /// like every non-text field here.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WCNX_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 551, 0)]
        private long private_idId = 0;
        [BRIDATOAttributRubriqueBdd("WCNX_I_OPTION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 551, 0)]
        private int private_iOption = 0;
        [BRIDATOAttributRubriqueBdd("WCNX_B_MOBILE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 551, 0)]
        private bool private_bMobile = false;
        /// <summary>
        /// This is the only field declared with SQL_Datetime. It starts at DateTime.MinValue, so an
        /// unset timestamp holds that value rather than anything null-like.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WCNX_TIMESTP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Datetime, true, false, 551, 0)]
        private DateTime private_timestpTimestp = DateTime.MinValue;
        [BRIDATOAttributRubriqueBdd("WCNX_ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 551, 0)]
        private long private_idAdr = 0;
        [BRIDATOAttributRubriqueBdd("WCNX_WUSER_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 551, 0)]
        private long private_idWuser = 0;
        /// <summary>
        /// The last argument, 10, is the limit the sCol setter truncates to, so the two must change
        /// together.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WCNX_COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 551, 10)]
        private string private_sCol = "";
        /// <summary>
        /// Takes no arguments. Fields keep their declared defaults: 0, false, "" or
        /// DateTime.MinValue.
        /// </summary>
        public BRIDATOEnrWeb_connexion() : base()
        {
        }
        /// <summary>
        /// Retourne une instance non typee de la classe TableBRIDATO propre a cette instance de la classe EnregistrementBRIDATO
        /// </summary>
        public override Type getTypeBRIDATOTable()
        {
            // Ties this record to BRIDATOTableWeb_connexion.
            return typeof(BRIDATOTableWeb_connexion);
        }
        /// <summary>
        /// Retourne la chaine de caracteres tempon de l'enregistrement
        /// </summary>
        public override string ToString()
        {
            // Returns only the id as text, so a record without an id prints "0".
            return private_idId.ToString();
        }
        #region Accesseurs sur les rubriques de la table
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public long idId
        {
            get
            {
                return this.private_idId;
            }
            set
            {
                // Setting the same id again stores nothing and records nothing.
                if (value != this.private_idId)
                {
                    this.private_idId = value;
                    this.AjouteHistoriqueModification("private_idId");
                }
            }
        }
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public int iOption
        {
            get
            {
                return this.private_iOption;
            }
            set
            {
                // Any int is accepted, because no range is checked here.
                if (value != this.private_iOption)
                {
                    this.private_iOption = value;
                    this.AjouteHistoriqueModification("private_iOption");
                }
            }
        }
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public bool bMobile
        {
            get
            {
                return this.private_bMobile;
            }
            set
            {
                if (value != this.private_bMobile)
                {
                    this.private_bMobile = value;
                    this.AjouteHistoriqueModification("private_bMobile");
                }
            }
        }
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public DateTime timestpTimestp
        {
            get
            {
                return this.private_timestpTimestp;
            }
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind
                // counts as unchanged and is not stored.
                if (value != this.private_timestpTimestp)
                {
                    this.private_timestpTimestp = value;
                    this.AjouteHistoriqueModification("private_timestpTimestp");
                }
            }
        }
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public long idAdr
        {
            get
            {
                return this.private_idAdr;
            }
            set
            {
                if (value != this.private_idAdr)
                {
                    this.private_idAdr = value;
                    this.AjouteHistoriqueModification("private_idAdr");
                }
            }
        }
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public string sCol
        {
            get
            {
                return this.private_sCol;
            }
            set
            {
                // Null and empty both become "", so the field never holds null.
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // The comparison runs before truncation. If "ABCDEFGHIJ" is stored and
                // "ABCDEFGHIJK" is set, a modification is recorded although the stored text stays
                // the same.
                if (value != this.private_sCol)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        // Example: a 15-character value keeps its first 10 characters.
                        if (value.Length > 10)
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    // The name passed is the private field's, so it must follow the field if the
                    // field is renamed.
                    this.private_sCol = value;
                    this.AjouteHistoriqueModification("private_sCol");
                }
            }
        }
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public long idWuser
        {
            get
            {
                return this.private_idWuser;
            }
            set
            {
                // This setter follows the same rule as idAdr: nothing is recorded for an unchanged
                // id.
                if (value != this.private_idWuser)
                {
                    this.private_idWuser = value;
                    this.AjouteHistoriqueModification("private_idWuser");
                }
            }
        }

        #endregion
    }
}
