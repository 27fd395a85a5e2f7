/*
 * Writes and purges SQL administration logs, and reads or changes their parameters, on the
 * bridato_systeme database. The constructor opens a system connection and then that database on
 * the same BRIDATOBaseSystemeCnx. Each method builds a fresh BRIDATOMetierLogAdminMySQL or
 * BRIDATOMetierLogSql on that connection for a single call. Exceptions leave the raw message in
 * errmsgcomplet and a fixed summary in errmsg, and only the constructor clears both.
 */
using BRIDATO.BaseSysteme.Gestion.Log.Enum;
using BRIDATO.DiaClient.Metier.BaseSysteme;
using BRIDATO.DiaClient.Metier.BaseSysteme.LogAdminMySQL;
using BRIDATO.SQL;
using System;

namespace ProxyWdl
{
    public class ProxyLogAdminSQL : ProxyBRIDATOLog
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

        public object ConvertirTypeBaseWindevVersSharp
        {
            get;
            private set;
        }

        public ProxyLogAdminSQL(string psUser, string psPass, string psServeur)
        {
            try
            {
                _errmsgcomplet = "";
                _errmsg = "";

                using (new BRIDATOOutilsMySql(psUser,psPass,psServeur))
                {
                    oCnxBridatoSysteme = new BRIDATOBaseSystemeCnx();
                    oCnxBridatoSysteme.ConnectSystem(psUser, psPass, psServeur);
                    // Unlike ProxyLogTrigger, the system connection is not closed before Connect
                    // is called on the same object.
                    oCnxBridatoSysteme.Connect(psUser, psPass, psServeur, "bridato_systeme");
                }


            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur au constructeur : ProxyLogAdminSQL ";
            }
        }

        public bool ecritLog(string dhDateSession, string iTypeBase, string sBase, string sTable, BRIDATOEnumTypeActionAdminMySQL iTypeAction, BRIDATOEnumTypeLogAdminMySQL iTypeLog, BRIDATOEnumTypeInfoAdminMySQL iTypeInfo, string sValeur)
        {
            try
            {
                // The iTypeBase string is mapped by the static
                // BRIDATOMetierBaseSysteme.ConvertirTypeBaseWindevVersSharp, and the three enums
                // are passed as their int values.
                return new BRIDATOMetierLogAdminMySQL(oCnxBridatoSysteme).EcrireLog(dhDateSession, BRIDATOMetierBaseSysteme.ConvertirTypeBaseWindevVersSharp(iTypeBase), sBase, sTable, (int)iTypeAction, (int)iTypeLog, (int)iTypeInfo, sValeur);
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur à l'écriture du log.";
                return false;
            }
        }

        public bool SupprimeLogParDelais()
        {
            try
            {
                // Passes null ids with BRIDATOEnumTypeLOG.Famille; true is returned whenever
                // DelLog throws nothing, whatever DelLog itself returns.
                new BRIDATO.DiaClient.Metier.BaseSysteme.LogSql.BRIDATOMetierLogSql(oCnxBridatoSysteme).DelLog(null, BRIDATOEnumTypeLOG.Famille);
                return true;
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur à la suppression des logs SQL.";
                return false;
            }
        }

        /// <summary>
        /// Writes any key and value through ModifierParametre, not only delays.
        /// </summary>
        public bool ModifierDelais(string sCle, string sValue)
        {
            try
            {
                new BRIDATOMetierLogAdminMySQL(oCnxBridatoSysteme).ModifierParametre(sCle, sValue);
                return true;
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur à la modification du paramètre.";
                return false;
            }
        }

        public string GetParametre(string sCle)
        {
            try
            {
                // Returns an empty string on failure, so an empty parameter value and an error
                // look alike unless errmsg is checked.
                return new BRIDATOMetierLogAdminMySQL(oCnxBridatoSysteme).RecupererParametre(sCle);
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur à la récupération du délais de rétention des logs SQL.";
                return "";
            }
        }
    }
}
