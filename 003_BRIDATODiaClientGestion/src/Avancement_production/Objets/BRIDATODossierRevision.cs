/*
 * Groups two Infos counter sets, one under Compte and one under Cycle, each holding Revise,
 * Supervise and Tot integers.
 */
using BRIDATO.DiaClient.Gestion.Avancement_production.Objets;

namespace BRIDATO.DiaClient.Gestion.Avancement_production.Objets
{
    public class Infos
    {
        public int Revise { get; set; }
        public int Supervise { get; set; }
        public int Tot { get; set; }
    }

    public class BRIDATODossierRevision
    {
        
        public Infos Compte { get; set; }
        public Infos Cycle { get; set; }
        /// <summary>
        /// Both Infos are created here so that callers can set counters without null checks.
        /// </summary>
        public BRIDATODossierRevision()
        {          
            this.Compte = new Infos();
            this.Cycle = new Infos();
                  
        }
    }
}
