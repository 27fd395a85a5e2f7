using System;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Classe de description de la table webuser_arboged
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("WEBUSER_ARBOGED", false, false)]
    public class BRIDATOEnrWebuser_arboged : BRIDATO.SQL.BRIDATOEnr
    {
        #region ----- RUBRIQUES DE LA TABLE -----

        /// <summary>
        /// RUBRIQUE POUR WUSER_ARBOGED_ID NUMBER C 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("WUSER_ARBOGED_ID", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucune, true, false, 221, 0)]
        private long private_idWuserArboged;

        /// <summary>
        /// RUBRIQUE POUR WUSER_ID NUMBER
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributCleExterneBdd("webuser_isuites", "WEBUSER_ARBOGED.WUSER_ID", "WEBUSER_ISUITE.WUSER_ID", 0, 220)]
        private BRIDATOEnrWebuser_isuite private_oWebuser_isuite;

        /// <summary>
        /// RUBRIQUE POUR ARBOGED_ID NUMBER
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ARBOGED_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucune, true, false, 220, 0)]
        private long private_idArboged;

        /// <summary>
        /// RUBRIQUE POUR WUSER_ADRESSE_ID NUMBER
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("WUSER_ADRESSE_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucune, true, false, 500, 0)]
        private long private_idWuserAdresse;

        #endregion

        #region ----- METHODE OBLIGATOIRE DE LA CLASSE -----
        // ----- Constructeur de l'enregistrement
        #region CONSTRUCTEUR DE LA CLASSE

        /// <summary>
        /// Constructeur de l'enregistrement
        /// </summary>
        public BRIDATOEnrWebuser_arboged()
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
            // The table type must name the table class that returns this record type, otherwise
            // the base classes cannot pair them.
            return typeof(BRIDATOTableWebuser_arboged);
        }

        /// <summary>
        /// Surcharge pour renvoyer la clé primaire de l'enregistrement
        /// </summary>
        public override string ToString()
        {
            // Only the primary key is used, so two unsaved records both print "0".
            string _lcle = this.private_idWuserArboged.ToString();
            return _lcle;
        }
        #endregion

        // ----- Mise en place des accesseurs et mutateurs
        #region LES ACCESSEURS ET MUTATEURS DE LA CLASSE

        /// <remarks>NUMBER</remarks>
        public long idWuserArboged
        {
            // Every setter below follows the same rule: it logs a change only when the value
            // really differs, so setting the same value does not mark the record as modified.
            get { return private_idWuserArboged; }
            set
            {
                if (value != private_idWuserArboged)
                {
                    private_idWuserArboged = value;
                    // The private field name is what the history records, so renaming the field
                    // changes what is tracked.
                    AjouteHistoriqueModification(nameof(private_idWuserArboged));
                }
            }
        }

        /// <remarks>NUMBER</remarks>
        public BRIDATOEnrWebuser_isuite oWebuser_isuite
        {
            get { return private_oWebuser_isuite; }
            set
            {
                // This compares references, so a new record object with the same id still counts
                // as a change.
                if (value != private_oWebuser_isuite)
                {
                    private_oWebuser_isuite = value;
                    // The foreign key to WEBUSER_ISUITE is written from this object, not from a
                    // plain id field.
                    AjouteHistoriqueModification(nameof(private_oWebuser_isuite));
                }
            }
        }

        /// <remarks>NUMBER</remarks>
        public long idArboged
        {
            get { return private_idArboged; }
            set
            {
                if (value != private_idArboged)
                {
                    // A zero idArboged is stored as given; no setter here checks ids.
                    private_idArboged = value;
                    AjouteHistoriqueModification(nameof(private_idArboged));
                }
            }
        }

        /// <remarks>NUMBER</remarks>
        public long idWuserAdresse
        {
            get { return private_idWuserAdresse; }
            set
            {
                if (value != private_idWuserAdresse)
                {
                    // Set by the link-based copy; the user-based copy leaves it at zero.
                    private_idWuserAdresse = value;
                    AjouteHistoriqueModification(nameof(private_idWuserAdresse));
                }
            }
        }
        #endregion
    }
}
