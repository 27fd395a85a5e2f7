/*
 * Maps one row of the ARBOIGED_ARBOGED link table, which joins an ARBOIGED entry to an ARBOGED
 * entry by their numeric keys, adds a flag and has its own AIA_ID key. Both ends are plain longs
 * rather than linked records, so loading either side takes a separate lookup. Every setter passes
 * the backing field's name to AjouteHistoriqueModification only when the new value differs from
 * the stored one.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Liaison d'une rubrique iGed (ARBOIGED_ID) à un plan de classement (ARBOGED_ID) ; bFils étend la liaison
    /// aux sous-niveaux du plan (table ARBOIGED_ARBOGED).
    /// </summary>
    [BRIDATOAttributTableBdd("ARBOIGED_ARBOGED", false, false)]
    public class BRIDATOEnrArboiged_arboged : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("AIA_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idId;
        /// <summary>
        /// This is the ARBOIGED side of the link; ToString reports AIA_ID instead, so a logged link
        /// shows its own key, not either end.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ARBOIGED_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idArboiged;
        [BRIDATOAttributRubriqueBdd("ARBOGED_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idArboged;
        [BRIDATOAttributRubriqueBdd("AIA_B_FILS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private bool private_bFils;

        public BRIDATOEnrArboiged_arboged()
            : base()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableArboiged_arboged);
        }

        public override string ToString()
        {
            return private_idId.ToString();
        }

        public long idId { get { return private_idId; } set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } } }
        public long idArboiged { get { return private_idArboiged; } set { if (value != private_idArboiged) { private_idArboiged = value; AjouteHistoriqueModification("private_idArboiged"); } } }
        public long idArboged { get { return private_idArboged; } set { if (value != private_idArboged) { private_idArboged = value; AjouteHistoriqueModification("private_idArboged"); } } }
        /// <summary>
        /// Setting bFils to the value it already holds skips AjouteHistoriqueModification; only a
        /// real flip is reported.
        /// </summary>
        public bool bFils { get { return private_bFils; } set { if (value != private_bFils) { private_bFils = value; AjouteHistoriqueModification("private_bFils"); } } }

    }
}
