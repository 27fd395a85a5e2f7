using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Classe de description de la table webuser_arboged
    /// </summary>
    class BRIDATOTableWebuser_arboged : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrWebuser_arboged>
    {
        // ----- Instanciation de la classe BRIDATOWebuser_arboged
        #region CONSTRUCTEUR DE LA CLASSE

        /// <summary>
        /// Constructeur de la classe BRIDATOWebuser_arboged.
        /// </summary>
        public BRIDATOTableWebuser_arboged(BRIDATO.SQL.BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
            { }   //appel du constructeur de la classe mère

        /// <summary>
        /// Overload with an archive flag; the public constructor above always passes false, so only
        /// code in this assembly can open the archive variant.
        /// </summary>
        internal BRIDATOTableWebuser_arboged(BRIDATO.SQL.BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        { }   //appel du constructeur de la classe mère

        #endregion

        /// <summary>
        /// fonction indispensable pour le fonctionnement de la classe
        /// Elle retourne le type énregistrement de la classe
        /// </summary>
        protected override System.Type getTypeEnregistrement()
        {
            // The base table uses this type to build its records; it must match the record class
            // that points back here through getTypeBRIDATOTable.
            return typeof(BRIDATOEnrWebuser_arboged);
        }

        public BRIDATOEnrWebuser_isuite[] webuser_isuites
        {
            // Reads the records already loaded through the "webuser_isuites" foreign key declared
            // on the record class; the name must match that attribute exactly.
            get { return getArrayTableLie("webuser_isuites").Cast<BRIDATOEnrWebuser_isuite>().ToArray(); }
        }

        /// <summary>
        /// Méthode permettant de récupérer les liaisons aux dossiers pour chaque utilisateur
        /// </summary>
        /// <param name="adresse"></param>
        public BRIDATOEnrWebuser_isuite[] recupUserIdAvecLimitation(BRIDATOEnrAdresse adresse)
        {
            // Récupération des liaisons utilisateur/dossier
            BRIDATOTableWebuser_adresse tab_wuser_adresse = new BRIDATOTableWebuser_adresse(this.cnx);
            // Every user linked to the file is fetched first, even those with no limitation; the
            // loop below keeps only those that own at least one row here.
            BRIDATOEnrWebuser_adresse[] liaisons_utilisateur = tab_wuser_adresse.RecupererLiaisonsUtilisateurs(adresse);

            // Récupération des sécurités
            SQLSelectEnregistrements(outilSQL.construitConditionIn((from T in liaisons_utilisateur
                                                                    select T.id).ToArray(),
                                                                            "WEBUSER_ARBOGED.WUSER_ADRESSE_ID"));

            // Parcours pour générer un tableau des utilisateurs filtrés
            long[] userids = (from T in enregistrements select T.idWuserAdresse).Distinct().ToArray();
            // One user per distinct link id, so a user limited on three branches of the same file
            // still appears once.
            List<BRIDATOEnrWebuser_isuite> users = new List<BRIDATOEnrWebuser_isuite>();
            foreach (long idwuser in userids)
            {
                // First cannot throw here, because every idWuserAdresse came from a condition
                // built on these same link ids.
                users.Add((from T in liaisons_utilisateur
                           where T.id == idwuser
                           select T.oWebuser_isuite).First());
            }

            // Output
            return users.ToArray();
        }

        /// <summary>
        /// Retourne les branches autorisées d'un utilisateur pour un dossier donné
        /// </summary>
        /// <param name="webUseriD"></param>
        /// <param name="adrid"></param>
        public long[] recupPlanDeClassementAutorise(long webUseriD, long adrid)
        {
            // Returns an empty array when the user is not linked to the file; see getWuser_droits.
            return (from T in getWuser_droits(webUseriD, adrid) select T.idArboged).ToArray();
        }
    
        /// <summary>
        /// Permet de récupérer les droits utilisateurs
        /// </summary>
        public BRIDATOEnrWebuser_arboged[] getWuser_droits(long userISuiteID, long adrid)
        {
            // vérification liaison utilisateur-dossier 
            BRIDATOTableWebuser_adresse tab_wuser_adresse = new BRIDATOTableWebuser_adresse(this.cnx);
            // Only the ids of the two stub records are filled in; the lookup relies on idId alone.
            var liaison_utilisateur = tab_wuser_adresse.RecupererLiaisonUtilisateur(new BRIDATOEnrWebuser_isuite { idId = userISuiteID}, new BRIDATOEnrAdresse { idId = adrid});
            if (liaison_utilisateur != null)
            {
                // When no link exists, no select runs and an empty array is returned.
                SQLSelectEnregistrements($"WEBUSER_ARBOGED.WUSER_ADRESSE_ID= {liaison_utilisateur.id}");
            }
            else
            {
                return new BRIDATOEnrWebuser_arboged[0];
            }
            // The returned array is the table's working set, so the next select on this instance
            // replaces it.
            return this.enregistrements;
        }

        /// <summary>
        /// Permet de récupérer les droits améliorés utilisateurs
        /// </summary>
        public BRIDATOEnrWebuser_arboged getWuser_droits(long userISuiteID, long arbogedId, long adrid)
        {
            // Gives null when the user has no right on that branch; branches are matched on
            // idArboged only.
            return getWuser_droits(userISuiteID, adrid)
                .Where(T=> T.idArboged == arbogedId)
                .FirstOrDefault();
        }

        /// <summary>
        /// Permet de dupliquer les droits d'un utilisateur sur un autre
        /// </summary>
        /// <param name="useridSrc"></param>
        /// <param name="useridDest"></param>
        public void dupliquesecurite(BRIDATOEnrWebuser_isuite useridSrc, BRIDATOEnrWebuser_isuite useridDest)
        {
            // The cast throws if the connection is not an IACDConnexionDia; rights are always read
            // for the file currently open on the connection.
            IACDConnexionDia cnxdia = (IACDConnexionDia)cnx;
            BRIDATOEnrWebuser_arboged[] droits = getWuser_droits(useridSrc.idId, cnxdia.adresseEnCours.idId);
            // New records are built without a primary key, so saving inserts copies rather than
            // moving the source rows. Only the user reference is set, not idWuserAdresse.
            droits = (from T in droits select new BRIDATOEnrWebuser_arboged { idArboged = T.idArboged, 
                                                                          oWebuser_isuite = useridDest 
                                                                        }
                     ).ToArray();
            // Existing rights of the destination are not removed first, so running this twice can
            // store the same branch twice.
            SauvegardeEnregistrements(droits);
        }

        /// <summary>
        /// Méthode permettant de dupliquer les droits d'un utilisateur sur le dossier en cours
        /// </summary>
        /// <param name="useridSrc"></param>
        /// <param name="useridDest"></param>
        public void dupliquesecurite(BRIDATOEnrWebuser_adresse useridSrc, BRIDATOEnrWebuser_adresse useridDest)
        {
            // Same file restriction as the other overload: the current file of the connection, not
            // the file of the links passed in.
            IACDConnexionDia cnxdia = (IACDConnexionDia)cnx;
            BRIDATOEnrWebuser_arboged[] droits = getWuser_droits(useridSrc.oWebuser_isuite.idId, cnxdia.adresseEnCours.idId);
            droits = (from T in droits
                      select new BRIDATOEnrWebuser_arboged
                      {
                          // Here the copy is tied to the destination link id, not to the user
                          // record, unlike the overload above.
                          idArboged = T.idArboged,
                          idWuserAdresse = useridDest.id
                      }
                     ).ToArray();
            // As above, nothing is deleted first, so repeating the copy adds duplicates.
            SauvegardeEnregistrements(droits);
        }

        /// <summary>
        /// Permet de supprimer les limitations d'un utilisateur (Webuser_arboged) liés à la liaison passé en paramètre
        /// </summary>
        /// <param name="liaison">Le webuser_adresse lié aux enregistrements à supprimer</param>
        public void SupprimerLimitationsUtilisateur(BRIDATOEnrWebuser_adresse liaison)
        {
            // Removes every branch limitation of this user on this file in one statement.
            string condition = $"WUSER_ADRESSE_ID={liaison.id}";
            DeleteEnregistrements(condition);
        }

        /// <summary>
        /// Permet de supprimer les limitations d'un utilisateur lié à une wuser_adresse donnée pour une liste de branches de plan de classement
        /// </summary>
        /// <param name="idUtilisateurAdresse">Le webuser_adresse lié aux enregistrements à supprimer</param>
        /// <param name="idsBranches">Liste des branches du plan de classement à filtrer</param>
        public void SupprimerLimitationsUtilisateur(long idUtilisateurAdresse, long[] idsBranches)
        {
            System.Text.StringBuilder condition = new System.Text.StringBuilder();
            // The text is already interpolated, so AppendFormat gets no arguments; a brace in it
            // would make the format parse fail.
            condition.AppendFormat($"WUSER_ADRESSE_ID={idUtilisateurAdresse}");
            // The IN condition limits the delete to the listed branches; its output for an empty
            // array decides whether anything is removed.
            condition.AppendFormat($" AND {this.outilSQL.construitConditionIn(idsBranches, "ARBOGED_ID")}");
            DeleteEnregistrements(condition.ToString());
        }
    }
}
