/*
 * Wraps a PLAN_THEO row that carries only its identifier. getTypeBRIDATOTable links it to
 * BRIDATOTablePlan_theo, and ToString prints the identifier, for example "0" on a freshly
 * constructed record.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Planning théorique (table PLAN_THEO) ; sa table calcule les heures travaillées à partir des horaires et jours fériés.
    /// </summary>
    [BRIDATOAttributTableBdd("PLAN_THEO", false, false)]
    public class BRIDATOEnrPlan_theo : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("PLANTHEO_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;

        public BRIDATOEnrPlan_theo()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTablePlan_theo);
        }

        public override string ToString()
        {
            return private_idId.ToString();
        }

        /// <summary>Identifiant</summary>
        public long idId
        {
            get { return private_idId; }
            set
            {
                // Only a differing value is stored and passed to AjouteHistoriqueModification. Any
                // long is accepted, including zero or negative values.
                if (value != private_idId)
                {
                    private_idId = value;
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
    }
}
