/*
 * Answers every module authorization query of the IACDAutorisationsISuiteExpert contract with
 * true, without reading any input, state or data source.
 */
namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of callers.
    /// </summary>
    class BRIDATOAutorisationsISuiteExpertSystem : IACDAutorisationsISuiteExpert
    {
        public bool EstModuleIGedAutorise()
        {
            return true;
        }

        public bool EstModuleIGedPaieAutorise()
        {
            return true;
        }

        public bool EstModuleIGedPaieEmployeAutorise()
        {
            return true;
        }

        public bool EstModuleIGedBRIDATOPaieAutorise()
        {
            return true;
        }

        public bool EstModuleIGedBRIDATOPaieSalarieAutorise()
        {
            return true;
        }
    }
}
