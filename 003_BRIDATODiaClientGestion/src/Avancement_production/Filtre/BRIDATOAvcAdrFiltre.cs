/*
 * Serializable filter that carries a single int id, iAvcProdAdrId.
 */
using System;

namespace BRIDATO.DiaClient.Gestion.Avancement_production.Filtre
{
    [Serializable]
    public class BRIDATOAvcAdrFiltre
    {
        public int iAvcProdAdrId { get; set; }
    }
}
