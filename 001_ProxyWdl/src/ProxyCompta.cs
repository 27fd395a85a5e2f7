/*
 * Gives callers that do not handle exceptions access to the accounting data of a production
 * environment: securities, folders, client accounts and collective accounts, plus the environment
 * list and a program directory. Each public method clears errmsg and errmsgComplet, checks its
 * string arguments in a fixed order and logs the call. It then queries a BRIDATOMetierCompta or
 * BRIDATOMetierProduction built on the inherited connection. Results come back as string arrays or
 * the small DTO classes below. On failure a method returns null and puts a short message in
 * errmsg, with exception details in errmsgComplet. Every call clears both fields, so a caller must
 * read them before its next call.
 */
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.Log;
using System;
using System.IO;
using System.Linq;

namespace ProxyWdl
{
    public class ProxyCompta : ProxyMetier
    {
        #region Metier
        /// <summary>
        /// Overwritten by each method that uses it, so it only reflects the environment of the most
        /// recent call.
        /// </summary>
        private BRIDATOMetierCompta metierCompta;
        #endregion

        /// <summary>
        /// Short message for the last failed call. It is empty after a successful call, because
        /// each method resets it on entry.
        /// </summary>
        public string errmsg = "";
        /// <summary>
        /// Technical detail for the last failure, usually the exception message. Validation
        /// failures leave it empty.
        /// </summary>
        public string errmsgComplet = "";

