namespace BRIDATO.DiaClient.Metier.BaseSysteme
{
    /// <summary>
    /// Origine d'une ligne du journal SQL de la base système (LOG_SQL.LOGSQL_I_TYPE)
    /// </summary>
    public enum BRIDATOEnumTypeLOG
    {
        /// <summary>Modifications des bases de la famille (gestion, GED, paie), écrites par leurs outils via PS_LOG_SQL</summary>
        Famille = 1,
        /// <summary>Modifications des tables de la base système, écrites par ses triggers</summary>
        BaseSysteme = 2
    }
}
