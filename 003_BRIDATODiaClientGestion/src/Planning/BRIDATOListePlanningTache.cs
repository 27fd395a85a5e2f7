using System.Linq;
using System.Xml.Linq;

using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion.Planning
{
    /// <summary>
    /// Task part of a saved planning list (XML): the task types of the TBL_TACHE table, each with
    /// its code (COL_CODE) and its checkbox (COL_COCHE). Only the ticked tasks are shown.
    /// </summary>
    internal class BRIDATOListePlanningTache
    {
        #region ATTRIBUTS
        private readonly BRIDATOBddCnx cnx;
        /// <summary>
        /// Codes of the ticked tasks, or null when the list has no task table (no restriction).
        /// </summary>
        internal string[] tachecodes;
        #endregion

        #region CONSTRUCTEUR
        public BRIDATOListePlanningTache(BRIDATOBddCnx cnx, string sxml)
        {
            this.cnx = cnx;

            var lignes = XDocument.Parse(sxml).Descendants("TBL_TACHE").ToArray();
            if (lignes.Length == 0)
                return;

            tachecodes = lignes.Where(T => BRIDATOChaine.ConvertirEnBooleen(T.Element("COL_COCHE")?.Value))
                               .Select(T => T.Element("COL_CODE")?.Value)
                               .Where(T => !string.IsNullOrEmpty(T))
                               .Distinct()
                               .ToArray();
        }
        #endregion

        #region METHODES
        /// <summary>
        /// Condition on the planning rows: their task among the ticked ones. Empty when the list
        /// has no task table; when it has one with nothing ticked, no task matches.
        /// </summary>
        public string getConditionSQL()
        {
            if (tachecodes == null)
                return "";

            return new BRIDATOChaineSQL(cnx).construitConditionIn(tachecodes, "PLANNING.TACHE_CODE");
        }
        #endregion
    }
}
