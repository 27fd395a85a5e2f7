using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Alarmes des collaborateurs (table ALARME)
    /// </summary>
    public partial class BRIDATOMetierCollab
    {
        /// <summary>
        /// Nombre d'alarmes échues (date et heure passées) et non caduques du collaborateur de code donné
        /// </summary>
        public int getNbAlarme(string codeCollab)
        {
            if (string.IsNullOrEmpty(codeCollab))
                throw new BRIDATOException("Aucun collaborateur n'est connecté");
            return new BRIDATOTableAlarme(cnx).RecupererNombreAlarmes(new BRIDATOEnrCollab { sCode = codeCollab });
        }
    }
}
