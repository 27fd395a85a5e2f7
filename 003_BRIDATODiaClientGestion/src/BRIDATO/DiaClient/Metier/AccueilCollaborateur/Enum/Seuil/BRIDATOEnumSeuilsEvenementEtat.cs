using System.ComponentModel;

namespace BRIDATO.DiaClient.Metier.AccueilCollaborateur.Enum.Seuil
{
    /// <summary>
    /// Enum des états possible d'un événement.
    /// </summary>
    public enum BRIDATOEnumSeuilsEvenementEtat
    {
        /// <summary>
        /// Aucun.
        /// </summary>
        [Description("Aucun")]
        AUCUN,

        /// <summary>
        /// Non reglé.
        /// </summary>
        [Description("Non réglé")]
        NON_REGLE,

        /// <summary>
        /// Vu.
        /// </summary>
        [Description("Vu")]
        VU
    }
}
