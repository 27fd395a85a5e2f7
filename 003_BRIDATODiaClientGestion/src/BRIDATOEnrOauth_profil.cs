namespace BRIDATO.DiaClient.Gestion
{
    using System;
    using BRIDATO.SQL;

    /// <summary>
    /// Enregistrement : OAUTH_PROFIL<br />
    /// Ilot : Embarque (embarqués dans le Part)<br />
    /// Description : Profil oauth.
    /// </summary>
    [BRIDATOAttributTableBdd("OAUTH_PROFIL", false, true)]
    public class BRIDATOEnrOauth_profil : BRIDATOEnr
    {
        #region Membre(s)

        #region ColonneBdd

        /// <summary>
        /// Identifiant : OAUTHP_ID
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHP_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310)]
        private long private_idId;

        /// <summary>
        /// Type : OAUTHP_I_TYPE
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHP_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310)]
        private int private_iType;

        /// <summary>
        /// Nom des paramètres d'authentification OAUTHP_NOM
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHP_NOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310, maxLenght : 100)]
        private string private_sNom = "";

        /// <summary>
        /// Identifiant à fournir pour S'identifier auprès du fournisseur : OAUTHP_LOCATAIRE_ID
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHP_LOCATAIRE_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310, maxLenght : 100)]
        private string private_sLocataireId = "";

        /// <summary>
        /// Fournisseur, exemple de format : https://login.microsoftonline.com/{locataire-id}/ : OAUTHP_FOURNISSEUR
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHP_FOURNISSEUR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310, maxLenght : 1000)]
        private string private_sFournisseur = "";

        /// <summary>
        /// Identifiant de l'application (Microsoft Graph) : OAUTHP_CLIENT_ID
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHP_CLIENT_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310, maxLenght : 100)]
        private string private_sClientId = "";

        /// <summary>
        /// Secret (Microsoft Graph) : OAUTHP_CLIENT_SECRET
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHP_CLIENT_SECRET", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310, maxLenght : 254)]
        private string private_sClientSecret = "";

        /// <summary>
        /// Adresse de l'application Diaclient pour identification : OAUTHP_URL_REDIRECTION
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHP_URL_REDIRECTION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310, maxLenght : 1000)]
        private string private_sUrlRedirection = "";

        /// <summary>
        /// Portées : OAUTHP_PORTEE
        /// </summary>
        [BRIDATOAttributRubriqueBdd("OAUTHP_PORTEE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1310, maxLenght : 1000)]
        private string private_sPortee = "";
        #endregion ColonneBdd

        #endregion Membre(s)

        #region Constructeur(s)

        /// <summary>
        /// Initialise une nouvelle instance de la classe BRIDATOEnrOauth_profil.
        /// </summary>
        public BRIDATOEnrOauth_profil()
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
            // This must name the OAUTH_PROFIL table class so profiles are read and written through
            // the right table.
            return typeof(BRIDATOTableOauth_profil);
        }

        /// <summary>
        /// Affichage d'un résumé de l'enregistrement
        /// </summary>
        /// <returns>Résumé de l'enregistrement</returns>
        public override string ToString()
        {
            // The summary is the identifier only, so the client secret and other profile fields
            // stay out of ToString.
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
        /// Nom des paramètres d'authentification OAUTHP_NOM
        /// </summary>
        public string sNom
        {
            get
            {
                return this.private_sNom;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sNom)
                {
                    // Taille de la colonne OAUTHP_NOM dans la table OAUTH_PROFIL (100)
                    if (!string.IsNullOrEmpty(value) && value.Length > 100)
                    {
                        // The profile name is cut to 100 characters, the size of OAUTHP_NOM.
                        value = value.Substring(0, 100);
                    }

                    this.private_sNom = value;
                    this.AjouteHistoriqueModification("private_sNom");
                }
            }
        }

        /// <summary>
        /// Identifiant à fournir pour S'identifier auprès du fournisseur OAUTHP_LOCATAIRE_ID
        /// </summary>
        public string sLocataireId
        {
            get
            {
                return this.private_sLocataireId;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sLocataireId)
                {
                    // Taille de la colonne OAUTHP_LOCATAIRE_ID dans la table OAUTH_PROFIL (100)
                    if (!string.IsNullOrEmpty(value) && value.Length > 100)
                    {
                        value = value.Substring(0, 100);
                    }

                    this.private_sLocataireId = value;
                    this.AjouteHistoriqueModification("private_sLocataireId");
                }
            }
        }

        /// <summary>
        /// Fournisseur, exemple de format : https://login.microsoftonline.com/{locataire-id}/ 
        /// </summary>
        public string sFournisseur
        {
            get
            {
                return this.private_sFournisseur;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sFournisseur)
                {
                    // Taille de la colonne OAUTHP_FOURNISSEUR dans la table OAUTH_PROFIL (1000)
                    if (!string.IsNullOrEmpty(value) && value.Length > 1000)
                    {
                        // The provider address is cut at 1000 characters; a longer address is
                        // stored shortened.
                        value = value.Substring(0, 1000);
                    }

                    this.private_sFournisseur = value;
                    this.AjouteHistoriqueModification("private_sFournisseur");
                }
            }
        }

        /// <summary>
        /// Identifiant de l'application (Microsoft Graph) 
        /// </summary>
        public string sClientId
        {
            get
            {
                return this.private_sClientId;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sClientId)
                {
                    // Taille de la colonne OAUTHP_CLIENT_ID dans la table OAUTH_PROFIL (100)
                    if (!string.IsNullOrEmpty(value) && value.Length > 100)
                    {
                        // The application identifier is cut to 100 characters, the size of
                        // OAUTHP_CLIENT_ID.
                        value = value.Substring(0, 100);
                    }

                    this.private_sClientId = value;
                    this.AjouteHistoriqueModification("private_sClientId");
                }
            }
        }

        /// <summary>
        /// Secret (Microsoft Graph) : OAUTHP_CLIENT_SECRET
        /// </summary>
        public string sClientSecret
        {
            get
            {
                return this.private_sClientSecret;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sClientSecret)
                {
                    // Taille de la colonne OAUTHP_CLIENT_SECRET dans la table OAUTH_PROFIL (254)
                    if (!string.IsNullOrEmpty(value) && value.Length > 254)
                    {
                        // The secret is cut to 254 characters; a longer secret would be stored
                        // shortened and no error is raised here.
                        value = value.Substring(0, 254);
                    }

                    this.private_sClientSecret = value;
                    this.AjouteHistoriqueModification("private_sClientSecret");
                }
            }
        }

        /// <summary>
        /// Adresse de l'application Diaclient pour identification : OAUTHP_URL_REDIRECTION
        /// </summary>
        public string sUrlRedirection
        {
            get
            {
                return this.private_sUrlRedirection;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sUrlRedirection)
                {
                    // Taille de la colonne OAUTHP_URL_REDIRECTION dans la table OAUTH_PROFIL (1000)
                    if (!string.IsNullOrEmpty(value) && value.Length > 1000)
                    {
                        // The redirect address is cut at 1000 characters, the size of
                        // OAUTHP_URL_REDIRECTION.
                        value = value.Substring(0, 1000);
                    }

                    this.private_sUrlRedirection = value;
                    this.AjouteHistoriqueModification("private_sUrlRedirection");
                }
            }
        }

        /// <summary>
        /// Portées OAUTHP_PORTEE
        /// </summary>
        public string sPortee
        {
            get
            {
                return this.private_sPortee;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sPortee)
                {
                    // Taille de la colonne OAUTHP_PORTEE dans la table OAUTH_PROFIL (1000)
                    if (!string.IsNullOrEmpty(value) && value.Length > 1000)
                    {
                        // All scopes are kept in a single 1000-character column, so a long scope
                        // list is truncated and may end part-way through a scope.
                        value = value.Substring(0, 1000);
                    }

                    this.private_sPortee = value;
                    this.AjouteHistoriqueModification("private_sPortee");
                }
            }
        }

        /// <summary>
        /// Type : OAUTHP_I_TYPE
        /// </summary>
        public int iType
        {
            get
            {
                return this.private_iType;
            }

            set
            {
                // The type is stored as given; this record assigns no meaning to its values.
                if (value != this.private_iType)
                {
                    this.private_iType = value;
                    this.AjouteHistoriqueModification("private_iType");
                }
            }
        }
        #endregion ColonneBdd

        #endregion Methode(s)
    }
}
