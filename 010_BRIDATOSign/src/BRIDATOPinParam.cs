/*
 * Carries a card PIN and the date until which it may be used; the date stays DateTime.MaxValue
 * when none is given.
 */
using System;

namespace BRIDATO.Sign
{
    /// <summary>
    /// Parametrages du pin pour les signatures
    /// </summary>
    internal class BRIDATOPinParam
    {
        internal string pin;
        internal DateTime validite = DateTime.MaxValue;

        internal BRIDATOPinParam() { }

        internal BRIDATOPinParam(string codepin, DateTime? datevalidite =  default)
        {
            pin = codepin;
            if (datevalidite.HasValue)
                validite = (DateTime)datevalidite;
        }


    }
}
