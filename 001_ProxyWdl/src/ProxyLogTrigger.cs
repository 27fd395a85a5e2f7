/*
 * Sets and reads the retention delay of SQL logs and deletes BaseSysteme-type logs, all or by id,
 * on the bridato_systeme database. The constructor opens a system connection, closes it, and
 * reopens the same BRIDATOBaseSystemeCnx on that database, while a BRIDATOOutilsMySql object built
 * from the same credentials is alive. Each method builds a new BRIDATOMetierLogSql for one call.
 * On exception it stores the raw message in errmsgcomplet and a summary in errmsg.
 */
using BRIDATO.BaseSysteme.Gestion.Parametres.Enum;
using BRIDATO.DiaClient.Metier.BaseSysteme;
using BRIDATO.DiaClient.Metier.BaseSysteme.LogSql;
using BRIDATO.SQL;
using System;

namespace ProxyWdl
{
    public class ProxyLogTrigger : ProxyBRIDATOLog
    {
        internal string _errmsg;
        internal string _errmsgcomplet;
        internal BRIDATOBaseSystemeCnx oCnxBridatoSysteme;
         

        public string errmsg
        {
            get { return _errmsg; }
        }

        public string errmsgcomplet
        {
            get { return _errmsgcomplet; }
        }

        public ProxyLogTrigger(string psUser, string psPass, string psServeur)
        {
            try
            {
                _errmsgcomplet = "";
                _errmsg = "";

                using (new BRIDATOOutilsMySql(psUser,psPass,psServeur))
                {
                    oCnxBridatoSysteme = new BRIDATOBaseSystemeCnx();
                    oCnxBridatoSysteme.ConnectSystem(psUser, psPass, psServeur);
                    oCnxBridatoSysteme.Deconnect();
                    oCnxBridatoSysteme.Connect(psUser, psPass, psServeur, "bridato_systeme");
                }

            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur au constructeur : ProxyLogTrigger ";
            }
        }

        /// <summary>
        /// The delay goes in as an int, but GetDelaisRetentionLog_SQL returns it as a string, with
        /// an empty string on failure.
        /// </summary>
        public bool SetDelaisRetentionLog_SQL(int iDelais)
        {
            try
            {
                new BRIDATOMetierLogSql(oCnxBridatoSysteme).ModifierDelaisSupLog(iDelais);
                return true;
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur à la modification du délais de rétention des logs SQL.";
                return false;
            }
        }

        public string GetDelaisRetentionLog_SQL()
        {
            try
            {
                return new BRIDATOMetierLogSql(oCnxBridatoSysteme).RecupererDelaisSupLog();
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur à la récupération du délais de rétention des logs SQL.";
                return "";
            }
        }

        public bool DelLogSql()
        {
            try
            {
                // Passes null ids where DelLogSqlByIds passes its array. DelLog's own bool is
                // returned, so false can mean a failed call with errmsg set, or a false result
                // with errmsg untouched.
                return new BRIDATO.DiaClient.Metier.BaseSysteme.LogSql.BRIDATOMetierLogSql(oCnxBridatoSysteme).DelLog(null, BRIDATOEnumTypeLOG.BaseSysteme);
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur à la suppression des logs SQL.";
                return false;
            }
        }

        public bool DelLogSqlByIds(int[]  tabIds)
        {
            try
            {
                // tabIds is passed as given, including null or an empty array.
                return new BRIDATO.DiaClient.Metier.BaseSysteme.LogSql.BRIDATOMetierLogSql(oCnxBridatoSysteme).DelLog(tabIds, BRIDATOEnumTypeLOG.BaseSysteme);
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur à la suppression des logs SQL.";
                return false;
            }
        }
    }
}
