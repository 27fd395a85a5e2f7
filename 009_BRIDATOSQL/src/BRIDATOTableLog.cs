using System;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Table LOG : journal des requêtes des tables répliquées
    /// </summary>
    public class BRIDATOTableLog : BRIDATOTable<BRIDATOEnrLog>
    {
        public BRIDATOTableLog(BRIDATOBddCnx cnx) : base(cnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrLog);
        }
    }

    /// <summary>
    /// Table LOG_CLES : valeurs de clés (et filtres dossier, exercice, collaborateur) d'une ligne du journal
    /// </summary>
    internal class BRIDATOTableLogCles : BRIDATOTable<BRIDATOEnrLogCles>
    {
        public BRIDATOTableLogCles(BRIDATOBddCnx cnx) : base(cnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrLogCles);
        }
    }

    /// <summary>
    /// Table PARAM_REPLIQUE : tables répliquées et leurs rubriques de filtre
    /// </summary>
    internal class BRIDATOTableParamReplique : BRIDATOTable<BRIDATOEnrParamReplique>
    {
        public BRIDATOTableParamReplique(BRIDATOBddCnx cnx) : base(cnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrParamReplique);
        }
    }
}
