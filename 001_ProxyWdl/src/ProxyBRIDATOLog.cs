/*
 * Abstract base that forwards library log messages and proxy traces to subscribers of evetrace,
 * each prefixed with "ProxyWDL".
 */
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.SQL;

namespace ProxyWdl
{
    public abstract class ProxyBRIDATOLog
    {
        public event eveTrace evetrace;
        public delegate void eveTrace(string trace);
        public string errDernierMessageErreur { get; protected set; } = string.Empty;


        public ProxyBRIDATOLog()
        {
            // Assigned through the type name, so each new proxy replaces the callback and the last
            // one built receives library logs.
            BRIDATO.Log.BRIDATOLog.callbackLog = LogErreur;
        }

        private void LogErreur(BRIDATO.Log.BRIDATOEnumLogMetier metier, BRIDATO.Log.BRIDATOEnumLogClasse classe, string message)
        {
            // Messages for the FIX metier are never forwarded.
            if (evetrace != null && metier != BRIDATO.Log.BRIDATOEnumLogMetier.FIX)
                evetrace($"ProxyWDL - Metier : {metier} - Classe : {classe} - Message : {message}");
        }

        protected void Trace(string message)
        {
            evetrace?.Invoke($"ProxyWDL - {message}");
        }

    }
}
