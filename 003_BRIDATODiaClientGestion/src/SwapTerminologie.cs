/*
 * Groups the public chechsum string with a BRIDATOTerminologie array; no constructor sets either,
 * so both start null.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public class SwapTerminologie
    {
        public string chechsum;
        public BRIDATOTerminologie[] terminologies;
    }
}
