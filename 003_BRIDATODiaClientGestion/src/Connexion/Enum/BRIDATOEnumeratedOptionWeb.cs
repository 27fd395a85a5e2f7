namespace BRIDATO.DiaClient.Gestion.Connexion.Enum
{
    /// <summary>
    /// Parent web option of a tile (BRIDATOAttributTuile.OptionParent). Null, the only value the
    /// tiles use, means the tile has no parent option; 0 is no BRIDATOEnumOptionWeb value.
    /// </summary>
    public enum BRIDATOEnumeratedOptionWeb
    {
        Null = 0,
    }
}
