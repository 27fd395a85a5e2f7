using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    // TABLE : 
    // Généré par l'outil BRIDATO_GeneratorClass v13
    // Info colonne : Type(Nb octet : taille prise en compte pour le calcul de la clé primaire), Nom colonne bouléene(si oui prefixe b), Description
    // iInt(4): PFC_ID, iChaine(10) : : COL_CODE, iChaine(10) : PROFILFCT_CODE, 
    // Sur Postgre colonne : SERIAL: PFC_ID

    /// <summary>
    /// Représente la table PROFILFCT_COLLAB
    /// </summary>
    /// <remarks>
    /// Cette classe est généré par l'outil de classe de table
    /// Elle ne doit pas être modifié directement
    /// </remarks>
        internal class BRIDATOTableProfilfct_collab : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrProfilfct_collab>
    {
        #region Constantes

        /// <summary>
        /// These codes are wrapped in # characters and are longer than the 10-character code
        /// columns in the other tables.
        /// </summary>
        [Description("Profil Collaborateur Administrateur")]
        public const string ADMINISTRATEUR = "#BRIDATO_ADM#";

        [Description("Profil Collaborateur Administrateur Gestion")]
        public const string ADMINISTRATEUR_GESTION = "#BRIDATO_GST#";

        [Description("Profil Collaborateur Administrateur Système")]
        public const string ADMINISTRATEUR_SYSTEME = "#BRIDATO_SYS#";

        [Description("Profil Collaborateur Administrateur Accès API")]
        public const string ADMINISTRATEUR_ACCES_API = "#BRIDATO_API#";

        #endregion

        #region Constructeur

        /// <summary>
        ///  Constructeur table
        /// </summary>
        /// <param name="bddcnx">Connexion Base de données</param>
        public BRIDATOTableProfilfct_collab(BRIDATO.SQL.BRIDATOBddCnx bddcnx) : base(bddcnx)
        {

        }

        internal BRIDATOTableProfilfct_collab(BRIDATO.SQL.BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {

        }

        /// <summary>
        ///  Constucteur pour l'optimisation dans BRIDATOEnr
        /// </summary>
        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrProfilfct_collab);
        }
        #endregion        

        #region Accès aux enregistrements pointés par les clés externes

        /// <summary>
        /// Enregistrements de type PROFILFCT_ARBO pointés via la clé externe PROFILFCT_COLLAB.PROFILFCT_CODE
        /// </summary>
        public BRIDATOEnrProfilfct_arbo[] profilfct_arbos
        {
            // Reads the records linked through the foreign key named "profilfct_arbos". The name
            // must match the key attribute on the record class.
            get { return getArrayTableLie("profilfct_arbos").Cast<BRIDATOEnrProfilfct_arbo>().ToArray(); }
        }

        #endregion

        #region ACT Management - Users Requêtes
        /// <summary>
        /// Gives back every functional profile link for one staff code. The array is empty when
        /// there are none.
        /// </summary>
        public BRIDATOEnrProfilfct_collab[] RecupererProfilsCollaborateur(string psCodeCollab)
        {
            BRIDATO.Log.BRIDATOLog.Log("PROFILS : Récupération en BDD des profils fonctionnels du collaborateur " + psCodeCollab);

            // The code is quoted before it is put into the condition.
            SQLSelectEnregistrements("COL_CODE = " + outilSQL.Quote(psCodeCollab));

            return enregistrements;
        }

        /// <summary>
        /// Finds the links whose profile code is in the given set. The condition is built by the
        /// SQL helper with a fully qualified column.
        /// </summary>
        public BRIDATOEnrProfilfct_collab[] RecupererCollaborateursAyantProfils(HashSet<string> codesProfils)
        {
            SQLSelectEnregistrements(outilSQL.construitConditionIn(codesProfils, "PROFILFCT_COLLAB.PROFILFCT_CODE"));
            // This is the same buffer that the last select on this table filled.
            return enregistrements;
        }
#endregion  
    }
}
