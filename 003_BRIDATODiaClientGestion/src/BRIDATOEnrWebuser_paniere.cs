using System;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Classe de description de la table WEBUSER_PANIERE
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("WEBUSER_PANIERE", false, false)]
    public class BRIDATOEnrWebuser_paniere : BRIDATO.SQL.BRIDATOEnr
    {
        #region ----- RUBRIQUES DE LA TABLE -----

        /// <summary>
        /// RUBRIQUE POUR WUSER_PANIERE_ID NUMBER C 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("WUSER_PANIERE_ID", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucune, true, false, 900, 0)]
        private long private_id;

        /// <summary>
        /// RUBRIQUE POUR TIDEPOT_ID NUMBER
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("TIDEPOT_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucune, true, false, 900, 0)]
        private long private_idTepot;

        /// <summary>
        /// RUBRIQUE POUR WUSER_ADRESSE_ID NUMBER
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("WUSER_ADRESSE_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucune, true, false, 900, 0)]
        private long private_idWuserAdresse;

        #endregion

        #region ----- METHODE OBLIGATOIRE DE LA CLASSE -----
        // ----- Constructeur de l'enregistrement
        #region CONSTRUCTEUR DE LA CLASSE

        /// <summary>
        /// Constructeur de l'enregistrement BRIDATOEnrWebuser_paniere
        /// </summary>
        public BRIDATOEnrWebuser_paniere()
            : base()
        {
        }

        #endregion

        /// <summary>
        /// fonction indispensable pour le fonctionnement de la classe
        /// Seul peut changer xxx qui est le nom de la classe MaClasseTable
        /// </summary>
        public override System.Type getTypeBRIDATOTable()
        {
            // Must return the table class that handles this record type.
            return typeof(BRIDATOTableWebuser_paniere);
        }

        /// <summary>
        /// Surcharge pour renvoyer la clé primaire de l'enregistrement
        /// </summary>
        public override string ToString()
        {
            // The key alone is printed; an unsaved record shows "0".
            string _lcle = this.private_id.ToString();
            return _lcle;
        }
        #endregion

        // ----- Mise en place des accesseurs et mutateurs
        #region LES ACCESSEURS ET MUTATEURS DE LA CLASSE

        /// <remarks>NUMBER</remarks>
        public long id
        {
            // Each setter logs a change only when the value differs, so setting the same value
            // never marks the record modified.
            get { return private_id; }
            set
            {
                if (value != private_id)
                {
                    private_id = value;
                    // The field is named by a literal; it must be changed together with the field
                    // if the field is renamed.
                    AjouteHistoriqueModification("private_id");
                }
            }
        }

        /// <remarks>NUMBER</remarks>
        public long idTepot
        {
            // The property name does not match the TIDEPOT_ID column; the mapping is set by the
            // attribute on the field, not by this name.
            get { return private_idTepot; }
            set
            {
                if (value != private_idTepot)
                {
                    private_idTepot = value;
                    // Literal name: keep it in step with private_idTepot.
                    AjouteHistoriqueModification("private_idTepot");
                }
            }
        }

        /// <remarks>NUMBER</remarks>
        public long idWuserAdresse
        {
            get { return private_idWuserAdresse; }
            set
            {
                // No check on the value; zero is stored like any other id.
                if (value != private_idWuserAdresse)
                {
                    private_idWuserAdresse = value;
                    // Literal name: keep it in step with private_idWuserAdresse.
                    AjouteHistoriqueModification("private_idWuserAdresse");
                }
            }
        }
        #endregion
    }
}
