using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion.Planning.Liste
{
    /// <summary>
    /// A saved planning list (LISTE record) as the web planning uses it. It is read from the JSON
    /// criterion PLANNING_JSON of the list, or else built from the record by the constructor: the
    /// identity, and for a WinDev planning list (_LST_CP_PLANNING) the settings read from its XML
    /// by BRIDATOListePlanningDia.
    /// </summary>
    public class BRIDATOListePlanning
    {
        /// <summary>
        /// Identifiant unique de la liste (LISTE_ID)
        /// </summary>
        public long Identifiant { get; set; }

        public string Nom { get; set; }

        public BRIDATOEnumListesComposant TypeComposant { get; set; }

        /// <summary>
        /// Default list of the current collaborator.
        /// </summary>
        public bool Defaut { get; set; }

        public BRIDATOListeConfigurationPlanning Configuration { get; set; }

        public BRIDATOListeConfigurationCollaborateursPlanning ConfigurationCollaborateur { get; set; }

        public BRIDATOListeConfigurationDossiersPlanning ConfigurationDossiers { get; set; }

        public BRIDATOListeConfigurationTachesPlanning ConfigurationTaches { get; set; } = new BRIDATOListeConfigurationTachesPlanning();

        public BRIDATOListePlanning()
        {
        }

        public BRIDATOListePlanning(BRIDATOEnrListe enrListe)
        {
            Identifiant = enrListe.idId;
            Nom = enrListe.sNom;
            Defaut = enrListe.bDefaut;

            if (!Enum.IsDefined(typeof(BRIDATOEnumListesComposant), enrListe.iComposant))
                return;
            TypeComposant = (BRIDATOEnumListesComposant)enrListe.iComposant;

            if (TypeComposant != BRIDATOEnumListesComposant._LST_CP_PLANNING)
                return;

            var listeDia = new BRIDATOListePlanningDia(enrListe);

            if (listeDia.Configuration != null)
            {
                Configuration = new BRIDATOListeConfigurationPlanning()
                {
                    PeriodeVisualisation = listeDia.Configuration.PeriodeVisualisation,
                    PremierJour = listeDia.Configuration.PremierJour
                };
            }

            if (listeDia.ConfigurationCollaborateur?.Collaborateurs != null)
            {
                ConfigurationCollaborateur = new BRIDATOListeConfigurationCollaborateursPlanning()
                {
                    CollaborateursConfiguration = listeDia.ConfigurationCollaborateur.Collaborateurs.Select(T => new BRIDATOListeCollaborateurPlanning()
                    {
                        CodeCollaborateur = T.CodeCollaborateur,
                        Type = T.Type,
                        TypePresence = T.TypePresence,
                        CodeFonction = T.CodeFonction,
                        CodeService = T.CodeService,
                        CodeSociete = T.CodeSociete
                    }).ToList()
                };
            }

            ConfigurationTaches.Taches = listeDia.ConfigurationTaches?.Taches?.Select(T => new BRIDATOListeTachePlanning()
            {
                Code = T.Code,
                Visible = T.Visible
            }).ToList();
        }
    }
}
