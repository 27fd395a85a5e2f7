using System;

namespace BRIDATO.Util
{
    /// <summary>
    /// Outils de masques de bits sur des énumérations de drapeaux
    /// </summary>
    public static class BRIDATOBitMask
    {
        /// <summary>
        /// Vrai si tous les bits du drapeau sont dans le masque (drapeau nul : vrai si le masque est nul)
        /// </summary>
        public static bool IsSet<T>(T masque, T drapeau) where T : struct, Enum
        {
            long m = Convert.ToInt64(masque), d = Convert.ToInt64(drapeau);
            return d == 0 ? m == 0 : (m & d) == d;
        }

        /// <summary>
        /// Ajoute les bits du drapeau au masque, sans toucher aux autres
        /// </summary>
        public static void Set<T>(ref T masque, T drapeau) where T : struct, Enum
        {
            masque = (T)Enum.ToObject(typeof(T), Convert.ToInt64(masque) | Convert.ToInt64(drapeau));
        }

        /// <summary>
        /// Retire les bits du drapeau du masque, sans toucher aux autres
        /// </summary>
        public static void Unset<T>(ref T masque, T drapeau) where T : struct, Enum
        {
            masque = (T)Enum.ToObject(typeof(T), Convert.ToInt64(masque) & ~Convert.ToInt64(drapeau));
        }
    }
}
