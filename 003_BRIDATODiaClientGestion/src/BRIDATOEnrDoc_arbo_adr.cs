using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Rangement d'un document de la GED dans un dossier (table DOC_ARBO_ADR, clé DAA_ID, variante
    /// DOC_ARBO_ADR_ARCHIVE) : dossier (ADR_ID), plan de classement (ARBOGED_ID), blob (DOCBLOB_ID, par dossier),
    /// exercice, correspondant, et document (DOC_ID, relation "documents"). Une ancienne version porte dans
    /// DAA_ID_VERSIONNING le DAA_ID de la version suivante ; la version courante y a 0.
    /// </summary>
    [BRIDATOAttributTableBdd("DOC_ARBO_ADR", true, false)]
    public class BRIDATOEnrDoc_arbo_adr : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("DAA_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idAdr;
        [BRIDATOAttributRubriqueBdd("ARBOGED_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idArboged;
        [BRIDATOAttributRubriqueBdd("DOCBLOB_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idDocblob;
        [BRIDATOAttributRubriqueBdd("EXO_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private string private_sExoCode = "";
        [BRIDATOAttributRubriqueBdd("COR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idCor;
        [BRIDATOAttributRubriqueBdd("DAA_ID_VERSIONNING", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idVersionning;
        [BRIDATOAttributRubriqueBdd("DAA_B_ARCHIVE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private bool private_bArchive;
        [BRIDATOAttributCleExterneBdd("documents", "DOC_ARBO_ADR.DOC_ID", "DOCUMENT.DOC_ID", 0, 1)]
        private BRIDATOEnrDocument private_oDocument;

        /// <summary>Plan de classement du document quand il est connu (non lu avec l'enregistrement)</summary>
        public BRIDATOEnrArboged oArboged;

        /// <summary>Critères du document (DOC_CRIT), quand ils ont été demandés</summary>
        public BRIDATOEnrDoc_crit[] criteres;

        /// <summary>
        /// Ajout d'une nouvelle version d'un document existant : son nom d'origine et son nommage sont gardés
        /// (non enregistré)
        /// </summary>
        public bool bVersionning { get; set; }

        public BRIDATOEnrDoc_arbo_adr()
            : base()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableDoc_arbo_adr);
        }

        public override string ToString()
        {
            return private_idId.ToString();
        }

        public long idId { get { return private_idId; } set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } } }
        public long idAdr { get { return private_idAdr; } set { if (value != private_idAdr) { private_idAdr = value; AjouteHistoriqueModification("private_idAdr"); } } }
        public long idArboged { get { return private_idArboged; } set { if (value != private_idArboged) { private_idArboged = value; AjouteHistoriqueModification("private_idArboged"); } } }
        public long idDocblob { get { return private_idDocblob; } set { if (value != private_idDocblob) { private_idDocblob = value; AjouteHistoriqueModification("private_idDocblob"); } } }
        public string sExoCode { get { return private_sExoCode; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sExoCode) { if (value.Length > 10) value = value.Substring(0, 10); private_sExoCode = value; AjouteHistoriqueModification("private_sExoCode"); } } }
        public long idCor { get { return private_idCor; } set { if (value != private_idCor) { private_idCor = value; AjouteHistoriqueModification("private_idCor"); } } }
        public long idVersionning { get { return private_idVersionning; } set { if (value != private_idVersionning) { private_idVersionning = value; AjouteHistoriqueModification("private_idVersionning"); } } }
        public bool bArchive { get { return private_bArchive; } set { if (value != private_bArchive) { private_bArchive = value; AjouteHistoriqueModification("private_bArchive"); } } }
        public BRIDATOEnrDocument oDocument { get { return private_oDocument; } set { if (!ReferenceEquals(value, private_oDocument)) { private_oDocument = value; AjouteHistoriqueModification("private_oDocument"); } } }

    }
}
