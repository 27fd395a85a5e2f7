/*
 * Reads and shapes the rows of AVCPRODUCTIONADR, where each row links a client (ADR_ID, held as
 * idAdr) to a production code and a period, with optional group values, dates and a realised
 * amount M_REAL. Record-based work goes through the base table: RecupererValeurs loads the rows
 * matching a filter into the shared enregistrements array and attaches their follow-up logs.
 * CompleteCodeManquants takes such rows and pads them with blank rows so that every required code
 * appears for every period and client of the filter. The other public methods send their own SQL
 * through an ACDSQL opened per call on the shared cnx, read the rows with Suivant and Col, and
 * fold them into per-client results: bank statement alerts, pending accounts, revision counts,
 * entries per journal, fiscal year dates, EDI progress and key figures. In each of them,
 * BRIDATOChaineSQL.construitConditionIn turns the list of client ids into the SQL condition.
 */
using BRIDATO.DiaClient.Gestion.Avancement_production;
using BRIDATO.DiaClient.Gestion.Avancement_production.Objets;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table of BRIDATOEnrAvcproductionadr records; the boolean passed to the base constructor is
    /// the archive flag from the constructors at the end of the class.
    /// </summary>
    class BRIDATOTableAvcproductionadr : BRIDATOTable<BRIDATOEnrAvcproductionadr>
    {
        /// <summary>
        /// Treats two production codes as equal when their sCode strings are equal, ignoring every
        /// other field. Equals calls x.sCode directly, so both records and their sCode must be
        /// non-null.
        /// </summary>
        private class CompareBridatoEnrAVCProduction : IEqualityComparer<BRIDATOEnrAvcproduction>
        {
            public bool Equals(BRIDATOEnrAvcproduction x, BRIDATOEnrAvcproduction y)
            {
                return x.sCode.Equals(y.sCode);
            }

            public int GetHashCode(BRIDATOEnrAvcproduction obj)
            {
                return obj.sCode.GetHashCode();
            }

        }

        /// <summary>
        /// Builds the list of required codes by merging the codes already used by the rows with the
        /// codes that BRIDATOTableAvcproduction marks for display for avcType. The comparer then
        /// collapses the merged list to one entry per sCode, so the ToDictionary call in
        /// CompleteCodeManquants sees unique keys.
        /// </summary>
        private IEnumerable<BRIDATOEnrAvcproduction> RecupererListeCodeObligatoire(BRIDATOEnrAvcproductionadr[] periodes, BRIDATOEnumAvcTypeProduction avcType)
        {
            // This first Distinct relies on the default equality of BRIDATOEnrAvcproduction, so
            // two code objects with the same sCode can both survive it. Only the comparer at the
            // end guarantees uniqueness by sCode.
            var tabCode = new List<BRIDATOEnrAvcproduction>((from T in periodes select T.oAvcproduction).Distinct());

            // A second table on the same connection supplies codes that may have no row yet.
            // Adding them is what lets blank rows appear for codes never entered for a client.
            BRIDATOTableAvcproduction tableProd = new BRIDATOTableAvcproduction(cnx);
            var tabFamilleCode = tableProd.recupCodesaAfficher(avcType);

            tabCode.AddRange(tabFamilleCode);

            // The returned sequence is deferred, but tabCode is a materialised list, so each
            // enumeration in the caller yields the same codes.
            return tabCode.Distinct(new CompareBridatoEnrAVCProduction());
        }

        /// <summary>
        /// Returns the input rows plus new blank rows, optionally without the client/code lines
        /// that have no saved row. Adding rows never changes the input array itself, but the
        /// records it holds get their oAvcproduction replaced in place. The blank rows have empty
        /// date strings and an unset idId, and they take the code object from the required list.
        /// The loops run in the order period × required code × client of filtre.tabadrid.
        /// </summary>
        public BRIDATOEnrAvcproductionadr[] CompleteCodeManquants(BRIDATOEnrAvcproductionadr[] periodes, BRIDATOAvcFiltre filtre)
        {
            // Works on a copy so that Add and Remove below leave the caller's array unchanged.
            var listeCodeLigne = new List<BRIDATOEnrAvcproductionadr>(periodes);

            var listecodeObligatoire = RecupererListeCodeObligatoire(periodes, filtre.type);

            // Groups by the period string sAaaamm. Periods named by the filter but absent from the
            // rows yield empty groups, and every required code is then padded for them.
            var regroupParPeriode = periodes.GroupBy(x => x.sAaaamm);
            foreach (var PeriodeActuel in filtre.RecupererToutesLesPeriodes())
            {
                // Rows of the current period, regrouped by code sCode. This only reads periodes,
                // so rows added in earlier iterations never count as existing.
                var periodesFiltre = regroupParPeriode.Where(x => x.Key == PeriodeActuel).SelectMany(x => x).GroupBy(x => x.oAvcproduction.sCode);
                // With no required code there is nothing to pad, and the period is skipped.
                if (listecodeObligatoire.Any())
                {
                    foreach (var code in listecodeObligatoire)
                    {
                        // Rows of this code and period, split by client id.
                        var regroupParAdr = periodesFiltre.Where(x => x.Key == code.sCode).SelectMany(x => x).GroupBy(x => x.idAdr);
                        // Every client of the filter is checked, including clients that have no
                        // row at all. Such a client gets one blank row per plain (ungrouped) code
                        // and period.
                        foreach (var adrid in filtre.tabadrid)
                        {
                            // tempAdr holds the existing rows for this client, code and period. It
                            // may be empty.
                            var tempAdr = regroupParAdr.Where(x => x.Key == adrid).SelectMany(x => x);
                            // For a code grouped by sRegroup, blanks are added per group value
                            // rather than one blank per client.
                            if(code.bRegroup)
                            {
                                // Candidate group values come from this client's rows of any
                                // period and any code, minus the values already present in
                                // tempAdr. Example: the client has sRegroup "A" and "B" somewhere
                                // in periodes, and this code has only an "A" row in the current
                                // period, so one blank row with sRegroup "B" is added.
                                foreach(var regroup in periodes.Where(T=> (T.idAdr == adrid) && !String.IsNullOrEmpty(T.sRegroup) && !tempAdr.Where(x=> x.sRegroup == T.sRegroup).Any()).Select(T=>T.sRegroup).Distinct())
                                {
                                    var enr = new BRIDATOEnrAvcproductionadr
                                    {
                                        sAaaamm = PeriodeActuel,
                                        dDateReal = "",
                                        dDatePrev = "",
                                        dDateValid = "",
                                        dDateRealForce = "",
                                        oAvcproduction = code,
                                        idAdr = adrid,
                                        sRegroup = regroup                                       
                                    };                                   
                                    listeCodeLigne.Add(enr);
                                }
                                // A grouped code never falls through to the single-blank case
                                // below. A client with no group value anywhere therefore gets no
                                // row for this code.
                                continue;
                            }
                            // Same padding on sRegroup2, except that the candidate values come
                            // only from rows of this same code. The new row sets sRegroup to
                            // empty.
                            if(code.bRegroup2)
                            {
                                foreach (var regroup in periodes.Where(T => (T.oAvcproduction.sCode == code.sCode) && (T.idAdr == adrid) && !String.IsNullOrEmpty(T.sRegroup2) && !tempAdr.Where(x => x.sRegroup2 == T.sRegroup2).Any()).Select(T => T.sRegroup2).Distinct())
                                {
                                    var enr = new BRIDATOEnrAvcproductionadr
                                    {
                                        sAaaamm = PeriodeActuel,                                       
                                        oAvcproduction = code,
                                        idAdr = adrid,
                                        dDateReal = "",
                                        dDatePrev = "",
                                        dDateValid = "",
                                        dDateRealForce = "",
                                        sRegroup = "",
                                        sRegroup2 = regroup
                                    };
                                    listeCodeLigne.Add(enr);
                                }
                                continue;
                            }
                            // A plain code gets one blank row, and only when the client has no row
                            // at all for it in this period.
                            if (!tempAdr.Any())
                            {   
                                var enr = new BRIDATOEnrAvcproductionadr
                                {
                                    sAaaamm = PeriodeActuel,                                   
                                    oAvcproduction = code,
                                    idAdr = adrid,
                                    dDateReal = "",
                                    dDatePrev = "",
                                    dDateValid = "",
                                    dDateRealForce = "",
                                    sRegroup = ""
                                };
                                listeCodeLigne.Add(enr);
                            }
                        }
                    }
                }
            }
            // With no input row and nothing added, an empty array is returned before the code
            // dictionary is built.
            if (listeCodeLigne.Count == 0)
                return listeCodeLigne.ToArray();

            // The keys are unique because the required list was made distinct by sCode. Every
            // row's code is among them, since the list includes the codes of periodes and the
            // added rows reuse its objects.
            var listecode = listecodeObligatoire.ToDictionary(T => T.sCode);
            // Points each row at the single required code object for its sCode, so all rows of one
            // code share the same instance and the same bRegroup/bRegroup2 flags.
            var filtreListecode = listeCodeLigne.Where(x => listecode.Keys.Contains(x.oAvcproduction.sCode));
            foreach (var enr in filtreListecode)
            {
                var code = listecode[enr.oAvcproduction.sCode];
                enr.oAvcproduction = code;
            }
            // Hides lines that were never saved. A row counts as saved when idId > 0, which the
            // blank rows built above do not set.
            if (filtre.masqueLignesVides)
            {
                var periodesToremove = new List<BRIDATOEnrAvcproductionadr>();
                // This grouping is by code over all periods, so a client/code line is kept as soon
                // as any one period has a saved row.
                var regroupParPeriode2 = listeCodeLigne.GroupBy(x => x.oAvcproduction.sCode);
                foreach (var code in listecodeObligatoire)
                {
                    var regroup = regroupParPeriode2.Where(x => x.Key == code.sCode).SelectMany(x => x).GroupBy(x => x.idAdr);
                    foreach (var adrid in filtre.tabadrid)
                    {
                        var tempAdr = regroup.Where(x => x.Key == adrid).SelectMany(x => x);

                        if (code.bRegroup)
                        {
                            // The rows of the code and client are marked for removal for each
                            // group value that has no saved row. Duplicates in
                            // periodesToremove are harmless because List.Remove takes out one
                            // occurrence per call.
                            foreach(var regroups in listeCodeLigne.Where(T => (T.idAdr == adrid) && !String.IsNullOrEmpty(T.sRegroup) && !tempAdr.Where(x => x.sRegroup == T.sRegroup && x.idId > 0).Any()).Select(T=>T.sRegroup).Distinct())
                            {
                                // Removes every row of this client and code, in all periods, that
                                // carries the unsaved group value.
                                periodesToremove.AddRange(tempAdr.Where(x => x.sRegroup == regroups));
                            }
                            continue;
                        }
                        if (code.bRegroup2)
                        {
                            // Same rule for sRegroup2; as in the padding loop, candidate values
                            // come only from rows of this code.
                            foreach (var regroups in listeCodeLigne.Where(T => (T.oAvcproduction.sCode == code.sCode) && (T.idAdr == adrid) && !String.IsNullOrEmpty(T.sRegroup2) && !tempAdr.Where(x => x.sRegroup2 == T.sRegroup2 && x.idId > 0).Any()).Select(T => T.sRegroup2).Distinct())
                            {
                                periodesToremove.AddRange(tempAdr.Where(x => x.sRegroup2 == regroups));
                            }
                            continue;
                        }

                        // For a plain code, all rows of the client and code across periods are
                        // dropped when none of them is saved. Example: three blank rows over three
                        // periods and no idId > 0 means all three are removed, while a single
                        // saved row keeps all three.
                        if (!tempAdr.Where(T => T.idId > 0).Any())
                        {
                            periodesToremove.AddRange(tempAdr);
                        }
                    }
                }
                // Removals are done after the loops because the groupings above are deferred
                // queries over listeCodeLigne, and changing the list while they are enumerated
                // would throw.
                foreach (var periode in periodesToremove)
                    listeCodeLigne.Remove(periode);
            }
            return listeCodeLigne.ToArray();
        }

        /// <summary>
        /// Records of the linked table "avcproductions", cast to production codes. Cast throws if
        /// an element is of another type.
        /// </summary>
        public BRIDATOEnrAvcproduction[] avcproductions
        {
            get
            {
                return getArrayTableLie("avcproductions").Cast<BRIDATOEnrAvcproduction>().ToArray();
            }
        }
        /// <summary>
        /// Looks up the stored row with the same client, code, period and sRegroup; sRegroup2 is
        /// not part of the key. The selected rows replace the shared enregistrements, and the first
        /// of them is returned, or null when none matches.
        /// </summary>
        public BRIDATOEnrAvcproductionadr recupEnregistrement(BRIDATOEnrAvcproductionadr valeur)
        {
            if (SQLSelectEnregistrements("AVCPRODUCTIONADR.ADR_ID= " + valeur.idAdr
                + " AND AVCPRODUCTIONADR.AVCPROD_ID= " + outilSQL.Quote(valeur.oAvcproduction.sCode)
                + " AND AVCPRODUCTIONADR.AVCPRODADR_AAAAMM=" + outilSQL.Quote(valeur.sAaaamm)
                + " AND AVCPRODUCTIONADR.AVCPRODADR_REGROUP=" + outilSQL.Quote(valeur.sRegroup)
                ) > 0)
                return enregistrements[0];
            return null;
        }
        /// <summary>
        /// Returns null for a null filter. Otherwise it loads the matching rows, ordered by family
        /// order then code order, and returns the shared enregistrements array itself, so a later
        /// select on this table replaces what callers see through that field.
        /// </summary>
        public BRIDATOEnrAvcproductionadr[] RecupererValeurs(BRIDATOAvcFiltre filtre)
        {
            if (filtre == null)
            {
                return null;
            }

            // The WHERE clause comes entirely from the filter, built for this connection.
            SQLSelectEnregistrements(filtre.GetConditionSQL(cnx), "AVCPRODFAM_I_ORDRE, AVCPROD_I_ORDRE");

            var tableSuiviLog = new BRIDATOTableAvcproductionsuivilog(cnx);

            // The log lookup is skipped when no row was loaded, so recupValeursSuiviLog never
            // receives an empty id list.
            if (enregistrements.Length != 0)
            {
                // Fetches the logs of all loaded rows in one call and groups them by the id of the
                // row they belong to, through oAvcproductionsuivi.oAvcproductionadr.
                foreach (var grpsuiviLog in tableSuiviLog.recupValeursSuiviLog(enregistrements.Select(T=>T.idId).ToArray()).GroupBy(T=>T.oAvcproductionsuivi.oAvcproductionadr.idId))
                {
                    // Linear search per log group. A group whose id is not among the loaded rows
                    // is ignored, and rows with no log keep their tblSuiviLog unchanged.
                    var val = enregistrements.Where(T => T.idId == grpsuiviLog.Key).FirstOrDefault();
                    if(val != null)
                        val.tblSuiviLog = grpsuiviLog.ToArray();
                }
            }
         
            return enregistrements;
        }

        /// <summary>
        /// A call with only a connection binds to this public non-archive constructor, because C#
        /// prefers the overload that needs no default argument.
        /// </summary>
        public BRIDATOTableAvcproductionadr(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {
        }
        /// <summary>
        /// Lets code in the same assembly open the archive variant by passing barchive.
        /// </summary>
        internal BRIDATOTableAvcproductionadr(BRIDATOBddCnx bddcnx, Boolean barchive = false)
            : base(bddcnx, barchive)
        {

        }

        /// <summary>
        /// Tells the base table which record type to build from each selected row.
        /// </summary>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrAvcproductionadr);
        }

        /// <summary>
        /// Per client, reads the bank-statement counters for the given production ids, keeping only
        /// rows with a positive M_REAL. A client that has only rows of other families still gets an
        /// entry, with default values.
        /// </summary>
        public Dictionary<long, BRIDATOReleveBancaireDetails> RecupererAlerteReleverBancaire(long[] listeDossiers, long[] codes)
        {
            Dictionary<long, BRIDATOReleveBancaireDetails> listeReleveDatail = new Dictionary<long, BRIDATOReleveBancaireDetails>();

            using (var sql = new ACDSQL(cnx))
            {
                BRIDATOChaineSQL chsql = new BRIDATOChaineSQL(cnx);
                StringBuilder req = new StringBuilder();
                req.AppendLine(" SELECT ADR_ID, AVCPRODADR_M_REAL, AVCPRODADR_DATE_PREV, AVCPRODFAM_CODE ");
                req.AppendLine(" FROM (AVCPRODUCTIONADR as A LEFT JOIN AVCPRODUCTION as B ON A.AVCPROD_ID = B.AVCPROD_ID) ");
                // codes are matched against AVCPROD_ID, while the switch below tests the family
                // code AVCPRODFAM_CODE.
                req.AppendLine(" WHERE " + chsql.construitConditionIn(codes, "A.AVCPROD_ID"));
                req.AppendLine(" AND (" + chsql.construitConditionIn(listeDossiers, "ADR_ID") + ")");
                req.AppendLine(" AND AVCPRODADR_M_REAL > 0 ");
                sql.Exec(req.ToString());
                while (sql.Suivant())
                {
                    int adrId = sql.ColInt(0);
                    int montant = sql.ColInt(1);
                    string datepev = sql.Col(2);
                    string code = sql.Col(3);
                    // Creates the detail object on the first row of each client; later rows of the
                    // same family overwrite the earlier values in read order.
                    if (!listeReleveDatail.ContainsKey(adrId))
                    {
                        listeReleveDatail[adrId] = new BRIDATOReleveBancaireDetails();
                    }
                    switch (code)
                    {
                        case "CE_LGN_BQE":
                            listeReleveDatail[adrId].NbLignesNonTraitees = montant;
                            break;

                        // A pending-statement row with an empty planned date is ignored
                        // completely, count included. A non-empty one is parsed as JJMMAAAA.
                        case "CE_BQE_TRA":
                            if (datepev != "")
                            {
                                listeReleveDatail[adrId].NbRelevesBqeAttente = montant;
                                listeReleveDatail[adrId].DatePrev = BRIDATODate.DateChaineVersDateTime(datepev, BRIDATODate.Format.JJMMAAAA);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return listeReleveDatail;
        }

        /// <summary>
        /// Per client, collects the waiting-line count and the three balance amounts from the rows
        /// whose family code is in codesFamille. Other families still create an empty entry for the
        /// client.
        /// </summary>
        public Dictionary<long, BRIDATOCompteDetails> RecupererNombreCompteAttente(long[] listeDossiers, string[] codesFamille)
        {
            var listeMontantDossier = new Dictionary<long, BRIDATOCompteDetails>();

            using (var sql = new ACDSQL(cnx))
            {
                BRIDATOChaineSQL chsql = new BRIDATOChaineSQL(cnx);
                StringBuilder req = new StringBuilder();
                req.AppendLine("SELECT A.ADR_ID, AVCPRODADR_M_REAL, AVCPRODFAM_CODE ");
                req.AppendLine("FROM(AVCPRODUCTIONADR as A LEFT JOIN AVCPRODUCTION as B ON A.AVCPROD_ID = B.AVCPROD_ID)");
                req.AppendLine("WHERE " + chsql.construitConditionIn(codesFamille, "B.AVCPRODFAM_CODE"));
                req.AppendLine("AND "+chsql.construitConditionIn(listeDossiers, "A.ADR_ID"));
                // Ordering is by client only, so when one client has several rows of the same
                // family, the one read last sets the value.
                req.AppendLine("ORDER BY ADR_ID");
                sql.Exec(req.ToString());
                while (sql.Suivant())
                {
                    long folderid = sql.ColInt(0);
                    int montant = sql.ColInt(1);
                    string code = sql.Col(2);
                    if (!listeMontantDossier.ContainsKey(folderid))
                    {
                        listeMontantDossier[folderid] = new BRIDATOCompteDetails();
                    }
                    switch(code)
                    {
                        case "CE_LGN_ATT":
                            listeMontantDossier[folderid].Nombres = montant;
                            break;

                        case "CE_SDE_46":
                            listeMontantDossier[folderid].MontantSDE46 = montant;
                            break;

                        case "CE_SDE_47":
                            listeMontantDossier[folderid].MontantSDE47 = montant;
                            break;

                        case "CE_SDE_8":
                            listeMontantDossier[folderid].MontantSDE8 = montant;
                            break;

                        default:
                            break;
                    }

                }

            }
            return listeMontantDossier;
        }

        /// <summary>
        /// A client with rows for this code in several periods gets the value of its latest period.
        /// </summary>
        public Dictionary<long, int> RecupererNombreCompteSuspens(long[] listeDossiers, int code)
        {
            Dictionary<long, int> listMontantDossier = new Dictionary<long, int>();

            using (var sql = new ACDSQL(cnx))
            {
                BRIDATOChaineSQL chsql = new BRIDATOChaineSQL(cnx);
                StringBuilder req = new StringBuilder();
                req.AppendLine("SELECT A.ADR_ID, AVCPRODADR_M_REAL ");
                req.AppendLine("FROM AVCPRODUCTIONADR as A ");
                // The numeric code is written as a quoted literal compared with AVCPROD_ID.
                req.AppendLine("WHERE AVCPROD_ID = '" + code.ToString() + "'");
                req.AppendLine("AND "+chsql.construitConditionIn(listeDossiers,"A.ADR_ID"));
                req.AppendLine("ORDER BY ADR_ID, AVCPRODADR_AAAAMM");
                sql.Exec(req.ToString());
                while(sql.Suivant())
                {
                    // Plain indexer assignment overwrites earlier values, so with the ORDER BY
                    // above, the highest AVCPRODADR_AAAAMM of each client stays in the dictionary.
                    // Clients with no row are absent.
                    listMontantDossier[sql.ColInt(0)] = sql.ColInt(1);
                }
            }
            return listMontantDossier;
        }

        /// <summary>
        /// Sums M_REAL per client into a tuple, adding rows of codeFamilleNb to TauxRevise and rows
        /// of codeFamilleTot to Tot. Example: rows (Nb, 3), (Tot, 10) and (Nb, 2) for one client
        /// give (5, 10). When both codes are equal, the first branch takes every row and Tot stays
        /// 0.
        /// </summary>
        public Dictionary<long, (int TauxRevise, int Tot)> RecupererRevisionGenerique(long[] listeDossiers, string codeFamilleNb, string codeFamilleTot)
        {
            Dictionary<long, (int TauxRevise, int Tot)> listMontantDossier = new Dictionary<long, (int, int)>();

            string[] codesFamille = { codeFamilleNb, codeFamilleTot };
            using (var sql = new ACDSQL(cnx))
            {
                BRIDATOChaineSQL chsql = new BRIDATOChaineSQL(cnx);
                StringBuilder req = new StringBuilder();
                req.AppendLine("SELECT A.ADR_ID, AVCPRODADR_M_REAL, AVCPRODFAM_CODE ");
                req.AppendLine("FROM(AVCPRODUCTIONADR as A LEFT JOIN AVCPRODUCTION as B ON A.AVCPROD_ID = B.AVCPROD_ID)");
                req.AppendLine("WHERE " + chsql.construitConditionIn(codesFamille, "B.AVCPRODFAM_CODE"));
                req.AppendLine("AND "+chsql.construitConditionIn(listeDossiers, "A.ADR_ID"));
                req.AppendLine("ORDER BY ADR_ID");
                sql.Exec(req.ToString());
                while (sql.Suivant())
                {
                    long folderid = sql.ColInt(0);
                    int montant = sql.ColInt(1);
                    string code = sql.Col(2);
                    if (!listMontantDossier.ContainsKey(folderid))
                    {
                        // Starting at (0, 0) lets the first row add to zero like every following
                        // row.
                        listMontantDossier[folderid] = new (0, 0);
                    }
                    var oldValue = listMontantDossier[folderid];
                    if (code == codeFamilleNb)
                    {
                        // Tuples are values, so the updated pair is written back into the
                        // dictionary rather than changed in place.
                        listMontantDossier[folderid] = new(oldValue.TauxRevise + montant, oldValue.Tot);
                    }
                    else if (code == codeFamilleTot)
                    {
                        listMontantDossier[folderid] = new(oldValue.TauxRevise, oldValue.Tot + montant);
                    }
                }

            }
            return listMontantDossier;
        }

        /// <summary>
        /// Per client and per production id, returns the family code with the sum of M_REAL. Only
        /// rows whose period falls inside the client's exercise, bounds included, are added, except
        /// for family CE_ECR_VAL, which is always added. Out-of-range rows still create their entry
        /// with 0, so every code found for a client appears.
        /// </summary>
        public Dictionary<long, Dictionary<int, (string CodeFamille, int Nombre)>> RecupererNbEcritures(Dictionary<long,(DateTime debutExe, DateTime finExe)> listeDossiers, string[] codes)
        {
            Dictionary<long, Dictionary<int, (string CodeFamille, int Nombre)>> listMontantDossier = new();

            using (var sql = new ACDSQL(cnx))
            {
                BRIDATOChaineSQL chsql = new BRIDATOChaineSQL(cnx);
                StringBuilder req = new StringBuilder();
                req.AppendLine("SELECT adr.ADR_ID, prod.AVCPROD_ID, adr.AVCPRODADR_M_REAL, prod.AVCPRODFAM_CODE, adr.AVCPRODADR_AAAAMM ");
                req.AppendLine("FROM AVCPRODUCTIONADR adr");
                req.AppendLine("JOIN avcproduction prod ON prod.AVCPROD_ID = adr.AVCPROD_ID");
                req.AppendLine("WHERE " + chsql.construitConditionIn(codes, "prod.AVCPRODFAM_CODE"));
                req.AppendLine($"AND ({chsql.construitConditionIn(listeDossiers.Keys.ToArray(), "adr.ADR_ID")})");
                sql.Exec(req.ToString());
                while (sql.Suivant())
                {
                    long folderid = sql.ColLong(0);
                    int CodeId = sql.ColInt(1);
                    int montant = sql.ColInt(2);
                    string code = sql.Col(3);
                    // The row's AVCPRODADR_AAAAMM is converted to a date so it can be compared
                    // with the exercise bounds.
                    DateTime date = BRIDATODate.DateChaineVersDateTime(sql.Col(4), BRIDATODate.Format.AAAAMMJJ);
                    if (!listMontantDossier.ContainsKey(folderid))
                    {
                        listMontantDossier[folderid] = new();
                    }
                    if(!listMontantDossier[folderid].ContainsKey(CodeId))
                    {
                        // The family code stored is the one from the first row seen for this
                        // production id.
                        listMontantDossier[folderid][CodeId] = new(code,0);
                    }

                    // TryGetValue finds the client in normal cases, because the query only selects
                    // ADR_IDs taken from listeDossiers' keys.
                    if ((listeDossiers.TryGetValue(folderid, out var dateFolder) && date >= dateFolder.debutExe && date <= dateFolder.finExe)
                        || code == "CE_ECR_VAL")
                    {
                        var oldvalue = listMontantDossier[folderid][CodeId];
                        listMontantDossier[folderid][CodeId] = new (oldvalue.CodeFamille, oldvalue.Nombre + montant);
                    }
                }

            }
            return listMontantDossier;
        }

        /// <summary>
        /// Per client, sums the revision and supervision counters of six fixed production codes
        /// (AVCPROD_CODE, not family codes) over all their rows. Clients with none of these rows
        /// are absent.
        /// </summary>
        public Dictionary<long, BRIDATODossierRevision> RecupererNombreAlerteParDossierRevision(long[] listeDossiers)
        {
            var listeResultatDossier = new Dictionary<long, BRIDATODossierRevision>();

            using (var sql = new ACDSQL(cnx))
            {
                BRIDATOChaineSQL chsql = new BRIDATOChaineSQL(cnx);
                StringBuilder req = new StringBuilder();
                req.AppendLine("SELECT ADR_ID, AVCPRODADR_M_REAL, AVCPROD_CODE");
                req.AppendLine("FROM (AVCPRODUCTIONADR as A  LEFT JOIN AVCPRODUCTION as B ON A.AVCPROD_ID=B.AVCPROD_ID)");
                req.AppendLine("WHERE B.AVCPROD_CODE IN ('NB_CYCLE_VAL', 'NB_COMPTE_REV', 'NB_COMPTE_TOT', 'NB_CYCLE_SUV', 'NB_COMPTE_SUP', 'NB_REV_CYC')");
                req.AppendLine(string.Format("AND {0}", chsql.construitConditionIn(listeDossiers, "ADR_ID")));
                sql.Exec(req.ToString());
                while (sql.Suivant())
                {
                    long folderid = sql.ColInt(0);
                    // The amount is read as text, parsed as a double in the current culture, then
                    // converted with Convert.ToInt32, which rounds to the nearest integer with
                    // halves to even: 2.5 becomes 2 and 3.5 becomes 4.
                    int montant = Convert.ToInt32(Convert.ToDouble(sql.Col(1)));
                    string code = sql.Col(2);

                    if (!listeResultatDossier.ContainsKey(folderid))
                    {
                        listeResultatDossier[folderid] = new BRIDATODossierRevision();
                    }

                    // Every case below accumulates into this entry, so several periods of one code
                    // add up.
                    BRIDATODossierRevision dossier = listeResultatDossier[folderid];

                    switch (code)
                    {
                        case "NB_COMPTE_REV":
                            dossier.Compte.Revise = dossier.Compte.Revise + montant;
                            break;

                        case "NB_COMPTE_TOT":
                            dossier.Compte.Tot = dossier.Compte.Tot + montant;
                            break;

                        case "NB_CYCLE_VAL":
                            dossier.Cycle.Revise = dossier.Cycle.Revise + montant;
                            break;

                        // NB_REV_CYC feeds the cycle total, the counterpart of NB_COMPTE_TOT for
                        // accounts.
                        case "NB_REV_CYC":
                            dossier.Cycle.Tot = dossier.Cycle.Tot + montant;
                            break;

                        case "NB_COMPTE_SUP":
                            dossier.Compte.Supervise = dossier.Compte.Supervise + montant;
                            break;

                        case "NB_CYCLE_SUV":
                            dossier.Cycle.Supervise = dossier.Cycle.Supervise + montant;
                            break;

                        default:
                            break;
                    }
                }

            }
            return listeResultatDossier;
        }


        /// <summary>
        /// Per client, lists the journals (AVCPRODADR_REGROUP2) with their entry counts per period.
        /// Rows outside the client's exercise are skipped, except for journal "AN", which is kept
        /// at any period.
        /// </summary>
        public Dictionary<long, List<BRIDATOTableauAvancement>> RecupererNbEcritureParjournaux(Dictionary<long, (DateTime DebutExe, DateTime FinExe)> listeDossiers, long[] codes)
        {
            Dictionary<long, List<BRIDATOTableauAvancement>> listeAvancement = new();

            using (var sql = new ACDSQL(cnx))
            {
                BRIDATOChaineSQL chsql = new BRIDATOChaineSQL(cnx);
                StringBuilder req = new StringBuilder();
                req.AppendLine("SELECT A.ADR_ID, AVCPRODADR_REGROUP2, AVCPRODADR_AAAAMM, AVCPRODADR_M_REAL ");
                req.AppendLine(" FROM AVCPRODUCTIONADR as A ");
                req.AppendLine("WHERE " + chsql.construitConditionIn(codes, "A.AVCPROD_ID"));
                req.AppendLine("AND " + chsql.construitConditionIn(listeDossiers.Keys.ToArray(), "A.ADR_ID"));
                // This ordering makes each journal's values ascending by period and adds the
                // journals to the list in the order the database sorts their codes.
                req.AppendLine("ORDER BY ADR_ID, AVCPRODADR_REGROUP2, AVCPRODADR_AAAAMM");
                sql.Exec(req.ToString());

                while (sql.Suivant())
                {
                    long folderid = sql.ColLong(0);
                    string codeJournal = sql.Col(1);
                    string periode = sql.Col(2);
                    // An M_REAL that does not parse as a double counts as 0 entries instead of
                    // failing.
                    double nbEcriture = double.TryParse(sql.Col(3), out var value) ? value : 0.0;

                    DateTime datePeriode = BRIDATODate.DateChaineVersDateTime(periode, BRIDATODate.Format.AAAAMMJJ);
                    if (listeDossiers.TryGetValue(folderid, out var dateExe))
                    {
                        if ((datePeriode < dateExe.DebutExe || datePeriode > dateExe.FinExe) && codeJournal != "AN")
                            continue;
                    }
                    else
                        continue;

                    // The period string is stored as a number, so a six-digit period string
                    // becomes the same six-digit value.
                    BRIDATOJournalDetails detail = new BRIDATOJournalDetails(Convert.ToDouble(periode), nbEcriture);
                    
                    if (!listeAvancement.TryGetValue(folderid, out var listeResultatDossier))
                    {
                        listeResultatDossier = new();
                        listeAvancement[folderid] = listeResultatDossier;
                    }

                    // Linear search for the journal in the client's list; the first row of a
                    // journal creates its entry.
                    BRIDATOTableauAvancement journalActuel = listeResultatDossier.FirstOrDefault(t => t.journal == codeJournal);
                    
                    if (journalActuel == null)
                    {
                        journalActuel = (new BRIDATOTableauAvancement(codeJournal, new List<BRIDATOJournalDetails>()));
                        listeResultatDossier.Add(journalActuel);
                    }

                    journalActuel.valeurs.Add(detail);
                }
            }
            return listeAvancement;
        }

        /// <summary>
        /// Returns, per client, the planned dates of the exercise start (DATE_DEB_EX) and closing
        /// (DATE_CLOTURE) as raw strings, taking only rows with M_REAL = 0.
        /// </summary>
        public Dictionary<long, (string dateDebut, string dateCloture)> RecupererDateNExerciceDossiers(long[] listeDossiers)
        {
            Dictionary<long, (string dateDebut, string dateCloture)> listeDossiersResultat = new Dictionary<long, (string dateDebut, string dateCloture)>();
            using (var sql = new ACDSQL(cnx))
            {
                BRIDATOChaineSQL chsql = new BRIDATOChaineSQL(cnx);
                StringBuilder req = new StringBuilder();
                req.AppendLine("SELECT A.ADR_ID,");
                // MAX over a CASE turns the rows of both codes into two columns of one row per
                // client; a client with only one of the codes gets no value from the other CASE.
                req.AppendLine("MAX(CASE WHEN B.AVCPROD_CODE = 'DATE_DEB_EX' THEN A.AVCPRODADR_DATE_PREV END) AS DATE_DEBUT,");
                req.AppendLine("MAX(CASE WHEN B.AVCPROD_CODE = 'DATE_CLOTURE' THEN A.AVCPRODADR_DATE_PREV END) AS DATE_CLOTURE ");
                req.AppendLine("FROM AVCPRODUCTIONADR A ");
                req.AppendLine("INNER JOIN AVCPRODUCTION B ON A.AVCPROD_ID = B.AVCPROD_ID ");
                // AppendFormat adds no line break, so the trailing space keeps this clause apart
                // from the next AND.
                req.AppendFormat("WHERE {0} ", chsql.construitConditionIn(listeDossiers, "A.ADR_ID"));
                req.AppendLine("AND (B.AVCPROD_CODE = 'DATE_DEB_EX' OR B.AVCPROD_CODE = 'DATE_CLOTURE') ");
                req.AppendLine("AND A.AVCPRODADR_M_REAL = 0 ");
                req.AppendLine("GROUP BY A.ADR_ID ");
                sql.Exec(req.ToString());
                while (sql.Suivant())
                {
                    // Dictionary.Add would throw on a repeated key, but GROUP BY ADR_ID yields one
                    // row per client.
                    listeDossiersResultat.Add(sql.ColInt(0), (sql.Col(1), sql.Col(2)));
                }
            }

            return listeDossiersResultat;
        }


        /// <summary>
        /// Récupération des informations du tableau d'avancement 
        /// </summary>
        public List<BRIDATOAvancementEDI> RecupererAvancementEDI(long[] listeDossiers, long[] AvcProdId)
        {
            // Builds one entry per client, production id and planned date from rows whose
            // DATE_PREV is not empty, then keeps for each client and production only the latest
            // realised occurrence and the ones planned after it.
            var listeResultat = new List<BRIDATOAvancementEDI>();

            using (var sql = new ACDSQL(cnx))
            {
                BRIDATOChaineSQL chsql = new BRIDATOChaineSQL(cnx);
                StringBuilder req = new StringBuilder();
                req.AppendLine("SELECT A.ADR_ID, A.AVCPROD_ID, A.AVCPRODADR_DATE_PREV , A.AVCPRODADR_DATE_REAL, AVCPRODADR_DATE_REAL_FORCE ,");
                // Takes the highest follow-up state over all log rows of the row; the LEFT JOINs
                // keep rows that have no follow-up at all.
                req.AppendLine("  MAX(AVCPRODSUIVILOG_ETAT_SUIVI) AS AVCPRODSUIVILOG_ETAT_SUIVI, AVCPROD_LIBELLE, A.AVCPRODADR_ID");
                req.AppendLine(" FROM AVCPRODUCTIONADR AS A ");
                req.AppendLine(" LEFT JOIN AVCPRODUCTIONSUIVI AS C ON A.AVCPRODADR_ID = C.AVCPRODADR_ID ");
                req.AppendLine(" LEFT JOIN AVCPRODUCTIONSUIVILOG AS D ON C.AVCPRODSUIVI_ID = D.AVCPRODSUIVI_ID ");
                req.AppendLine(" LEFT JOIN AVCPRODUCTION AS AP ON AP.AVCPROD_ID = A.AVCPROD_ID");
                req.AppendLine(" WHERE " + chsql.construitConditionIn(listeDossiers, "A.ADR_ID"));
                req.AppendLine(" AND " + chsql.construitConditionIn(AvcProdId, "A.AVCPROD_ID"));
                req.AppendLine(" AND A.AVCPRODADR_DATE_PREV != ''");
                req.AppendLine(" GROUP BY A.ADR_ID, A.AVCPROD_ID, A.AVCPRODADR_DATE_PREV, A.AVCPRODADR_DATE_REAL ");
                sql.Exec(req.ToString());
                while (sql.Suivant())
                {
                    long folderid = sql.ColInt(0);
                    int codeProd = sql.ColInt(1);
                    // DATE_PREV is non-empty by the WHERE clause, so it is parsed as a plain date
                    // in JJMMAAAA.
                    DateTime datePrev = BRIDATODate.DateChaineVersDateTime(sql.Col(2), BRIDATODate.Format.JJMMAAAA);
                    string dateReal = sql.Col(3);
                    string dateRealForce = sql.Col(4);
                    // The realisation date is DATE_REAL, or DATE_REAL_FORCE when DATE_REAL is
                    // empty; it stays null when neither parses.
                    DateTime? dateRealReal = BRIDATODate.DateChaineVersDateTimeNullable(String.IsNullOrEmpty(dateReal) ? dateRealForce : dateReal, BRIDATODate.Format.JJMMAAAA);
                    string statut = sql.Col(5);
                    string libelle = sql.Col(6);
                    int prodAdrId = sql.ColInt(7);
                    var resultat = new BRIDATOAvancementEDI
                    {
                        CodeDossier = folderid,
                        Libelle = libelle,
                        ProdId = codeProd,
                        ProdAdrId= prodAdrId,
                        DatePrevue = datePrev,
                        DateRealisation = dateRealReal,
                        Statut = dateRealReal == null || String.IsNullOrEmpty(statut) ? -1 : int.Parse(statut),
                    };
                    listeResultat.Add(resultat);
                }
            }

            return listeResultat
              .GroupBy(a => new { a.CodeDossier, a.ProdId })
              .SelectMany(g => 
                {
                    // The reference is the row realised most recently, judged by its realisation
                    // date, not by its planned date.
                    var closestByRealization = g.Where(a => a.DateRealisation.HasValue)
                                              .OrderByDescending(a => a.DateRealisation.Value)
                                              .FirstOrDefault();

                    DateTime dateRef;

                    if (closestByRealization != null)
                    {
                        // Example: planned dates P1 < P2 < P3, with P1 and P2 realised and P2
                        // realised last, gives P2 as the reference, so P2 and P3 are kept.
                        dateRef = closestByRealization.DatePrevue;
                    }
                    else
                    {
                        // When nothing is realised, the earliest planned date is the reference and
                        // every row of the group is kept.
                        dateRef = g.Min(a => a.DatePrevue);
                    }

                    return g.Where(a => a.DatePrevue >= dateRef);
                })
              .OrderByDescending(a => a.DatePrevue)
              .ToList();
        }


        /// <summary>
        /// Trims a month-keyed map to the months from debut to fin and adds 0 for each missing
        /// month. Example: debut in March and fin in May with only April = 5 ends as March = 0,
        /// April = 5, May = 0. A MinValue debut leaves the map untouched.
        /// </summary>
        private void ComblerTrous(SortedDictionary<DateTime, float> dict, DateTime debut, DateTime fin)
        {
            if (debut == DateTime.MinValue)
               return;

            // Both bounds are moved to the first day of their month, which is the key form the
            // added months use.
            DateTime courant = new DateTime(debut.Year, debut.Month, 1);
            var dateFin = new DateTime(fin.Year, fin.Month, 1);
            // supprime les dates hors de la période
            foreach (var k in dict.Keys.Where(k => k < courant || k > dateFin).ToList())
            {
                dict.Remove(k);
            }

            // comble les trous entre debut et fin
            while (courant <= dateFin)
            {
                if (!dict.ContainsKey(courant))
                    dict[courant] = 0f;
                courant = courant == DateTime.MaxValue ? DateTime.MaxValue : courant.AddMonths(1);
            }
        }


        public Dictionary<long, BRIDATOChiffreClesDetails> RecupererChiffresCle(Dictionary<long, (DateTime dateDebut,DateTime dateFin)> listeDossiers)
        {
            // Every requested client gets an entry up front, so clients without any key-figure row
            // still appear, with default values.
            var dicoResultat = listeDossiers.ToDictionary(key => key.Key, value => new BRIDATOChiffreClesDetails());

            using (var sql = new ACDSQL(cnx))
            {
                BRIDATOChaineSQL chsql = new BRIDATOChaineSQL(cnx);
                StringBuilder req = new StringBuilder();
                req.AppendLine("SELECT ADR_ID, AVCPRODADR_M_REAL, AVCPROD_CODE, AVCPRODADR_AAAAMM");
                req.AppendLine("FROM (AVCPRODUCTIONADR as A  LEFT JOIN AVCPRODUCTION as B ON A.AVCPROD_ID=B.AVCPROD_ID)");
                req.AppendLine("WHERE B.AVCPROD_CODE IN ('CLE_CA', 'CLE_MG', 'CLE_VA', 'CLE_EB', 'CLE_RN', 'CLE_AUTO', 'CLE_F_ROUL', 'CLE_CAM')");
                req.AppendLine(string.Format("AND {0}", chsql.construitConditionIn(listeDossiers.Keys.ToArray(), "ADR_ID")));
                sql.Exec(req.ToString());
                while (sql.Suivant())
                {
                    long folderid = sql.ColInt(0);
                    // Amounts are parsed as doubles in the current culture and narrowed to float.
                    float montant = (float)Convert.ToDouble(sql.Col(1));
                    string code = sql.Col(2);
                    DateTime periode;

                    try
                    {
                        periode = BRIDATODate.DateChaineVersDateTime(sql.Col(3), BRIDATODate.Format.AAAAMMJJ);
                    }
                    catch
                    {
                        // A period that fails to parse becomes MinValue, which places the row in
                        // N-1 unless the client's dateDebut is MinValue too.
                        periode = DateTime.MinValue;
                    }

                    // The indexer finds the client because the query selects only ADR_IDs that are
                    // keys of dicoResultat.
                    var dossier = dicoResultat[folderid];
                    // A row belongs to year N when its period lies within the client's dates,
                    // bounds included; any other period, earlier or later, goes to N-1.
                    bool isYearN = listeDossiers.TryGetValue(folderid, out var datesN)
                                   && periode >= datesN.dateDebut && periode <= datesN.dateFin;
                    switch (code)
                    {
                        // CLE_CAM is monthly turnover, keyed by the period date, so each month is
                        // kept separately; the other codes hold a single value per year, and the
                        // last row read wins.
                        case "CLE_CAM":
                            if (isYearN)
                                dossier.ChiffreAffaires.ChiffreAffaireNParMois[periode] = montant;
                            else
                                dossier.ChiffreAffaires.ChiffreAffaireNM1ParMois[periode] = montant;
                            break;

                        case "CLE_CA":
                            if (isYearN)
                                dossier.ChiffreAffaires.ChiffreAffairesN = montant;
                            else
                                dossier.ChiffreAffaires.ChiffreAffairesNM1 = montant;
                            break;

                        case "CLE_MG":
                            if (isYearN) dossier.MargeBruteN = montant;
                            else dossier.MargeBruteNM1 = montant;
                            break;

                        case "CLE_VA":
                            if (isYearN) 
                                dossier.ValeurAjouteeN = montant;
                            else 
                                dossier.ValeurAjouteeNM1 = montant;
                            break;

                        case "CLE_EB":
                            if (isYearN)
                                dossier.ExcedentBrutN = montant;
                            else
                                dossier.ExcedentBrutNM1 = montant;
                            break;

                        case "CLE_RN":
                            if (isYearN)
                                dossier.ResultatNetN = montant;
                            else
                                dossier.ResultatNetNM1 = montant;
                            break;

                        case "CLE_AUTO":
                            if (isYearN)
                                dossier.CapaciteAutoFinancementN = montant;
                            else
                                dossier.CapaciteAutoFinancementNM1 = montant;
                            break;

                        case "CLE_F_ROUL":
                            if (isYearN)
                                dossier.BesoinFondRoulementN = montant;
                            else
                                dossier.BesoinFondRoulementNM1 = montant;
                            break;

                        default:
                            break;
                    }
                }
            }
            foreach (var folder in listeDossiers)
            {
                var detail = dicoResultat[folder.Key];
                // When there is monthly turnover for N but none for N-1, zero months are added one
                // year before each N month so both series cover matching months.
                if (detail.ChiffreAffaires.ChiffreAffaireNM1ParMois.Count == 0 && detail.ChiffreAffaires.ChiffreAffaireNParMois.Count > 0)
                {
                    foreach(var caN in detail.ChiffreAffaires.ChiffreAffaireNParMois.Keys)
                    {
                        detail.ChiffreAffaires.ChiffreAffaireNM1ParMois[caN.AddYears(-1)] = 0f;
                    }
                }

                // Gap filling runs only when both exercise dates are set: N over the exercise, and
                // N-1 over the same span shifted back one year.
                if (folder.Value.dateDebut != DateTime.MinValue && folder.Value.dateFin != DateTime.MinValue)
                {
                    ComblerTrous(detail.ChiffreAffaires.ChiffreAffaireNParMois,
                        folder.Value.dateDebut,
                        folder.Value.dateFin);
                    ComblerTrous(detail.ChiffreAffaires.ChiffreAffaireNM1ParMois,
                        folder.Value.dateDebut.AddYears(-1),
                        folder.Value.dateFin.AddYears(-1));
                }
            }


            return dicoResultat;
        }
    }
}
