/*
 * Wraps an address-correspondent record as a type, a correspondent and a function label, and
 * supplies a comparer that treats two wrappers as equal when they share correspondent id and
 * label.
 */
using BRIDATO.DiaClient.Gestion;
using System;
using System.Collections.Generic;

namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOAdrCorresp
    {
        public BRIDATOEnumTypeCorrespondant type;
        public BRIDATOEnrCorresp oCorresp;
        public string fonction;

        public BRIDATOAdrCorresp(BRIDATOEnrAdr_cor adrcor)
        {
            // The string form of iType is parsed into the enum; if parsing fails, TryParse leaves
            // type at its default value.
            Enum.TryParse(adrcor.iType.ToString(), out type);
            oCorresp = adrcor.oCorresp;
            // Falls back to the stored label text when no function object is attached.
            fonction = (adrcor.oFonction == null) ? adrcor.sAdrCorFoncLibelle : adrcor.oFonction.sLibelle;
        }

        public class BRIDATOAdrCorrespComparer : IEqualityComparer<BRIDATOAdrCorresp>
        {
            public bool Equals(BRIDATOAdrCorresp x, BRIDATOAdrCorresp y)
            {
                // Two wrappers without a correspondent count as equal whatever their function
                // labels.
                if (x.oCorresp == null && y.oCorresp == null) { return true; }
                if (x.oCorresp == null || y.oCorresp == null) { return false; }
                return x.oCorresp.idId == y.oCorresp.idId && x.fonction == y.fonction;
            }

            public int GetHashCode(BRIDATOAdrCorresp obj)
            {
                return (obj.oCorresp != null ? obj.oCorresp.GetHashCode() : "NULL".GetHashCode()) +
                    (obj.fonction != null ? obj.fonction.GetHashCode() : "NULL".GetHashCode());
            }
        }
    }
}
