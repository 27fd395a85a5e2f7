using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Classe de description de la table WEBUSER_ISUITE
    /// </summary>
    class BRIDATOTableWebuser_isuite : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrWebuser_isuite>
    {
        // ----- Instanciation de la classe BRIDATOMaClasseTable
        #region CONSTRUCTEUR DE LA CLASSE

        /// <summary>
        /// Constructeur de la classe BRIDATOMaClasseTable.
        /// </summary>
        public BRIDATOTableWebuser_isuite(BRIDATO.SQL.BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
            { }   //appel du constructeur de la classe mère

        /// <summary>
        /// Internal overload adding the archive flag; the public one always uses false.
        /// </summary>
        internal BRIDATOTableWebuser_isuite(BRIDATO.SQL.BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        { }   //appel du constructeur de la classe mère

        #endregion

        /// <summary>
        /// fonction indispensable pour le fonctionnement de la classe
        /// seul peut changer BRIDATOEnrMaTables qui doit être le même nom
        /// que la classe MaClasseEnregistrement
        /// </summary>
        protected override System.Type getTypeEnregistrement()
        {
            // Must stay in step with the record's getTypeBRIDATOTable.
            return typeof(BRIDATOEnrWebuser_isuite);
        }

        /// <summary>
        /// Permet de récupérer un webuser_isuite par son identifiant
        /// </summary>
        /// <param name="userId">Identifiant du webuser_isuite à récupérer</param>
        /// <returns>Le webuser_isuite récupéré</returns>
        public BRIDATOEnrWebuser_isuite RecupererUtilisateur(long userId)
        {
            // The id is a long, so concatenating it into the condition cannot inject text.
            SQLSelectEnregistrements("WEBUSER_ISUITE.WUSER_ID=" + userId);
            // Returns null when no user has this id.
            return PremierEnregistrementOuNull();
        }

        /// <summary>
        /// Permet de récupérer un webuser_isuite par son email
        /// </summary>
        /// <param name="email">Email du webuser_isuite à récupérer</param>
        /// <returns>Le webuser_isuite récupéré</returns>
        public BRIDATOEnrWebuser_isuite RecupererUtilisateur(string email)
        {
            // The e-mail goes through Quote before it is placed in the SQL text.
            SQLSelectEnregistrements("WEBUSER_ISUITE.WUSER_EMAIL=" + outilSQL.Quote(email));
            // If several rows share the e-mail, only the first loaded one is returned.
            return PremierEnregistrementOuNull();
        }

        /// <summary>
        /// Permet de récupérer des webuser_isuite à partir des identifiants passés en paramètres
        /// </summary>
        /// <param name="usersId">Liste des identifiants à récupérer</param>
        /// <returns>Les webuser_isuite récupérés</returns>
        public BRIDATOEnrWebuser_isuite[] RecupererUtilisateurs(long[] usersId)
        {
            // The result is the working set of this instance and is replaced by the next select.
            SQLSelectEnregistrements(outilSQL.construitConditionIn(usersId, "WEBUSER_ISUITE.WUSER_ID"));
            return enregistrements;
        }

        /// <summary>
        /// Permet de récupérer des webuser_isuite à partir des emails passés en paramètres
        /// </summary>
        /// <param name="emails">Liste des emails à récupérer</param>
        /// <returns>Les webuser_isuite récupérés</returns>
        public BRIDATOEnrWebuser_isuite[] RecupererUtilisateurs(string[] emails)
        {
            // Results come back in database order, not in the order of the input.
            SQLSelectEnregistrements(outilSQL.construitConditionIn(emails, "WEBUSER_ISUITE.WUSER_EMAIL"));
            return enregistrements;
        }

        /// <summary>
        /// Méthode permettant de récupérer les options webs effectives d'un utilisateur pour un dossier passé en paramètre
        /// </summary>
        /// <param name="webuser">L'utilisateur dont on souhaite connaître les options effectives pour le dossier indiqué</param>
        /// <param name="adresse">Le dossier pour lequel on souhaite récupérer les options</param>
        /// <returns>La liste des identifiants d'options Web effectives de l'utilisateur</returns>
        public HashSet<int> RecupererOptions(BRIDATOEnrWebuser_isuite webuser, BRIDATOEnrAdresse adresse)
        {
            // Récupération de la liaison utilisateur / dossier
            var tabWebUserAdresse = new BRIDATOTableWebuser_adresse(cnx);
            // A user with no link to the file raises an exception instead of getting an empty set.
            BRIDATOEnrWebuser_adresse liaison = tabWebUserAdresse.RecupererLiaisonUtilisateur(webuser, adresse) ?? throw new BRIDATO.Util.BRIDATOException($"L'utilisateur {webuser.sEmail} n'est pas affecté au dossier {adresse.sCode}");

            // Output
            HashSet<int> results = new HashSet<int>();

            // Vérification du caractère  administrateur de l'utilisateur
            if (liaison.isOptionWuserType(BRIDATOEnrWebuser_adresse.EnumWuserType.Administrateur))
            {
                // Administrators get exactly the options licensed on the file; their own web
                // rights are ignored.
                BRIDATO.Log.BRIDATOLog.Log($"OPTIONS WEB : Récupération des options web de l'utilisateur administrateur {webuser.sEmail} équivalentes au options affectées au dossier");

                // Récupération des options grâce à celles affectées au dossier
                results = new BRIDATOTableLicence_affectation(cnx).RecupererLicencesDossier(adresse.idId).Select(T => T.iOption).ToHashSet();
            }
            else
            {
                // Other users start from their own web rights, widened below option by option.
                BRIDATO.Log.BRIDATOLog.Log($"OPTIONS WEB : Récupération des options web affectées à l'utilisateur {webuser.sEmail}");

                // On récupère les identifiants des options affectées en tant que droits webs, à l'utilisateur
                List<int> idsOptionsWeb = new BRIDATOTableWebuser_affectation(cnx).RecupererAffectations(liaison).Select(T => T.iOption).Distinct().ToList();

                // Ajout des options webs associées aux options Dia site
                foreach (int idOption in idsOptionsWeb)
                {
                    // Each known package option is replaced by the group of ids that goes with it;
                    // the package id itself is not added.
                    switch ((BRIDATOEnumOptionWeb)idOption)
                    {
                        case BRIDATOEnumOptionWeb._OPTION_IPREPAIE_MOINS_DE_10:
                        case BRIDATOEnumOptionWeb._OPTION_IPREPAIE_MOINS_DE_50:
                        case BRIDATOEnumOptionWeb._OPTION_IPREPAIE_PLUS_DE_50:
                            // HashSet.Add already ignores duplicates, so these Contains tests
                            // change nothing in the result.
                            if (!results.Contains(5))
                                results.Add(5);
                            if (!results.Contains(6))
                                results.Add(6);
                            if (!results.Contains(7))
                                results.Add(7);

                            // Example: any one of the three cases gives {5, 6, 7}, and having all
                            // three still gives three ids.
                            break;

                        case BRIDATOEnumOptionWeb._OPTION_ACDPAIE_BASIC:
                        case BRIDATOEnumOptionWeb._OPTION_ACDPAIE_PERFORMANCE:
                        case BRIDATOEnumOptionWeb._OPTION_ACDPAIE_EXPERT:

                            // The three package levels give the same ids; the level itself is not
                            // kept.
                            if (!results.Contains(29))
                                results.Add(29);
                            if (!results.Contains(31))
                                results.Add(31);
                            if (!results.Contains(32))
                                results.Add(32);
                            break;

                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_CLASSIC:
                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_EVOLUTION:
                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_PERFORMANCE:
                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_CLASSICPLUS:
                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_EVOLUTIONPLUS:
                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_MINI:
                        case BRIDATOEnumOptionWeb._OPTION_COMPTA_PERFORMANCEPLUS:
                            // Every accounting package level opens the same nine ids.
                            if (!results.Contains(24))
                                results.Add(24);
                            if (!results.Contains(10))
                                results.Add(10);
                            if (!results.Contains(16))
                                results.Add(16);
                            if (!results.Contains(11))
                                results.Add(11);
                            if (!results.Contains(17))
                                results.Add(17);
                            if (!results.Contains(12))
                                results.Add(12);
                            if (!results.Contains(33))
                                results.Add(33);
                            if (!results.Contains(21))
                                results.Add(21);
                            if (!results.Contains(20))
                                results.Add(20);
                            break;

                        // Both invoice levels give ids 38 and 39.
                        case BRIDATOEnumOptionWeb._OPTION_TS_FACTURE_VENTE:
                        case BRIDATOEnumOptionWeb._OPTION_TS_FACTURE_PREMIUM:
                            if (!results.Contains(39))
                                results.Add(39);
                            if (!results.Contains(38))
                                results.Add(38);
                            break;

                        // Either level gives ids 28 and 40.
                        case BRIDATOEnumOptionWeb._OPTION_WAIBI_DASHBOARD:
                        case BRIDATOEnumOptionWeb._OPTION_WAIBI_ESSENTIEL:
                            if (!results.Contains(28))
                                results.Add(28);
                            if (!results.Contains(40))
                                results.Add(40);
                            break;

                    // The IFacture option goes through the same helper as the sub-options handled
                    // below.
                    case BRIDATOEnumOptionWeb._OPTION_IFACTURE:
                        AjouteOptionsIFacture(results);
                        break;

                    // Unmapped ids pass through as they are.
                    default:
                        // Any id from 3601 to 3622 opens the whole range, not only itself.
                        if (idOption >= 3601 && idOption <= 3622)
                            AjouteOptionsIFacture(results);
                        else if (!results.Contains(idOption))
                            results.Add(idOption);
                        break;
                    }
                }
            }

            // The set is unordered; callers must not rely on the order of the ids.
            return results;
        }

        /// <summary>
        /// Ajoute à la liste les options web associées à l'option IFacture
        /// </summary>
        /// <param name="results">Liste des options à compléter</param>
        private static void AjouteOptionsIFacture(HashSet<int> results)
        {
            // Adds 36 plus all 22 ids from 3601 to 3622, so the set gets 23 entries at most.
            if (!results.Contains(36))
                results.Add(36);
            for (int idOption = 3601; idOption <= 3622; idOption++)
            {
                if (!results.Contains(idOption))
                    results.Add(idOption);
            }
        }

        /// <summary>
        /// Permet de récupérer les emails des utilisateurs d'un dossier disposant d'une des options passées en paramètre ou administrateurs
        /// </summary>
        /// <param name="adresse">Le dossier concerné</param>
        /// <param name="options">Les options web recherchées</param>
        /// <returns>Les emails des utilisateurs trouvés</returns>
        public string[] RecupererEmailsUtilisateursDuDossierSelonOptions(BRIDATOEnrAdresse adresse, BRIDATOEnumOptionWeb[] options)
        {
            // Returns null, not an empty array, when no option is asked for; callers must check
            // for null.
            if (options == null || options.Length == 0)
                return null;

            // Adapted from the file id, which is a long, so it goes into the text as a number.
            StringBuilder requete = new StringBuilder();
            requete.AppendLine("SELECT A.WUSER_EMAIL");
            requete.AppendLine("FROM WEBUSER_ISUITE AS A");
            requete.AppendLine("INNER JOIN WEBUSER_ADRESSE AS B ON A.WUSER_ID = B.WUSER_ID");
            // LEFT JOIN keeps users who have no assignment, so administrators without options
            // still match the OR below.
            requete.AppendLine("LEFT JOIN WEBUSER_AFFECTATION AS C ON B.WUSER_ADRESSE_ID = C.WUSER_ADRESSE_ID");
            requete.AppendLine(string.Format("WHERE B.ADR_ID = {0}", adresse.idId));
            requete.AppendLine("AND (" + outilSQL.construitConditionIn(options.Select(T => (long)T), "C.WUSER_AFFECT_I_OPTION"));
            // Bit 1 of WUSER_BTM_TYPE is tested; the closing bracket ends the group opened on the
            // line above, so the two lines must stay together.
            requete.AppendLine(string.Format("OR B.WUSER_BTM_TYPE & {0} <> 0)", 1));
            // Grouping on the e-mail returns each address once even when several options or links
            // match.
            requete.AppendLine("GROUP BY A.WUSER_EMAIL");

            List<string> emails = new List<string>();
            // The using block releases the command even if reading fails.
            using (BRIDATO.SQL.ACDSQL sql = new BRIDATO.SQL.ACDSQL(cnx))
            {
                sql.Exec(requete.ToString());
                while (sql.Suivant())
                {
                    emails.Add(sql.Col(0));
                }
            }

            return emails.ToArray();
        }
    }
}
