using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Variante archive : les critères des documents archivés (DOC_CRIT_ARCHIVE)
    /// </summary>
    internal class BRIDATOTableDoc_crit_Archive : BRIDATOTableDoc_crit
    {
        public BRIDATOTableDoc_crit_Archive(BRIDATOBddCnx bddcnx) : base(bddcnx, true)
        {
        }
    }
}
