/*
 * Reads BRIDATOEnrAdrcollab rows, which link a collaborator code to folder ids.
 * RecupererLimitationsDossiersDuCollaborateur selects the rows for one code and returns their
 * folder ids.
 */
using BRIDATO.SQL;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableAdrcollab : BRIDATOTable<BRIDATOEnrAdrcollab>
    {
        public long[] RecupererLimitationsDossiersDuCollaborateur(string codeCollaborateur)
        {
            // The select fills enregistrements, which the next line reads, so the two steps must
            // stay in this order.
            SQLSelectEnregistrements("COL_CODE=" + outilSQL.Quote(codeCollaborateur));

            return enregistrements.Select(T => T.idAdr).ToArray();
        }

        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrAdrcollab);
        }
        public BRIDATOTableAdrcollab(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        } // constructeur
        internal BRIDATOTableAdrcollab(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }  // constructeur
    }
}
