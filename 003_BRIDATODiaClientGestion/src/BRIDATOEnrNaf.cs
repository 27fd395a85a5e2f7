namespace BRIDATO.DiaClient.Gestion
{
    using System;
    using BRIDATO.SQL;

    /// <summary>
    /// Enregistrement : NAF<br />
    /// Ilot : Embarque<br />
    /// Description : Activité NAF.
    /// </summary>
    [BRIDATOAttributTableBdd("NAF", false, false)]
    public class BRIDATOEnrNaf : BRIDATOEnr
    {
        #region Membre(s)

        #region ColonneBdd
        /// <summary>
        /// Code NAF [NAF_CODE] (Clé Primaire)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("NAF_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1, maxLenght : 10)]
        private string private_sCode = "";

        /// <summary>
        /// Description du Code NAF [NAF_DESCRIPTION]
        /// </summary>
        [BRIDATOAttributRubriqueBdd("NAF_DESCRIPTION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 93, maxLenght : 255)]
        private string private_sDescription = "";

        /// <summary>
        /// Número du niveau [NAF_I_TYPE]
        /// </summary>
        [BRIDATOAttributRubriqueBdd("NAF_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1)]
        private int private_iType;

        /// <summary>
        /// Version du Code NAF [NAF_I_VERSION]
        /// </summary>
        [BRIDATOAttributRubriqueBdd("NAF_I_VERSION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 48)]
        private int private_iVersion;
        #endregion ColonneBdd

        #endregion Membre(s)

        #region Constructeur(s)

        /// <summary>
        /// Initialise une nouvelle instance de la classe BRIDATOEnrNaf.
        /// </summary>
        public BRIDATOEnrNaf()
            : base()
        {
        }
        #endregion Constructeur(s)

        #region Methode(s)

        /// <summary>
        /// Récupération du type <see cref="Type"/> de la table associée à cet enregistrement
        /// </summary>
        /// <returns>Type de la table associée à cet enregistrement</returns>
        public override Type getTypeBRIDATOTable()
        {
            // This must match BRIDATOTableNaf declared below, which gives this record type in
            // return.
            return typeof(BRIDATOTableNaf);
        }

        /// <summary>
        /// Affichage d'un résumé de l'enregistrement
        /// </summary>
        /// <returns>Résumé de l'enregistrement</returns>
        public override string ToString()
        {
            // The summary is the NAF code, which is also the primary key; it is "" and never null
            // because the setter normalises it.
            string sResult = this.sCode.ToString();
            return sResult;
        }

        #region ColonneBdd

        /// <summary>
        /// Code NAF [NAF_CODE] (Clé Primaire)
        /// </summary>
        public string sCode
        {
            get
            {
                return this.private_sCode;
            }

            set
            {
                // The primary key is normalised to "" when null, so an unset key reaches the
                // database as an empty string.
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sCode)
                {
                    // Taille de la colonne NAF_CODE dans la table NAF (10)
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        // The key is truncated to 10 characters, so two codes that differ only
                        // after the tenth character collide on the same key.
                        value = value.Substring(0, 10);
                    }

                    this.private_sCode = value;
                    this.AjouteHistoriqueModification("private_sCode");
                }
            }
        }

        /// <summary>
        /// Description du Code NAF 
        /// </summary>
        public string sDescription
        {
            get
            {
                return this.private_sDescription;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sDescription)
                {
                    // Taille de la colonne NAF_DESCRIPTION dans la table NAF (255)
                    if (!string.IsNullOrEmpty(value) && value.Length > 255)
                    {
                        // The description is cut to 255 characters, the size of NAF_DESCRIPTION.
                        value = value.Substring(0, 255);
                    }

                    this.private_sDescription = value;
                    this.AjouteHistoriqueModification("private_sDescription");
                }
            }
        }

        /// <summary>
        /// Numéro du niveau 
        /// </summary>
        public int iType
        {
            get
            {
                return this.private_iType;
            }

            set
            {
                if (value != this.private_iType)
                {
                    this.private_iType = value;
                    this.AjouteHistoriqueModification("private_iType");
                }
            }
        }

        /// <summary>
        /// Version du Code NAF 
        /// </summary>
        public int iVersion
        {
            get
            {
                return this.private_iVersion;
            }

            set
            {
                // The version is a plain int with no range check; any value is accepted.
                if (value != this.private_iVersion)
                {
                    this.private_iVersion = value;
                    this.AjouteHistoriqueModification("private_iVersion");
                }
            }
        }
        #endregion ColonneBdd

        #endregion Methode(s)
    }

    /// <summary>
    /// Classe pour : Naf
    /// </summary>
    internal class BRIDATOTableNaf : BRIDATOTable<BRIDATOEnrNaf>
    {
        #region Constructeur(s)

        /// <summary>
        /// Initialise une nouvelle instance de la classe BRIDATOTableNaf.
        /// </summary>
        /// <param name="bddcnx">adresse du gestionnaire principal de Base de données</param>
        public BRIDATOTableNaf(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {
        }
    
        /// <summary>
        /// Initialise une nouvelle instance de la classe BRIDATOTableNaf.
        /// </summary>
        /// <param name="bddcnx">adresse du gestionnaire principal de Base de données</param>
        /// <param name="barchive">paramètre avec la valeur true pour récupérer les données d'archive de l'entreprise</param>
        internal BRIDATOTableNaf(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }
        #endregion Constructeur(s)

        #region Methode(s) protected
        /// <summary>
        /// Récupération du type <see cref="Type"/> de l'enregistrement associé à la table
        /// </summary>
        /// <returns>Type de l'enregistrement associé à la table</returns>
        protected override Type getTypeEnregistrement()
        {
            // appel interne (dans cette classe uniquement)
            return typeof(BRIDATOEnrNaf);
        }
        #endregion Methode(s) protected
    }
}
