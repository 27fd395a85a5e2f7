/*
 * Caches security profiles and their rights per staff member and answers whether a function or a
 * table operation is forbidden. The constructor loads all profiles and their rights once, keyed by
 * profile code. Per-collaborator results are built lazily on the first query and kept in two
 * concurrent dictionaries. A collaborator's profile set is their linked profiles plus all
 * ancestors, and their rights are the union of those profiles' rights, rewritten for nomad
 * connections. Public queries take a refresh flag that first drops that collaborator's entries, as
 * ViderPourCollaborateur does on demand.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Collections.Generic;

namespace BRIDATO.DiaClient.Gestion.Securite
{
    internal sealed class BRIDATOCacheCompartiment : BRIDATO.DiaClient.Gestion.Cache.IACDCacheCompartiment
    {
        /// <summary>
        /// All profiles by sCode, filled once in the constructor and not changed afterwards.
        /// </summary>
        private readonly IReadOnlyDictionary<string, BRIDATOEnrProfilfct_arbo> cacheProfils;
        /// <summary>
        /// Rights grouped by their sProfilfct code; a profile with no rights has no key here.
        /// </summary>
        private readonly IReadOnlyDictionary<string, IEnumerable<BRIDATOEnrProfilfct_droit>> cacheDroitsParProfil;

        /// <summary>
        /// Per collaborator code, the profile set including ancestors, built on the first request.
        /// </summary>
        private readonly ConcurrentDictionary<string, IReadOnlyDictionary<string, BRIDATOEnrProfilfct_arbo>> cacheProfilsParCollab = new();
        /// <summary>
        /// Processed rights keyed by CleDroits, so one collaborator can have a normal entry and a
        /// nomad entry side by side.
        /// </summary>
        private readonly ConcurrentDictionary<string, IEnumerable<BRIDATOEnrProfilfct_droit>> cacheDroitsParCollab = new();

        public BRIDATOCacheCompartiment(BRIDATOTableProfilfct_arbo tableProfilArbo, BRIDATOTableProfilfct_droit tableProfilDroit)
        {
            // ToDictionary throws if two profiles share an sCode, so profile codes must be unique
            // for construction to succeed.
            cacheProfils = tableProfilArbo
                .RecupererProfils()
                .ToDictionary(
                    T => T.sCode,
                    T => T);

            // Only rights of the loaded profiles are requested, then grouped so
            // GenererProfilsDroitsDuCollaborateur can select them by profile code.
            cacheDroitsParProfil = tableProfilDroit.RecupererDroits(cacheProfils.Values).GroupBy(T => T.sProfilfct).ToDictionary(D => D.Key, D => D.AsEnumerable());
        }

        public BRIDATOEnrProfilfct_arbo RecupererProfil(string codeProfil)
        {
            // Returns null for an unknown code instead of throwing.
            return cacheProfils.TryGetValue(codeProfil, out var profil) ? profil : null;
        }

        public IEnumerable<BRIDATOEnrProfilfct_arbo> RecupererProfilsDuCollaborateur(BRIDATOTableProfilfct_collab tableProfilCollaborateur, string codeCollaborateur, bool rafraichir = false)
        {
            // Refresh drops both the profile and the rights entries, so the next lookup rereads
            // the collaborator's profile links.
            if(rafraichir)
                ViderPourCollaborateur(codeCollaborateur);

            return RecupererProfilsDuCollaborateur(tableProfilCollaborateur, codeCollaborateur).Values;
        }

        public bool EstInterdit(BRIDATOTableProfilfct_collab tableProfilCollaborateur, string codeCollaborateur, string fonctionnalite, bool connexionNomade, bool rafraichir = false)
        {
            if(rafraichir)
                ViderPourCollaborateur(codeCollaborateur);

            // A right whose function type is below 5 forbids a function; one matching right in any
            // of the collaborator's profiles is enough.
            return RecupererProfilsDroitsDuCollaborateur(tableProfilCollaborateur, codeCollaborateur, connexionNomade).Any(T => T.oDroit_fonctionnel.iType < 5 && T.oDroit_fonctionnel.sCode == fonctionnalite.ToString());
        }

        public IReadOnlyDictionary<string, bool> EstInterdit(BRIDATOTableProfilfct_collab tableProfilCollaborateur, string codeCollaborateur, IEnumerable<string> fonctionnalites, bool connexionNomade, bool rafraichir = false)
        {
            if (rafraichir)
                ViderPourCollaborateur(codeCollaborateur);

            // Forbidden codes are gathered into a set once, so each requested function costs a
            // single hash lookup.
            var limitations = RecupererProfilsDroitsDuCollaborateur(tableProfilCollaborateur, codeCollaborateur, connexionNomade).Where(T => T.oDroit_fonctionnel.iType < 5).Select(T => T.oDroit_fonctionnel.sCode).Distinct().ToHashSet();

            // A null list yields null rather than an empty map; the rights cache has already been
            // filled by the line above.
            if(fonctionnalites is null)
                return null;

            // ToDictionary throws on duplicate function codes in the input.
            return fonctionnalites.ToDictionary(T => T, T => limitations.Contains(T));
        }

        public bool EstOperationTableInterdite(BRIDATOTableProfilfct_collab tableProfilCollaborateur, string codeCollaborateur, BRIDATOEnumSecuriteTable table, BRIDATOEnumSecuriteTableType operation, bool connexionNomade)
        {
            // Table rights have function type 5 and carry the operation in their own iType, which
            // must equal the enum's numeric value, while the table is matched by its enum name;
            // there is no refresh flag, so cached rights are used as they stand.
            return RecupererProfilsDroitsDuCollaborateur(tableProfilCollaborateur, codeCollaborateur, connexionNomade).Any(T => T.oDroit_fonctionnel.iType == 5 && T.iType == (int) operation && T.oDroit_fonctionnel.sCode == table.ToString());
        }

        public void ViderPourCollaborateur(string codeCollaborateur)
        {
            cacheProfilsParCollab.TryRemove(codeCollaborateur, out _);
            // Both connection modes are removed because their rights were derived from the profile
            // set being discarded.
            cacheDroitsParCollab.TryRemove(CleDroits(codeCollaborateur, false), out _);
            cacheDroitsParCollab.TryRemove(CleDroits(codeCollaborateur, true), out _);
        }

        private static string CleDroits(string codeCollaborateur, bool connexionNomade)
        {
            // For code C001 this gives C001|False or C001|True.
            return codeCollaborateur + "|" + connexionNomade;
        }

        private IReadOnlyDictionary<string, BRIDATOEnrProfilfct_arbo> RecupererProfilsDuCollaborateur(BRIDATOTableProfilfct_collab tableProfilCollaborateur, string codeCollaborateur)
        {
            // Under concurrent first calls GetOrAdd may run the loader more than once, but only
            // one result is stored and returned.
            return cacheProfilsParCollab.GetOrAdd(codeCollaborateur, cc => RecupererProfilsDuCollaborateurEnBdd(tableProfilCollaborateur, cc));
        }

        private IEnumerable<BRIDATOEnrProfilfct_droit> RecupererProfilsDroitsDuCollaborateur(BRIDATOTableProfilfct_collab tableProfilCollab, string codeCollaborateur, bool connexionNomade)
        {
            // The cached rights depend on connexionNomade, so the key holds both the staff member
            // code and the connection mode.
            return cacheDroitsParCollab.GetOrAdd(CleDroits(codeCollaborateur, connexionNomade), _ => GenererProfilsDroitsDuCollaborateur(tableProfilCollab, codeCollaborateur, connexionNomade));
        }

        private IReadOnlyDictionary<string, BRIDATOEnrProfilfct_arbo> RecupererProfilsDuCollaborateurEnBdd(BRIDATOTableProfilfct_collab tableProfilCollab, string codeCollaborateur)
        {
            var profilsDuCollaborateur = new Dictionary<string, BRIDATOEnrProfilfct_arbo>();
            foreach (var p in tableProfilCollab.RecupererProfilsCollaborateur(codeCollaborateur))
            {
                // Walks up the Parent chain and stops at the first code already present: for links
                // to A and B sharing parent R, the first adds A then R, the second adds B and
                // stops at R.
                void AjouterAvecParents(BRIDATOEnrProfilfct_arbo noeud)
                {
                    while (noeud != null)
                    {
                        if (profilsDuCollaborateur.ContainsKey(noeud.sCode))
                            return;

                        profilsDuCollaborateur.Add(noeud.sCode, noeud);
                        noeud = noeud.Parent;
                    }
                }

                // Links without a profile, or whose code is not among the loaded profiles, are
                // skipped; the cached instance is used so its Parent chain is walked.
                if (p.oProfilfct_arbo?.sCode is { } codeProfil && cacheProfils.TryGetValue(codeProfil, out var profil))
                    AjouterAvecParents(profil);
            }

            return profilsDuCollaborateur;
        }

        private IEnumerable<BRIDATOEnrProfilfct_droit> GenererProfilsDroitsDuCollaborateur(BRIDATOTableProfilfct_collab tableProfilCollab, string codeCollaborateur, bool connexionNomade)
        {
            // Reuses the cached profile set, which this call fills first if needed.
            var profilsCollaborateur = RecupererProfilsDuCollaborateur(tableProfilCollab, codeCollaborateur);
            var codesProfilsCollaborateur = profilsCollaborateur.Keys.ToHashSet();

            // Profiles without rights contribute nothing.
            var droitsCollaborateur = cacheDroitsParProfil.Where(T => codesProfilsCollaborateur.Contains(T.Key)).SelectMany(T => T.Value);
            var droitsProcesses = new List<BRIDATOEnrProfilfct_droit>();
            if(droitsCollaborateur is not null)
                foreach (var d in droitsCollaborateur)
                {
                    // Rewriting happens only for a nomad connection and a right flagged bNomade;
                    // every other right is passed on unchanged.
                    if (connexionNomade && (d.oDroit_fonctionnel?.bNomade ?? false))
                    {
                        // A nomad right of type 5 or 6 becomes three rows with operation types 1,
                        // 2 and 3, so EstOperationTableInterdite finds a match for each of those
                        // operations.
                        if(d.oDroit_fonctionnel.iType is 5 or 6)
                        {
                            droitsProcesses.Add(new BRIDATOEnrProfilfct_droit
                            {
                                oDroit_fonctionnel = d.oDroit_fonctionnel,
                                iType = 1,
                            });

                            droitsProcesses.Add(new BRIDATOEnrProfilfct_droit
                            {
                                oDroit_fonctionnel = d.oDroit_fonctionnel,
                                iType = 2,
                            });

                            droitsProcesses.Add(new BRIDATOEnrProfilfct_droit
                            {
                                oDroit_fonctionnel = d.oDroit_fonctionnel,
                                iType = 3,
                            });
                        }
                        else
                        {
                            // Other nomad rights keep their row, with the row's own iType set to
                            // 0.
                            d.iType = 0;
                            droitsProcesses.Add(d);
                        }
                    }
                    else
                    {
                        droitsProcesses.Add(d);
                    }
                }

            return droitsProcesses;
        }
    }
}
