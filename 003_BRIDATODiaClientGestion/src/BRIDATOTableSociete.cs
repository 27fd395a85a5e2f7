/*
 * Reads SOCIETE rows and filters them by the companies the connected user may see, checks a date
 * against a company's fiscal-year bounds, and compares or extracts the company's stored blobs. The
 * Securites property builds the company filter from the connection mode, and
 * RecupererSocietesAutorisees applies it to a full load of the table. Most retrieval methods run a
 * select that refills the inherited enregistrements array and then return that array, so each call
 * replaces the previous result held by the instance.
 */
using BRIDATO.DiaClient.Gestion.Cabinet.Exception;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// <para>Table des sociétés.</para>
    /// <para>Table : SOCIETE.</para>
    /// </summary>
    internal class BRIDATOTableSociete : BRIDATOTable<BRIDATOEnrSociete>, IACDTableFusionnable
    {
        /// <summary>
        /// Cached company filter, filled by the Securites getter; it stays null for connection
        /// modes without a filter, so in those modes the getter builds and evaluates everything
        /// again on each access.
        /// </summary>
        private IACDSecuriteSociete securites;

        /// <summary>
        /// Renvoi le moteur de sécurité des sociétés
        /// </summary>
        private IACDSecuriteSociete Securites
        {
            get
            {
                // S'il n'y a pas de moteur de sécurité de fourni, nous le générons en fonction du mode de la connexion
                if (securites == null)
                {
                    // The cast requires the connection to implement IACDConnexionDia; any other
                    // connection type throws InvalidCastException here.
                    IACDConnexionDia connexiondia = (IACDConnexionDia)cnx;
                    // One COLLAB_SOC table object both gathers the codes and serves as the filter,
                    // because its SocieteAutorisee checks against the Societes list it holds.
                    BRIDATOTableCollab_soc tableCollabSociete = new BRIDATOTableCollab_soc(cnx);

                    switch (connexiondia.Mode)
                    {
                        case BRIDATOEnumTypeConnexion.Collaborateur:
                            // Loads the collaborator's COLLAB_SOC rows into Societes; if there are
                            // none the list is empty and SocieteAutorisee then accepts every code,
                            // so such a collaborator sees all companies.
                            tableCollabSociete.RecupererSocietesAutorisees(connexiondia.collabEnCours);
                            securites = tableCollabSociete;
                            break;
                        case BRIDATOEnumTypeConnexion.CollaborateurExterieur:
                        case BRIDATOEnumTypeConnexion.Client:
                            BRIDATOTableAdresse tableAdresse = new BRIDATOTableAdresse(cnx);
                            // Select is used only for its side effect and forced by ToArray; the
                            // projected array is discarded. AjouterSociete upper-cases each code
                            // and removes duplicates, and addresses with no company are skipped.
                            tableAdresse.enregistrements.Select(T =>
                            {
                                if (T.oSociete != null)
                                {
                                    tableCollabSociete.AjouterSociete(T.oSociete.sCode);
                                }
                                return T;
                            }).ToArray();
                            // The current address's company (an empty code when it has none) is
                            // added even if absent from the address table, so the list is never
                            // empty here and never falls back to allow-all.
                            tableCollabSociete.AjouterSociete(connexiondia.adresseEnCours.oSociete != null ? connexiondia.adresseEnCours.oSociete.sCode : string.Empty);
                            securites = tableCollabSociete;
                            break;
                        default:
                            // No filter for other modes: RecupererSocietesAutorisees then returns
                            // every company.
                            securites = null;
                            break;
                    }
                }

                return securites;
            }
        }

        /// <summary>
        /// Récupère toutes les sociétés de la base de données.
        /// </summary>
        /// <returns>Un tableau de sociétés</returns>
        public BRIDATOEnrSociete[] RecupererSocietes()
        {
            // Without a condition the select loads the whole SOCIETE table into enregistrements.
            SQLSelectEnregistrements();
            return enregistrements;
        }

        public BRIDATOEnrSociete[] RecupererSocietes(string[] codeSocietes)
        {
            // An empty code list returns null instead of an empty array, so callers must test for
            // null; a null argument throws on Length.
            if (codeSocietes.Length == 0)
                return null;
            else
            {
                // The codes are passed to outilSQL.construitConditionIn for the SOC_CODE column
                // and the resulting condition becomes the where clause.
                string where = outilSQL.construitConditionIn(codeSocietes, "SOC_CODE");
                SQLSelectEnregistrements(where, "", "");
                return enregistrements;
            }
        }

        public BRIDATOEnrSociete RecupererSocieteAutorisee(string codeSociete)
        {
            // Loads and filters the whole table on each call, then matches the code with ==, which
            // is case-sensitive, unlike SocieteAutorisee which upper-cases its input; returns null
            // when nothing matches.
            return RecupererSocietesAutorisees().Where(T => T.sCode == codeSociete).FirstOrDefault();
        }

        public BRIDATOEnrSociete RecupererSocieteDossierCompta(string codeDosCpta)
        {
            // The quoted value is used with LIKE, so % or _ inside codeDosCpta act as wildcards;
            // only the first matching row is returned, or null.
            SQLSelectEnregistrements("SOC_DOSSCPTA LIKE " + outilSQL.Quote(codeDosCpta));

            return enregistrements.FirstOrDefault();
        }

        public BRIDATOEnrSociete[] RecupererSocietesAvecProduction(BRIDATOEnumCabinetTypeProduction typeProduction)
        {
            string where;
            // Each production type maps to a fixed condition on SOC_I_PRODCPTA or SOC_I_PRODPAIE;
            // BridatoPaie accepts a set of three paie codes, while Aucune and any unlisted value
            // require both columns to be zero.
            switch (typeProduction)
            {
                case BRIDATOEnumCabinetTypeProduction.DiaCompta:
                    where = "SOC_I_PRODCPTA = 100";
                    break;
                case BRIDATOEnumCabinetTypeProduction.ComptaExpert:
                    where = "SOC_I_PRODCPTA = 101";
                    break;
                case BRIDATOEnumCabinetTypeProduction.DiaPaie:
                    where = "SOC_I_PRODPAIE = 200";
                    break;
                case BRIDATOEnumCabinetTypeProduction.SalaireExpert:
                    where = "SOC_I_PRODPAIE = 201";
                    break;
                case BRIDATOEnumCabinetTypeProduction.BridatoPaie:
                    where = outilSQL.construitConditionIn(new long[] { 200, 201, 202 }, "SOC_I_PRODPAIE");
                    break;
                case BRIDATOEnumCabinetTypeProduction.Aucune:
                default:
                    where = "SOC_I_PRODCPTA = 0 AND SOC_I_PRODPAIE = 0";
                    break;
            }
            SQLSelectEnregistrements(where);
            return enregistrements;
        }

        public BRIDATOEnrSociete[] RecupererSocietesAutorisees()
        {
            // Récupérons toutes les sociétés
            RecupererSocietes();

            // The getter may run twice here; once a filter has been built the second call reuses
            // the cached one.
            if (Securites == null)
            {
                return enregistrements;
            }
            else
            {
                // Liste pour mettre les sociétés autorisée
                List<BRIDATOEnrSociete> res = new List<BRIDATOEnrSociete>();

                foreach (BRIDATOEnrSociete enrsoc in enregistrements)
                {
                    // SocieteAutorisee upper-cases the company code before looking it up in the
                    // allowed list.
                    if (Securites.SocieteAutorisee(enrsoc.sCode))
                    {
                        res.Add(enrsoc);
                    }
                }

                return res.ToArray();
            }
        }


        /// <summary>
        /// Contrôle les dates par rapport à l'exercice en cours, ainsi qu'au paramètre DIVERS:INTERVALLE_DATE
        /// </summary>
        /// 
        /// <param name="type">Type de document</param>
        /// <param name="Date">La date de vérification</param>
        /// <param name="bcomptaAux">Tester par rapport à la date de compta aux ou pas</param>
        /// <returns></returns>
        public Boolean Intervalle_Date_Autorisé(BRIDATOEnumCabinetType type, BRIDATOEnrSociete cabinet, DateTime Date, bool bcomptaAux = true)
        {
            #region Intervalle Date

            // Due-date document types read INTERVALLE_DATE_ECHEANCE; every other type reads
            // INTERVALLE_DATE. The value is a number of months.
            string st = null;
            switch (type)
            {
                case BRIDATOEnumCabinetType._Type_Facture_echeance:
                case BRIDATOEnumCabinetType._Type_Ecriture_echeance:
                case BRIDATOEnumCabinetType._Type_Bordereau_echeance:
                    st = ((IACDConnexionDia)cnx).parametres.getParam("DIVERS", "INTERVALLE_DATE_ECHEANCE");
                    break;
                default:
                    st = ((IACDConnexionDia)cnx).parametres.getParam("DIVERS", "INTERVALLE_DATE");
                    break;
            }

            Boolean radv = false;
            Int16 rad = 0;

            // A missing or non-numeric parameter, or one outside the Int16 range, sets radv, which
            // skips both fiscal-year checks below; only the compta aux check still applies.
            try
            {
                rad = Int16.Parse(st);
            }
            catch
            {
                radv = true;
            }

            // The date must be strictly after the compta aux validation date: a date equal to it
            // gives zero ticks and is rejected with _Type_4. The bcomptaAux flag lets callers skip
            // this check.
            if (!string.IsNullOrEmpty(cabinet.dDateValidcomptaaux) && bcomptaAux)
            {
                try
                {
                    DateTime dtValid = BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(cabinet.dDateValidcomptaaux, BRIDATO.Util.BRIDATODate.Format.AAAAMM_JJ);
                    TimeSpan ts = Date - dtValid;
                    if (ts.Ticks <= 0)
                    {
                        throw new BRIDATOExceptionCabinetIntervalleDateNonValide("La gestion interne a été validée pour cette date " + dtValid.ToShortDateString() + ", du cabinet : " + cabinet.sNom + ".", BRIDATOEnumCabinetTypeErreurIntervalleDate._Type_4);
                    }
                }
                catch (BRIDATOExceptionCabinetIntervalleDateNonValide)
                {
                    throw;
                }
                catch
                {
                    throw new BRIDATOExceptionCabinetIntervalleDateNonValide("La date de validité de la Compta Aux n'est pas valide.", BRIDATOEnumCabinetTypeErreurIntervalleDate._Type_1);
                }
            }

            if (!string.IsNullOrEmpty(cabinet.dDateDebutexo) && !radv)
            {
                try
                {
                    DateTime dtmin = BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(cabinet.dDateDebutexo, BRIDATO.Util.BRIDATODate.Format.AAAAMM_JJ);
                    // The lower bound is the fiscal-year start moved back by rad months; the
                    // comparison uses < 0, so a date exactly on the bound is accepted.
                    dtmin = dtmin.AddMonths(-rad);
                    TimeSpan ts = Date - dtmin;
                    if (ts.Ticks < 0)
                    {
                        throw new BRIDATOExceptionCabinetIntervalleDateNonValide("La date saisie est inférieure à l'intervalle autorisé par rapport à la date de début de l'exercice " + dtmin.ToShortDateString() + ", du cabinet : " + cabinet.sNom + ".", BRIDATOEnumCabinetTypeErreurIntervalleDate._Type_2);
                    }
                }
                catch (BRIDATOExceptionCabinetIntervalleDateNonValide)
                {
                    throw;
                }
                catch
                {
                    throw new BRIDATOExceptionCabinetIntervalleDateNonValide("La date minimum n'est pas valide.", BRIDATOEnumCabinetTypeErreurIntervalleDate._Type_1);
                }
            }

            if (!string.IsNullOrEmpty(cabinet.dDateFinexo) && !radv)
            {
                try
                {
                    DateTime dtmax = BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(cabinet.dDateFinexo, BRIDATO.Util.BRIDATODate.Format.AAAAMM_JJ);
                    // With rad > 0 the bound becomes the last day of the month rad months after
                    // the end month: for an end in month M and rad = 2, step to the first of M+1,
                    // add two months to reach the first of M+3, then go back one day to the last
                    // day of M+2. With rad <= 0 the fiscal-year end itself is the bound.
                    if (rad > 0)
                    {
                        dtmax = dtmax.AddMonths(1);
                        dtmax = new DateTime(dtmax.Year, dtmax.Month, 1);
                        dtmax = dtmax.AddMonths(rad);
                        dtmax = dtmax.AddDays(-1);
                    }
                    TimeSpan ts = Date - dtmax;
                    // The bound has no time of day, so a Date on that last day but carrying a time
                    // later than midnight compares as later and is rejected with _Type_3.
                    if (ts.Ticks > 0)
                    {
                        throw new BRIDATOExceptionCabinetIntervalleDateNonValide("La date saisie est supérieure à l'intervalle autorisé par rapport à la date de fin de l'exercice " + dtmax.ToShortDateString() + ", du cabinet : " + cabinet.sNom + ".", BRIDATOEnumCabinetTypeErreurIntervalleDate._Type_3);
                    }
                }
                catch (BRIDATOExceptionCabinetIntervalleDateNonValide)
                {
                    throw;
                }
                catch
                {
                    throw new BRIDATOExceptionCabinetIntervalleDateNonValide("La date maximum n'est pas valide.", BRIDATOEnumCabinetTypeErreurIntervalleDate._Type_1);
                }
            }
            #endregion

            // Never returns false: every failure is reported by throwing
            // BRIDATOExceptionCabinetIntervalleDateNonValide.
            return true;
        }

        /// <summary>
        /// Comparer le logo stocké en blob avec un fichier local via MD5.
        /// </summary>
        /// <param name="enrSociete">Enregistrement de la société</param>
        /// <param name="fichierLocal">Le fichier local à comparer</param>
        /// <param name="nomRubriqueBlob">La rubrique qui contient le Blob dans la table SOCIETE</param>
        /// <returns>True si les fichiers sont identiques, False sinon</returns>
        public bool ComparerLogoMD5(BRIDATOEnrSociete enrSociete, FileInfo fichierLocal, string nomRubriqueBlob)
        {
            // Missing input counts as "different" rather than throwing.
            if (enrSociete == null || fichierLocal == null || !fichierLocal.Exists)
            {
                return false;
            }

            // Le nom de rubrique est inséré tel quel dans la requête : n'accepter qu'un identifiant simple
            if (string.IsNullOrEmpty(nomRubriqueBlob) || !nomRubriqueBlob.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
            {
                return false;
            }

            try
            {
                // Calculer MD5 du fichier local
                string md5Local;
                // The hash is formatted as lower-case hex without dashes to match the text the SQL
                // MD5() function returns; the final comparison ignores case anyway.
                using (MD5 md5 = MD5.Create())
                using (FileStream stream = fichierLocal.OpenRead())
                {
                    md5Local = BitConverter.ToString(md5.ComputeHash(stream))
                                          .Replace("-", string.Empty)
                                          .ToLowerInvariant();
                }

                // Calculer MD5 du blob SQL via la fonction MD5() de MySQL
                // Utiliser ACDSQL pour exécuter la requête et récupérer la valeur directement
                string md5Sql = null;
                using (ACDSQL sql = new ACDSQL(cnx))
                {
                    // Only the company code is quoted; the column name goes into the query as is,
                    // which is why it is restricted to letters, digits and underscores above.
                    string requete = "SELECT MD5(" + nomRubriqueBlob + ") FROM SOCIETE WHERE SOC_CODE = " + outilSQL.Quote(enrSociete.sCode);

                    // If the query fails or returns no row, md5Sql stays null and the comparison
                    // below yields false.
                    if (sql.Exec(requete))
                    {
                        if (sql.Suivant())
                        {
                            md5Sql = sql.Col(0);
                        }
                    }
                }

                // Comparer les deux empreintes
                return string.Equals(md5Local, md5Sql, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // En cas d'erreur, considérer que les fichiers sont différents
                return false;
            }
        }

        /// <summary>
        /// The record is cast to BRIDATOEnrSociete, so passing another record type throws
        /// InvalidCastException. Success requires both the blob call to succeed and the output file
        /// to exist afterwards.
        /// </summary>
        public bool getBlob(BRIDATOEnr societe, string snomrubrique, System.IO.FileInfo fichierResultat, bool decryptedezip = false)
        {
            if (decryptedezip == true)
            {
                // The decrypting and unzipping variant is used when requested; if it fails there
                // is no fallback to the plain copy.
                if (getBlobToFileDecrypDezip(outilSQL.Quote(((BRIDATOEnrSociete)societe).sCode), snomrubrique, fichierResultat))
                {
                    // FileInfo caches its state, so Refresh is needed for Exists to reflect a file
                    // written by the call above.
                    fichierResultat.Refresh();

                    if (fichierResultat.Exists)
                    {
                        return true;
                    }
                }
            }
            else if (getBlobToFile(outilSQL.Quote(((BRIDATOEnrSociete)societe).sCode), snomrubrique, fichierResultat))
            {
                fichierResultat.Refresh();

                if (fichierResultat.Exists)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// <para>Constructeur.</para>
        /// </summary>
        /// <param name="bddcnx">connexion ouverte</param>
        public BRIDATOTableSociete(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {

        }
        /// <summary>
        /// With a single argument the public constructor is chosen, because C# prefers a candidate
        /// that needs no optional parameter; this one is reached only when barchive is passed
        /// explicitly.
        /// </summary>
        internal BRIDATOTableSociete(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }

        #region "overrides BRIDATOTable<BRIDATOEnrSociete>"

        /// <summary>
        /// recupere le type de l'enregistrement
        /// </summary>
        /// <returns></returns>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrSociete);
        }

        /// <summary>
        /// tables liées à SOCIETE
        /// </summary>
        public BRIDATOEnrTitre[] titres { get { return getArrayTableLie("titres").Cast<BRIDATOEnrTitre>().ToArray(); } }

        #endregion

    }
}
