/*
 * Table class for COLLAB_FAVORIS_ADRESSES records: the constructor hands the connection to the
 * generic base, and getTypeEnregistrement names BRIDATOEnrCollab_favoris_adresses as the record
 * type.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Dossiers favoris des collaborateurs : table COLLAB_FAVORIS_ADRESSES
    /// </summary>
    internal class BRIDATOTableCollab_favoris_adresses : BRIDATOTable<BRIDATOEnrCollab_favoris_adresses>
    {
        public BRIDATOTableCollab_favoris_adresses(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrCollab_favoris_adresses);
        }
    }
}
