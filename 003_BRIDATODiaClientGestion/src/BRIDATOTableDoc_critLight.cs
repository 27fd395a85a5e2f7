/*
 * Loads the light criterion rows for a set of document links in one IN query, then rebuilds each
 * row as a full BRIDATOEnrDoc_crit whose document link is a stub that carries only its id.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BRIDATO.SQL;
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.DiaClient.Gestion.GED.Filtre;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableDoc_critLight : BRIDATOTable<BRIDATOEnrDoc_critLight>
    {
        public BRIDATOTableDoc_critLight(BRIDATOBddCnx bddcnx, bool archive = false) : base(bddcnx, archive)
        {
        }

        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrDoc_critLight);
        }

        public BRIDATOEnrDoc_crit[] getEnregistrementsFromDaaid(BRIDATOEnrDoc_arbo_adr[] daaids)
        {
            // daaids must not be null, or Select throws; only their idId values go into the DAA_ID
            // condition, and duplicate ids do not duplicate rows.
            base.SQLSelectEnregistrements(outilSQL.construitConditionIn(daaids.Select(T=>T.idId).ToArray(), "DAA_ID"));
            List<BRIDATOEnrDoc_crit> docs = new List<BRIDATOEnrDoc_crit>();
            foreach (BRIDATOEnrDoc_critLight enr in enregistrements)
            {
                BRIDATOEnrDoc_crit docCrit = new BRIDATOEnrDoc_crit();
                // The criterion is flagged as read from the database, while its document link is
                // flagged false below because it is built here with only daaId set.
                docCrit.gestionEnr.bFromBDD = true;
                docCrit.idId = enr.idId;
                docCrit.oCritged = enr.oCritged;
                docCrit.oDoc_arbo_adr = new BRIDATOEnrDoc_arbo_adr();
                docCrit.oDoc_arbo_adr.gestionEnr.bFromBDD = false;
                docCrit.oDoc_arbo_adr.idId = enr.daaId;
                docCrit.sValeur = enr.sValeur;
                docs.Add(docCrit);
            }

            // The result has one element per returned row, in the order enregistrements gives.
            return docs.ToArray();
        }
    }
}
