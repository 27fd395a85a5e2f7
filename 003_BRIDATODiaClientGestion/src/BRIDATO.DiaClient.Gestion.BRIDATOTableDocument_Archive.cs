
namespace BRIDATO.DiaClient.Gestion
{
    #region EnrDocument

    /// <summary>
    /// Same table as BRIDATOTableDocument, but passes true to the base so records are read from
    /// the archive store.
    /// </summary>
    class BRIDATOTableDocument_Archive : BRIDATO.DiaClient.Gestion.BRIDATOTableDocument
    {
        public BRIDATOTableDocument_Archive(BRIDATO.SQL.BRIDATOBddCnx bddcnx) : base(bddcnx, true)
        {
        }
    }
    #endregion

}
