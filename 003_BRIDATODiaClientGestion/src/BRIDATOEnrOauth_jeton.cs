namespace BRIDATO.DiaClient.Gestion
{
    using System;
    using BRIDATO.SQL;

    /// <summary>
    /// Enregistrement : OAUTH_JETON<br />
    /// Ilot : Embarque (embarqués dans le Part)<br />
    /// Description : Jeton d'authentification.
    /// </summary>
    [BRIDATOAttributTableBdd("OAUTH_JETON", false, false)]
    public class BRIDATOEnrOauth_jeton : BRIDATOEnr
    {
        #region Membre(s)

        #region ColonneBdd

        /// <summary>
        /// Identifiant : OAUTHJ_ID
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHJ_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310)]
        private long private_idId;

        /// <summary>
        /// Identifiant de l'adresse : ADR_ID
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310)]
        private long private_idAdr;

        /// <summary>
        /// Identifiant de l'utilisateur : WUSER_ID
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WUSER_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310)]
        private long private_idWuser;

        /// <summary>
        /// Date / heure du TimeStamp d'Expiration OAUTHJ_TIMESTP_EXPIRATION
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHJ_TIMESTP_EXPIRATION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.date, true, false, logicalBDD : 1310)]
        private DateTime private_timestpExpiration;

        /// <summary>
        /// Origine (++) de ce jeton (OAUTHJ_I_ORIGINE)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHJ_I_ORIGINE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310)]
        private int private_iOrigine;

        /// <summary>
        /// Identifiant du profil OAUTHP_ID
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHP_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310)]
        private long private_idOauthp;

        /// <summary>
        /// Code du collaborateur : COL_CODE
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310, maxLenght : 10)]
        private string private_sCol = "";

        /// <summary>
        /// Mémo du jeton d'accès : OAUTHJ_MEMO_ACCES
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHJ_MEMO_ACCES", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310, maxLenght : 65536)]
        private string private_sAcces = "";

        /// <summary>
        /// Mémo du jeton de renouvellement : OAUTHJ_MEMO_RENOUVELLEMENT
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHJ_MEMO_RENOUVELLEMENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310, maxLenght : 65536)]
        private string private_sRenouvellement = "";
        #endregion ColonneBdd

        #endregion Membre(s)

        #region Constructeur(s)

        /// <summary>
        /// Initialise une nouvelle instance de la classe BRIDATOEnrOauth_jeton.
        /// </summary>
        public BRIDATOEnrOauth_jeton()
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
            // This must name the OAUTH_JETON table class so tokens are read and written through
            // the right table.
            return typeof(BRIDATOTableOauth_jeton);
        }

        /// <summary>
        /// Affichage d'un résumé de l'enregistrement
        /// </summary>
        /// <returns>Résumé de l'enregistrement</returns>
        public override string ToString()
        {
            // The summary shows only the identifier, so token contents never appear through
            // ToString.
            string sResult = this.idId.ToString();
            return sResult;
        }

        #region ColonneBdd

        /// <summary>
        /// Identifiant
        /// </summary>
        public long idId
        {
            get
            {
                return this.private_idId;
            }

            set
            {
                if (value != this.private_idId)
                {
                    this.private_idId = value;
                    this.AjouteHistoriqueModification("private_idId");
                }
            }
        }

        /// <summary>
        /// Code du collaborateur COL_CODE
        /// </summary>
        public string sCol
        {
            get
            {
                return this.private_sCol;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sCol)
                {
                    // Taille de la colonne COL_CODE dans la table OAUTH_JETON (10)
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        // The collaborator code is cut to 10 characters, the size of COL_CODE.
                        value = value.Substring(0, 10);
                    }

                    this.private_sCol = value;
                    this.AjouteHistoriqueModification("private_sCol");
                }
            }
        }

        /// <summary>
        /// Identifiant de l'adresse ADR_ID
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
        /// Identifiant de l'utilisateur WUSER_ID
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
        /// Mémo du jeton d'accès OAUTHJ_MEMO_ACCES
        /// </summary>
        public string sAcces
        {
            get
            {
                return this.private_sAcces;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sAcces)
                {
                    // Taille de la colonne OAUTHJ_MEMO_ACCES dans la table OAUTH_JETON (65536)
                    if (!string.IsNullOrEmpty(value) && value.Length > 65536)
                    {
                        // Token strings are cut at 65536 characters; a longer token would be
                        // stored shortened without any error.
                        value = value.Substring(0, 65536);
                    }

                    this.private_sAcces = value;
                    this.AjouteHistoriqueModification("private_sAcces");
                }
            }
        }

        /// <summary>
        /// Mémo du jeton de renouvellement OAUTHJ_MEMO_RENOUVELLEMENT
        /// </summary>
        public string sRenouvellement
        {
            get
            {
                return this.private_sRenouvellement;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sRenouvellement)
                {
                    // Taille de la colonne OAUTHJ_MEMO_RENOUVELLEMENT dans la table OAUTH_JETON (65536)
                    if (!string.IsNullOrEmpty(value) && value.Length > 65536)
                    {
                        // The refresh token has the same 65536-character limit as the access token
                        // and is also truncated silently.
                        value = value.Substring(0, 65536);
                    }

                    this.private_sRenouvellement = value;
                    this.AjouteHistoriqueModification("private_sRenouvellement");
                }
            }
        }

        /// <summary>
        /// Date / heure du TimeStamp d'Expiration
        /// </summary>
        public DateTime timestpExpiration
        {
            get
            {
                return this.private_timestpExpiration;
            }

            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind is
                // not treated as a change.
                if (value != this.private_timestpExpiration)
                {
                    this.private_timestpExpiration = value;
                    this.AjouteHistoriqueModification("private_timestpExpiration");
                }
            }
        }

        /// <summary>
        /// Origine (++) de ce jeton
        /// </summary>
        public int iOrigine
        {
            get
            {
                return this.private_iOrigine;
            }

            set
            {
                if (value != this.private_iOrigine)
                {
                    this.private_iOrigine = value;
                    this.AjouteHistoriqueModification("private_iOrigine");
                }
            }
        }

        /// <summary>
        /// Identifiant du profil OAUTHP_ID
        /// </summary>
        public long idOauthp
        {
            get
            {
                return this.private_idOauthp;
            }

            set
            {
                // The profile id is stored as given; this record does not check that the profile
                // exists.
                if (value != this.private_idOauthp)
                {
                    this.private_idOauthp = value;
                    this.AjouteHistoriqueModification("private_idOauthp");
                }
            }
        }
        #endregion ColonneBdd

        #endregion Methode(s)
    }
}
