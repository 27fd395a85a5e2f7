/*
 * Answers access-right questions for collaborators from a cached security compartment. The
 * compartment is created on first use by InstancierCompartiment over the profile tree and profile
 * right tables, then reached through the compartiment property. The collaborator-specific checks
 * and lookups pass a new collaborator-profile table and the connection's nomade flag with each
 * call; RecupererProfil passes only the profile code.
 */
using System.Collections.Generic;
using BRIDATO.DiaClient.Gestion.Cache;
using BRIDATO.DiaClient.Gestion.Cache.Enum;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Cache des profils et droits fonctionnels des collaborateurs de la base (compartiment Securite)
    /// </summary>
    internal sealed class BRIDATOCacheDroits : BRIDATOCache
    {
        /// <summary>
        /// Kept so the table objects can be built both when the compartment is created and on each
        /// collaborator query.
        /// </summary>
        private readonly BRIDATOBddCnx cnx;

        public BRIDATOCacheDroits(BRIDATOBddCnx cnx) : base(cnx, BRIDATOEnumCompartiment.Securite)
        {
            this.cnx = cnx;
        }

        protected override IACDCacheCompartiment InstancierCompartiment()
        {
            return new BRIDATOCacheCompartiment(new BRIDATOTableProfilfct_arbo(cnx), new BRIDATOTableProfilfct_droit(cnx));
        }

        /// <summary>
        /// Resolved through the base class on every access, which returns the existing compartment
        /// or creates one through InstancierCompartiment.
        /// </summary>
        private BRIDATOCacheCompartiment compartiment
        {
            get { return RecupererOuCreerCompartimentCache<BRIDATOCacheCompartiment>(); }
        }

        public bool EstInterdit(string codeCollaborateur, string fonctionnalite)
        {
            return compartiment.EstInterdit(new BRIDATOTableProfilfct_collab(cnx), codeCollaborateur, fonctionnalite, cnxDia.estUnNomade);
        }

        /// <summary>
        /// Batch form of the feature check above, answering several features in one call.
        /// </summary>
        public IReadOnlyDictionary<string, bool> EstInterdit(string codeCollaborateur, IEnumerable<string> fonctionnalites)
        {
            return compartiment.EstInterdit(new BRIDATOTableProfilfct_collab(cnx), codeCollaborateur, fonctionnalites, cnxDia.estUnNomade);
        }

        public bool EstOperationTableInterdite(string codeCollaborateur, BRIDATOEnumSecuriteTable table, BRIDATOEnumSecuriteTableType operation)
        {
            return compartiment.EstOperationTableInterdite(new BRIDATOTableProfilfct_collab(cnx), codeCollaborateur, table, operation, cnxDia.estUnNomade);
        }

        public BRIDATOEnrProfilfct_arbo RecupererProfil(string codeProfil)
        {
            return compartiment.RecupererProfil(codeProfil);
        }

        public IEnumerable<BRIDATOEnrProfilfct_arbo> RecupererProfilsDuCollaborateur(string codeCollaborateur)
        {
            return compartiment.RecupererProfilsDuCollaborateur(new BRIDATOTableProfilfct_collab(cnx), codeCollaborateur);
        }
    }
}
