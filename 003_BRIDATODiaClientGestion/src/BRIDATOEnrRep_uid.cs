/*
 * Holds one REP_UID row: a numeric identifier and a link to a BRIDATOEnrReplique declared on
 * column REP_UID.REP_ID. ToString prints the identifier.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Identifiant d'une réplique (table REP_UID).
    /// </summary>
    [BRIDATOAttributTableBdd("REP_UID", false, false)]
    public class BRIDATOEnrRep_uid : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("REPUID_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;
        /// <summary>
        /// The link field starts null and, within this class, changes only through oReplique. No
        /// scalar REP_ID field is kept beside it, so the linked object is the only holder of that
        /// value here.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("repliques", "REP_UID.REP_ID", "REPLIQUE.REP_ID", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 0)]
        private BRIDATOEnrReplique private_oReplique;

        public BRIDATOEnrRep_uid()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableRep_uid);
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
                if (value != private_idId)
                {
                    private_idId = value;
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        /// <summary>Réplique</summary>
        public BRIDATOEnrReplique oReplique
        {
            get { return private_oReplique; }
            set
            {
                // The comparison uses the type's != operator. Assigning null while a réplique is
                // set records the field as modified; assigning the same object again records
                // nothing.
                if (value != private_oReplique)
                {
                    private_oReplique = value;
                    AjouteHistoriqueModification("private_oReplique");
                }
            }
        }
    }
}
