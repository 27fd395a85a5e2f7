namespace BRIDATO.DiaClient.Gestion.Planning.Liste
{
    /// <summary>
    /// Dossier settings of a planning list. No code reads any of them yet, so it carries none;
    /// BRIDATOTablePlanning only makes sure every list has one.
    /// </summary>
    public class BRIDATOListeConfigurationDossiersPlanning
    {
    }
}
