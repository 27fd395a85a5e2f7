using BRIDATO.SQL;

namespace BRIDATO.iPaie.Gestion
{
    public class VersionBase
    {
        /// <summary>
        /// Database structure version; must be incremented whenever the structure changes.
        /// </summary>
        public const int CurrentVersion = 21; // NE PAS OUBLIER D'INCREMENTER en cas de modif structure
    }
}
