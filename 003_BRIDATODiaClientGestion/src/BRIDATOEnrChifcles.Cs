using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Enregistrement associ? ? la table CHIFCLES
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("CHIFCLES", false, false)]
    public class BRIDATOEnrChifcles : BRIDATO.SQL.BRIDATOEnr
    {
        #region Constructeurs
        public BRIDATOEnrChifcles()
            : base()
        {
        }
        #endregion

        #region Accesseurs
        /// <summary>
        /// Retourne le type de la table li?e ? cet enregistrement
        /// </summary>
        /// <returns>Type de la table</returns>
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableChifcles); }

        /// <summary>
        /// Conversion en chaine de caract?re de l'enregistrement
        /// </summary>
        /// <returns>Chaine de caract?re correspondant a l'enregistrement</returns>
        public override string ToString() { return private_idId.ToString(); }

        /// <summary>
        /// idId typage pour set ? ne pas utiliser autre chose
        ///d'exercice comptable gerer par le module element de calcul chifcle de redevance
        /// </summary>
        public long idId
        {
            get { return private_idId; }
            set { if (value != this.private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } }
        }
        /// <summary>
        /// CHIFCLES.FORMULE_CODE
        /// code de la formule element calculer cle code +identifiant d'exercice eventuelle cree le lien sur formule a faire
        /// </summary>
        public BRIDATOEnrFormule oFormule
        {
            get { return private_oFormule; }
            set { if (value != this.private_oFormule) { private_oFormule = value; AjouteHistoriqueModification("private_oFormule"); } }
        }
        /// <summary>
        /// Exercice associ? au chifcles
        /// </summary>
        public string sExo
        {
            get { return private_sExo; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sExo) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sExo = value; AjouteHistoriqueModification("private_sExo"); } }
        }
        /// <summary>
        /// idId typage pour set ? ne pas utiliser autre chose
        ///valeur calcule pour le code formule donn? en foreignkey pour le numero d'exercice identifier par id_exo
        /// </summary>
        public decimal rValeur
        {
            get { return private_rValeur; }
            set { if (value != this.private_rValeur) { private_rValeur = value; AjouteHistoriqueModification("private_rValeur"); } }
        }
        /// <summary>
        /// adresse lie lyant redevance_div_synchro de type moyen ou grand ou classe d'ou resultat calcul par parametrage formule en fonction de redevance_technique
        /// </summary>
        public long idAdr
        {
            get { return private_idAdr; }
            set { if (value != this.private_idAdr) { private_idAdr = value; AjouteHistoriqueModification("private_idAdr"); } }
        }
        #endregion

        #region Attributs
        /// <summary>
        /// Exercice associ? au chifcles
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EXO_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 30, 10)]
        private string private_sExo = "";
        /// <summary>
        /// idId typage pour set ? ne pas utiliser autre chose
        ///d'exercice comptable gerer par le module element de calcul chifcle de redevance
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CC_ID", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 30, 0)]
        private long private_idId;
        /// <summary>
        /// CHIFCLES.FORMULE_CODE
        /// code de la formule element calculer cle code +identifiant d'exercice eventuelle cree le lien sur formule a faire
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributCleExterneBdd("formules", "CHIFCLES.FORMULE_CODE", "FORMULE.FORMULE_CODE", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 30)]
        private BRIDATOEnrFormule private_oFormule;
        /// <summary>
        /// idId typage pour set ? ne pas utiliser autre chose
        ///valeur calcule pour le code formule donn? en foreignkey pour le numero d'exercice identifier par id_exo
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CC_M_VALEUR", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 29, 0)]
        private decimal private_rValeur;
        /// <summary>
        /// adresse lie lyant redevance_div_synchro de type moyen ou grand ou classe d'ou resultat calcul par parametrage formule en fonction de redevance_technique
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 30, 0)]
        private long private_idAdr;

        #endregion
    }
}
