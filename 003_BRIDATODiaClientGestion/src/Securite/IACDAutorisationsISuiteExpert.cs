namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Interface Autorisations ISuite Expert.
    /// </summary>
    public interface IACDAutorisationsISuiteExpert
    {
        /// <summary>
        /// Indiquer si le client est autorisé à utiliser le module GED.
        /// </summary>
        bool EstModuleIGedAutorise();

        /// <summary>
        /// Indiquer si le client est autorisé à utiliser le module GED Paie.
        /// </summary>
        bool EstModuleIGedPaieAutorise();

        /// <summary>
        /// Indiquer si le client est autorisé à utiliser le module GED Paie Employe.
        /// </summary>
        bool EstModuleIGedPaieEmployeAutorise();

        /// <summary>
        /// Indiquer si le client est autorisé à utiliser le module GED Paie.
        /// </summary>
        bool EstModuleIGedBRIDATOPaieAutorise();

        /// <summary>
        /// Indiquer si le client est autorisé à utiliser le module GED Paie Salarie.
        /// </summary>
        bool EstModuleIGedBRIDATOPaieSalarieAutorise();
    }
}
