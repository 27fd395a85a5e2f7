namespace BRIDATO.BaseSysteme.Gestion.Parametres.Enum
{
    /// <summary>
    /// Paramètres de la base système (PARAM_SYSTEME.PARSYS_CLE, le nom de la valeur) : délais de rétention en
    /// jours, entiers positifs ou nuls (0 : conservation sans limite)
    /// </summary>
    public enum BRIDATOEnumParametreSysteme
    {
        /// <summary>Rétention du journal SQL (LOG_SQL), appliquée par PS_LOG_SQL à chaque écriture</summary>
        DELAIS_SUP_LOG_SQL,
        /// <summary>Rétention du journal d'administration MySQL (LOG_ADMIN_MYSQL), appliquée à chaque écriture</summary>
        DELAIS_SUP_LOG_ADMIN
    }
}
