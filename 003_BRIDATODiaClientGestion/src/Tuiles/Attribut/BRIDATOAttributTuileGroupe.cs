using System;

namespace BRIDATO.DiaClient.Gestion.Tuiles.Attribut
{
    /// <summary>
    /// Ordre d'affichage d'un groupe de tuiles
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class BRIDATOAttributTuileGroupe : Attribute
    {
        public int Ordre { get; set; }
    }
}
