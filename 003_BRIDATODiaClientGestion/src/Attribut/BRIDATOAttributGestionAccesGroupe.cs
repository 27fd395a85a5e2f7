using System;
using System.Security;

using BRIDATO.Util;
using BRIDATO.SQL;
using BRIDATO.DiaClient.Gestion.Tuiles.Enum;

namespace BRIDATO.DiaClient.Gestion.Attribut
{ 
    /// <summary>
    /// Groupe de tuiles associé à un accès.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BRIDATOAttributGestionAccesGroupe : Attribute
    {
        /// <summary>
        /// Groupe de tuiles.
        /// </summary>
        public BRIDATOEnumTuileGroupe Groupe { get; set; }

        /// <summary>
        /// Permet de définir le groupe de tuiles auquel est associé l'accès.
        /// </summary>
        public BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe groupe)
        {
            // Links an access enum field to the tile group it belongs to.
            Groupe = groupe;
        }
    }
}
