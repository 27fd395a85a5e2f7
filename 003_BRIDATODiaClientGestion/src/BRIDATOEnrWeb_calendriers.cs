/*
 * Maps one row of the WEB_CALENDRIERS table onto a BRIDATOEnr record. Each private field carries a
 * BRIDATOAttributRubriqueBdd that names its column, and a public property wraps each field. A
 * setter does nothing when the incoming value equals the stored one. Otherwise it stores the value
 * and passes the private field's name, not the property's name, to the inherited
 * AjouteHistoriqueModification. String setters also turn null into "" and cut the text to the
 * length given as the last attribute argument. getTypeBRIDATOTable ties the record to
 * BRIDATOTableWeb_calendriers.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributTableBdd("WEB_CALENDRIERS", false, true)]
    public class BRIDATOEnrWeb_calendriers : BRIDATO.SQL.BRIDATOEnr
    {
        /// <summary>
        /// Only this field passes true as the second attribute argument. Its last argument is 0, as
        /// for every non-text field. ToString and idId both read it, and a new record starts at 0.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WCAL_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 1100, 0)]
        private long private_idId = 0;
        [BRIDATOAttributRubriqueBdd("WCAL_PUBLIC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 1100, 0)]
        private bool private_bPublic = false;
        /// <summary>
        /// The last argument, 10, is the limit the sColCode setter truncates to, so the two must
        /// change together.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 1100, 10)]
        private string private_sColCode = "";
        /// <summary>
        /// The last argument, 50, matches the truncation in the sNom setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WCAL_NOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 1100, 50)]
        private string private_sNom = "";
        /// <summary>
        /// The last argument, 1024, matches the truncation in the sUrl setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WCAL_URL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 1100, 1024)]
        private string private_sUrl = "";
        /// <summary>
        /// Both colour fields declare 11 here, and both colour setters truncate to 11.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WCAL_COULEUR_FOND", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 1100, 11)]
        private string private_sCouleurFond = "";
        [BRIDATOAttributRubriqueBdd("WCAL_COULEUR_POLICE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.SQL_Autoincrement, true, false, 1100, 11)]
        private string private_sCouleurPolice = "";
        /// <summary>
        /// Takes no arguments, and every field keeps its declared default: 0, false or "".
        /// </summary>
        public BRIDATOEnrWeb_calendriers() : base()
        {
        }
        /// <summary>
        /// Retourne une instance non typee de la classe TableBRIDATO propre a cette instance de la classe EnregistrementBRIDATO
        /// </summary>
        public override Type getTypeBRIDATOTable()
        {
            // Returns the Type of the table class, not an instance of it.
            return typeof(BRIDATOTableWeb_calendriers);
        }
        /// <summary>
        /// Retourne la chaine de caracteres tempon de l'enregistrement
        /// </summary>
        public override string ToString()
        {
            // The text form is only the id, so a record not yet given an id shows as "0".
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
                // Assigning the current value stores nothing and adds no modification entry.
                if (value != this.private_idId)
                {
                    this.private_idId = value;
                    // The string passed is the private field's name, so it must be renamed
                    // together with the field declared above.
                    this.AjouteHistoriqueModification("private_idId");
                }
            }
        }
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public string sColCode
        {
            get
            {
                return this.private_sColCode;
            }
            set
            {
                // Null and empty both become "", so the field never holds null. Clearing an
                // already empty field records nothing.
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // The comparison uses the untruncated value. If "ABCDEFGHIJ" is stored and
                // "ABCDEFGHIJK" is set, the values differ, so the new one is cut back to
                // "ABCDEFGHIJ" and still adds a modification entry.
                if (value != this.private_sColCode)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        // Example: a 14-character code keeps its first 10 characters, matching the
                        // column size of 10.
                        if (value.Length > 10)
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    this.private_sColCode = value;
                    this.AjouteHistoriqueModification("private_sColCode");
                }
            }
        }
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public string sNom
        {
            get
            {
                return this.private_sNom;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_sNom)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        // Same rule as sColCode with a limit of 50: a 60-character name keeps its
                        // first 50 characters.
                        if (value.Length > 50)
                        {
                            value = value.Substring(0, 50);
                        }
                    }
                    this.private_sNom = value;
                    this.AjouteHistoriqueModification("private_sNom");
                }
            }
        }
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public string sUrl
        {
            get
            {
                return this.private_sUrl;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_sUrl)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        // Limit 1024, equal to the size declared on the WCAL_URL attribute.
                        if (value.Length > 1024)
                        {
                            value = value.Substring(0, 1024);
                        }
                    }
                    this.private_sUrl = value;
                    this.AjouteHistoriqueModification("private_sUrl");
                }
            }
        }
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public bool bPublic
        {
            get
            {
                return this.private_bPublic;
            }
            set
            {
                // Only a real flip of the flag is stored and recorded.
                if (value != this.private_bPublic)
                {
                    this.private_bPublic = value;
                    this.AjouteHistoriqueModification("private_bPublic");
                }
            }
        }
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public string sCouleurFond
        {
            get
            {
                return this.private_sCouleurFond;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_sCouleurFond)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        // Example: a 12-character value keeps 11 characters. The same rule applies
                        // to sCouleurPolice below.
                        if (value.Length > 11)
                        {
                            value = value.Substring(0, 11);
                        }
                    }
                    this.private_sCouleurFond = value;
                    this.AjouteHistoriqueModification("private_sCouleurFond");
                }
            }
        }
        /// <summary>
        /// Propriété de l'instance
        /// </summary>
        public string sCouleurPolice
        {
            get
            {
                return this.private_sCouleurPolice;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_sCouleurPolice)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        // Limit 11, equal to the size on the WCAL_COULEUR_POLICE attribute.
                        if (value.Length > 11)
                        {
                            value = value.Substring(0, 11);
                        }
                    }
                    this.private_sCouleurPolice = value;
                    this.AjouteHistoriqueModification("private_sCouleurPolice");
                }
            }
        }

        #endregion
    }
}