        #region Constructeurs
        /// <summary>
        /// Initialise une nouvelle instance de la classe.
        /// </summary>
        /// <param name="proxyCnx">l'objet proxycnx nécessaire à la connexion.</param>
        public ProxyCompta(ProxyCnx proxyCnx) : base(proxyCnx)
        {
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe.
        /// </summary>
        /// <param name="psUser">user base de données</param>
        /// <param name="psPass">mot de passe base de données</param>
        /// <param name="psServeur">serveur base de données</param>
        /// <param name="psBase">base de données</param>
        public ProxyCompta(string psUser, string psPass, string psServeur, string psBase)
        {
            // No business object is kept here; each method creates its own BRIDATOMetierCompta
            // from the environment code.
            if (!Connect(psUser, psPass, psServeur, psBase))
            {
                // This message lasts only until the first method call, because that call resets
                // errmsg.
                errmsg = "Connexion impossible";
                return;
            }
        }
        #endregion

        #region fonctions

        /// <summary>
        /// Récupère la liste des sécurités
        /// </summary>
        /// <returns></returns>
        public string[] getSecurite(string codeEnvironnement)
        {
            errmsg = "";
            errmsgComplet = "";
            try
            {
                // The checks run in order and stop at the first failure, so an empty code gets the
                // missing-code message and never the integer message.
                if (string.IsNullOrEmpty(codeEnvironnement))
                {
                    errmsg = "Un code d'environnement est obligatoire";
                    return null;
                }

                int codeEnv;
                // int.TryParse accepts "12" and " 12 ", but rejects "12a" and values beyond the
                // Int32 range such as "3000000000". All of these end here with null.
                if (!int.TryParse(codeEnvironnement, out codeEnv))
                {
                    errmsg ="Un code environnement doit etre de type entier";
                    return null;
                }

                // The call is logged only after validation passes, so rejected calls leave no log
                // line.
                BRIDATOLog.Log(BRIDATOEnumLogMetier.LOG_METIER_PROXYCONTA_ACTIO, BRIDATOEnumLogClasse.ClassHaut, "ProxyCompta > getSecurite(" + codeEnvironnement + ")");

                metierCompta = new BRIDATOMetierCompta(codeEnv, cnx);
                // Only the Code of each security is kept, and the rest of each record is
                // discarded.
                return metierCompta.GetSecurites().Select(T => T.Code).ToArray();
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la récuperation des securites.";
                errmsgComplet = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Retourne un tableau contenant les comptes clients d'un cabinet et d'un dossier donné
        /// </summary>
        /// <returns></returns>
        public BRIDATOCompteClient[] getCompteClients(string codeEnvironnement, string codeCabinetProduction, string codeDossierProduction)
        {
            errmsg = "";
            errmsgComplet = "";
            try
            {
                if (string.IsNullOrEmpty(codeEnvironnement))
                {
                    errmsg = "Un code d'environnement est obligatoire";
                    return null;
                }

                int codeEnv;
                if (!int.TryParse(codeEnvironnement, out codeEnv))
                {
                    errmsg = "Un code environnement doit etre de type entier";
                    return null;
                }

                // Cabinet and folder codes are checked only for presence. Their format is left to
                // the business object.
                if (string.IsNullOrEmpty(codeCabinetProduction))
                {
                    errmsg = "Un code cabinet est obligatoire";
                    return null;
                }

                if (string.IsNullOrEmpty(codeDossierProduction))
                {
                    errmsg = "Un code dossier est obligatoire";
                    return null;
                }
                // The log line shows the three codes as passed, for example "ProxyCompta >
                // getCompteClients(1,CAB,DOS)".
                BRIDATOLog.Log(BRIDATOEnumLogMetier.LOG_METIER_PROXYCONTA_ACTIO, BRIDATOEnumLogClasse.ClassHaut, "ProxyCompta > getCompteClients(" + codeEnvironnement + "," + codeCabinetProduction + "," + codeDossierProduction + ")");

                metierCompta = new BRIDATOMetierCompta(codeEnv, cnx);
                // Each account is copied into a BRIDATOCompteClient that keeps the code, the label
                // and the attached collective code.
                return metierCompta.GetComptesClients(codeCabinetProduction, codeDossierProduction).Select(T => new BRIDATOCompteClient(T)).ToArray();
            }
            catch(FileNotFoundException)
            {
                // A missing file during the query gets this fixed message, with a hint to check
                // the compta production code in the production link configuration, instead of the
                // raw exception text.
                errmsg = "Erreur lors de la récuperation des comptes clients.";
                errmsgComplet = "Votre code de production compta ne semble pas conforme. Veuilliez vous rendre dans le menu 'Production > Configuration liens SuiteExpert' de Diaclient.";
                return null;
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la récuperation des comptes clients.";
                errmsgComplet = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Retourne le tableau des comptes clients collectifs d'un cabinet et d'un dossier pour un environnement
        /// </summary>
        /// <param name="codeEnvironnement"></param>
        /// <param name="codeCabinetProduction"></param>
        /// <param name="codeDossierProduction"></param>
        /// <returns></returns>
        public BRIDATOCompteCollectif[] getComptesCollectif(string codeEnvironnement, string codeCabinetProduction, string codeDossierProduction)
        {
            errmsg = "";
            errmsgComplet = "";
            try
            {
                if (string.IsNullOrEmpty(codeEnvironnement))
                {
                    errmsg = "Un code d'environnement est obligatoire";
                    return null;
                }

                int codeEnv;
                if (!int.TryParse(codeEnvironnement, out codeEnv))
                {
                    errmsg = "Un code environnement doit etre de type entier";
                    return null;
                }

                if (string.IsNullOrEmpty(codeCabinetProduction))
                {
                    errmsg = "Un code cabinet est obligatoire";
                    return null;
                }

                if (string.IsNullOrEmpty(codeDossierProduction))
                {
                    errmsg = "Un code dossier est obligatoire";
                    return null;
                }
                BRIDATOLog.Log(BRIDATOEnumLogMetier.LOG_METIER_PROXYCONTA_ACTIO, BRIDATOEnumLogClasse.ClassHaut, "ProxyCompta > getComptesCollectif(" + codeEnvironnement + "," + codeCabinetProduction + "," + codeDossierProduction + ")");

                metierCompta = new BRIDATOMetierCompta(codeEnv, cnx);
                // Uses the same validation and error handling as getCompteClients. Each collective
                // account keeps only its code and label.
                return metierCompta.GetComptesClientsCollectifs(codeCabinetProduction, codeDossierProduction).Select(T => new BRIDATOCompteCollectif(T)).ToArray();
            }
            catch (FileNotFoundException)
            {
                errmsg = "Erreur lors de la récuperation des comptes clients collectifs.";
                errmsgComplet = " Votre code de production compta ne semble pas conforme. Veuilliez vous rendre dans le menu 'Production > Configuration liens SuiteExpert' de Diaclient.";
                return null;
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la récuperation des comptes clients collectifs.";
                errmsgComplet = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Récupère la liste des dossiers en compta en fonction du code environnement
        /// </summary>
        /// <returns></returns>
        public string[] getDossier(string codeEnvironnement)
        {
            errmsg = "";
            errmsgComplet = "";
            try
            {
                if (string.IsNullOrEmpty(codeEnvironnement))
                {
                    errmsg = "Un code d'environnement est obligatoire";
                    return null;
                }

                int codeEnv;
                if (!int.TryParse(codeEnvironnement, out codeEnv))
                {
                    errmsg = "Un code environnement doit etre de type entier";
                    return null;
                }

                BRIDATOLog.Log(BRIDATOEnumLogMetier.LOG_METIER_PROXYCONTA_ACTIO, BRIDATOEnumLogClasse.ClassHaut, "ProxyCompta > getDossier(" + codeEnvironnement + ")");
                metierCompta = new BRIDATOMetierCompta(codeEnv, cnx);
                // Only the Code of each accounting folder is returned.
                return metierCompta.GetDossiersCompta().Select(T => T.Code).ToArray();
            }
            catch (FileNotFoundException)
            {
                errmsg = "Erreur lors de la récuperation des dossiers.";
                errmsgComplet = " Votre code de production compta ne semble pas conforme. Veuilliez vous rendre dans le menu 'Production > Configuration liens SuiteExpert' de Diaclient.";
                return null;
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la récuperation des dossiers.";
                errmsgComplet = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Récupère le tableau d'environnements de production présent dans Diaclient
        /// </summary>
        /// <returns></returns>
        public BRIDATOEnrEnvironnement[] RecupererEnvironnements()
        {
            errmsg = "";
            errmsgComplet = "";
            try
            {
                BRIDATOLog.Log(BRIDATOEnumLogMetier.LOG_METIER_PROXYCONTA_ACTIO, BRIDATOEnumLogClasse.ClassHaut, "ProxyCompta > RecupererEnvironnement()");
                // Uses BRIDATOMetierProduction instead of BRIDATOMetierCompta, so no environment
                // code is needed or checked.
                return new BRIDATOMetierProduction(cnx).recupereEnvironnements();
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la récupération des environnements.";
                errmsgComplet = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Récupère le répertoire programme de la production pour un environnement
        /// </summary>
        /// <returns></returns>
        public string RecupererRepertoireProgramme(int codeEnvironnement)
        {
            errmsg = "";
            errmsgComplet = "";
            try
            {
                BRIDATOLog.Log(BRIDATOEnumLogMetier.LOG_METIER_PROXYCONTA_ACTIO, BRIDATOEnumLogClasse.ClassHaut, "ProxyCompta > RecupererRepertoireProgramme()");
                // The environment code already arrives as an integer, so it goes to
                // BRIDATOMetierCompta without the emptiness and parsing checks that the
                // string-based methods apply.
                metierCompta = new BRIDATOMetierCompta(codeEnvironnement, cnx);
                return metierCompta.ObtenirRepertoireProgramme();
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la récupération du répertoire programme de la production.";
                errmsgComplet = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Récupère l'environnement en fonction du code de l'environnement
        /// </summary>
        /// <param name="codeEnvironnement"></param>
        /// <returns></returns>
        public BRIDATOEnrEnvironnement RecupererEnvironnement(string codeEnvironnement)
        {
            errmsg = "";
            errmsgComplet = "";
            try
            {
                BRIDATOLog.Log(BRIDATOEnumLogMetier.LOG_METIER_PROXYCONTA_ACTIO, BRIDATOEnumLogClasse.ClassHaut, "ProxyCompta > RecupererEnvironnement(" + codeEnvironnement + ")");
                // The code is passed as a string without parsing. A null lookup is treated as a
                // normal not-found case: errmsg names the code, for example "Aucun environnement
                // avec le code 7", and errmsgComplet stays empty.
                BRIDATOEnrEnvironnement env = new BRIDATOMetierProduction(cnx).recupereEnvironnement(codeEnvironnement);
                if (env == null)
                {
                    errmsg = "Aucun environnement avec le code " + codeEnvironnement;
                    return null;
                }
                return env;
            }
            catch (System.Exception e)
            {
                errmsg = "Erreur lors de la récupération de l'environnement.";
                errmsgComplet = e.Message;
                return null;
            }
        }
        #endregion

        #region Enregistrement
        /// <summary>
        /// DTO pour un compte client
        /// </summary>
        public class BRIDATOCompteClient
        {
            /// <summary>
            /// Leaves all three properties null until they are set.
            /// </summary>
            public BRIDATOCompteClient()
            {

            }

            /// <summary>
            /// Copies the code, the label and the attached collective code from the accounting
            /// account. The source object is not kept.
            /// </summary>
            public BRIDATOCompteClient(CompteClient compte)
            {
                code = compte.Code;
                libelle = compte.Libelle;
                codeCollectif = compte.CodeCollectifRattache;
            }

            public string code { get; set; }
            public string libelle { get; set; }
            public string codeCollectif { get; set; }
        }

        /// <summary>
        /// DTO pour un compte client collectif
        /// </summary>
        public class BRIDATOCompteCollectif
        {
            /// <summary>
            /// Leaves code and label null until they are set.
            /// </summary>
            public BRIDATOCompteCollectif()
            {

            }

            /// <summary>
            /// Copies code and label from the collective account. The source object is not kept.
            /// </summary>
            public BRIDATOCompteCollectif(CompteClientCollectif compte)
            {
                code = compte.Code;
                libelle = compte.Libelle;
            }

            public string code { get; set; }
            public string libelle { get; set; }
        }
        #endregion
    }
}
