using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Enregistrement associ? ? la table CHPPARAM_ADRESSE
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("CHPPARAM_ADRESSE", false, false)]
    public class BRIDATOEnrChpparam_adresse : BRIDATO.SQL.BRIDATOEnr
    {
        #region Constructeurs
        public BRIDATOEnrChpparam_adresse()
            : base()
        {
        }
        #endregion

        #region Accesseurs
        /// <summary>
        /// Retourne le type de la table li?e ? cet enregistrement
        /// </summary>
        /// <returns>Type de la table</returns>
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableChpparam_adresse); }

        /// <summary>
        /// Conversion en chaine de caract?re de l'enregistrement
        /// </summary>
        /// <returns>Chaine de caract?re correspondant a l'enregistrement</returns>
        public override string ToString() { return private_idId.ToString(); }

        /// <summary>
        /// idId typage pour set ? ne pas utiliser autre chose
        ///Identifiant unique l?? ? cette table
        /// </summary>
        public long idId
        {
            get { return private_idId; }
            set { if (value != this.private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } }
        }
        /// <summary>
        /// idAdr typage pour set ? ne pas utiliser autre chose
        ///Identifiant de l'adresse li?e
        /// </summary>
        public long idAdr
        {
            get { return private_idAdr; }
            set { if (value != this.private_idAdr) { private_idAdr = value; AjouteHistoriqueModification("private_idAdr"); } }
        }
        #endregion

        #region Attributs
        /// <summary>
        /// idId typage pour set ? ne pas utiliser autre chose
        ///Identifiant unique l?? ? cette table
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CPADR_ID", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 2, 0)]
        private long private_idId;
        /// <summary>
        /// idAdr typage pour set ? ne pas utiliser autre chose
        ///Identifiant de l'adresse li?e
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 2, 0)]
        private long private_idAdr;

        #endregion
    }
}
