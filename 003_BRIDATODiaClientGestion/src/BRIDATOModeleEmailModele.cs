/*
 * Email template record with an added order and family, copied by Clone.
 */
using System;

namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOModeleEmailModele : BRIDATOEnrModele_email_mem, ICloneable
    {
        public int ordre;
        public BRIDATOEnumModeleEmailFamille famille;
        public BRIDATOModeleEmailModele()
        {
        }

        public object Clone()
        {
            // Shallow copy: reference-type fields stay shared with the original.
            return MemberwiseClone();
        }
    }
}
