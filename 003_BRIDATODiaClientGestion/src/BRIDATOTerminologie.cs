namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// One terminology entry carried by BRIDATOTerminologieSwap and SwapTerminologie. No code reads
    /// any of its members, so it carries none.
    /// </summary>
    public class BRIDATOTerminologie
    {
    }
}
