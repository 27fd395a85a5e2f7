using System.Collections.Generic;
using System.Text;
using BRIDATO.DiaClient.Gestion.Planning.Modele;

namespace BRIDATO.DiaClient.Gestion.Planning.Liste
{
    /// <summary>
    /// One collaborator of a planning list, or one dynamic selection (collaborators of a service,
    /// a function and/or a firm). The labels, the name and the schedule periods are filled by
    /// ActualiserCollaborateur.
    /// </summary>
    public class BRIDATOListeCollaborateurPlanning
    {
        /// <summary>
        /// Code du collaborateur
        /// </summary>
        public string CodeCollaborateur { get; set; }

        /// <summary>
        /// Collaborator or dynamic selection; null counts as a collaborator.
        /// </summary>
        public BRIDATOEnumListePlanning.type? Type { get; set; }

        /// <summary>
        /// True for a dynamic selection (Type _TYPE_SÉLECTION_DYNAMIQUE).
        /// </summary>
        public bool SelectionDynamique => Type == BRIDATOEnumListePlanning.type._TYPE_SÉLECTION_DYNAMIQUE;

        /// <summary>
        /// Presence criterion of a dynamic selection.
        /// </summary>
        public BRIDATOEnumPresenceCollaborateur? TypePresence { get; set; }

        public string CodeFonction { get; set; }
        public string LibelleFonction { get; set; }
        public string CodeService { get; set; }
        public string LibelleService { get; set; }
        public string CodeSociete { get; set; }
        public string LibelleSociete { get; set; }

        /// <summary>
        /// Collaborateur sorti
        /// </summary>
        public bool Sorti { get; set; }

        /// <summary>
        /// Name, then a space and the first name.
        /// </summary>
        public string NomPrenom { get; set; }

        /// <summary>
        /// Periods of the collaborator's working-hours schedule.
        /// </summary>
        public List<BRIDATOModelePlanningHoraire> PeriodesHoraires { get; set; }

        /// <summary>
        /// Filter of the collaborators of a dynamic selection: its service, function, firm and
        /// presence, each when set.
        /// </summary>
        public BRIDATOFiltreCollaborateur GenererFiltreCollaborateur()
        {
            return new BRIDATOFiltreCollaborateur()
            {
                CodeService = CodeService,
                CodeFonction = CodeFonction,
                CodeSociete = CodeSociete,
                Presence = TypePresence
            };
        }

        /// <summary>
        /// Fills the entry from the collaborator's record, its service and its schedule periods.
        /// Does nothing when the record is null; when enrService is null, LibelleService keeps its
        /// earlier value.
        /// </summary>
        public void ActualiserCollaborateur(BRIDATOEnrCollab enrCollaborateur, BRIDATOEnrService enrService, List<BRIDATOModelePlanningHoraire> periodesHoraires)
        {
            if (enrCollaborateur == null)
                return;

            CodeFonction = enrCollaborateur.oFonction?.sCode;
            LibelleFonction = enrCollaborateur.oFonction?.sLibelle;
            CodeService = enrCollaborateur.sServCode;
            Sorti = enrCollaborateur.isSorti();
            CodeSociete = enrCollaborateur.oSociete?.sCode;
            LibelleSociete = enrCollaborateur.oSociete?.getLibelle();
            if (enrService != null)
            {
                LibelleService = enrService.sLibelle;
            }

            var sbNomPrenom = new StringBuilder();
            if (!string.IsNullOrEmpty(enrCollaborateur.sNom))
            {
                sbNomPrenom.Append(enrCollaborateur.sNom);
            }
            if (!string.IsNullOrEmpty(enrCollaborateur.sPrenom))
            {
                sbNomPrenom.AppendFormat(" {0}", enrCollaborateur.sPrenom);
            }
            NomPrenom = sbNomPrenom.ToString();

            PeriodesHoraires = periodesHoraires;
        }
    }
}
