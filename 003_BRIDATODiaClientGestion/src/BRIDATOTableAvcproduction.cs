/*
 * Table class for production codes; every lookup returns records or ids for that table. The typed
 * lookups call SQLSelectEnregistrements with a filter and then return the enregistrements the base
 * holds. The two RecupererAVCProdId overloads instead run their own query on a fresh ACDSQL over
 * the same connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.SQL;
using BRIDATO.Util;
using System.Text;

namespace BRIDATO.DiaClient.Gestion
{
    class BRIDATOTableAvcproduction : BRIDATOTable<BRIDATOEnrAvcproduction>
    {

        /// <summary>
        /// Issues no select of its own and returns whatever enregistrements currently holds, so the
        /// result depends on the query run before it.
        /// </summary>
        public BRIDATOEnrAvcproduction[] recupCodes() {
            return enregistrements;
        }

        public BRIDATOEnrAvcproduction[] recupCodesPaie() {
            SQLSelectEnregistrements("AVCPRODFAM_I_TYPE = " + Convert.ToInt16(BRIDATOEnumAvcTypeProduction.PAIE).ToString(), "", "");
            return enregistrements;
        }

        public BRIDATOEnrAvcproduction[] recupCodesCompta() {
            SQLSelectEnregistrements("AVCPRODFAM_I_TYPE = " + Convert.ToInt16(BRIDATOEnumAvcTypeProduction.COMPTA).ToString(), "", "");
            return enregistrements;
        }
        public BRIDATOEnrAvcproduction[] recupCodesaAfficher(BRIDATOEnumAvcTypeProduction itype) {
            // The type is passed through outilSQL.Quote, so the column is compared with a quoted
            // literal, unlike the unquoted number in recupCodesPaie; only visible codes with
            // AVCPRODFAM_I_STYPE equal to 1 are kept.
            SQLSelectEnregistrements("AVCPROD_B_VISIBLE = 1 AND AVCPRODFAM_I_STYPE = 1 AND AVCPRODFAM_I_TYPE=" + outilSQL.Quote(Convert.ToInt16(itype).ToString()), "", "");
            return enregistrements;
        }
        public BRIDATOEnrAvcproduction RecupererCode(string code) {
            return SelectUnEnregistrement(outilSQL.Quote(code));
        }

        public BRIDATOEnrAvcproduction[] RecupererCodesFamille(string codeFamille)
        {
            // The filter names the column in AVCPRODUCTIONFAMILLE, so it relies on the base select
            // joining the family table.
            SQLSelectEnregistrements("AVCPRODUCTIONFAMILLE.AVCPRODFAM_CODE = " + outilSQL.Quote(codeFamille), "", "");
            return enregistrements;
        }

        /// <summary>
        /// Keys the result by AVCPROD_ID. If Add throws for a row, for example because that id is
        /// already a key, the row is skipped and reading continues, so the first occurrence of an
        /// id wins.
        /// </summary>
        public Dictionary<int, (string codeFamille, string codeAVCProd)> RecupererAVCProdId(string[] codesFamilles) {
            Dictionary<int, (string codeFamille, string codeAVCProd)> dico = new Dictionary<int, (string codeFamille, string codeAVCProd)>();

            using (ACDSQL sql = new ACDSQL(cnx))
            {
                BRIDATOChaineSQL cs = new BRIDATOChaineSQL(cnx);
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(" SELECT AVCPROD_ID, AVCPRODFAM_CODE, AVCPROD_CODE FROM avcproduction ");
                sb.AppendLine(" WHERE " + cs.construitConditionIn(codesFamilles, "AVCPRODFAM_CODE") + " ");
                sql.Exec(sb.ToString());
                while (sql.Suivant())
                {
                    try
                    {
                        dico.Add(sql.ColInt(0),(sql.Col(1), sql.Col(2)));
                    }
                    catch { }
                }
            }
            return dico;
        }

        /// <summary>
        /// Uses LIKE, so a code containing wildcards can match several rows; the loop keeps the id
        /// of the last row read, and 0 when nothing matches.
        /// </summary>
        public int RecupererAVCProdId(string AvcProdCode) {
            int iAvcProdId = 0;
            using (ACDSQL sql = new ACDSQL(cnx))
            {
                BRIDATOChaineSQL cs = new BRIDATOChaineSQL(cnx);
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(" SELECT AVCPROD_ID FROM AVCPRODUCTION ");
                sb.AppendLine(" WHERE AVCPROD_CODE LIKE " + outilSQL.Quote(AvcProdCode) + " ");
                sql.Exec(sb.ToString());
                while (sql.Suivant())
                {
                    iAvcProdId = sql.ColInt(0);
                }
            }
            return iAvcProdId;
        }

        /// <summary>
        /// The public constructor always opens the live table (archive false); only code in the
        /// same assembly can reach the archive through the internal overload.
        /// </summary>
        public BRIDATOTableAvcproduction(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {
        }

        internal BRIDATOTableAvcproduction(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrAvcproduction);
        }

        /// <summary>
        /// Fetches the linked family records by this property's own name and casts each one; an
        /// element of another type makes Cast throw InvalidCastException.
        /// </summary>
        public BRIDATOEnrAvcproductionfamille[] avcproductionfamilles => getArrayTableLie(nameof(avcproductionfamilles)).Cast<BRIDATOEnrAvcproductionfamille>().ToArray();
    }
}
