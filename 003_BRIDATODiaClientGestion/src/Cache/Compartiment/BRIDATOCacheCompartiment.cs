/*
 * Keeps parameter records in memory, keyed by the pair (section, entry). System and model
 * parameters are read once in the constructor. Collaborator and company parameters are read for
 * each code on its first request, and no shown code removes them afterwards. Every map is a
 * ConcurrentDictionary.
 */
using System.Collections.Concurrent;
using BRIDATO.Util.Parametres;

namespace BRIDATO.DiaClient.Gestion.Cache.Compartiment
{
    /// <summary>
    /// Compartiment des paramètres : paramètres système et modèles chargés à la construction, paramètres
    /// d'un collaborateur ou d'une société chargés à la première demande ; clé (section, entrée).
    /// </summary>
    internal sealed class BRIDATOCacheCompartiment : IACDCacheCompartiment
    {
        public readonly ConcurrentDictionary<(string, string), IACDEnrParametre> parametresSysteme;
        public readonly ConcurrentDictionary<(string, string), IACDEnrParametre> parametresModele;

        private readonly ConcurrentDictionary<string, ConcurrentDictionary<(string, string), IACDEnrParametre>> parametresParCollab = new();
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<(string, string), IACDEnrParametre>> parametresParSociete = new();

        public BRIDATOCacheCompartiment(IACDTableParametres tableParametre, IACDTableParametresModele tableParametreDefaut)
        {
            parametresSysteme = Dictionnaire(tableParametre.RecupererParametresSysteme());
            parametresModele = Dictionnaire(tableParametreDefaut.RecupererParametresModele());
        }

        public ConcurrentDictionary<(string, string), IACDEnrParametre> RecupererParametresCollaborateur(IACDTableParametres tableParametre, string codeCollaborateur)
        {
            // A null code shares its entry with the empty code. If two threads ask for a new code
            // at the same time, GetOrAdd may run the loader more than once, but only one
            // dictionary is kept.
            return parametresParCollab.GetOrAdd(codeCollaborateur ?? "", cc => Dictionnaire(tableParametre.RecupererParametresCollaborateur(cc)));
        }

        public ConcurrentDictionary<(string, string), IACDEnrParametre> RecupererParametresSociete(IACDTableParametres tableParametre, string codeSociete)
        {
            return parametresParSociete.GetOrAdd(codeSociete ?? "", cs => Dictionnaire(tableParametre.RecupererParametresSociete(cs)));
        }

        private static ConcurrentDictionary<(string, string), IACDEnrParametre> Dictionnaire(IACDEnrParametre[] parametres)
        {
            ConcurrentDictionary<(string, string), IACDEnrParametre> dictionnaire = new();
            foreach (IACDEnrParametre p in parametres)
                dictionnaire[(p.sSection, p.sEntree)] = p;
            return dictionnaire;
        }
    }
}
