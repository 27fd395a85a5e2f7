/*
 * Maps a row of WEB_CONNEXION_2FA onto a BRIDATOEnr record. The record holds an id, two linked
 * ids, a timestamp, a code of up to 10 characters, an IP text of up to 100 and a TOTP text of up
 * to 6. Properties wrap private fields. Each setter skips a value equal to the stored one;
 * otherwise it stores the value and reports the private field's name through
 * AjouteHistoriqueModification. String setters map null to "" before comparing and truncate
 * afterwards, using the length in the field's column attribute.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributTableBdd("WEB_CONNEXION_2FA", false, true)]
    public class BRIDATOEnrWeb_connexion_2fa : BRIDATO.SQL.BRIDATOEnr
    {
        /// <summary>
        /// Only this field passes true as the second attribute argument. ToString and idId read it.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WCNX_2FA_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 1100, 0)]
        private long private_idId = 0;
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 1100, 0)]
        private long private_idAdr = 0;
        [BRIDATOAttributRubriqueBdd("WUSER_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 1100, 0)]
        private long private_idWuser = 0;
        /// <summary>
        /// Declared with SQL_Datetime and starting at DateTime.MinValue, which is what an unset
        /// timestamp reads as.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WCNX_2FA_TIMESTP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Datetime, true, false, 1100, 0)]
        private DateTime private_timestpTimestp = DateTime.MinValue;
        /// <summary>
        /// The last argument, 10, matches the truncation in the sCol setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 1100, 10)]
        private string private_sCol = "";
        /// <summary>
        /// The last argument, 100, matches the truncation in the sIp setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WCNX_2FA_IP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 1100, 100)]
        private string private_sIp = "";
        /// <summary>
        /// Size 6. The sTotp setter keeps only the first 6 characters, so a longer code is
        /// shortened rather than rejected.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WCNX_2FA_TOTP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 1100, 6)]
        private string private_sTotp = "";
        /// <summary>
        /// Takes no arguments. Fields keep their declared defaults until set through the
        /// properties.
        /// </summary>
        public BRIDATOEnrWeb_connexion_2fa() : base()
        {
        }
        /// <summary>
        /// Retourne une instance non typee de la classe TableBRIDATO propre a cette instance de la classe EnregistrementBRIDATO
        /// </summary>
        public override Type getTypeBRIDATOTable()
        {
            // Pairs the record with BRIDATOTableWeb_connexion_2fa.
            return typeof(BRIDATOTableWeb_connexion_2fa);
        }
        /// <summary>
        /// Retourne la chaine de caracteres tempon de l'enregistrement
        /// </summary>
        public override string ToString()
        {
            // The text form is only the id, "0" for a record that has none yet.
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
                // An unchanged id adds no modification entry.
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
                // Null and empty both become "", so the stored code is never null.
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // The comparison runs on the untruncated value. A longer value whose first 10
                // characters equal the stored text still records a modification.
                if (value != this.private_sCol)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        if (value.Length > 10)
                        {
                            value = value.Substring(0, 10);
                        }
                    }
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
                if (value != this.private_idWuser)
                {
                    this.private_idWuser = value;
                    this.AjouteHistoriqueModification("private_idWuser");
                }
            }
        }
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public string sIp
        {
            get
            {
                return this.private_sIp;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // Comparison happens before truncation, as in the other string setters.
                if (value != this.private_sIp)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        // Example: a 120-character value keeps its first 100 characters.
                        if (value.Length > 100)
                        {
                            value = value.Substring(0, 100);
                        }
                    }
                    this.private_sIp = value;
                    this.AjouteHistoriqueModification("private_sIp");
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
                // DateTime equality compares ticks only, so a value differing only in Kind is
                // neither stored nor recorded.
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
        public string sTotp
        {
            get
            {
                return this.private_sTotp;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // Example: with "123456" stored, setting "1234567" differs before truncation. It
                // is cut back to "123456", which leaves the stored text unchanged but still adds a
                // modification entry.
                if (value != this.private_sTotp)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        // Only non-empty text reaches this length check, and anything past 6
                        // characters is dropped.
                        if (value.Length > 6)
                        {
                            value = value.Substring(0, 6);
                        }
                    }
                    this.private_sTotp = value;
                    // The private field's name is passed, so it must be renamed together with the
                    // field.
                    this.AjouteHistoriqueModification("private_sTotp");
                }
            }
        }

        #endregion
    }
}
