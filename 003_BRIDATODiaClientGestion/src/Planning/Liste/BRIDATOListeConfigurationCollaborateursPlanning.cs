using System.Collections.Generic;

namespace BRIDATO.DiaClient.Gestion.Planning.Liste
{
    /// <summary>
    /// Collaborators of a planning list: the saved entries (CollaborateursConfiguration, a
    /// collaborator or a dynamic selection each) and the collaborators they resolve to
    /// (Collaborateurs, filled by BRIDATOTablePlanning.RecupererCollaborateursListe).
    /// </summary>
    public class BRIDATOListeConfigurationCollaborateursPlanning
    {
        public List<BRIDATOListeCollaborateurPlanning> CollaborateursConfiguration { get; set; }

        public List<BRIDATOListeCollaborateurPlanning> Collaborateurs { get; set; }
    }
}
