/*
 * Reads and saves iDepot type records and keeps each record's iTailledocmax within the server's
 * max_allowed_packet. Every read path defined here and both save overrides run
 * AjusterTailleMaxDocEnregistrements on the records, so a stored limit above the packet size, or
 * none at all, is replaced before callers see or save it.
 */
using System.Collections.Generic;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    [Attribut.BRIDATOAttributSecuriteTypeiDepot]
    internal class BRIDATOTableType_idepot : BRIDATOTable<BRIDATOEnrType_idepot>
    {
        // Récupération du type de dépôt portant pour clé primaire la valeur passée en paramètre
        public BRIDATOEnrType_idepot RecupererTypeiDepot(long type)
        {
            BRIDATOFiltreType_idepot filtre = new BRIDATOFiltreType_idepot { Type = type };
            RecupererTypesiDepot(filtre);
            // Returns null when no row matches the key.
            return PremierEnregistrementOuNull();
        }

        // Récupération du type de dépôt par défaut ou alors du premier type de dépôt possible s'il n'y en a pas
        public BRIDATOEnrType_idepot RecupererTypeiDepotParDefaut()
        {
            BRIDATOFiltreType_idepot filtre = new BRIDATOFiltreType_idepot { TypeParDefaut = true };
            RecupererTypesiDepot(filtre);

            if (premierEnregistrementExist())
            {
                return enregistrements[0];
            }

            // Second query drops the default flag and takes a single row with LIMIT 1.
            filtre.TypeParDefaut = false;
            filtre.Limit = "LIMIT 1";
            RecupererTypesiDepot(filtre);
            return PremierEnregistrementOuNull();
        }

        public BRIDATOEnrType_idepot[] RecupererTypesiDepot(BRIDATOFiltreType_idepot filtre)
        {
            SQLSelectEnregistrementsAvecSecurite(filtre.getConditionSQL(cnx), "", filtre.Limit);
            AjusterTailleMaxDocEnregistrements(enregistrements);

            return enregistrements;
        }

        /// <summary>
        /// Declared with new, not override, so the size adjustment only runs when called through
        /// BRIDATOTableType_idepot; a call through a base-class reference skips it.
        /// </summary>
        public new int SQLSelectEnregistrements(BRIDATOEnrType_idepot[] enrsFiltre,
            string psOrderBy = "", string psLimit = "")
        {
            int oRetour = base.SQLSelectEnregistrements(enrsFiltre, psOrderBy, psLimit);
            AjusterTailleMaxDocEnregistrements(enregistrements);
            return oRetour;
        }

        public override BRIDATOEnrType_idepot SauvegardeEnregistrement(BRIDATOEnrType_idepot enregistrement)
        {
            AjusterTailleMaxDocEnregistrements(new[] { enregistrement });
            return base.SauvegardeEnregistrement(enregistrement);
        }

        public override BRIDATOEnrType_idepot[] SauvegardeEnregistrements(BRIDATOEnrType_idepot[] enregistrements)
        {
            AjusterTailleMaxDocEnregistrements(enregistrements);
            return base.SauvegardeEnregistrements(enregistrements);
        }

        private void AjusterTailleMaxDocEnregistrements(IEnumerable<BRIDATOEnrType_idepot> enregistrements)
        {
            // Falls back to 4194304 when the variable cannot be read as an int.
            if (!int.TryParse(cnx.getVariable("max_allowed_packet"), out int tailleMax))
            {
                tailleMax = 4194304;
            }

            foreach (BRIDATOEnrType_idepot enregistrement in enregistrements)
            {
                // A positive limit is capped, e.g. 10000000 becomes 4194304 with the fallback; 0
                // or a negative value is replaced by the full packet size.
                enregistrement.iTailledocmax = enregistrement.iTailledocmax > 0
                    ? (int)System.Math.Min(enregistrement.iTailledocmax, tailleMax)
                    : tailleMax;
            }
        }

        /// <summary>
        /// A call with one argument resolves to this public overload rather than the internal one,
        /// since C# prefers the candidate without optional parameters.
        /// </summary>
        public BRIDATOTableType_idepot(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {
        }

        internal BRIDATOTableType_idepot(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }

        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrType_idepot);
        }
    }
}
