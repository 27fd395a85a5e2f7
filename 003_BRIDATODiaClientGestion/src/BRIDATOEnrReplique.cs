/*
 * Holds one REPLIQUE row with only its REP_ID identifier, the column that REP_UID's repliques link
 * targets. ToString prints that number.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Réplique (table REPLIQUE).
    /// </summary>
    [BRIDATOAttributTableBdd("REPLIQUE", false, false)]
    public class BRIDATOEnrReplique : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("REP_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;

        public BRIDATOEnrReplique()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableReplique);
        }

        public override string ToString()
        {
            return private_idId.ToString();
        }

        /// <summary>Identifiant de la réplique</summary>
        public long idId
        {
            get { return private_idId; }
            set
            {
                // Any long is accepted; only a differing value is stored and passed to
                // AjouteHistoriqueModification.
                if (value != private_idId)
                {
                    private_idId = value;
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
    }
}
