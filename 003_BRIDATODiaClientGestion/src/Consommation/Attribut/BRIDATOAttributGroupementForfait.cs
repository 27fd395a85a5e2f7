using System;

namespace BRIDATO.DiaClient.Gestion.Consommation.Attribut
{
    /// <summary>
    /// Groupe au quel un forfait appartient.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BRIDATOAttributGroupementForfait : Attribute
    {
        /// <summary>
        /// Nom du groupe.
        /// </summary>
        public string NomGroupe { get; }

        /// <summary>
        /// Instancie une nouvelle instance d'<see cref="BRIDATOAttributGroupementForfait"/>.
        /// </summary>
        /// <param name="nomGroupe">Nom du groupe.</param>
        public BRIDATOAttributGroupementForfait(string nomGroupe)
        {
            // The group name is stored as given; a null or empty name is not rejected.
            NomGroupe = nomGroupe;
        }
    }
}
