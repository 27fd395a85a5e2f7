using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using System;

namespace BRIDATO.DiaClient.Gestion.Connexion.Attributs
{
    /// <summary>
    /// Coût en jeton de chaque option web.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BRIDATOAttributOptionWebCoutJeton : Attribute
    {
        /// <summary>
        /// Coût de l'option web en jeton.
        /// </summary>
        public int CoutJeton { get; set; }

        /// <summary>
        /// Instancie une nouvelle instance d'<see cref="BRIDATOAttributOptionWebCoutJeton"/>.
        /// </summary>
        /// <param name="coutJeton">Coût de l'option web en jeton.</param>
        public BRIDATOAttributOptionWebCoutJeton(int coutJeton)
        {
            // The cost is an integer number of tokens attached to one option web enum field.
            CoutJeton = coutJeton;
        }
    }
}
