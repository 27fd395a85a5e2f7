/*
 * Maps one row of DOC_BACKUP to an object. It holds a numeric key, the folder both as ADR_ID and
 * as ADR_CODE, the file name, the depositor, a TIDEPOT_ID deposit type and a deposit date. The
 * backup content itself is not a field of this record. Text setters turn null or empty into "" and
 * cut the value to the column length. Every setter calls AjouteHistoriqueModification with the
 * backing field's name only when the value differs.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Copie de sauvegarde d'un document déposé dans la panière (table DOC_BACKUP) : dossier, nom du fichier,
    /// déposant, type de dépôt et date ; le contenu compressé et crypté est dans le blob DOCBACK_BLOB.
    /// </summary>
    [BRIDATOAttributTableBdd("DOC_BACKUP", false, false)]
    public class BRIDATOEnrDoc_backup : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("DOCBACK_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idId;
        /// <summary>
        /// The folder is stored twice, by id and by code; the two setters are independent, so
        /// keeping them consistent is up to the caller.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idAdr;
        [BRIDATOAttributRubriqueBdd("ADR_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private string private_sAdrCode = "";
        [BRIDATOAttributRubriqueBdd("DOCBACK_NOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 100)]
        private string private_sNom = "";
        [BRIDATOAttributRubriqueBdd("DOCBACK_DEPOSITAIRE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 100)]
        private string private_sDepositaire = "";
        /// <summary>
        /// The property idTepot wraps TIDEPOT_ID as a plain long, with no linked record.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("TIDEPOT_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idTepot;
        [BRIDATOAttributRubriqueBdd("DOCBACK_DATE_DEPOT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private string private_dDateDepot = "";

        public BRIDATOEnrDoc_backup()
            : base()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableDoc_backup);
        }

        public override string ToString()
        {
            // Reports DOCBACK_ID, not the file name, so a record whose key is still the default
            // shows "0".
            return private_idId.ToString();
        }

        public long idId { get { return private_idId; } set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } } }
        public long idAdr { get { return private_idAdr; } set { if (value != private_idAdr) { private_idAdr = value; AjouteHistoriqueModification("private_idAdr"); } } }
        public string sAdrCode { get { return private_sAdrCode; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sAdrCode) { if (value.Length > 10) value = value.Substring(0, 10); private_sAdrCode = value; AjouteHistoriqueModification("private_sAdrCode"); } } }
        public string sNom { get { return private_sNom; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sNom) { if (value.Length > 100) value = value.Substring(0, 100); private_sNom = value; AjouteHistoriqueModification("private_sNom"); } } }
        /// <summary>
        /// A 120-character depositor name is stored as its first 100 characters.
        /// </summary>
        public string sDepositaire { get { return private_sDepositaire; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sDepositaire) { if (value.Length > 100) value = value.Substring(0, 100); private_sDepositaire = value; AjouteHistoriqueModification("private_sDepositaire"); } } }
        public long idTepot { get { return private_idTepot; } set { if (value != private_idTepot) { private_idTepot = value; AjouteHistoriqueModification("private_idTepot"); } } }
        /// <summary>
        /// The date is text, not a DateTime: a longer input keeps its first 8 characters, the size
        /// given in the column attribute.
        /// </summary>
        public string dDateDepot { get { return private_dDateDepot; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateDepot) { if (value.Length > 8) value = value.Substring(0, 8); private_dDateDepot = value; AjouteHistoriqueModification("private_dDateDepot"); } } }

    }
}
