/*
 * Maps one row of the DOCUMENT table to an object: name, type, original file name, size, a memo
 * text, creation, modification and event dates, and four flags. It also holds a collaborator code
 * with a connection date and hour, and two links to BRIDATOEnrCollab. Dates and hours are kept as
 * fixed-length text (8 for a date, 4 for an hour, 14 for creation) rather than DateTime, and each
 * text setter turns null or empty into "" and cuts to that length. Every setter stores the value
 * and calls AjouteHistoriqueModification with the backing field's name only when the value
 * differs; the two collaborator links compare by reference.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Document de la GED (table DOCUMENT, variante DOCUMENT_ARCHIVE) : nom, type, taille, dates, auteur
    /// (COL_CODE) et dernier modificateur (COL_CODE_MODIF), drapeaux de validation et de diffusion, réservation
    /// (collaborateur, date et heure de connexion). Une ligne DOC_ARBO_ADR range le document dans un dossier.
    /// </summary>
    [BRIDATOAttributTableBdd("DOCUMENT", true, false)]
    public class BRIDATOEnrDocument : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("DOC_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("DOC_NOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 255)]
        private string private_sNom = "";
        [BRIDATOAttributRubriqueBdd("DOC_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 20)]
        private string private_sType = "";
        [BRIDATOAttributRubriqueBdd("DOC_NOMFIC_ORIGINE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 255)]
        private string private_sNomficOrigine = "";
        /// <summary>
        /// DOC_I_TAILLE is held in a long, so values above the int maximum of 2147483647 fit.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DOC_I_TAILLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idTaille;
        /// <summary>
        /// DOC_MEMO is backed by private_s and exposed as s; its limit of 65536 characters is far
        /// above the other text columns, and the setter cuts anything longer to that length.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DOC_MEMO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 65536)]
        private string private_s = "";
        /// <summary>
        /// The creation stamp allows 14 characters, while modification is split into an 8-character
        /// date and a 4-character hour in two columns.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DOC_DATE_CREAT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 14)]
        private string private_dhDateCreat = "";
        /// <summary>
        /// Updating the modification time means setting both dDateModif and hHeureModif; each
        /// setter reports only its own field, so setting one alone leaves the other as it was.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DOC_DATE_MODIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private string private_dDateModif = "";
        [BRIDATOAttributRubriqueBdd("DOC_HEURE_MODIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 4)]
        private string private_hHeureModif = "";
        [BRIDATOAttributRubriqueBdd("DOC_DATE_ARCHIVE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private string private_dDateArchive = "";
        /// <summary>
        /// Archive, print, fax, mail and validation dates each take 8 characters; "" is what a
        /// setter stores for null or empty input.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DOC_DATE_IMPRIME", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private string private_dDateImprime = "";
        [BRIDATOAttributRubriqueBdd("DOC_DATE_FAX", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private string private_dDateFax = "";
        [BRIDATOAttributRubriqueBdd("DOC_DATE_MAIL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private string private_dDateMail = "";
        [BRIDATOAttributRubriqueBdd("DOC_DATE_VALID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private string private_dDateValid = "";
        /// <summary>
        /// bAvalider, bDiffusable, bVersionning and bNomade are independent flags; their setters do
        /// not touch one another or any date.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DOC_B_AVALIDER", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private bool private_bAvalider;
        [BRIDATOAttributRubriqueBdd("DOC_B_DIFFUSABLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private bool private_bDiffusable;
        [BRIDATOAttributRubriqueBdd("DOC_B_VERSIONNING", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private bool private_bVersionning;
        [BRIDATOAttributRubriqueBdd("DOC_B_NOMADE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private bool private_bNomade;
        /// <summary>
        /// DOC_COL_CODE_CNX, DOC_DATE_CNX and DOC_HEURE_CNX together describe the reservation named
        /// in the summary; each has its own setter, so the three are updated separately.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DOC_COL_CODE_CNX", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private string private_sColCodeCnx = "";
        [BRIDATOAttributRubriqueBdd("DOC_DATE_CNX", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private string private_dDateCnx = "";
        [BRIDATOAttributRubriqueBdd("DOC_HEURE_CNX", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 4)]
        private string private_hHeureCnx = "";
        /// <summary>
        /// Two relations to COLLAB with distinct names, collabs on COL_CODE and collabsMODIF on
        /// COL_CODE_MODIF, let the author and the last modifier be held as separate objects of the
        /// same type.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("collabs", "DOCUMENT.COL_CODE", "COLLAB.COL_CODE", 0, 1)]
        private BRIDATOEnrCollab private_oCollab;
        [BRIDATOAttributCleExterneBdd("collabsMODIF", "DOCUMENT.COL_CODE_MODIF", "COLLAB.COL_CODE", 0, 1)]
        private BRIDATOEnrCollab private_oCollabMODIF;

        public BRIDATOEnrDocument()
            : base()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableDocument);
        }

        public override string ToString()
        {
            // Returns DOC_ID as text, so a record whose key is still the default prints "0".
            return private_idId.ToString();
        }

        public long idId { get { return private_idId; } set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } } }
        /// <summary>
        /// For example, a 300-character name is stored as its first 255 characters, and null or ""
        /// is stored as "".
        /// </summary>
        public string sNom { get { return private_sNom; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sNom) { if (value.Length > 255) value = value.Substring(0, 255); private_sNom = value; AjouteHistoriqueModification("private_sNom"); } } }
        public string sType { get { return private_sType; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sType) { if (value.Length > 20) value = value.Substring(0, 20); private_sType = value; AjouteHistoriqueModification("private_sType"); } } }
        /// <summary>
        /// The original file name follows the same 255-character rule as sNom but is stored and
        /// reported separately.
        /// </summary>
        public string sNomficOrigine { get { return private_sNomficOrigine; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sNomficOrigine) { if (value.Length > 255) value = value.Substring(0, 255); private_sNomficOrigine = value; AjouteHistoriqueModification("private_sNomficOrigine"); } } }
        public long idTaille { get { return private_idTaille; } set { if (value != private_idTaille) { private_idTaille = value; AjouteHistoriqueModification("private_idTaille"); } } }
        /// <summary>
        /// An input over 65536 characters keeps its first 65536, the same bound as in the DOC_MEMO
        /// attribute.
        /// </summary>
        public string s { get { return private_s; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_s) { if (value.Length > 65536) value = value.Substring(0, 65536); private_s = value; AjouteHistoriqueModification("private_s"); } } }
        /// <summary>
        /// The cut keeps the leading 14 characters, so a 16-character value loses its last 2.
        /// </summary>
        public string dhDateCreat { get { return private_dhDateCreat; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dhDateCreat) { if (value.Length > 14) value = value.Substring(0, 14); private_dhDateCreat = value; AjouteHistoriqueModification("private_dhDateCreat"); } } }
        public string dDateModif { get { return private_dDateModif; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateModif) { if (value.Length > 8) value = value.Substring(0, 8); private_dDateModif = value; AjouteHistoriqueModification("private_dDateModif"); } } }
        /// <summary>
        /// Hours take at most 4 characters; a 6-character input keeps its first 4.
        /// </summary>
        public string hHeureModif { get { return private_hHeureModif; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_hHeureModif) { if (value.Length > 4) value = value.Substring(0, 4); private_hHeureModif = value; AjouteHistoriqueModification("private_hHeureModif"); } } }
        public string dDateArchive { get { return private_dDateArchive; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateArchive) { if (value.Length > 8) value = value.Substring(0, 8); private_dDateArchive = value; AjouteHistoriqueModification("private_dDateArchive"); } } }
        public string dDateImprime { get { return private_dDateImprime; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateImprime) { if (value.Length > 8) value = value.Substring(0, 8); private_dDateImprime = value; AjouteHistoriqueModification("private_dDateImprime"); } } }
        public string dDateFax { get { return private_dDateFax; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateFax) { if (value.Length > 8) value = value.Substring(0, 8); private_dDateFax = value; AjouteHistoriqueModification("private_dDateFax"); } } }
        public string dDateMail { get { return private_dDateMail; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateMail) { if (value.Length > 8) value = value.Substring(0, 8); private_dDateMail = value; AjouteHistoriqueModification("private_dDateMail"); } } }
        public string dDateValid { get { return private_dDateValid; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateValid) { if (value.Length > 8) value = value.Substring(0, 8); private_dDateValid = value; AjouteHistoriqueModification("private_dDateValid"); } } }
        public bool bAvalider { get { return private_bAvalider; } set { if (value != private_bAvalider) { private_bAvalider = value; AjouteHistoriqueModification("private_bAvalider"); } } }
        public bool bDiffusable { get { return private_bDiffusable; } set { if (value != private_bDiffusable) { private_bDiffusable = value; AjouteHistoriqueModification("private_bDiffusable"); } } }
        /// <summary>
        /// This flag is the DOC_B_VERSIONNING column of DOCUMENT, distinct from the bVersionning
        /// property on BRIDATOEnrDoc_arbo_adr, which has no column.
        /// </summary>
        public bool bVersionning { get { return private_bVersionning; } set { if (value != private_bVersionning) { private_bVersionning = value; AjouteHistoriqueModification("private_bVersionning"); } } }
        public bool bNomade { get { return private_bNomade; } set { if (value != private_bNomade) { private_bNomade = value; AjouteHistoriqueModification("private_bNomade"); } } }
        /// <summary>
        /// The reservation code is cut to 10 characters; it is a plain string, not a link to
        /// BRIDATOEnrCollab like oCollab.
        /// </summary>
        public string sColCodeCnx { get { return private_sColCodeCnx; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sColCodeCnx) { if (value.Length > 10) value = value.Substring(0, 10); private_sColCodeCnx = value; AjouteHistoriqueModification("private_sColCodeCnx"); } } }
        public string dDateCnx { get { return private_dDateCnx; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateCnx) { if (value.Length > 8) value = value.Substring(0, 8); private_dDateCnx = value; AjouteHistoriqueModification("private_dDateCnx"); } } }
        public string hHeureCnx { get { return private_hHeureCnx; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_hHeureCnx) { if (value.Length > 4) value = value.Substring(0, 4); private_hHeureCnx = value; AjouteHistoriqueModification("private_hHeureCnx"); } } }
        /// <summary>
        /// ReferenceEquals means that assigning another BRIDATOEnrCollab object for the same
        /// collaborator still counts as a change.
        /// </summary>
        public BRIDATOEnrCollab oCollab { get { return private_oCollab; } set { if (!ReferenceEquals(value, private_oCollab)) { private_oCollab = value; AjouteHistoriqueModification("private_oCollab"); } } }
        /// <summary>
        /// The same identity test applies to the last modifier; setting null clears the link and is
        /// reported like any other change.
        /// </summary>
        public BRIDATOEnrCollab oCollabMODIF { get { return private_oCollabMODIF; } set { if (!ReferenceEquals(value, private_oCollabMODIF)) { private_oCollabMODIF = value; AjouteHistoriqueModification("private_oCollabMODIF"); } } }

    }
}
