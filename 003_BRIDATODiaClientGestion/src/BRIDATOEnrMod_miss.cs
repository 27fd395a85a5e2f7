namespace BRIDATO.DiaClient.Gestion
{
    using System;
    using BRIDATO.SQL;

    /// <summary>
    /// Enregistrement : MOD_MISS<br />
    /// Ilot : Module de modele<br />
    /// Description : Missions contenues dans un modèle de document.
    /// </summary>
    [BRIDATOAttributTableBdd("MOD_MISS", false, false)]
    public class BRIDATOEnrMod_miss : BRIDATOEnr
    {
        #region Membre(s)

        #region ColonneBdd

        /// <summary>
        /// Identifiant MODMISS_ID
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODMISS_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 7)]
        private long private_idId;

        ///<summary>
        ///Code du type de mission du modèle de document (MODMISSTY_CODE)
        ///</summary>
        [BRIDATOAttributRubriqueBdd("MODMISSTY_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1, maxLenght : 10)]
        private string private_sModmisstyCode = "";

        /// <summary>
        /// Code du type de MISSION MISST_CODE
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISST_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1, maxLenght : 10)]
        private string private_sMisstCode = "";

        /// <summary>
        /// Ordre d'affichage
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODMISS_I_ORDRE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1)]
        private int private_iOrdre;

        /// <summary>
        /// Libellé supplémentaire
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODMISS_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1, maxLenght : 50)]
        private string private_sLibelle = "";

        /// <summary>
        /// Type de liste [0 : DEMANDE 1 : EXECUTION ]
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODMISS_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1)]
        private int private_iType;

        /// <summary>
        /// Code des intervenants exclus
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1, maxLenght : 10)]
        private string private_sColCode = "";

        /// <summary>
        /// Code de prestation pour la facturation
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PREST_CODE_FACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 1, maxLenght : 10)]
        private string private_sPrestCodeFact = "";
        #endregion ColonneBdd

        #endregion Membre(s)

        #region Constructeur(s)

        /// <summary>
        /// Initialise une nouvelle instance de la classe BRIDATOEnrMod_miss.
        /// </summary>
        public BRIDATOEnrMod_miss()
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
            // This must name the MOD_MISS table class so the record is loaded and saved through
            // the right table.
            return typeof(BRIDATOTableMod_miss);
        }

        /// <summary>
        /// Affichage d'un résumé de l'enregistrement
        /// </summary>
        /// <returns>Résumé de l'enregistrement</returns>
        public override string ToString()
        {
            // The summary is the MODMISS_ID value only, so it is 0 until an identifier is
            // assigned.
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
                    // The history key is the private field name, so the field and this string have
                    // to be renamed together.
                    this.private_idId = value;
                    this.AjouteHistoriqueModification("private_idId");
                }
            }
        }

        /// <summary>
        /// Code du type de mission du modèle de document 
        /// </summary>
        public string sModmisstyCode
        {
            get
            {
                return this.private_sModmisstyCode;
            }

            set
            {
                // Null becomes "", so assigning null to an empty code does not mark the record as
                // modified.
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sModmisstyCode)
                {
                    // Taille de la colonne MODMISSTY_CODE dans la table MOD_MISS (10)
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        // The mission type code is cut to 10 characters, the size of
                        // MODMISSTY_CODE, rather than rejected.
                        value = value.Substring(0, 10);
                    }

                    this.private_sModmisstyCode = value;
                    this.AjouteHistoriqueModification("private_sModmisstyCode");
                }
            }
        }

        /// <summary>
        /// Code du type de MISSION 
        /// </summary>
        public string sMisstCode
        {
            get
            {
                return this.private_sMisstCode;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sMisstCode)
                {
                    // Taille de la colonne MISST_CODE dans la table MOD_MISS (10)
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }

                    this.private_sMisstCode = value;
                    this.AjouteHistoriqueModification("private_sMisstCode");
                }
            }
        }

        /// <summary>
        /// Ordre d'affichage
        /// </summary>
        public int iOrdre
        {
            get
            {
                return this.private_iOrdre;
            }

            set
            {
                if (value != this.private_iOrdre)
                {
                    this.private_iOrdre = value;
                    this.AjouteHistoriqueModification("private_iOrdre");
                }
            }
        }

        /// <summary>
        /// Libellé supplémentaire
        /// </summary>
        public string sLibelle
        {
            get
            {
                return this.private_sLibelle;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sLibelle)
                {
                    // Taille de la colonne MODMISS_LIBELLE dans la table MOD_MISS (50)
                    if (!string.IsNullOrEmpty(value) && value.Length > 50)
                    {
                        // The extra label is limited to 50 characters here, half the size of the
                        // fee label in MOD_HONORAIRE.
                        value = value.Substring(0, 50);
                    }

                    this.private_sLibelle = value;
                    this.AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }

        /// <summary>
        /// Type de liste 
        /// </summary>
        public int iType
        {
            get
            {
                return this.private_iType;
            }

            set
            {
                // The field doc gives 0 for DEMANDE and 1 for EXECUTION; no other check is made.
                if (value != this.private_iType)
                {
                    this.private_iType = value;
                    this.AjouteHistoriqueModification("private_iType");
                }
            }
        }

        /// <summary>
        /// Code des intervenants exclus
        /// </summary>
        public string sColCode
        {
            get
            {
                return this.private_sColCode;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sColCode)
                {
                    // Taille de la colonne COL_CODE dans la table MOD_MISS (10)
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        // COL_CODE holds a single 10-character code, so only one excluded
                        // participant code fits in this field.
                        value = value.Substring(0, 10);
                    }

                    this.private_sColCode = value;
                    this.AjouteHistoriqueModification("private_sColCode");
                }
            }
        }

        /// <summary>
        /// Code de prestation pour la facturation
        /// </summary>
        public string sPrestCodeFact
        {
            get
            {
                return this.private_sPrestCodeFact;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sPrestCodeFact)
                {
                    // Taille de la colonne PREST_CODE_FACT dans la table MOD_MISS (10)
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }

                    this.private_sPrestCodeFact = value;
                    this.AjouteHistoriqueModification("private_sPrestCodeFact");
                }
            }
        }
        #endregion ColonneBdd

        #endregion Methode(s)
    }
}
