namespace BRIDATO.PdfTools.Enum
{
    /// <summary>
    /// Signature d'un document (PribeVia.getTypeSign) ; ProxyPDF.recupereTypeSignature en rend le numéro,
    /// 0, 1, 2 comme _DOC_NON_SIGNE, _DOC_SIGNE, _DOC_CERTIFIE de la gestion
    /// </summary>
    public enum BRIDATOEnumTypeSignature
    {
        NO_SIGNATURE = 0,
        SIGN = 1,
        CERTIFICATED = 2
    }
}
