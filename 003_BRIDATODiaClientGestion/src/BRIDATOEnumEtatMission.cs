using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Description attributes hold the display labels; _TERMINE is labelled "Clôturée". Values
    /// start at 1, so a default of 0 is no named state.
    /// </summary>
    public enum BRIDATOEnumEtatMission
    {
        /// <summary>
        /// Potentiel.
        /// </summary>
        [Description("Potentiel")]
        _POTENTIEL = 1,

        /// <summary>
        /// En cours.
        /// </summary>
        [Description("En cours")]
        _ENCOURS = 2,

        /// <summary>
        /// Clôturée.
        /// </summary>
        [Description("Clôturée")]
        _TERMINE = 3,        
    }
}
