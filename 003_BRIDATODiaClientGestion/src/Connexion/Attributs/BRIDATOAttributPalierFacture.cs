using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion.Connexion.Attributs
{
    /// <summary>
    /// Palier pour les options web.
    /// Si de 0 à 100 factures par mois => quantité minimum de 0 et maximum de 100 factures par mois.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BRIDATOAttributPalierFacture : Attribute
    {
        /// <summary>
        /// Nombre minimum de factures à partir duquel ce palier est activé.
        /// </summary>
        public int NombreFactureMinimum { get; set; }

        /// <summary>
        /// Nombre maximal de factures à partir duquel ce palier est désactivé et remplacé par le suivant.
        /// </summary>
        public int NombreFactureMaximum { get; set; }

        /// <summary>
        /// Instancie une nouvelle instance d'<see cref="BRIDATOAttributPalierFacture"/>.
        /// </summary>
        public BRIDATOAttributPalierFacture(int nombreFactureMinimum, int nombreFactureMaximum)
        {
            // Both bounds are stored as given; nothing checks that the minimum is not greater than
            // the maximum.
            NombreFactureMinimum = nombreFactureMinimum;
            NombreFactureMaximum = nombreFactureMaximum;
        }

        /// <summary>
        /// Récupère l'attribut <see cref="BRIDATOAttributPalierFacture"/> que possède une nature de jeton donné.
        /// </summary>
        /// <param name="identifiant">Nature de jeton donné.</param>
        /// <returns>
        /// L'attribut qui représente le palier de prix pour cette nature de jeton donnée, ou <see langword="null"/> si l'attribut est indéfinis.
        /// </returns>
        public static BRIDATOAttributPalierFacture RecupererAttribut(BRIDATOEnumOptionWeb identifiant)
        {
            // Reads the attribute through reflection on the enum field named by ToString(), so it
            // only works for a value that is a defined member of the enum.
            Attribute[] atts = identifiant
                    .GetType()
                    .GetField(identifiant.ToString())
                    .GetCustomAttributes(typeof(BRIDATOAttributPalierFacture), false) as BRIDATOAttributPalierFacture[];

            // Covers the case where the cast gives no array.
            if (atts == null)
            {
                return null;
            }

            // The field is declared without AllowMultiple, so there is at most one attribute;
            // FirstOrDefault returns null when the field has none.
            return atts.FirstOrDefault() as BRIDATOAttributPalierFacture;
        }
    }
}
