using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using System;
using BRIDATO.DiaClient.Gestion;
using System.Collections.Generic;
using System.Text;
using BRIDATO.Secu;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableBudget : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrBudget>
    {
        #region méthodes d'instances

        /// <summary>
        /// Sums BUD_M_DUREE per dossier for the current fiscal year only. Dossiers with no budget
        /// get no entry in the result.
        /// </summary>
        public Dictionary<long, decimal> RecupererTotalDureeBudgetParDossierSurExerciceCourant(long[] adrIds)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT budget.ADR_ID,SUM(BUD_M_DUREE)");
            sql.AppendLine("FROM budget");
            // STRAIGHT_JOIN is MySQL syntax that forces the join order, with budget read first.
            sql.AppendLine("STRAIGHT_JOIN exercice ON (budget.EXO_CODE=exercice.EXO_CODE AND budget.ADR_ID=exercice.ADR_ID)");

            sql.AppendLine("WHERE EXERCICE.exo_b_courant = 1");

            var outilSql = new BRIDATOChaineSQL(cnx);

            // An empty array adds no filter on dossiers, so the totals cover every dossier.
            if (adrIds.Length > 0)
            {
                sql.AppendLine("AND " + outilSql.construitConditionIn(adrIds, "BUDGET.ADR_ID"));
            }

            sql.AppendLine("GROUP BY budget.ADR_ID");

            var dicoTempsPreu = new Dictionary<long, decimal>();

            using (var cmd = new ACDSQL(cnx))
            {
                cmd.Exec(sql.ToString());

                while (cmd.Suivant())
                {
                    // The id is read as an int before it becomes a long key. Each dossier appears
                    // once because of the GROUP BY, so Add cannot meet a duplicate key.
                    var adrId = cmd.ColInt(0);
                    var dureePreu = cmd.ColDecimal(1);
                    dicoTempsPreu.Add(adrId, dureePreu);
                }

                return dicoTempsPreu;
            }
        }



        #endregion

        #region constructeurs
        /// <remarks> 
        /// A l'issue de cette méthode :
        /// la table peut être créée.
        /// A l'issue d'une création, l'appellant aura l'obligation de détruire la table 
        /// si la base globale est différente de la base du dossier. 
        /// </remarks>
        /// <param name="bddcnx"> 
        /// Connexion à la BDD. 
        /// </param>
        public BRIDATOTableBudget(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableBudget(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }


        #endregion

        #region Méthodes abstraites implémentées

        /// <summary> 
        /// Renvoie le type d'un enregistrement couplé.
        /// </summary>
        /// <returns> 
        /// Un objet type de classe dérivée de BRIDATOEnr
        /// </returns>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrBudget);
        }





        #endregion


    }
}
