using System;

namespace BRIDATO.DiaClient.Gestion.Planning.Attribut
{
    /// <summary>
    /// Runtime type of the value stored for one slot of a periodicity setting (placed on the
    /// members of the BRIDATOEnumPeriodicite*Valeur enums).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public sealed class BRIDATOAttributPeriodiciteType : Attribute
    {
        /// <summary>
        /// Type of the value (int, an enum, or the weekday mask dictionary).
        /// </summary>
        public Type Type { get; set; }
    }
}
