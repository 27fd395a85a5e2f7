
/*
 * Return codes of an AI analysis with implicit values from 0 in declared order, so
 * AucunContenuEnvoye is the default and Succes is 3. Inserting a member shifts every later value.
 */
namespace BRIDATO.DiaClient.Gestion.IA.Enum
{
    /// <summary>
    /// Liste des codes retour lors de l'analyse via l'IA
    /// </summary>
    public enum BRIDATOEnumCodeRetourIA
    {
        AucunContenuEnvoye,
        ErreurEnvoiAPI,
        LimiteDepassee,
        Succes,
        AucunForfait,
        ChangementForfait,
        ChangementForfaitImpossible,
        ForfaitActif,
        ForfaitCorrompu,
        MoteurIndisponible,
        ErreurInitialisationMoteur,
        ContexteTropLong,
        ErreurInterne,
        AucunCollaborateur,
        AucuneConnexion,
        UtilisationBloquee,
        FormatReponseIAInvalide,
        UrlISuiteExpertIncorrect
    }
}
