namespace BRIDATO.Log
{
    /// <summary>
    /// Metier (domaine) d'un message de log des DLL BRIDATO
    /// </summary>
    public enum BRIDATOEnumLogMetier
    {
        Information,
        Log_Info,
        FIX,
        SQL,
        ACDLOGMETIER_BASEDEDONNEE,
        SECURITE,
        PDF,
        DIAPANEL_DOC,
        GED_PARTICIPATIVE_API,
        METIER_API,
        LOG_METIER_PROXYCONTA_ACTIO,
        _DIA_METIER_DOSSIER
    }

    /// <summary>
    /// Classe (niveau) d'un message de log des DLL BRIDATO
    /// </summary>
    public enum BRIDATOEnumLogClasse
    {
        General,
        TRC,
        ClassHaut,
        DEPANNAGE,
        FONCTIONNEL,
        ACDLOGCLASS_TECH,
        Proxy,
        WebServiceDossier,
        _DIA_LOG_CLASSE_2
    }

    /// <summary>
    /// Log des DLL BRIDATO : chaque message est passé au callback abonné (le proxy), s'il y en a un.
    /// </summary>
    public static class BRIDATOLog
    {
        public delegate void ecritLog(BRIDATOEnumLogMetier metier, BRIDATOEnumLogClasse classe, string message);

        public static ecritLog callbackLog;

        public static void Log(BRIDATOEnumLogMetier metier, BRIDATOEnumLogClasse classe, string message)
        {
            callbackLog?.Invoke(metier, classe, message);
        }

        public static void Log(BRIDATOEnumLogMetier metier, string message)
        {
            Log(metier, BRIDATOEnumLogClasse.General, message);
        }

        public static void Log(string message)
        {
            Log(BRIDATOEnumLogMetier.Information, BRIDATOEnumLogClasse.General, message);
        }
    }
}
