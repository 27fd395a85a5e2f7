/*
 * Holds log search filters and turns them into the text of a SQL WHERE condition on the WLOG_
 * columns. BRIDATOChaineSQL does the quoting and builds the IN and BETWEEN clauses. A filter left
 * null or empty adds nothing.
 */
using BRIDATO.Log;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.Util.Parametres;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOFiltreLog
    {
        public string UUID { get; set; }
        public string[] uuids {  get; set; }
        public BRIDATOEnumLogMetier[] metiers { get; set; }
        public BRIDATOEnumLogClasse[] classes { get; set; }
        public DateTime? debut { get; set; }
        public DateTime? fin { get; set; }

        public string ToSqlQuery(BRIDATOBddCnx cnx)
        {
            BRIDATOChaineSQL outilSQL = new BRIDATOChaineSQL(cnx);
            // Starts from "1", which is always true, so every filter can be appended with " AND ".
            // With no filter set the result is just "1"; with two metiers and UUID "x" it is "1
            // AND <IN on WLOG_METIER> AND WLOG_UUID=<quoted x>".
            string criteres = "1";
            if (metiers != null && metiers.Length != 0)
            {
                criteres += " AND " + outilSQL.construitConditionIn(metiers.Select(T => (long)T).ToArray(), "WLOG_METIER");
            }
            if (classes != null && classes.Length != 0)
            {
                criteres += " AND " + outilSQL.construitConditionIn(classes.Select(T => (long)T).ToArray(), "WLOG_CLASSE");
            }
            // A single UUID takes precedence over the uuids array: when both are set, uuids is
            // ignored.
            if (!string.IsNullOrEmpty(UUID))
            {
                criteres += " AND WLOG_UUID=" + outilSQL.Quote(UUID);
            }
            else if (uuids != null && uuids.Length != 0)
            {
                criteres += " AND " + outilSQL.construitConditionIn(uuids.Select(T => T).ToArray(), "WLOG_UUID");
            }
            // An open-ended range is widened, so setting only debut gives debut up to
            // DateTime.MaxValue. These lines write MinValue and MaxValue back into the properties,
            // so after the call both debut and fin have values.
            if (debut.HasValue || fin.HasValue)
            {
                if (!debut.HasValue) debut = DateTime.MinValue;
                if (!fin.HasValue) fin = DateTime.MaxValue;
                criteres += " AND " + outilSQL.construitConditionBetween(BRIDATODate.DateTimeVersDateChaine(debut.Value, BRIDATODate.Format.bdd_310), BRIDATODate.DateTimeVersDateChaine(fin.Value, BRIDATODate.Format.bdd_310), "WLOG_TIMESTP");
            }
            return criteres;
        }
    }
}
