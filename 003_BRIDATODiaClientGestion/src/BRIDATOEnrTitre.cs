using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Enregistrement de la table TITRE (civilité : M., Mme, Me...).
    /// </summary>
    [BRIDATOAttributTableBdd("TITRE", false, false)]
    public class BRIDATOEnrTitre : BRIDATOEnr
    {
        /// <summary>
        /// Clé TITRE.TITRE_CODE, visée par les clés externes "titres" d'ADRESSE, COLLAB, CORRESP et SOCIETE.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("TITRE_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private String private_sCode = "";
        /// <summary>
        /// Forme courte du titre, affichée devant le nom.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("TITRE_COURT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 20)]
        private String private_sCourt = "";

        /// <summary>Constructeur</summary>
        public BRIDATOEnrTitre()
            : base()
        { }

        /// <summary>
        /// Aucune classe table dédiée à TITRE : renvoie la table générique de cet enregistrement.
        /// </summary>
        public override Type getTypeBRIDATOTable()
        { return typeof(BRIDATOTable<BRIDATOEnrTitre>); }

        /// <summary>Retourne le code</summary>
        public override string ToString()
        { return private_sCode.ToString(); }

        /// <summary>Accesseur de la propriété sCode</summary>
        public String sCode { get { return private_sCode; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sCode = value; AjouteHistoriqueModification("private_sCode"); } } }

        /// <summary>Accesseur de la propriété sCourt</summary>
        public String sCourt { get { return private_sCourt; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sCourt) { if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20); private_sCourt = value; AjouteHistoriqueModification("private_sCourt"); } } }
    }
}
