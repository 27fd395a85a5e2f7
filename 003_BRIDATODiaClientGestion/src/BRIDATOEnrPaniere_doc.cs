/*
 * Maps one PANIERE_DOC row to an object: private fields carry column attributes, and public
 * properties hand AjouteHistoriqueModification the backing field's name only when the stored value
 * changes. String setters turn null into an empty string, then either validate the value (ISO
 * dates, HHmm times, throwing before anything is stored) or cut it to a fixed length. Two int
 * columns hold combinations of the nested flag enums behind private properties, so callers use the
 * isOption, addOption and delOption methods, which change a local copy through BRIDATOBitMask and
 * write it back through the tracked setter. bReserve and bPrisEnCompte are computed from several
 * fields on each read.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// The class attribute ties this record to the PANIERE_DOC table, and getTypeBRIDATOTable names
    /// the matching table class.
    /// </summary>
    [BRIDATOAttributTableBdd("PANIERE_DOC", false, false)]
    public class BRIDATOEnrPaniere_doc : BRIDATOEnr
    {
        /// <summary>
        /// Error flags for a document. Every member after None is a distinct power of two, from 1
        /// up to 268435456 (2 to the 28th), so several can be stored together in the single int
        /// behind BtmErreur and all of them fit below int.MaxValue. The Description attribute on
        /// each member holds the message text, which can be read through reflection.
        /// </summary>
        public enum EnumErreur
        {
            /// <summary>
            /// None is zero, the value of a mask with no flag set and the value a fresh record's
            /// int starts with.
            /// </summary>
            [Description("Aucune Valeur")]
            None = 0,
            [Description("Aucun chemin de fichier à analyser renseigné")]
            Fichiercheminvid = 1,
            [Description("Le fichier à analyser est introuvable")]
            Fichierinexistan = 2,
            [Description("Erreur pendant l'initialisation du moteur Abbyy")]
            Moteurabbyy = 4,
            [Description("Err. d'initialisation des licences du moteur Abbyy")]
            Licenceabbyy = 8,
            [Description("Erreur : Le fichier d'entrée est corrompu")]
            Fichiercorrompu = 16,
            [Description("Le document contient trop de page")]
            Maxpagesatteint = 32,
            [Description("Erreur pendant le traitement du moteur Abbyy")]
            Abbyyprocess = 64,
            [Description("Le document ne comporte que des pages blanches")]
            Pagesblanchesseu = 128,
            [Description("Maximum document journalier atteint sur la panière")]
            Maxjournalierpan = 256,
            [Description("Maximum document journalier atteint sur la GED")]
            Maxjournalierged = 512,
            [Description("Erreur : mémoire insuffisante")]
            Memoire = 1024,
            [Description("Erreur pendant la récupération des pages")]
            Recuppages = 2048,
            [Description("Erreur pendant l'export du document PDF")]
            Export = 4096,
            [Description("Echec de la suppression du répertoire temporaire")]
            Suppressiontemp = 8192,
            [Description("Erreur : Le PDF est protégé")]
            Securise = 16384,
            [Description("Le document PDF n'est pas au format A4")]
            Format = 32768,
            /// <summary>
            /// Flags from 65536 upward do not fit in 16 bits, so any code that narrows BtmErreur,
            /// for example to a short, would lose them.
            /// </summary>
            [Description("Tiers non détecté")]
            Avtiersnondetect = 65536,
            [Description("Date de la facture non compatible avec l’exercice")]
            Avdatenoncompat = 131072,
            [Description("Facture (pièce) déjà existante")]
            Avfactexistedeja = 262144,
            [Description("Montant non reconnu")]
            Avmontantinconnu = 524288,
            [Description("Facture (pièce) non reconnue")]
            Avfactureinconnu = 1048576,
            [Description("Impossible de déterminer le journal")]
            Avjournalindeter = 2097152,
            [Description("Tiers inexistant dans la comptabilité")]
            Avtiersinexistan = 4194304,
            [Description("Impossible de déterminer le compte HT")]
            Avcpthtnonparam = 8388608,
            [Description("Impossible de déterminer le compte de TVA")]
            Avcpttvanonparam = 16777216,
            [Description("Le document contient plusieurs pages ")]
            Avnbpages = 33554432,
            [Description("Multifacture document à découper")]
            Avnbfacture = 67108864,
            [Description("Nombre de pages insuffisantes sur la licence")]
            Nbpageslicence = 134217728,
            [Description("Le service GED nécessite une mise à jour")]
            Licenceexpire = 268435456,

        }

        /// <summary>
        /// Document flags, also distinct powers of two (1 to 32), kept together in the int behind
        /// BtmType; Facture sits in the same mask as the "sent by" flags, so one document can carry
        /// a sender flag and Facture at the same time.
        /// </summary>
        public enum EnumType
        {
            [Description("Aucune Valeur")]
            None = 0,
            [Description("Envoyé par Xamance")]
            Xamance = 1,
            [Description("Envoyé par FTP")]
            Ftp = 2,
            [Description("Envoyé par iSuite")]
            Web = 4,
            [Description("Envoyé par Mobile")]
            Mobile = 8,
            [Description("Envoyé par DématBox")]
            Dematbox = 16,
            [Description("Facture Unique")]
            Facture = 32,
        }

        // attributs miroirs des champs en BDD

        [BRIDATOAttributRubriqueBdd("PDOC_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 34)]
        private long private_idId;
        /// <summary>
        /// Dates and times are kept as strings: the date and time setters accept only an empty
        /// string or a value that passes BRIDATODate or BRIDATOHeure validation, and these fields
        /// start empty rather than null.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PDOC_DATE_DEPOT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 180, 8)]
        private string private_dDateDepot = "";
        [BRIDATOAttributRubriqueBdd("PDOC_HEURE_DEPOT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 180, 4)]
        private string private_hHeureDepot = "";
        [BRIDATOAttributRubriqueBdd("PDOC_DATE_TRAITEMENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 34, 8)]
        private string private_dDateTraitement = "";
        [BRIDATOAttributRubriqueBdd("PDOC_HEURE_TRAITEMENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 34, 4)]
        private string private_hHeureTraitement = "";
        /// <summary>
        /// Together with private_dDateTraitement this field decides bPrisEnCompte; its setter keeps
        /// at most 10 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_TRAITEMENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 34, 10)]
        private string private_sColTraitement = "";
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 34)]
        private long private_idAdr;
        [BRIDATOAttributRubriqueBdd("PDOCBLOB_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 34)]
        private long private_idPdocblob;
        /// <summary>
        /// This is not a plain column: the foreign-key attribute links PANIERE_DOC.TIDEPOT_ID to
        /// TYPE_IDEPOT.TIDEPOT_ID, and the field holds the referenced record object rather than the
        /// id.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("type_idepots", "PANIERE_DOC.TIDEPOT_ID", "TYPE_IDEPOT.TIDEPOT_ID", 0, 152)]
        private BRIDATOEnrType_idepot private_oType_idepot;
        [BRIDATOAttributRubriqueBdd("PDOC_NOM_FICHIER", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 52, 100)]
        private string private_sNomFichier = "";
        /// <summary>
        /// Column PDOC_MEMO is exposed through the property s, whose setter caps the text at 65536
        /// characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PDOC_MEMO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 34, 65536)]
        private string private_s = "";
        [BRIDATOAttributRubriqueBdd("PDOC_I_OCR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 150)]
        private int private_iOcr;
        /// <summary>
        /// Unlike the date fields above, private_dhDateOcr and private_dhDateHeureCnx are only
        /// truncated to 14 characters by their setters; no format check is made.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PDOC_DATE_OCR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 150, 14)]
        private string private_dhDateOcr = "";
        /// <summary>
        /// Read by bReserve together with private_sColCnx, private_idAdrCnx and private_idWuserCnx.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PDOC_DATE_HEURE_CNX", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 150, 14)]
        private string private_dhDateHeureCnx = "";
        [BRIDATOAttributRubriqueBdd("PDOC_COL_CODE_CNX", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 150, 10)]
        private string private_sColCnx = "";
        /// <summary>
        /// This is the only field whose attribute passes ACDSQLConst.Maintenant; the others pass
        /// BddUndef or a literal.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PDOC_TIMESTP_PSYNC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Maintenant, true, false, 180)]
        private System.DateTime private_timestpPsync;
        [BRIDATOAttributRubriqueBdd("PDOC_I_TAILLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 220)]
        private int private_iTaille;
        [BRIDATOAttributRubriqueBdd("PDOC_B_COLLABPREVENU", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 301)]
        private bool private_bCollabprevenu;
        [BRIDATOAttributRubriqueBdd("PDOC_I_ORIGINE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 450)]
        private int private_iOrigine;
        [BRIDATOAttributRubriqueBdd("PDOC_ADR_ID_CNX", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 471)]
        private long private_idAdrCnx;
        [BRIDATOAttributRubriqueBdd("PDOC_WUSER_ID_CNX", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 471)]
        private long private_idWuserCnx;
        [BRIDATOAttributRubriqueBdd("DOCBACK_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 515)]
        private long private_idDocback;
        [BRIDATOAttributRubriqueBdd("PDOC_DOCBACK_INFOPAGE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 515, 100)]
        private string private_sDocbackInfopage = "";
        [BRIDATOAttributRubriqueBdd("PDOC_I_TRAITEMENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 515)]
        private int private_iTraitement;
        /// <summary>
        /// Raw flag ints: private_BtmType holds EnumType bits and private_BtmErreur holds
        /// EnumErreur bits, and both are read and written only through the private BtmType and
        /// BtmErreur properties.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PDOC_BTM_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 600)]
        private int private_BtmType;
        [BRIDATOAttributRubriqueBdd("PDOC_BTM_ERREUR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 600)]
        private int private_BtmErreur;
        /// <summary>
        /// These three attributes pass the literal "0" where the other fields pass BddUndef.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PDOC_I_DECOUPE", false, "0", true, false, 700)]
        private int private_iDecoupe;
        [BRIDATOAttributRubriqueBdd("PDOC_I_FACTUREX", false, "0", true, false, 700)]
        private int private_iFacturex;
        [BRIDATOAttributRubriqueBdd("PDOC_I_AVAC", false, "0", true, false, 700)]
        private int private_iAvac;
        [BRIDATOAttributRubriqueBdd("PDOC_I_NB_PAGES", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BddUndef, true, false, 1309)]
        private int private_iNbPages;

        // Propriétés
        public bool bReserve
        {
            // True only when the connection date-time string is non-empty and at least one of
            // these holds: sColCnx is non-empty, idAdrCnx is positive, or idWuserCnx is positive.
            // Example: dhDateHeureCnx set, sColCnx empty, idAdrCnx 5 and idWuserCnx 0 gives true;
            // clearing dhDateHeureCnx gives false whatever the other three hold.
            get
            {
                return !string.IsNullOrEmpty(dhDateHeureCnx) && (!string.IsNullOrEmpty(sColCnx)
                    || idAdrCnx > 0 || idWuserCnx > 0);
            }
        }

        /// <summary>
        /// True when both dDateTraitement and sColTraitement are non-empty. hHeureTraitement plays
        /// no part, so a record with a treatment date and code but no time still counts.
        /// </summary>
        public bool bPrisEnCompte
        {
            get
            {
                return !string.IsNullOrEmpty(dDateTraitement) && !string.IsNullOrEmpty(sColTraitement);
            }
        }

        /// <summary>
        /// This property has no column attribute, and its setter does not call
        /// AjouteHistoriqueModification, unlike the mapped properties; only code in the same
        /// assembly can assign it.
        /// </summary>
        public string traitement { get; internal set; }

        /// <summary>
        /// Gives public read-only access to the whole error mask as an int. For example, when
        /// Fichierinexistan and Format are both set it reads 2 + 32768 = 32770, while the tracked
        /// setter stays private.
        /// </summary>
        public int codeErreur
        {
            get
            {
                return BtmErreur;
            }
        }

        /// <summary>
        /// The field initialisers set every string field to empty, and numeric and flag fields get
        /// the language default of zero.
        /// </summary>
        public BRIDATOEnrPaniere_doc() : base()
        {
        }

        /// <summary>
        /// Pairs this record type with BRIDATOTablePaniere_doc.
        /// </summary>
        public override System.Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTablePaniere_doc);
        }

        /// <summary>
        /// Prints only the id, so two records that both still have id 0 print the same text.
        /// </summary>
        public override string ToString()
        {
            return private_idId.ToString();
        }

        // accesseurs

        public long idId
        {
            get
            {
                return private_idId;
            }
            // Like every setter in this class, this one compares the new value with the stored one
            // first, so assigning an unchanged value neither stores nor reports anything. The
            // argument passed to AjouteHistoriqueModification is the backing field's name, not the
            // property's.
            set
            {
                if (value != private_idId)
                {
                    private_idId = value;
                    AjouteHistoriqueModification(nameof(private_idId));
                }
            }
        }
        public long idAdr
        {
            get
            {
                return private_idAdr;
            }
            set
            {
                if (value != private_idAdr)
                {
                    private_idAdr = value;
                    AjouteHistoriqueModification(nameof(private_idAdr));
                }
            }
        }
        public long idPdocblob
        {
            get
            {
                return private_idPdocblob;
            }
            set
            {
                if (value != private_idPdocblob)
                {
                    private_idPdocblob = value;
                    AjouteHistoriqueModification(nameof(private_idPdocblob));
                }
            }
        }
        public string dDateDepot
        {
            get
            {
                return private_dDateDepot;
            }
            set
            {
                // Null and empty are both turned into "" before the comparison, so setting null on
                // an already empty field does nothing.
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_dDateDepot)
                {
                    // An empty string clears the date without validation; any other value must
                    // pass BRIDATODate.DateValide in ISO format, otherwise the exception is thrown
                    // before the field or the change history is touched.
                    if (!string.IsNullOrEmpty(value) && !BRIDATODate.DateValide(value, BRIDATODate.Format.ISO))
                        throw new BRIDATOEnrExceptionDateInvalide("Date invalide (date de dépot) ");
                    private_dDateDepot = value;
                    AjouteHistoriqueModification(nameof(private_dDateDepot));
                }
            }
        }
        public string hHeureDepot
        {
            get
            {
                return private_hHeureDepot;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_hHeureDepot)
                {
                    // Same rule as the date setter, but checked against the HHmm format; an
                    // invalid time leaves private_hHeureDepot as it was.
                    if (!string.IsNullOrEmpty(value) && !BRIDATOHeure.HeureValide(value, BRIDATOHeure.Format.HHmm))
                        throw new BRIDATOEnrExceptionHeureInvalide("Heure  invalide (heure de dépot) ");
                    private_hHeureDepot = value;
                    AjouteHistoriqueModification(nameof(private_hHeureDepot));
                }
            }
        }
        public string dDateTraitement
        {
            get
            {
                return private_dDateTraitement;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_dDateTraitement)
                {
                    // Validation works as in dDateDepot; on failure the old date is kept, so
                    // bPrisEnCompte does not change.
                    if (!string.IsNullOrEmpty(value) && !BRIDATODate.DateValide(value, BRIDATODate.Format.ISO))
                        throw new BRIDATOEnrExceptionDateInvalide("Date invalide (date de traitement) ");
                    private_dDateTraitement = value;
                    AjouteHistoriqueModification(nameof(private_dDateTraitement));
                }
            }
        }
        public string hHeureTraitement
        {
            get
            {
                return private_hHeureTraitement;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_hHeureTraitement)
                {
                    // Times use HHmm here too, and hHeureTraitement has no effect on
                    // bPrisEnCompte.
                    if (!string.IsNullOrEmpty(value) && !BRIDATOHeure.HeureValide(value, BRIDATOHeure.Format.HHmm))
                        throw new BRIDATOEnrExceptionHeureInvalide("Heure  invalide (heure de traitement) ");
                    private_hHeureTraitement = value;
                    AjouteHistoriqueModification(nameof(private_hHeureTraitement));
                }
            }
        }
        public string sColTraitement
        {
            get
            {
                return private_sColTraitement;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sColTraitement)
                {
                    // Values longer than 10 characters are cut to their first 10 rather than
                    // rejected; an 11-character value keeps characters 0 to 9.
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sColTraitement = value;
                    AjouteHistoriqueModification(nameof(private_sColTraitement));
                }
            }
        }
        public BRIDATOEnrType_idepot oType_idepot
        {
            get
            {
                return private_oType_idepot;
            }
            set
            {
                // The comparison uses the != operator of the record type, so a different object
                // for the same TYPE_IDEPOT row counts as a change unless that type overloads the
                // operator.
                if (value != private_oType_idepot)
                {
                    private_oType_idepot = value;
                    AjouteHistoriqueModification(nameof(private_oType_idepot));
                }
            }
        }
        public string sNomFichier
        {
            get
            {
                return private_sNomFichier;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sNomFichier)
                {
                    // File names over 100 characters keep only their first 100, so two long names
                    // that share that prefix end up equal.
                    if (!string.IsNullOrEmpty(value) && value.Length > 100)
                        value = value.Substring(0, 100);
                    private_sNomFichier = value;
                    AjouteHistoriqueModification(nameof(private_sNomFichier));
                }
            }
        }
        public string s
        {
            get
            {
                return private_s;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_s)
                {
                    // The memo is capped at 65536 characters rather than rejected.
                    if (!string.IsNullOrEmpty(value) && value.Length > 65536)
                        value = value.Substring(0, 65536);
                    private_s = value;
                    AjouteHistoriqueModification(nameof(private_s));
                }
            }
        }
        public int iOcr
        {
            get
            {
                return private_iOcr;
            }
            set
            {
                if (value != private_iOcr)
                {
                    private_iOcr = value;
                    AjouteHistoriqueModification(nameof(private_iOcr));
                }
            }
        }
        public string dhDateOcr
        {
            get
            {
                return private_dhDateOcr;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_dhDateOcr)
                {
                    // Only the length is enforced here: the first 14 characters are kept, and no
                    // date-time format check runs, unlike dDateDepot.
                    if (!string.IsNullOrEmpty(value) && value.Length > 14)
                        value = value.Substring(0, 14);
                    private_dhDateOcr = value;
                    AjouteHistoriqueModification(nameof(private_dhDateOcr));
                }
            }
        }
        public string dhDateHeureCnx
        {
            get
            {
                return private_dhDateHeureCnx;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_dhDateHeureCnx)
                {
                    // Truncated like dhDateOcr; bReserve checks first whether this value is empty.
                    if (!string.IsNullOrEmpty(value) && value.Length > 14)
                        value = value.Substring(0, 14);
                    private_dhDateHeureCnx = value;
                    AjouteHistoriqueModification(nameof(private_dhDateHeureCnx));
                }
            }
        }
        public string sColCnx
        {
            get
            {
                return private_sColCnx;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sColCnx)
                {
                    // Cut to 10 characters; a non-empty value here is one of the three
                    // alternatives that let bReserve return true.
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sColCnx = value;
                    AjouteHistoriqueModification(nameof(private_sColCnx));
                }
            }
        }
        public System.DateTime timestpPsync
        {
            get
            {
                return private_timestpPsync;
            }
            set
            {
                // DateTime equality compares ticks only, so two values that differ only in Kind
                // are treated as equal and nothing is recorded.
                if (value != private_timestpPsync)
                {
                    private_timestpPsync = value;
                    AjouteHistoriqueModification(nameof(private_timestpPsync));
                }
            }
        }
        public int iTaille
        {
            get
            {
                return private_iTaille;
            }
            set
            {
                if (value != private_iTaille)
                {
                    private_iTaille = value;
                    AjouteHistoriqueModification(nameof(private_iTaille));
                }
            }
        }
        public bool bCollabprevenu
        {
            get
            {
                return private_bCollabprevenu;
            }
            set
            {
                if (value != private_bCollabprevenu)
                {
                    private_bCollabprevenu = value;
                    AjouteHistoriqueModification(nameof(private_bCollabprevenu));
                }
            }
        }
        public int iOrigine
        {
            get
            {
                return private_iOrigine;
            }
            set
            {
                if (value != private_iOrigine)
                {
                    private_iOrigine = value;
                    AjouteHistoriqueModification(nameof(private_iOrigine));
                }
            }
        }
        public long idAdrCnx
        {
            get
            {
                return private_idAdrCnx;
            }
            set
            {
                // bReserve counts this id only when it is greater than zero, so zero or a negative
                // value behaves like no id.
                if (value != private_idAdrCnx)
                {
                    private_idAdrCnx = value;
                    AjouteHistoriqueModification(nameof(private_idAdrCnx));
                }
            }
        }
        public long idWuserCnx
        {
            get
            {
                return private_idWuserCnx;
            }
            set
            {
                if (value != private_idWuserCnx)
                {
                    private_idWuserCnx = value;
                    AjouteHistoriqueModification(nameof(private_idWuserCnx));
                }
            }
        }
        public long idDocback
        {
            get
            {
                return private_idDocback;
            }
            set
            {
                if (value != private_idDocback)
                {
                    private_idDocback = value;
                    AjouteHistoriqueModification(nameof(private_idDocback));
                }
            }
        }
        public string sDocbackInfopage
        {
            get
            {
                return private_sDocbackInfopage;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sDocbackInfopage)
                {
                    // Truncated to 100 characters, in the same way as sNomFichier.
                    if (!string.IsNullOrEmpty(value) && value.Length > 100)
                        value = value.Substring(0, 100);
                    private_sDocbackInfopage = value;
                    AjouteHistoriqueModification(nameof(private_sDocbackInfopage));
                }
            }
        }
        public int iTraitement
        {
            get
            {
                return private_iTraitement;
            }
            set
            {
                if (value != private_iTraitement)
                {
                    private_iTraitement = value;
                    AjouteHistoriqueModification(nameof(private_iTraitement));
                }
            }
        }

        /// <summary>
        /// Private, so the mask changes one flag at a time through addOptionType and delOptionType;
        /// unlike BtmErreur, it has no public read-only view.
        /// </summary>
        private int BtmType
        {
            get
            {
                return private_BtmType;
            }
            set
            {
                if (value != private_BtmType)
                {
                    private_BtmType = value;
                    AjouteHistoriqueModification(nameof(private_BtmType));
                }
            }
        }
        /// <summary>
        /// True when the given flag is present; passing several combined flags depends on how
        /// BRIDATOBitMask.IsSet treats a mask.
        /// </summary>
        public bool isOptionType(EnumType myenum)
        {
            // Casting the int to EnumType never fails, even when the int holds bits that no member
            // names.
            return BRIDATOBitMask.IsSet((EnumType)BtmType, myenum);
        }
        /// <summary>
        /// Works on a local copy because a property cannot be passed by ref. Writing the copy back
        /// through BtmType runs the change check and the history call, and nothing is recorded when
        /// the resulting int equals the old one.
        /// </summary>
        public void addOptionType(EnumType myenum)
        {
            EnumType x = (EnumType)BtmType;
            BRIDATOBitMask.Set(ref x, myenum);
            BtmType = (int)x;
        }
        /// <summary>
        /// Mirror of addOptionType using BRIDATOBitMask.Unset, with the same copy and write-back so
        /// that change tracking still runs.
        /// </summary>
        public void delOptionType(EnumType myenum)
        {
            EnumType x = (EnumType)BtmType;
            BRIDATOBitMask.Unset(ref x, myenum);
            BtmType = (int)x;
        }

        /// <summary>
        /// Holds EnumErreur bits; only the error option methods write it, and codeErreur exposes it
        /// for reading.
        /// </summary>
        private int BtmErreur
        {
            get
            {
                return private_BtmErreur;
            }
            set
            {
                if (value != private_BtmErreur)
                {
                    private_BtmErreur = value;
                    AjouteHistoriqueModification(nameof(private_BtmErreur));
                }
            }
        }
        /// <summary>
        /// Error counterpart of isOptionType: it tests one EnumErreur flag against BtmErreur.
        /// </summary>
        public bool isOptionErreur(EnumErreur myenum)
        {
            return BRIDATOBitMask.IsSet((EnumErreur)BtmErreur, myenum);
        }
        /// <summary>
        /// Adds an error flag through a local copy. Because each failure has its own bit, several
        /// failures can be recorded on one document.
        /// </summary>
        public void addOptionErreur(EnumErreur myenum)
        {
            EnumErreur x = (EnumErreur)BtmErreur;
            BRIDATOBitMask.Set(ref x, myenum);
            BtmErreur = (int)x;
        }
        /// <summary>
        /// Clears one error flag; a mask with no bits left reads 0 through codeErreur, which is the
        /// value of EnumErreur.None.
        /// </summary>
        public void delOptionErreur(EnumErreur myenum)
        {
            EnumErreur x = (EnumErreur)BtmErreur;
            BRIDATOBitMask.Unset(ref x, myenum);
            BtmErreur = (int)x;
        }

        /// <summary>
        /// iDecoupe, iFacturex and iAvac are plain tracked ints with no range check, so any value,
        /// including a negative one, is stored.
        /// </summary>
        public int iDecoupe
        {
            get
            {
                return private_iDecoupe;
            }
            set
            {
                if (value != private_iDecoupe)
                {
                    private_iDecoupe = value;
                    AjouteHistoriqueModification(nameof(private_iDecoupe));
                }
            }
        }

        public int iFacturex
        {
            get
            {
                return private_iFacturex;
            }
            set
            {
                if (value != private_iFacturex)
                {
                    private_iFacturex = value;
                    AjouteHistoriqueModification(nameof(private_iFacturex));
                }
            }
        }

        public int iAvac
        {
            get
            {
                return private_iAvac;
            }
            set
            {
                if (value != private_iAvac)
                {
                    private_iAvac = value;
                    AjouteHistoriqueModification(nameof(private_iAvac));
                }
            }
        }

        /// <summary>
        /// The page count is stored as given; this setter does not touch the Maxpagesatteint or
        /// Avnbpages error flags.
        /// </summary>
        public int iNbPages
        {
            get
            {
                return private_iNbPages;
            }
            set
            {
                if (value != private_iNbPages)
                {
                    private_iNbPages = value;
                    AjouteHistoriqueModification(nameof(private_iNbPages));
                }
            }
        }

    }//BRIDATOEnrPaniere_doc

}//BRIDATO.DiaClient.Gestion
