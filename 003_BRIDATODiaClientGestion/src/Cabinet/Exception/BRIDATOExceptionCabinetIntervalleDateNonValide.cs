/*
 * Exception for an invalid date interval in the cabinet area, carrying the error kind in a public
 * field beside the message.
 */
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion.Cabinet.Exception;

public class BRIDATOExceptionCabinetIntervalleDateNonValide: BRIDATOException
{
    public BRIDATOEnumCabinetTypeErreurIntervalleDate error;

    public BRIDATOExceptionCabinetIntervalleDateNonValide(string psMessage, BRIDATOEnumCabinetTypeErreurIntervalleDate error): base(psMessage)
    {
        this.error = error;
    }
}
