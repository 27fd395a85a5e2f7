/*
 * Reads, adds and removes licence assignments, which are rows pairing an address (ADR_ID) with an
 * option number (LICAFF_I_OPTION), and takes or frees a MySQL named lock. Each read builds an SQL
 * condition string, runs it through the inherited SQLSelectEnregistrements and then reads the
 * enregistrements member. Results therefore come from the last select, and a later select on the
 * same instance replaces them. Deletes first look the row up with those reads and then call the
 * base delete. The three lock methods each open an ACDSQL on the table's connection and run one
 * SELECT on the BLOCAGE_JETON lock name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRIDATO.DiaClient.Gestion.Connexion;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableLicence_affectation : BRIDATOTable<BRIDATOEnrLicence_affectation>
    {
        #region Constantes
        /// <summary>
        /// Name of the MySQL user lock shared by the three lock methods; any session on the same
        /// server that uses this name contends for the same lock.
        /// </summary>
        private const string BLOCAGE_JETON = "BLOCAGE_JETON";
        #endregion

        #region Méthodes publiques
        /// <summary>
        /// Loads every assignment of the dossier and tests in memory whether one of them carries
        /// the option's integer value; for example, option value 3 is authorised when any row of
        /// that address has LICAFF_I_OPTION 3.
        /// </summary>
        public bool isModuleAutorise(BRIDATOEnrAdresse dossier, BRIDATOEnumOptionWeb option)
        {
            SQLSelectEnregistrements("ADR_ID=" + dossier.idId);

            return enregistrements.Any(T => T.iOption == (int)option);
        }

        public int CompterNombreAcces(long idAdresse)
        {
            // Counts the matching rows in the database instead of loading them.
            return SQLCompte($"ADR_ID = {idAdresse}");
        }

        public BRIDATOEnrLicence_affectation[] Recuperer(long[] options)
        {
            // Filters on the option column only, so rows of every address holding any of the given
            // options are returned.
            SQLSelectEnregistrements(outilSQL.construitConditionIn(options, "LICAFF_I_OPTION"));

            return enregistrements;
        }
        public BRIDATOEnrLicence_affectation[] RecupererLicencesDossier(long idAdresse)
        {
            SQLSelectEnregistrements($"ADR_ID = {idAdresse}");

            return enregistrements;
        }
        public BRIDATOEnrLicence_affectation[] RecupererPourDossiers(long[] idAdresses)
        {
            // A null or empty input returns null before any query runs, so no IN condition is ever
            // built from an empty list.
            if (idAdresses?.Any() != true) return null;

            SQLSelectEnregistrements(outilSQL.construitConditionIn(idAdresses, "ADR_ID"));

            return enregistrements;
        }

        public BRIDATOEnrLicence_affectation[] RecupererLicencesPourDossiers(IEnumerable<long> idsAdresses, IEnumerable<BRIDATOEnumOptionWeb> options)
        {
            // A null value for either argument returns null. The two IN conditions are joined with
            // AND, so a row must match one of the addresses and also one of the options.
            if (idsAdresses == null || options == null) return null;

            StringBuilder sqlBuilder = new StringBuilder(outilSQL.construitConditionIn(idsAdresses, "ADR_ID"));
            sqlBuilder.Append(" AND " + outilSQL.construitConditionIn(options.Select(o => (long)o), "LICAFF_I_OPTION"));

            SQLSelectEnregistrements(sqlBuilder.ToString());

            return enregistrements;
        }

        public BRIDATOEnrLicence_affectation RecupererLicencePourDossier(long? idAdresse, int? optionId)
        {
            // If either value is missing, the method returns null without querying.
            if (!idAdresse.HasValue || !optionId.HasValue)
                return null;

            StringBuilder sqlBuilder = new StringBuilder($"ADR_ID = {idAdresse}");
            sqlBuilder.Append($" AND LICAFF_I_OPTION = {optionId.Value}");

            SQLSelectEnregistrements(sqlBuilder.ToString());

            // If several rows share the same address and option pair, only the first one loaded is
            // returned.
            return PremierEnregistrementOuNull();
        }

        public void SupprimerLicencePourDossier(long? idAdresse, BRIDATOEnumOptionWeb? optionWeb)
        {
            // Does nothing when either argument is null or when no matching row is found.
            if (!optionWeb.HasValue || !idAdresse.HasValue)
                return;

            // Reuses the multi-address query with one-element arrays. Only the first matching row
            // is deleted; any other row with the same pair stays.
            var licencesDossier = RecupererLicencesPourDossiers(new long[] { idAdresse.Value }, new BRIDATOEnumOptionWeb[] { optionWeb.Value });
            BRIDATOEnrLicence_affectation licenceAsuppr = licencesDossier?.FirstOrDefault();
            if (licenceAsuppr != null)
                Supprimer(licenceAsuppr);
        }

        public void SupprimerLicencePourDossier(long? idAdresse, int? idOptionWeb)
        {
            if (!idOptionWeb.HasValue || !idAdresse.HasValue)
                return;

            // Performs the same removal as the overload above, but keyed by the raw option number
            // and going through the single-row lookup.
            var licenceAsuppr = RecupererLicencePourDossier(idAdresse.Value, idOptionWeb.Value);
            if (licenceAsuppr != null)
                Supprimer(licenceAsuppr);
        }

        public BRIDATOEnrLicence_affectation Ajouter(BRIDATOEnrLicence_affectation enrLicenceAffectation)
        {
            // A null input returns null without saving; otherwise the same instance that was
            // passed to the base save is returned.
            if (enrLicenceAffectation == null)
                return null;

            SauvegardeEnregistrement(enrLicenceAffectation);

            return enrLicenceAffectation;
        }

        public IEnumerable<BRIDATOEnrLicence_affectation> AjouterSansSecurite(IEnumerable<BRIDATOEnrAdresse> enrAdresses, IEnumerable<BRIDATOEnumOptionWeb> optionsWeb)
        {
            // Returns null when either list is empty. Options an address already holds are skipped
            // rather than inserted a second time.
            if (!enrAdresses.Any() || !optionsWeb.Any())
                return null;

            var lAffectationAjoutee = new List<BRIDATOEnrLicence_affectation>();
            var idAdrs = enrAdresses.Select(s => s.idId);
            // One query loads the existing assignments of all the addresses, and they are then
            // grouped by address in memory, so no address needs a further query.
            SQLSelectEnregistrements(outilSQL.construitConditionIn(idAdrs, "ADR_ID"));
            var affectationGpByAdr = this.enregistrements.GroupBy(g => g.idAdr);
            // Worked case: addresses 10 and 11 with options A and B, where 10 already holds A. The
            // loop collects (10,B), (11,A) and (11,B).
            foreach (var idAdr in idAdrs)
            {
                var affectAdr = affectationGpByAdr.FirstOrDefault(g => g.Key == idAdr);
                var optionsWebDejaAffectees = (affectAdr?.Select(s => s.iOption)) ?? Enumerable.Empty<int>();
                var optionsWebNonAffecteesDeLAdresse = optionsWeb.Where(w => !optionsWebDejaAffectees.Contains((int)w));
                if (optionsWebNonAffecteesDeLAdresse.Any())
                {
                    foreach (BRIDATOEnumOptionWeb optW in optionsWebNonAffecteesDeLAdresse)
                    {
                        lAffectationAjoutee.Add(new BRIDATOEnrLicence_affectation { idAdr = idAdr, iOption = (int)optW});
                    }
                }
            }

            // The new rows are saved in one batch call and returned. When every option was already
            // assigned, nothing is saved and null is returned.
            if(lAffectationAjoutee.Any())
            {
                SauvegardeEnregistrements(lAffectationAjoutee.ToArray());

                return lAffectationAjoutee;
            }

            return null;
        }

        public bool Supprimer(BRIDATOEnrLicence_affectation enrLicenceAffectation)
        {
            if (enrLicenceAffectation == null)
                return false;

            return DeleteEnregistrement(enrLicenceAffectation);
        }
        public bool Supprimer(BRIDATOEnrLicence_affectation[] enrLicenceAffectations)
        {
            // A null or empty array returns false without calling the base delete, because &&
            // stops at the first false operand.
            return (enrLicenceAffectations != null) && enrLicenceAffectations.Any() && DeleteEnregistrements(enrLicenceAffectations);
        }

        public Dictionary<long, BRIDATOEnumOptionWeb[]> RecupererOptionsAffecteesParDossiers(long[] tabAdrId)
        {
            // A null or empty input gives an empty dictionary rather than null, and no query runs.
            if (tabAdrId == null || tabAdrId.Length == 0)
                return new Dictionary<long, BRIDATOEnumOptionWeb[]>();

            this.SQLSelectEnregistrements(outilSQL.construitConditionIn(tabAdrId, "ADR_ID"));

            Dictionary<long, BRIDATOEnumOptionWeb[]> dicRetour = new Dictionary<long, BRIDATOEnumOptionWeb[]>();
            // Addresses with no assignment do not appear as keys. Each key that is present maps to
            // its option numbers, cast to the enum without a range check.
            var GpParAdr = this.enregistrements.GroupBy(T => T.idAdr);
            foreach (var optAffAdr in GpParAdr)
            {
                dicRetour.Add(optAffAdr.Key, optAffAdr.Select(T => (BRIDATOEnumOptionWeb)T.iOption).ToArray());
            }

            return dicRetour;
        }
        
        public BRIDATOEnumOptionWeb[] RecupererOptionsAffectees()
        {
            // SQLDistinct returns one object array per distinct row; since only one column is
            // asked for, each inner array holds one option value.
            object[][] SqlResult = this.SQLDistinct(new string[] { "LICAFF_I_OPTION" });

            List<BRIDATOEnumOptionWeb> listOptAffectees = new List<BRIDATOEnumOptionWeb>();
            foreach (object[] oTab in SqlResult)
            {
                foreach (object oOption in oTab)
                {
                    // Enum.TryParse also accepts numeric text, so a stored number maps to the enum
                    // value equal to that number.
                    BRIDATOEnumOptionWeb eOption;
                    // The return value of TryParse is ignored. A value that does not parse yields
                    // default(BRIDATOEnumOptionWeb) and is still added to the list.
                    Enum.TryParse(Convert.ToString(oOption), out eOption);

                    listOptAffectees.Add(eOption);
                }
            }

            return listOptAffectees.ToArray();
        }
        #endregion

        #region Verrou : Méthodes de gestion du verrou en base BD
        /// <summary>
        /// Teste si le verrou est libre
        /// </summary>
        /// <returns>True si libre, false sinon</returns>
        public bool VerifierLockBlocageJeton()
        {
            var sql = new ACDSQL(cnx);
            bool bReturn = false;
            // IS_FREE_LOCK returns 1 when no session holds the lock, 0 when one does and NULL on
            // error. Only a value of 1 gives true, and a failed Exec also leaves false.
            if (sql.Exec($"SELECT IS_FREE_LOCK({outilSQL.Quote(BLOCAGE_JETON)})"))
            {
                // The loop reads each returned row; this SELECT of a single function yields one
                // row, so the value read last is the result.
                while (sql.Suivant())
                {
                    bReturn = sql.ColInt(0) == 1;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Verrouille le BLOCAGE_JETON sur la BD. 
        /// Le traitement est en attente 1 sec max.
        /// Attendre que le processus tue le lock ou appeller LibererLockBlocageJeton() pour le libérer
        /// pour éviter le blocage du serveur.
        /// </summary>
        /// <returns>True si le lock est acquis, false sinon</returns>
        public bool RecupererLockBlocageJeton()
        {
            var sql = new ACDSQL(cnx);
            bool bReturn = false;
            // GET_LOCK waits at most the second argument, 1 second, and returns 1 when the lock is
            // acquired and 0 on timeout. The lock stays with this session until it is released or
            // the session ends.
            if (sql.Exec($"SELECT GET_LOCK({outilSQL.Quote(BLOCAGE_JETON)}, 1)"))
            {
                while (sql.Suivant())
                {
                    bReturn = sql.ColInt(0) == 1;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Libère le lock BLOCAGE_JETON
        /// </summary>
        /// <returns>Retourne true si lib réussie, false sinon</returns>
        public bool LibererLockBlocageJeton()
        {
            var sql = new ACDSQL(cnx);
            bool bReturn = false;
            // RELEASE_LOCK returns 1 when this session held and freed the lock, 0 when another
            // session holds it, and NULL when no such lock exists.
            if (sql.Exec($"SELECT RELEASE_LOCK({outilSQL.Quote(BLOCAGE_JETON)})"))
            {
                while (sql.Suivant())
                {
                    // The empty check leaves the result false when the column text is empty, so
                    // only a returned 1 counts as a release.
                    if (!String.IsNullOrEmpty(sql.Col(0)))
                    {
                        bReturn = sql.ColInt(0) == 1;
                    }
                }
            }
            return bReturn;
        }
        #endregion

        #region Surcharge
        public override BRIDATOEnrLicence_affectation SauvegardeEnregistrement(BRIDATOEnrLicence_affectation enregistrement)
        {
            return base.SauvegardeEnregistrement(enregistrement);
        }
        public override bool DeleteEnregistrements(BRIDATOEnrLicence_affectation[] enregistrements)
        {
            return base.DeleteEnregistrements(enregistrements);
        }
        #endregion

        #region Constructor / Destructor
        /// <summary>
        /// A one-argument call binds to this overload, because C# prefers the candidate with no
        /// omitted optional parameters; this path always passes false for barchive.
        /// </summary>
        public BRIDATOTableLicence_affectation(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }
        internal BRIDATOTableLicence_affectation(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }
        #endregion

        #region  Méthodes Protégées

        /// <summary>
        /// Tells the generic base class which record type this table maps.
        /// </summary>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrLicence_affectation);
        }
        #endregion
    }
}
