/*
 * Carries a set of terminologies together with a checksum string.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOTerminologieSwap
    {
        #region Propriété

        public BRIDATOTerminologie[] Terminologies { get; set; }
        public string Checksum { get; set; }

        #endregion
    }
}
