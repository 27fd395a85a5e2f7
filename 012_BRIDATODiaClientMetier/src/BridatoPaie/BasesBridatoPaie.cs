using BRIDATO.DiaClient.Gestion;

namespace BRIDATO.PaieExpert
{
    /// <summary>
    /// Noms des bases BRIDATO Paie d'un dossier sur le serveur MySQL : paie_code et dsn_code, en minuscules
    /// (comme la connexion de paie de la session, BRIDATOBddDiaClientCnx.RecupererConnexioniPaie)
    /// </summary>
    public static class BasesBridatoPaie
    {
        public static string FournirNomBasePaie(BRIDATOEnrAdresse dossier)
        {
            return "paie_" + Code(dossier);
        }

        public static string FournirNomBaseDsn(BRIDATOEnrAdresse dossier)
        {
            return "dsn_" + Code(dossier);
        }

        private static string Code(BRIDATOEnrAdresse dossier)
        {
            if (dossier == null || string.IsNullOrWhiteSpace(dossier.sCode))
                throw new System.ArgumentException("Un dossier avec un code est obligatoire");
            return dossier.sCode.Trim().ToLowerInvariant();
        }
    }
}
