using BRIDATO.DiaClient.Gestion.Securite;
using BRIDATO.Log;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Answers rights questions for the connected collaborator and maintains the per-collaborator
    /// SQL views (v_collab_CODE, v_adresse_CODE) that restrict which collaborators and addresses
    /// can be seen.
    /// </summary>
    public class BRIDATOSecurite
    {
        /// <summary>
        /// The view name is this prefix followed by the upper-cased collaborator code after it
        /// passes ValiderCodeCollaborateurPourVueBdd, e.g. "v_adresse_" + "DUP" gives
        /// v_adresse_DUP.
        /// </summary>
        public const string VUE_ADRESSE = "v_adresse_";
        public const string VUE_COLLAB = "v_collab_";

        /// <summary>
        /// Cache des droits du collaborateur en cours
        /// </summary>
        private readonly BRIDATOCacheDroits cacheDroits;
        /// <summary>
        /// Accès à la connexion MySQL et aux propriétés du collaborateur en cours
        /// </summary>
        private readonly IACDConnexionDia cnxDia;
        /// <summary>
        /// Gestionnaire des rubriques et des éléments apparentés dans la base
        /// </summary>
        private readonly BRIDATOTableDroitfct_rubrique rubriques;

        /// <summary>
        /// Dans le constructeur, les attributs cacheDroits et cnxDia obtiennent une valeur
        /// </summary>
        /// <param name="cnx">connexion MySQL qui sera ensuite transtypée dans l'attribut cnxDia</param>
        public BRIDATOSecurite(BRIDATOBddCnx cnx)
        {
            // The connection passed in must also implement IACDConnexionDia, otherwise this cast
            // throws. Later methods cast cnxDia back to BRIDATOBddCnx for the table helpers.
            cnxDia = (IACDConnexionDia)cnx;
            cacheDroits = new BRIDATOCacheDroits(cnx);
            rubriques = new BRIDATOTableDroitfct_rubrique(cnx);
        }

        /// <summary>
        /// Détermine si la fonction passée en paramètre est interdite pour le collaborateur en cours
        /// </summary>
        /// <param name="securite">fonction dont il faut vérifier si elle est interdite</param>
        /// <returns>true si la fonction est interdite pour le collaborateur en cours, false sinon</returns>
        public bool isSecurise(BRIDATOEnumSecuriteFct securite)
        {
            // A user who is not a collaborator is never restricted, so every function is allowed.
            if (!cnxDia.estUnCollaborateur) return false;
            return cacheDroits.EstInterdit(cnxDia.collabEnCours.sCode, securite.ToString());
        }

        /// <summary>
        /// Détermine si le bouton passé en paramètre est interdit pour le collaborateur en cours
        /// </summary>
        /// <param name="securite">bouton dont il faut vérifier si il est interdit</param>
        /// <returns>true si le bouton est interdit pour le collaborateur en cours, false sinon</returns>
        public bool isSecurise(BRIDATOEnumSecuriteBtn securite)
        {
            // Same rule as for functions: a user who is not a collaborator is never restricted.
            if (!cnxDia.estUnCollaborateur) return false;
            return cacheDroits.EstInterdit(cnxDia.collabEnCours.sCode, securite.ToString());
        }

        /// <summary>
        /// Détermine si la table passée en paramètre est interdite pour le collaborateur en cours pour le type d'opération passé en paramètre
        /// </summary>
        /// <param name="table">table dont il faut vérifier si les opérations sont interdites</param>
        /// <param name="type">type d'opération dont il faut vérifier si il est interdit</param>
        /// <returns>true si le type d'opération est interdit pour la table du collaborateur en cours, false sinon</returns>
        public bool isSecuriseTable(BRIDATOEnumSecuriteTable table, BRIDATOEnumSecuriteTableType type)
        {
            // Same rule: a user who is not a collaborator is never restricted.
            if (!cnxDia.estUnCollaborateur) return false;
            return cacheDroits.EstOperationTableInterdite(cnxDia.collabEnCours.sCode, table, type);
        }

        /// <summary>
        /// Vérifie si le collaborateur a le droit, pour chacun de codes de sécurité passés en paramètre.
        /// </summary>
        public IReadOnlyDictionary<string, bool> SontSecurisees(IEnumerable<string> codesSecurites)
        {
            // A user who is not a collaborator gets false (not restricted) for every code.
            // Duplicate codes make ToDictionary throw.
            if (!cnxDia.estUnCollaborateur) return codesSecurites.ToDictionary(T=>T, T=> false);

            return cacheDroits.EstInterdit(cnxDia.collabEnCours.sCode, codesSecurites);
        }

        /// <summary>
        /// Retourne la sécurité dont le collaborateur en cours bénéficie pour la rubrique passée en paramètre
        /// </summary>
        /// <param name="myRub">rubrique dont il faut connaître la sécurité</param>
        /// <returns>la sécurité de la rubrique passée en paramètre</returns>
        public BRIDATOEnumSecuriteRubrique recupSecuriteRubrique(BRIDATO.DiaClient.Gestion.Securite.BRIDATOSecuriteRubrique myRub)
        {
            // Unlike the other checks, a user who is not a collaborator gets the most restrictive
            // result for a rubrique: greyed out and not editable.
            if (!cnxDia.estUnCollaborateur) return BRIDATOEnumSecuriteRubrique.GriseNonModifiable;
            return rubriques.recupSecuriteRubrique(myRub);
        }

        /// <summary>
        /// Retourne le BRIDATOEnrProfilfct_arbo dont le code est passé en paramètre
        /// </summary>
        /// <param name="codeProfil">Code du profil fonction à récupérer</param>
        /// <returns>le BRIDATOEnrProfilfct_arbo dont le code est passé en paramètre</returns>
        public BRIDATOEnrProfilfct_arbo RecupererProfil(string codeProfil)
        {
            return cacheDroits.RecupererProfil(codeProfil);
        }

        /// <summary>
        /// Retourne le tableau des BRIDATOEnrProfilfct_arbo du collaborateur dont le code est passé en paramètre
        /// </summary>
        /// <param name="codeCollaborateur">Code du collaborateur dont il faut récupérer les profils fonction</param>
        /// <returns>les BRIDATOEnrProfilfct_arbo du collaborateur</returns>
        public BRIDATOEnrProfilfct_arbo[] RecupererProfilsDuCollaborateur(string codeCollaborateur)
        {
            return cacheDroits.RecupererProfilsDuCollaborateur(codeCollaborateur).ToArray();
        }

        /// <summary>
        /// Récrée les vues de sécurité basées sur les oranismes et adresses du collaborateur donné en paramètre
        /// </summary>
        /// <param name="codeDateSortie">Liste des code de collaborateurs associés à leur date de sortie</param>
        public void RecreerVuesSecurite((string code, string dateSortie)[] codeDateSortie)
        {
            // The flattened access profiles are loaded once here and reused for every collaborator
            // in the loop.
            BRIDATOTableProfilacc_arbo tProfilAcc_Arbo = new BRIDATOTableProfilacc_arbo((BRIDATOBddCnx)cnxDia);
            var profilsSecurite = tProfilAcc_Arbo.RecupererProfilsSecuriteAPlat();
            foreach (var cds in codeDateSortie)
            {
                string codeCollaborateur = cds.code;
                string dateSortie = cds.dateSortie;
                // The views are kept while no leaving date is set or the leaving date (AAAAMMJJ)
                // is still in the future. From that day onward they are dropped.
                if (string.IsNullOrEmpty(dateSortie) || DateTime.Now < BRIDATODate.DateChaineVersDateTime(dateSortie, BRIDATODate.Format.AAAAMMJJ))
                {
                    //On recrée les vues de sécurité si besoin
                    CreerVuesSecurite(codeCollaborateur, true, profilsSecurite);
                }
                else
                {
                    //Suppression des vues de sécurité si elles existent
                    using (ACDSQL sql = new ACDSQL((BRIDATOBddCnx)cnxDia))
                    {
                        // The name must go through the same transformation as in
                        // CreerVuesSecurite, or the drop would target a different object.
                        string codeBdd = BRIDATOChaine.ValiderCodeCollaborateurPourVueBdd(codeCollaborateur);
                        foreach (string str in new string[] { VUE_COLLAB + codeBdd.ToUpper(), VUE_ADRESSE + codeBdd.ToUpper() })
                        {
                            bool deuxiemeTentative = false;
                            try
                            {
                                // The object may be a table rather than a view. DROP VIEW then
                                // fails, and the second attempt drops it as a table.
                                sql.ExecClose("DROP VIEW IF EXISTS " + str);
                            }
                            catch (BRIDATOException e)
                            {
                                deuxiemeTentative = true;
                            }
                            if (deuxiemeTentative)
                            {
                                try
                                {
                                    sql.ExecClose("DROP TABLE IF EXISTS " + str);
                                }
                                catch (BRIDATOException e) { }
                            }
                        }
                    }
                }
            }



        }

        /// <summary>
        /// Crée les vues de sécurité en fonction du paramètre passé en paramètre.
        /// Si c'est le collaborateur connecté et qu'il teste les droits avec des profils différents et que les vues SQL n'ont pas déjà été mis à jour, il faut les mettre à jour.
        /// </summary>
        /// <param name="codeCollaborateur">collaborateur concerné. Si collaborateur à null, l'utilisateur actuel est pris en compte</param>
        /// <param name="force">true pour forcer la création, false sinon</param>
        public void CreerVuesSecurite(string codeCollaborateur = null, bool force = true, Dictionary<string, System.Collections.Generic.HashSet<BRIDATOEnrProfilacc_arbo>> profilsSecurite = null)
        {
            bool creerCol = false;
            bool creerAdr = false;
            String codeBdd;
            // The flattened profiles can be passed in by a batch caller so they are loaded only
            // once. They are loaded here when absent.
            if (profilsSecurite == null)
            {
                BRIDATOTableProfilacc_arbo tProfilAcc_Arbo = new BRIDATOTableProfilacc_arbo((BRIDATOBddCnx)cnxDia);
                profilsSecurite = tProfilAcc_Arbo.RecupererProfilsSecuriteAPlat();
            }
            if (codeCollaborateur == null)
            {
                codeCollaborateur = cnxDia.collabEnCours.sCode;
                // For the connected user the view suffix comes from the connection, not from
                // ValiderCodeCollaborateurPourVueBdd.
                codeBdd = cnxDia.CodeCollaborateurSecurite;
            }
            else
            {
                codeBdd = BRIDATOChaine.ValiderCodeCollaborateurPourVueBdd(codeCollaborateur);
                creerCol = force;
                creerAdr = force;
            }

            BRIDATOLog.Log(BRIDATOEnumLogMetier.SECURITE, BRIDATOEnumLogClasse.FONCTIONNEL, "SECURITE : Debut de création des vues de sécurités pour le collaborateur " + codeCollaborateur);
            var baseDeDonnees = ((BRIDATOBddCnx)cnxDia).database;
            string nomVueCollab = VUE_COLLAB + codeBdd.ToUpper();
            string nomVueAdr = VUE_ADRESSE + codeBdd.ToUpper();

            // An absent view is always created, whatever force says.
            creerCol = creerCol || !VueDeSecuriteExiste(baseDeDonnees, nomVueCollab);
            creerAdr = creerAdr || !VueDeSecuriteExiste(baseDeDonnees, nomVueAdr);

            BRIDATOEnrProfilfct_arbo[] profils = RecupererProfilsDuCollaborateur(codeCollaborateur);
            // Si c'est l'administrateur connecté, les vues sont juste bidon.
            if (!(profils.Length == 1 && profils[0].sCode == "#BRIDATO_ADM#"))
            {
                //Adresses limitées ?
                if (creerAdr)
                {
                    BRIDATOTableAdrcollab tAdrCollab = new BRIDATOTableAdrcollab((BRIDATOBddCnx)cnxDia);
                    // An explicit list of allowed address ids takes priority over the company and
                    // access-profile rules for the address view.
                    long[] limitAdrId = tAdrCollab.RecupererLimitationsDossiersDuCollaborateur(codeCollaborateur);
                    if (limitAdrId.Length > 0)
                    {
                        CreerVue(nomVueAdr, "SELECT ADR_ID AS ADR_ID_SECU FROM ADRESSE WHERE " + tAdrCollab.outilSQL.construitConditionIn(limitAdrId, "ADR_ID"));
                        // Setting this to false stops the generic address view below from
                        // overwriting the one just created. The collaborator view may still be
                        // built.
                        creerAdr = false; //La vue "ADR_ID" a déjà été créée précisement en rapport avec les anciens paramètres de droits
                    }
                }


                //Si il n'y a pas de société, la condition sera toujours vraie,
                //il doit y avoir un IN car une requête SELECT sur information_schema se fait moins rapidement que la vue
                if (creerCol || creerAdr)
                {
                    // "1" makes WHERE always true when the collaborator has no authorised company,
                    // so all rows are visible.
                    string conditionCol = "1";
                    BRIDATOTableCollab_soc tCollSoc = new BRIDATOTableCollab_soc((BRIDATOBddCnx)cnxDia);
                    if (tCollSoc.RecupererSocietesAutorisees(codeCollaborateur).Any())
                    {
                        // This relies on RecupererSocietesAutorisees having filled
                        // tCollSoc.Societes as a side effect of the call just above.
                        conditionCol = tCollSoc.outilSQL.construitConditionIn(tCollSoc.Societes, "SOC_CODE");
                    }

                    if (creerCol)
                    {
                        //Création de la vue des collaborateurs autorisés à être vu
                        CreerVue(nomVueCollab, "SELECT COL_CODE AS COL_CODE_SECU FROM COLLAB WHERE " + conditionCol);
                    }
                    if (creerAdr)
                    {
                        //Création de la vue des adresses autorisées à être vu
                        // record exclusif utilisé dans les joints de la requête pour empêcher de lier des adresses incorrectes à cause du OR
                        BRIDATOTableProfilacc_collab tProfilAcc_Coll = new BRIDATOTableProfilacc_collab((BRIDATOBddCnx)cnxDia);
                        BRIDATOEnrProfilacc_arbo[] profils_Collaborateur = tProfilAcc_Coll.RecupererProfilsAccesCollaborateur(codeCollaborateur, profilsSecurite);

                        string conditionAdrPlat = String.Empty;
                        if (profils_Collaborateur.Length > 0)
                        {
                            // The IN list holds the collaborator's access-profile codes and is
                            // applied to the joined alias pb.
                            string criterePa = tProfilAcc_Coll.outilSQL.construitConditionIn(profils_Collaborateur.Select(T => T.sCode), "pb.PROFILACC_CODE");
                            // This excludes every address that is tied to at least one access
                            // profile but to none of the collaborator's profiles. Addresses tied
                            // to no profile stay visible. With no profiles, no exclusion is added.
                            conditionAdrPlat = " AND adresse.ADR_ID NOT IN (SELECT pa.adr_id from profilacc_adresse AS pa LEFT JOIN profilacc_adresse AS pb ON pa.adr_id=pb.ADR_ID" +
                                                        " AND " + criterePa + " WHERE pb.ADR_ID IS null)";
                        }


                        // conditionCol comes first because conditionAdrPlat starts with " AND".
                        // For example, "SOC_CODE IN (...) AND adresse.ADR_ID NOT IN (...)".
                        CreerVue(nomVueAdr, "SELECT ADR_ID AS ADR_ID_SECU FROM ADRESSE WHERE " + conditionCol + conditionAdrPlat);
                    }
                }
            }
            else
            {
                if (creerCol)
                {
                    //Création de la vue des collaborateurs autorisés à être vu
                    CreerVue(nomVueCollab, "SELECT COL_CODE AS COL_CODE_SECU FROM COLLAB");
                }
                if (creerAdr)
                {
                    //Création de la vue des adresses autorisées à être vu
                    CreerVue(nomVueAdr, "SELECT ADR_ID AS ADR_ID_SECU FROM ADRESSE");
                }
            }

            BRIDATOLog.Log(BRIDATOEnumLogMetier.SECURITE, BRIDATOEnumLogClasse.FONCTIONNEL, "SECURITE : Fin de création des vues de sécurités");
        }

        /// <summary>
        /// Returns false only when the count is 0 or the query throws. If Exec returns false or
        /// yields no row, it returns true and the view is treated as existing.
        /// </summary>
        private bool VueDeSecuriteExiste(string schema, string nomDeLaVue)
        {
            try
            {
                using (ACDSQL sql = new ACDSQL((BRIDATOBddCnx)cnxDia))
                {
                    BRIDATOChaineSQL chaineSQL = new BRIDATOChaineSQL((BRIDATOBddCnx)cnxDia);
                    string reqExisVue = "SELECT COUNT(TABLE_SCHEMA) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA=" + chaineSQL.Quote(schema) +
                        " AND TABLE_NAME=" + chaineSQL.Quote(nomDeLaVue);
                    BRIDATOLog.Log(BRIDATOEnumLogMetier.SECURITE, BRIDATOEnumLogClasse.DEPANNAGE, reqExisVue);
                    if (sql.Exec(reqExisVue))
                    {
                        while (sql.Suivant())
                        {
                            // Only the first row matters. A non-zero count leaves the loop and
                            // falls through to return true.
                            if (sql.ColInt(0) != 0) break;
                            else return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// Crée une vue du nom donné en paramètre en exécutant la requête de remplissage passée en paramètre.
        /// Si une table du même nom existe, cette table est supprimée avant la création de la vue.
        /// </summary>
        /// <param name="nomDeLaVue">Nom de la vue à créer.</param>
        /// <param name="requeteRemplissage">Requête de remplissage exécutée pour générer les données propre à la vue.</param>
        private bool CreerVue(string nomDeLaVue, string requeteRemplissage)
        {
            // CREATE OR REPLACE fails when a table already holds the name, which is what the retry
            // below handles.
            string createView = String.Format("CREATE OR REPLACE VIEW {0} AS {1}", nomDeLaVue, requeteRemplissage);
            bool deuxiemeTentative = false;

            try
            {
                BRIDATOLog.Log(BRIDATOEnumLogMetier.SECURITE, BRIDATOEnumLogClasse.DEPANNAGE, createView);
                using (ACDSQL sql = new ACDSQL((BRIDATOBddCnx)cnxDia))
                {
                    // Any exception other than BRIDATOException propagates to the caller and no
                    // retry happens.
                    sql.Exec(createView);
                }
            }
            catch (BRIDATOException e)
            {
                deuxiemeTentative = true;
            }
            if (deuxiemeTentative)
            {
                using (ACDSQL sql = new ACDSQL((BRIDATOBddCnx)cnxDia))
                {
                    try
                    {
                        // The existing object is dropped as a table before the second CREATE. A
                        // failure of this second CREATE is not caught.
                        sql.ExecClose("DROP TABLE IF EXISTS " + nomDeLaVue);
                    }
                    catch (BRIDATOException e) { }
                    sql.Exec(createView);
                }
            }
            // Always returns true. Failures surface only as exceptions.
            return true;
        }
    }
}
