using System;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Mode de sauvegarde d'une base : non précisé (compressé), compressé gzip, ou script SQL
    /// </summary>
    public enum BRIDATOEnumMode
    {
        _DEFAUT = 0,
        _GZIP,
        _DUMP
    }

    /// <summary>
    /// Administration d'un serveur de base de données (bases, sauvegarde, restauration)
    /// </summary>
    public abstract class BRIDATOOutilBDD : IDisposable
    {
        public abstract bool IsBaseExiste(string sNombase);
        public abstract bool SuppressionBase(string sNombase);
        public abstract bool Sauvegarde(BRIDATOOutilsMySqlFiltreSauvegarde filtre);
        public abstract bool Restauration(BRIDATOOutilsMySqlFiltreRestauration filtre);
        public abstract void Dispose();
    }
}
