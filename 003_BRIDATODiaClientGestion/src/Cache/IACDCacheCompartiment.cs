namespace BRIDATO.DiaClient.Gestion.Cache
{
    /// <summary>
    /// Compartiment du cache de données en mémoire d'une base : les données d'un domaine (paramètres, droits...)
    /// </summary>
    public interface IACDCacheCompartiment
    {
    }
}
