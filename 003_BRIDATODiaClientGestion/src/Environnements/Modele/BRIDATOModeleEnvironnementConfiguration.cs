namespace BRIDATO.DiaClient.Gestion.Environnements.Modele
{
    /// <summary>
    /// Supplementary configuration of a production environment, read from the JSON column
    /// ENVIRONNEMENT.ENV_JSN_SUP (BRIDATOEnrEnvironnement.Configuration). No code reads any of its
    /// settings yet, so it carries none: JSON properties are ignored when it is read.
    /// </summary>
    public class BRIDATOModeleEnvironnementConfiguration
    {
    }
}
