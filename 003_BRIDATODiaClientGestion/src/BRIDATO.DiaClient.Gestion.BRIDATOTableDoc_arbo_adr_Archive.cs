
/*
 * Subclass of BRIDATOTableDoc_arbo_adr whose only change is a constructor that passes true as the
 * base's second argument.
 */
namespace BRIDATO.DiaClient.Gestion
{
    class BRIDATOTableDoc_arbo_adr_Archive : BRIDATO.DiaClient.Gestion.BRIDATOTableDoc_arbo_adr
    {
        public BRIDATOTableDoc_arbo_adr_Archive(BRIDATO.SQL.BRIDATOBddCnx bddcnx) : base(bddcnx, true)
        {
        }
    }
}
