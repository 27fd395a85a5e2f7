/*
 * Maps one row of the WEB_ACCES_REFUSES table to a record object, with attributes on each private
 * field giving the column name, key flag, default and width; the timestamp column carries the
 * SysDate constant where the others carry Aucune. Public properties write the private fields,
 * store a value only when it differs, and then record the field name through
 * AjouteHistoriqueModification, so an unchanged assignment leaves no history. String setters turn
 * null into "" and cut the value to the column width before storing it. getTypeBRIDATOTable pairs
 * the record with its table class, and ToString yields the key.
 */
using System;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Classe de description de la table WEB_ACCES_REFUSES
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("WEB_ACCES_REFUSES", false, true)]
    public class BRIDATOEnrWeb_acces_refuses : BRIDATO.SQL.BRIDATOEnr
    {
        #region ----- RUBRIQUES DE LA TABLE -----

        /// <summary>
        /// RUBRIQUE POUR WACCREF_ID NUMBER C 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("WACCREF_ID", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucune, true, false, 800, 0)]
        private long private_idId;

        /// <summary>
        /// RUBRIQUE POUR WACCREF_TIMESTP DATE
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("WACCREF_TIMESTP", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.SysDate, true, false, 800, 0)]
        private DateTime private_timestpTimestp;

        /// <summary>
        /// RUBRIQUE POUR WACCREF_IP VARCHAR2(100 Char)
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("WACCREF_IP", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucune, true, false, 800, 100)]
        private string private_sIp = "";

        /// <summary>
        /// RUBRIQUE POUR WACCREF_URI VARCHAR2(255 Char)
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("WACCREF_URI", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucune, true, false, 800, 255)]
        private string private_sUri = "";

        /// <summary>
        /// RUBRIQUE POUR WACCREF_METIER VARCHAR2(100 Char)
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("WACCREF_METIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucune, true, false, 800, 100)]
        private string private_sMetier = "";

        /// <summary>
        /// RUBRIQUE POUR WACCREF_METHODE VARCHAR2(100 Char)
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("WACCREF_METHODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucune, true, false, 800, 100)]
        private string private_sMethode = "";

        /// <summary>
        /// RUBRIQUE POUR WACCREF_IDENTIFIANT VARCHAR2(100 Char)
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("WACCREF_IDENTIFIANT", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucune, true, false, 1300, 100)]
        private string private_sIdentifiant = "";

        #endregion

        #region ----- METHODE OBLIGATOIRE DE LA CLASSE -----
        // ----- Constructeur de l'enregistrement
        #region CONSTRUCTEUR DE LA CLASSE

        /// <summary>
        /// Constructeur de l'enregistrement BRIDATOEnrWeb_acces_refuses
        /// </summary>
        public BRIDATOEnrWeb_acces_refuses()
            : base()
        {
        }

        #endregion

        /// <summary>
        /// fonction indispensable pour le fonctionnement de la classe
        /// Seul peut changer xxx qui est le nom de la classe MaClasseTable
        /// </summary>
        public override System.Type getTypeBRIDATOTable()
        {
            // Returns the table class paired with this record; the table classes in this code
            // return their record type from getTypeEnregistrement, so both sides of the pair must
            // name each other.
            return typeof(BRIDATOTableWeb_acces_refuses);
        }

        /// <summary>
        /// Surcharge pour renvoyer la clé primaire de l'enregistrement
        /// </summary>
        public override string ToString()
        {
            // Uses only the key column, so two records with the same WACCREF_ID give the same
            // string, and a record whose key was never set gives "0".
            string _lcle = this.private_idId.ToString();
            return _lcle;
        }
        #endregion

        // ----- Mise en place des accesseurs et mutateurs
        #region LES ACCESSEURS ET MUTATEURS DE LA CLASSE

        /// <remarks>NUMBER</remarks>
        public long idId
        {
            get { return private_idId; }
            set
            {
                // An equal value skips both the store and the history entry, so setting idId to 5
                // twice adds one entry, not two.
                if (value != private_idId)
                {
                    private_idId = value;
                    // The field name is passed as a literal string, so renaming the field does not
                    // update this call.
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }

        /// <remarks>VARCHAR2(100 Char)</remarks>
        public string sIp
        {
            get { return private_sIp; }
            set
            {
                // Null and "" both become "", so the field never holds null, and assigning null to
                // an already empty field records nothing.
                if (string.IsNullOrEmpty(value))
                    value = "";
                // The comparison runs before truncation: assigning a 150-character string whose
                // first 100 characters equal the stored value still counts as a change and adds a
                // history entry.
                if (value != private_sIp)
                {
                    // Keeps the value within the VARCHAR2(100 Char) column; a 130-character
                    // address keeps characters 0 to 99.
                    if (!string.IsNullOrEmpty(value) && value.Length > 100)
                        value = value.Substring(0, 100);
                    private_sIp = value;
                    // Runs only after a real change, so the history lists just the fields that
                    // were modified.
                    AjouteHistoriqueModification("private_sIp");
                }
            }
        }

        /// <remarks>DATE</remarks>
        public DateTime timestpTimestp
        {
            get { return private_timestpTimestp; }
            set
            {
                // DateTime equality compares ticks only, so a value that differs from the stored
                // one only in Kind counts as unchanged and is not stored.
                if (value != private_timestpTimestp)
                {
                    private_timestpTimestp = value;
                    AjouteHistoriqueModification("private_timestpTimestp");
                }
            }
        }

        /// <remarks>VARCHAR2(255 Char)</remarks>
        public string sUri
        {
            get { return private_sUri; }
            set
            {
                // The same null-to-empty rule as sIp applies before the comparison.
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sUri)
                {
                    // The URI column is wider than the others, so the limit here is 255; a
                    // 300-character URI keeps its first 255 characters.
                    if (!string.IsNullOrEmpty(value) && value.Length > 255)
                        value = value.Substring(0, 255);
                    private_sUri = value;
                    AjouteHistoriqueModification("private_sUri");
                }
            }
        }

        /// <remarks>VARCHAR2(100 Char)</remarks>
        public string sMetier
        {
            get { return private_sMetier; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sMetier)
                {
                    // Same rules as sIp: empty for null, compare first, then cut to 100
                    // characters.
                    if (!string.IsNullOrEmpty(value) && value.Length > 100)
                        value = value.Substring(0, 100);
                    private_sMetier = value;
                    AjouteHistoriqueModification("private_sMetier");
                }
            }
        }

        /// <remarks>VARCHAR2(100 Char)</remarks>
        public string sMethode
        {
            get { return private_sMethode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sMethode)
                {
                    // Truncation to 100 characters matches the VARCHAR2(100 Char) column.
                    if (!string.IsNullOrEmpty(value) && value.Length > 100)
                        value = value.Substring(0, 100);
                    private_sMethode = value;
                    AjouteHistoriqueModification("private_sMethode");
                }
            }
        }

        /// <remarks>VARCHAR2(100 Char)</remarks>
        public string sIdentifiant
        {
            get { return private_sIdentifiant; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sIdentifiant)
                {
                    // Same rules as the other string setters: the value is compared untruncated,
                    // then cut to 100 characters before storing.
                    if (!string.IsNullOrEmpty(value) && value.Length > 100)
                        value = value.Substring(0, 100);
                    private_sIdentifiant = value;
                    AjouteHistoriqueModification("private_sIdentifiant");
                }
            }
        }
        #endregion
    }
}
