using System;

namespace BRIDATO.Sign
{
    /// <summary>
    /// Parametrages de la date de la signature
    /// </summary>
    internal class BRIDATOTimeSignParam
    {
        internal DateTime datetime;

        internal BRIDATOTimeSignParam( DateTime datetime)
        {
            this.datetime = datetime;
        }
    }
}
