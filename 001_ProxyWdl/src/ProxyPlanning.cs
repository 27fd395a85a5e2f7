/*
 * Fetches planning data through metierplanning, which InitProxy builds from the base connection
 * cnx; the login constructor skips InitProxy when Connect fails, leaving metierplanning null so
 * both methods return an empty string.
 */
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;

namespace ProxyWdl
{
    public class ProxyPlanning : ProxyMetier
    {
        BRIDATOMetierPlanning metierplanning;
        public string errmsg = string.Empty;

        public ProxyPlanning(ProxyCnx proxyCnx) : base(proxyCnx)
        {
            InitProxy();
        }

        public ProxyPlanning(string psUser, string psPass, string psServeur, string psBase)
        {
            if (!Connect(psUser, psPass, psServeur, psBase)) return;
            InitProxy();
        }

        void InitProxy()
        {
            metierplanning = new BRIDATOMetierPlanning(cnx);
        }

        public string getICSFromPLAID(long plaid)
        {
            if (metierplanning == null) return "";
            BRIDATOEnrPlanning rp = metierplanning.RecupererPlanning(plaid);
            if (rp == null) return "";
            // The single record is wrapped in a one-element array so the iCalendar text covers
            // just that planning.
            return metierplanning.RecupererPlanningiCal(new[] { rp }, "");
        }

        public string RecupererLienTeams(long idPlanning)
        {
            if (metierplanning == null) return string.Empty;
            return metierplanning.RecupererLienTeams(idPlanning, ref errmsg);
        }
    }
}
