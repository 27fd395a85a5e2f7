namespace BRIDATO.DiaClient.Gestion
{
    using System;
    using BRIDATO.SQL;

    /// <summary>
    /// Enregistrement : MOD_HONORAIRE<br />
    /// Ilot : Module de modele<br />
    /// Description : Honoraires par missions Missions contenues dans un modèle de document [MOD_MISS.MODMISS_ID].
    /// </summary>
    [BRIDATOAttributTableBdd("MOD_HONORAIRE", false, false)]
    public class BRIDATOEnrMod_honoraire : BRIDATOEnr
    {
        #region Membre(s)

        #region ColonneBdd

        /// <summary>
        /// Identifiant : MODHONO_ID
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODHONO_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550)]
        private long private_idId;

        /// <summary>
        /// Type [0 : forfaitaire 1 : suivi budgétaire]
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODHONO_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550)]
        private int private_iType;

        /// <summary>
        /// Périodicité (de 0 et 9999)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODHONO_I_PERIODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550)]
        private int private_iPeriode;

        /// <summary>
        /// Nombre d'échéances de 0 à 9999
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODHONO_I_NBECH", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550)]
        private int private_iNbech;

        /// <summary>
        /// Montant par échéance
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODHONO_M_ECH", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550)]
        private decimal private_rEch;

        /// <summary>
        /// Montant par exercice
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODHONO_M_EXERCICE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550)]
        private decimal private_rExercice;

        /// <summary>
        /// Ordre d'affichage
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODHONO_I_ORDRE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 553)]
        private int private_iOrdre;

        /// <summary>
        /// Code Modèle d'honoraire [MODHONOTY_CODE]
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODHONOTY_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550, maxLenght : 10)]
        private string private_sModhonoty = "";

        /// <summary>
        /// Code type de mission lié [MISST_CODE]
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISST_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550, maxLenght : 10)]
        private string private_sMisst = "";

        /// <summary>
        /// Code prestation [PREST_CODE]
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PREST_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550, maxLenght : 10)]
        private string private_sPrest = "";

        /// <summary>
        /// Libellé de l'honoraire
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODHONO_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550, maxLenght : 100)]
        private string private_sLibelle = "";

        /// <summary>
        /// Code société d'honoraire [SOC_CODE_FACTURE]
        /// </summary>
        [BRIDATOAttributRubriqueBdd("SOC_CODE_FACTURE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550, maxLenght : 10)]
        private string private_sSocFacture = "";

        /// <summary>
        /// Code du modèle d'honoraire facturé [FACLIB_CODE]
        /// </summary>
        [BRIDATOAttributRubriqueBdd("FACLIB_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550, maxLenght : 10)]
        private string private_sFaclib = "";

        /// <summary>
        /// Codes des dates associées
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODHONO_CODEDATE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550, maxLenght : 100)]
        private string private_sCodedate = "";

        /// <summary>
        /// Type d'échéancier [MODH_ECHTY_CODE]
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODH_ECHTY_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.none, true, false, logicalBDD : 550, maxLenght : 10)]
        private string private_sModhEchty = "";
        #endregion ColonneBdd

        #endregion Membre(s)

        #region Constructeur(s)

        /// <summary>
        /// Initialise une nouvelle instance de la classe BRIDATOEnrMod_honoraire.
        /// </summary>
        public BRIDATOEnrMod_honoraire()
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
            // The record's table type is resolved here, so this must match the table class that
            // loads and saves MOD_HONORAIRE rows.
            return typeof(BRIDATOTableMod_honoraire);
        }

        /// <summary>
        /// Affichage d'un résumé de l'enregistrement
        /// </summary>
        /// <returns>Résumé de l'enregistrement</returns>
        public override string ToString()
        {
            // The summary is the numeric identifier only, so a record not yet saved shows 0.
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
                // The setter does nothing when the value is unchanged, so only real changes are
                // put in the modification history.
                if (value != this.private_idId)
                {
                    this.private_idId = value;
                    // The history key is the private field name, not the column or property name,
                    // so renaming the field also means changing this string.
                    this.AjouteHistoriqueModification("private_idId");
                }
            }
        }

        /// <summary>
        /// Code Modèle d'honoraire 
        /// </summary>
        public string sModhonoty
        {
            get
            {
                return this.private_sModhonoty;
            }

            set
            {
                // Null and empty are both stored as "", so the getter never returns null and
                // setting null on a blank field records no change.
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                // The comparison is made before truncation: a value over 10 characters whose first
                // 10 match the stored code is still cut and logged as a change, though the stored
                // text stays the same.
                if (value != this.private_sModhonoty)
                {
                    // Taille de la colonne MODHONOTY_CODE dans la table MOD_HONORAIRE (10)
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        // Example: "ABCDEFGHIJKL" (12 characters) is kept as "ABCDEFGHIJ" without
                        // any error, so two long codes sharing their first 10 characters end up
                        // equal.
                        value = value.Substring(0, 10);
                    }

                    this.private_sModhonoty = value;
                    this.AjouteHistoriqueModification("private_sModhonoty");
                }
            }
        }

        /// <summary>
        /// Code type de mission 
        /// </summary>
        public string sMisst
        {
            get
            {
                return this.private_sMisst;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sMisst)
                {
                    // Taille de la colonne MISST_CODE dans la table MOD_HONORAIRE (10)
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }

                    this.private_sMisst = value;
                    this.AjouteHistoriqueModification("private_sMisst");
                }
            }
        }

        /// <summary>
        /// Code prestation 
        /// </summary>
        public string sPrest
        {
            get
            {
                return this.private_sPrest;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sPrest)
                {
                    // Taille de la colonne PREST_CODE dans la table MOD_HONORAIRE (10)
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }

                    this.private_sPrest = value;
                    this.AjouteHistoriqueModification("private_sPrest");
                }
            }
        }

        /// <summary>
        /// Libellé de l'honoraire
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
                    // Taille de la colonne MODHONO_LIBELLE dans la table MOD_HONORAIRE (100)
                    if (!string.IsNullOrEmpty(value) && value.Length > 100)
                    {
                        // The label is cut to 100 characters, the size of MODHONO_LIBELLE; longer
                        // text is lost silently.
                        value = value.Substring(0, 100);
                    }

                    this.private_sLibelle = value;
                    this.AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }

        /// <summary>
        /// Code société d'honoraire 
        /// </summary>
        public string sSocFacture
        {
            get
            {
                return this.private_sSocFacture;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sSocFacture)
                {
                    // Taille de la colonne SOC_CODE_FACTURE dans la table MOD_HONORAIRE (10)
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }

                    this.private_sSocFacture = value;
                    this.AjouteHistoriqueModification("private_sSocFacture");
                }
            }
        }

        /// <summary>
        /// Type [0 : forfaitaire 1 : suivi budgétaire]
        /// </summary>
        public int iType
        {
            // The field doc gives 0 for forfaitaire and 1 for suivi budgétaire, but the setter
            // accepts any int.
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
        /// Périodicité
        /// </summary>
        public int iPeriode
        {
            get
            {
                return this.private_iPeriode;
            }

            set
            {
                // The field doc gives a range of 0 to 9999, but nothing here enforces it; any int
                // is stored as given.
                if (value != this.private_iPeriode)
                {
                    this.private_iPeriode = value;
                    this.AjouteHistoriqueModification("private_iPeriode");
                }
            }
        }

        /// <summary>
        /// Nombre d'échéances
        /// </summary>
        public int iNbech
        {
            get
            {
                return this.private_iNbech;
            }

            set
            {
                // The field doc gives 0 to 9999 échéances, but the setter stores any int, negative
                // values included.
                if (value != this.private_iNbech)
                {
                    this.private_iNbech = value;
                    this.AjouteHistoriqueModification("private_iNbech");
                }
            }
        }

        /// <summary>
        /// Code du modèle d'honoraire facturé 
        /// </summary>
        public string sFaclib
        {
            get
            {
                return this.private_sFaclib;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sFaclib)
                {
                    // Taille de la colonne FACLIB_CODE dans la table MOD_HONORAIRE (10)
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }

                    this.private_sFaclib = value;
                    this.AjouteHistoriqueModification("private_sFaclib");
                }
            }
        }

        /// <summary>
        /// Codes des dates associées
        /// </summary>
        public string sCodedate
        {
            get
            {
                return this.private_sCodedate;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sCodedate)
                {
                    // Taille de la colonne MODHONO_CODEDATE dans la table MOD_HONORAIRE (100)
                    if (!string.IsNullOrEmpty(value) && value.Length > 100)
                    {
                        // The associated date codes share one 100-character column, so a long list
                        // is truncated at 100 characters and may lose its last code part-way.
                        value = value.Substring(0, 100);
                    }

                    this.private_sCodedate = value;
                    this.AjouteHistoriqueModification("private_sCodedate");
                }
            }
        }

        /// <summary>
        /// Montant par échéance
        /// </summary>
        public decimal rEch
        {
            get
            {
                return this.private_rEch;
            }

            set
            {
                // Decimal comparison is by value, so 10.0m and 10.00m are equal and do not count
                // as a change.
                if (value != this.private_rEch)
                {
                    this.private_rEch = value;
                    this.AjouteHistoriqueModification("private_rEch");
                }
            }
        }

        /// <summary>
        /// Montant par exercice
        /// </summary>
        public decimal rExercice
        {
            get
            {
                return this.private_rExercice;
            }

            set
            {
                if (value != this.private_rExercice)
                {
                    this.private_rExercice = value;
                    this.AjouteHistoriqueModification("private_rExercice");
                }
            }
        }

        /// <summary>
        /// Type d'échéancier 
        /// </summary>
        public string sModhEchty
        {
            get
            {
                return this.private_sModhEchty;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != this.private_sModhEchty)
                {
                    // Taille de la colonne MODH_ECHTY_CODE dans la table MOD_HONORAIRE (10)
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }

                    this.private_sModhEchty = value;
                    this.AjouteHistoriqueModification("private_sModhEchty");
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
                    // The display order is stored as given; this record neither checks for
                    // duplicate positions nor renumbers them.
                    this.private_iOrdre = value;
                    this.AjouteHistoriqueModification("private_iOrdre");
                }
            }
        }
        #endregion ColonneBdd

        #endregion Methode(s)
    }
}
