/*
 * Describes the fields placed on a tab of the address form and resolves each one's column
 * description. BRIDATOEnrChamp holds one stored field with its layout, and BRIDATOEnrStructbase
 * holds one column of STRUCTBASE; their setters record changed fields by name through
 * AjouteHistoriqueModification. BRIDATOTableChamp.getChampsOnglet loads a tab's fields and looks
 * each one up, first in the address field parameters and then, through a fixed name mapping, in
 * the ADRESSE structure. It stores the match as a BRIDATOStructureChamps, and fields that match
 * neither source are left out of the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.DiaClient.Gestion.Dossier.InfoPlus.Enum;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Flat description of a column as shown in a form, filled from either of two sources. It has
    /// no change tracking, and its public fields can be rewritten afterwards, as getChampsOnglet
    /// does when it turns the genre field into a list.
    /// </summary>
    public class BRIDATOStructureChamps
    {
        public string table;
        public string rubrique;
        public string nom;
        public string libelle;
        public Int32 longeur;
        public Int32 type;
        public string masque;
        public string aide;
        public Int32 ordre;
        public BRIDATOEnumMetatype metatype;
        public string formule;
        public Boolean securisable;
        public Boolean obligatoire;

        /// <summary>
        /// Built from a field parameter record: the name and metatype come from that record, with
        /// the integer metatype cast to the enum as is; securisable is not read here, so it stays
        /// false.
        /// </summary>
        public BRIDATOStructureChamps(BRIDATOEnrStructbase_chpparam chpparam)
        {
            this.table = chpparam.sTable;
            this.rubrique = chpparam.sRubrique;
            this.nom = chpparam.sNom;
            this.libelle = chpparam.sLibelle;
            this.longeur = chpparam.iLongueur;
            this.type = chpparam.iType;
            this.masque = chpparam.sMasque;
            this.aide = chpparam.sAide;
            this.ordre = chpparam.iOrdre;
            this.metatype = (BRIDATOEnumMetatype)chpparam.iMetatype;
            this.formule = chpparam.sFormule;
            this.obligatoire = chpparam.bObligatoire;
        }
        /// <summary>
        /// Built from a STRUCTBASE column: nom is the column name itself, metatype is always
        /// ChampSaisie, and obligatoire stays false because this record has no such value.
        /// </summary>
        public BRIDATOStructureChamps(BRIDATOEnrStructbase chpparam)
        {
            this.table = chpparam.sTable;
            this.rubrique = chpparam.sRubrique;
            this.nom = this.rubrique;
            this.libelle = chpparam.sLibelle;
            this.longeur = chpparam.iLongueur;
            this.type = chpparam.iType;
            this.masque = chpparam.sMasque;
            this.aide = chpparam.sAide;
            this.ordre = chpparam.iOrdre;
            this.metatype = BRIDATOEnumMetatype.ChampSaisie;
            this.securisable = chpparam.bSecurisable;
        }
    }

    [BRIDATOAttributTableBdd("CHAMP", false, false)]
    public class BRIDATOEnrChamp : BRIDATOEnr
    {
        /// <summary>
        /// Not mapped by an attribute, unlike the fields below. It stays null until getChampsOnglet
        /// finds a description, and that null decides whether the field is returned.
        /// </summary>
        public BRIDATOStructureChamps structure;

        /// <summary>
        /// CHP_ID is the only column in this record passed true as the second attribute argument;
        /// ToString returns it.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("CHP_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 0)]
        private long private_idId = 0;
        [BRIDATOAttributRubriqueBdd("ONGLET_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 0)]
        private long private_idOnglet = 0;
        [BRIDATOAttributRubriqueBdd("CHP_I_X", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 0)]
        private Int32 private_iX = 0;
        [BRIDATOAttributRubriqueBdd("CHP_I_Y", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 0)]
        private Int32 private_iY = 0;
        [BRIDATOAttributRubriqueBdd("CHP_I_LARGEUR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 0)]
        private Int32 private_iLargeur = 0;
        [BRIDATOAttributRubriqueBdd("CHP_I_HAUTEUR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 0)]
        private Int32 private_iHauteur = 0;
        [BRIDATOAttributRubriqueBdd("CHP_I_ANCRAGE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 0)]
        private Int32 private_iAncrage = 0;
        [BRIDATOAttributRubriqueBdd("CHP_I_TAUX_LARGEUR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 0)]
        private Int32 private_iTauxLargeur = 0;
        [BRIDATOAttributRubriqueBdd("CHP_I_TAUX_DROITE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 0)]
        private Int32 private_iTauxDroite = 0;
        [BRIDATOAttributRubriqueBdd("CHP_I_TAUX_HAUTEUR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 0)]
        private Int32 private_iTauxHauteur = 0;
        [BRIDATOAttributRubriqueBdd("CHP_I_TAUX_BAS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 0)]
        private Int32 private_iTauxBas = 0;
        [BRIDATOAttributRubriqueBdd("CHP_I_NUMTAB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 7, 0)]
        private Int32 private_iNumtab = 0;
        [BRIDATOAttributRubriqueBdd("CHP_I_LARGEURLIB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 515, 0)]
        private Int32 private_iLargeurlib = 0;
        [BRIDATOAttributRubriqueBdd("CHP_NOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 100)]
        private String private_sNom = "";
        [BRIDATOAttributRubriqueBdd("CHP_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 100)]
        private String private_sLibelle = "";
        [BRIDATOAttributRubriqueBdd("CHP_BULLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 3, 100)]
        private String private_sBulle = "";
        [BRIDATOAttributRubriqueBdd("CHP_RUBRIQUE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 8, 100)]
        private String private_sRubrique = "";

        /// <summary>
        /// Leaves every field at its initializer: ids and numbers at 0, strings empty.
        /// </summary>
        public BRIDATOEnrChamp()
        {
        }

        /// <summary>
        /// Ties this record type to BRIDATOTableChamp.
        /// </summary>
        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableChamp);
        }

        /// <summary>
        /// Returns only the id, for example "42", not the name or label.
        /// </summary>
        public override String ToString()
        {
            return private_idId.ToString();
        }
        /// <summary>
        /// Like every setter in this record, it calls AjouteHistoriqueModification only when the
        /// value differs. It passes the backing field's name rather than the property's, and
        /// assigning the current value leaves the record unmarked.
        /// </summary>
        public Int64 idId
        {
            get
            {
                return private_idId;
            }
            set
            {
                if (value != private_idId)
                {
                    private_idId = value;
                    this.AjouteHistoriqueModification("private_idId");
                }
            }
        }
        /// <summary>
        /// Null becomes empty, and a value over 100 characters keeps its first 100, so a
        /// 130-character name is stored as its first 100. The comparison uses the value before
        /// truncation, so a long value whose first 100 characters equal the stored name still
        /// records a change.
        /// </summary>
        public string sNom
        {
            get
            {
                return private_sNom;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_sNom)
                {
                    if ((!String.IsNullOrEmpty(value)) && (value.Length > 100))
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sNom = value;

                    this.AjouteHistoriqueModification("private_sNom");
                }
            }
        }
        /// <summary>
        /// The tab the field belongs to; getChampsOnglet selects on ONGLET_ID with this value.
        /// </summary>
        public Int64 idOnglet
        {
            get
            {
                return private_idOnglet;
            }
            set
            {
                if (value != private_idOnglet)
                {
                    private_idOnglet = value;
                    this.AjouteHistoriqueModification("private_idOnglet");
                }
            }
        }
        /// <summary>
        /// Same rules as sNom: null becomes empty, the value is cut at 100 characters, and a change
        /// is recorded only when the incoming value differs.
        /// </summary>
        public string sLibelle
        {
            get
            {
                return private_sLibelle;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_sLibelle)
                {
                    if ((!String.IsNullOrEmpty(value)) && (value.Length > 100))
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sLibelle = value;

                    this.AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
        /// <summary>
        /// Same rules as sNom.
        /// </summary>
        public string sBulle
        {
            get
            {
                return private_sBulle;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_sBulle)
                {
                    if ((!String.IsNullOrEmpty(value)) && (value.Length > 100))
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sBulle = value;

                    this.AjouteHistoriqueModification("private_sBulle");
                }
            }
        }
        /// <summary>
        /// iX through iTauxBas are plain integers with no range check, so negative values are
        /// stored as given.
        /// </summary>
        public Int32 iX
        {
            get
            {
                return private_iX;
            }
            set
            {
                if (value != private_iX)
                {
                    private_iX = value;
                    this.AjouteHistoriqueModification("private_iX");
                }
            }
        }
        /// <summary>
        /// Same change-only recording as iX.
        /// </summary>
        public Int32 iY
        {
            get
            {
                return private_iY;
            }
            set
            {
                if (value != private_iY)
                {
                    private_iY = value;
                    this.AjouteHistoriqueModification("private_iY");
                }
            }
        }
        /// <summary>
        /// Width, height and anchor are stored as given, with no range check.
        /// </summary>
        public Int32 iLargeur
        {
            get
            {
                return private_iLargeur;
            }
            set
            {
                if (value != private_iLargeur)
                {
                    private_iLargeur = value;
                    this.AjouteHistoriqueModification("private_iLargeur");
                }
            }
        }
        public Int32 iHauteur
        {
            get
            {
                return private_iHauteur;
            }
            set
            {
                if (value != private_iHauteur)
                {
                    private_iHauteur = value;
                    this.AjouteHistoriqueModification("private_iHauteur");
                }
            }
        }
        public Int32 iAncrage
        {
            get
            {
                return private_iAncrage;
            }
            set
            {
                if (value != private_iAncrage)
                {
                    private_iAncrage = value;
                    this.AjouteHistoriqueModification("private_iAncrage");
                }
            }
        }
        /// <summary>
        /// The four Taux properties follow the same change-only rule; nothing links them to the
        /// width or height values.
        /// </summary>
        public Int32 iTauxLargeur
        {
            get
            {
                return private_iTauxLargeur;
            }
            set
            {
                if (value != private_iTauxLargeur)
                {
                    private_iTauxLargeur = value;
                    this.AjouteHistoriqueModification("private_iTauxLargeur");
                }
            }
        }
        public Int32 iTauxDroite
        {
            get
            {
                return private_iTauxDroite;
            }
            set
            {
                if (value != private_iTauxDroite)
                {
                    private_iTauxDroite = value;
                    this.AjouteHistoriqueModification("private_iTauxDroite");
                }
            }
        }
        public Int32 iTauxHauteur
        {
            get
            {
                return private_iTauxHauteur;
            }
            set
            {
                if (value != private_iTauxHauteur)
                {
                    private_iTauxHauteur = value;
                    this.AjouteHistoriqueModification("private_iTauxHauteur");
                }
            }
        }
        public Int32 iTauxBas
        {
            get
            {
                return private_iTauxBas;
            }
            set
            {
                if (value != private_iTauxBas)
                {
                    private_iTauxBas = value;
                    this.AjouteHistoriqueModification("private_iTauxBas");
                }
            }
        }
        /// <summary>
        /// Stored as given; only a change records the field.
        /// </summary>
        public Int32 iNumtab
        {
            get
            {
                return private_iNumtab;
            }
            set
            {
                if (value != private_iNumtab)
                {
                    private_iNumtab = value;
                    this.AjouteHistoriqueModification("private_iNumtab");
                }
            }
        }
        /// <summary>
        /// getChampsOnglet rewrites this value while resolving structures. Because it goes through
        /// this setter, each rewrite that changes the value is recorded as a modification of
        /// private_sRubrique.
        /// </summary>
        public string sRubrique
        {
            get
            {
                return private_sRubrique;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_sRubrique)
                {
                    if ((!String.IsNullOrEmpty(value)) && (value.Length > 100))
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sRubrique = value;

                    this.AjouteHistoriqueModification("private_sRubrique");
                }
            }
        }
        public Int32 iLargeurlib
        {
            get
            {
                return private_iLargeurlib;
            }
            set
            {
                if (value != private_iLargeurlib)
                {
                    private_iLargeurlib = value;
                    this.AjouteHistoriqueModification("private_iLargeurlib");
                }
            }
        }
    }

    /// <summary>
    /// One column of STRUCTBASE. Unlike BRIDATOEnrChamp, its string setters neither replace null
    /// nor truncate, and its string fields start null rather than empty.
    /// </summary>
    [BRIDATOAttributTableBdd("STRUCTBASE", false, false)]
    public class BRIDATOEnrStructbase : BRIDATOEnr
    {
        /// <summary>
        /// The key is computed in SQL as table, '$', column, for example ADRESSE$ADR_CODE. It is
        /// the only field here passed true as the second attribute argument and false as the
        /// fourth.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("CONCAT(STR_TABLE,'$',STR_RUBRIQUE)", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, false, false, 0, 0)]
        private string private_Fake;
        [BRIDATOAttributRubriqueBdd("STR_TABLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 0, 0)]
        private string private_sTable;
        [BRIDATOAttributRubriqueBdd("STR_RUBRIQUE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 0, 0)]
        private string private_sRubrique;
        [BRIDATOAttributRubriqueBdd("STR_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 0, 0)]
        private string private_sLibelle;
        [BRIDATOAttributRubriqueBdd("STR_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 0, 0)]
        private Int32 private_iType;
        [BRIDATOAttributRubriqueBdd("STR_LONGUEUR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 0, 0)]
        private Int32 private_iLongueur;
        [BRIDATOAttributRubriqueBdd("STR_MASQUE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 0, 0)]
        private string private_sMasque;
        [BRIDATOAttributRubriqueBdd("STR_AIDE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 0, 0)]
        private string private_sAide;
        [BRIDATOAttributRubriqueBdd("STR_I_ORDRE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 0, 0)]
        private Int32 private_iOrdre;
        [BRIDATOAttributRubriqueBdd("STR_B_SECURISABLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.RIEN, true, false, 40, 0)]
        private Boolean private_bSecurisable;

        public BRIDATOEnrStructbase()
        {
        }

        /// <summary>
        /// Ties this record type to BRIDATOTableStructbase, whose getStructure result
        /// getChampsOnglet looks up by column name.
        /// </summary>
        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableStructbase);
        }
        /// <summary>
        /// The setter discards the value, so the key can only come from the query.
        /// </summary>
        public string Fake
        {
            get
            {
                return private_Fake;
            }
            set
            {
            }
        }
        /// <summary>
        /// No null handling or truncation here; a change is recorded only when the value differs.
        /// </summary>
        public string sTable
        {
            get
            {
                return private_sTable;
            }
            set
            {
                if (value != private_sTable)
                {
                    private_sTable = value;
                    this.AjouteHistoriqueModification("private_sTable");
                }
            }
        }
        /// <summary>
        /// Together with sTable this forms the Fake key, but changing either one here does not
        /// update Fake.
        /// </summary>
        public string sRubrique
        {
            get
            {
                return private_sRubrique;
            }
            set
            {
                if (value != private_sRubrique)
                {
                    private_sRubrique = value;
                    this.AjouteHistoriqueModification("private_sRubrique");
                }
            }
        }
        /// <summary>
        /// Copied as is to libelle of BRIDATOStructureChamps, so it can be null there.
        /// </summary>
        public string sLibelle
        {
            get
            {
                return private_sLibelle;
            }
            set
            {
                if (value != private_sLibelle)
                {
                    private_sLibelle = value;
                    this.AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
        public Int32 iType
        {
            get
            {
                return private_iType;
            }
            set
            {
                if (value != private_iType)
                {
                    private_iType = value;
                    this.AjouteHistoriqueModification("private_iType");
                }
            }
        }
        public Int32 iLongueur
        {
            get
            {
                return private_iLongueur;
            }
            set
            {
                if (value != private_iLongueur)
                {
                    private_iLongueur = value;
                    this.AjouteHistoriqueModification("private_iLongueur");
                }
            }
        }
        public string sMasque
        {
            get
            {
                return private_sMasque;
            }
            set
            {
                if (value != private_sMasque)
                {
                    private_sMasque = value;
                    this.AjouteHistoriqueModification("private_sMasque");
                }
            }
        }
        public string sAide
        {
            get
            {
                return private_sAide;
            }
            set
            {
                if (value != private_sAide)
                {
                    private_sAide = value;
                    this.AjouteHistoriqueModification("private_sAide");
                }
            }
        }
        public Int32 iOrdre
        {
            get
            {
                return private_iOrdre;
            }
            set
            {
                if (value != private_iOrdre)
                {
                    private_iOrdre = value;
                    this.AjouteHistoriqueModification("private_iOrdre");
                }
            }
        }
        /// <summary>
        /// Feeds securisable of BRIDATOStructureChamps when the structure is built from this
        /// record.
        /// </summary>
        public Boolean bSecurisable
        {
            get
            {
                return private_bSecurisable;
            }
            set
            {
                if (value != private_bSecurisable)
                {
                    private_bSecurisable = value;
                    this.AjouteHistoriqueModification("private_bSecurisable");
                }
            }
        }
    }

    /// <summary>
    /// Table of form fields; beyond the base table, it adds only the per-tab loading that resolves
    /// each field's description.
    /// </summary>
    class BRIDATOTableChamp : BRIDATOTable<BRIDATOEnrChamp>
    {
        /// <summary>
        /// Selects the tab's fields, then resolves each one. The parameter dictionary is tried
        /// first with sRubrique; when that is empty or not found, the control name picks a column
        /// of ADRESSE. For example, txt_adr_ville with no parameter entry becomes TXT_ADR_VILLE,
        /// gets sRubrique ADR_VILLE, and, if ADRESSE has that column, receives a STRUCTBASE
        /// description with metatype ChampSaisie.
        /// </summary>
        public BRIDATOEnrChamp[] getChampsOnglet(Int64 OngletId)
        {
            SQLSelectEnregistrements("ONGLET_ID=" + OngletId.ToString());

            // Both dictionaries are built only when the tab has at least one field.
            if (premierEnregistrementExist())
            {
                BRIDATOTableChpparam_adresse tchp = new BRIDATOTableChpparam_adresse(cnx);
                Dictionary<string, BRIDATOEnrStructbase_chpparam> structurechampsparam = tchp.Champs;

                BRIDATOTableStructbase ttrs = new BRIDATOTableStructbase(cnx);
                Dictionary<string, BRIDATOEnrStructbase> structure = ttrs.getStructure("ADRESSE");

                foreach (BRIDATOEnrChamp champ in enregistrements)
                {
                    BRIDATOEnrStructbase_chpparam chpparam;
                    // The first test short-circuits, so an empty sRubrique never reaches
                    // TryGetValue; chpparam is used only in the else branch, where the lookup
                    // succeeded.
                    if (String.IsNullOrEmpty(champ.sRubrique) || (structurechampsparam.TryGetValue(champ.sRubrique, out chpparam) == false))
                    {
                        // The name is upper-cased first, so the match ignores case; names outside
                        // this list clear sRubrique.
                        switch (champ.sNom.ToUpper())
                        {
                            case "TXT_ADR_CODE": champ.sRubrique = "ADR_CODE"; break;
                            case "TXT_ADR_TEL1": champ.sRubrique = "ADR_TEL1"; break;
                            case "TXT_ADR_TEL2": champ.sRubrique = "ADR_TEL2"; break;
                            case "TXT_ADR_ADR1": champ.sRubrique = "ADR_ADR1"; break;
                            case "TXT_ADR_ADR2": champ.sRubrique = "ADR_ADR2"; break;
                            // This control maps to POSTAL_CODE, not to a column prefixed ADR_ like
                            // the others.
                            case "TXT_ADR_CODPOST": champ.sRubrique = "POSTAL_CODE"; break;
                            case "TXT_ADR_VILLE": champ.sRubrique = "ADR_VILLE"; break;
                            case "TXT_ADR_EMAIL": champ.sRubrique = "ADR_EMAIL"; break;
                            case "CBO_GENRE": champ.sRubrique = "GENRE_CODE"; break;
                            default: champ.sRubrique = "";
                                break;
                        }
                        BRIDATOEnrStructbase r;
                        // A miss here leaves structure null, so the field is dropped at the end.
                        if (structure.TryGetValue(champ.sRubrique, out r))
                        {
                            champ.structure = new BRIDATOStructureChamps(r);
                            // The genre combo keeps its STRUCTBASE description but is switched to
                            // the Liste metatype; every other mapped field stays ChampSaisie.
                            if (champ.sNom.ToUpper() == "CBO_GENRE")
                            {
                                champ.sRubrique = "GENRE_CODE";
                                champ.structure.metatype = BRIDATOEnumMetatype.Liste;
                            }
                        }
                    }
                    else
                    {
                        // A parameter entry takes precedence over the fixed mapping and brings its
                        // own metatype and mandatory flag.
                        champ.structure = new BRIDATOStructureChamps(chpparam);
                    }
                }
            }
            // Only fields with a resolved structure are returned, in the order the selection
            // loaded them.
            return enregistrements.Where(T => T.structure != null).ToArray();
        }

        /// <summary>
        /// A call with only the connection binds to this public constructor rather than to the
        /// internal one with a default argument.
        /// </summary>
        public BRIDATOTableChamp(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {
        }
        internal BRIDATOTableChamp(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }

        /// <summary>
        /// Returns the record type named as the generic argument.
        /// </summary>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrChamp);
        }
    }
}
