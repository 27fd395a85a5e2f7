using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    // TABLE : 
    // Généré par l'outil BRIDATO_GeneratorClass v13
    // Info colonne : Type(Nb octet : taille prise en compte pour le calcul de la clé primaire), Nom colonne bouléene(si oui prefixe b), Description
    // iInt(4): PFCD_ID, iInt(4): PFCD_I_TYPE, iInt(7): DROITFCT_CODE, iChaine(10) : PROFILFCT_CODE, iInt(4): 
    // Sur Postgre colonne : SERIAL: PFCD_ID

    /// <summary>
    /// Représente la table PROFILFCT_DROIT
    /// </summary>
    /// <remarks>
    /// Cette classe est généré par l'outil de classe de table
    /// Elle ne doit pas être modifié directement
    /// </remarks>
        internal class BRIDATOTableProfilfct_droit : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrProfilfct_droit>
    {
        #region Constructeur

        /// <summary>
        ///  Constructeur table
        /// </summary>
        /// <param name="bddcnx">Connexion Base de données</param>
        public BRIDATOTableProfilfct_droit(BRIDATO.SQL.BRIDATOBddCnx bddcnx) : base(bddcnx)
        {

        }

        /// <summary>
        /// The extra flag is passed as is to the base table.
        /// </summary>
        internal BRIDATOTableProfilfct_droit(BRIDATO.SQL.BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {

        }

        /// <summary>
        ///  Constucteur pour l'optimisation dans BRIDATOEnr
        /// </summary>
        protected override System.Type getTypeEnregistrement()
        {
            // Gives the record type the base table creates.
            return typeof(BRIDATOEnrProfilfct_droit);
        }
        #endregion
        #region Accès aux enregistrements pointés par les clés externes

        /// <summary>
        /// Enregistrements de type DROIT_FONCTIONNEL pointés via la clé externe PROFILFCT_DROIT.DROITFCT_CODE
        /// </summary>
        public BRIDATOEnrDroit_fonctionnel[] droit_fonctionnels
        {
            // The key name must match the first argument of the foreign key attribute on the
            // record.
            get { return getArrayTableLie("droit_fonctionnels").Cast<BRIDATOEnrDroit_fonctionnel>().ToArray(); }
        }

        #endregion
        #region Requete        
        /// <summary>
        /// Loads only the rights rows whose profile code is among the given profiles. The profiles
        /// are enumerated twice, once for the log and once for the query.
        /// </summary>
        public IEnumerable<BRIDATOEnrProfilfct_droit> RecupererDroits(IEnumerable <BRIDATOEnrProfilfct_arbo> profils)
        {
            // The log lists every code joined by commas.
            BRIDATO.Log.BRIDATOLog.Log("PROFILS : Récupération en BDD des droits liés aux profils fonctionnels : " + string.Join(",",profils.Select(p => p.sCode)));

            // Petite requête pour ne récupérer que les droits qui sont reliés aux profils passés en paramètre
            SQLSelectEnregistrements(outilSQL.construitConditionIn(profils.Select(p => p.sCode), "PROFILFCT_CODE"));

            // This returns the table's buffer as it was after the select.
            return enregistrements;
        }
        #endregion

    }
}
