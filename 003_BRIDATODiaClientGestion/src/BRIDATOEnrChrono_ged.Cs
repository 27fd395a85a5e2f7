using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Enregistrement associ? ? la table CHRONO_GED
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("CHRONO_GED", false, false)]
    public class BRIDATOEnrChrono_ged : BRIDATO.SQL.BRIDATOEnr
    {
        #region Constructeurs
        public BRIDATOEnrChrono_ged()
            : base()
        {
        }
        #endregion

        #region Accesseurs
        /// <summary>
        /// Retourne le type de la table li?e ? cet enregistrement
        /// </summary>
        /// <returns>Type de la table</returns>
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableChrono_ged); }

        /// <summary>
        /// Conversion en chaine de caract?re de l'enregistrement
        /// </summary>
        /// <returns>Chaine de caract?re correspondant a l'enregistrement</returns>
        public override string ToString() { return private_sCode.ToString(); }

        /// <summary>
        /// Code propre ? la s?quence
        /// </summary>
        public string sCode
        {
            get { return private_sCode; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sCode = value; AjouteHistoriqueModification("private_sCode"); } }
        }
        /// <summary>
        /// Identifiant ? ne jamais modifier
        /// </summary>
        public long idMsk
        {
            get { return private_idMsk; }
            set { if (value != this.private_idMsk) { private_idMsk = value; AjouteHistoriqueModification("private_idMsk"); } }
        }
        /// <summary>
        /// Libell? associ? ? la s?quence 
        /// </summary>
        public string sLibelle
        {
            get { return private_sLibelle; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sLibelle) { if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50); private_sLibelle = value; AjouteHistoriqueModification("private_sLibelle"); } }
        }
        #endregion

        #region Attributs
        /// <summary>
        /// Identifiant ? ne jamais modifier
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("MSK_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 1, 0)]
        private long private_idMsk;

        /// <summary>
        /// Code propre ? la s?quence
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CHRONOGED_CODE", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 1, 10)]
        private string private_sCode = "";

        /// <summary>
        /// Libell? associ? ? la s?quence 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CHRONOGED_LIBELLE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 1, 50)]
        private string private_sLibelle = "";

        #endregion
    }
}
