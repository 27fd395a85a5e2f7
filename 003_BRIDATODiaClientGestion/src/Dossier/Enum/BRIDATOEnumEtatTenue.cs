/*
 * Tri-state flag whose Non and Oui map to 0 and 1, with Aucun at -1.
 */
namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumEtatTenue
    {
        Aucun = -1,

        Non = 0,

        Oui = 1
    }
}
