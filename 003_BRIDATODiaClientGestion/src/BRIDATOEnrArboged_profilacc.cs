/*
 * Maps one ARBOGED_PROFILACC row linking a plan id to a profile code with a read-only flag. Each
 * setter calls AjouteHistoriqueModification with the private field's name only when the stored
 * value actually changes.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Droit d'un profil d'accès (PROFILACC_ARBO) sur un plan de classement de la GED (table ARBOGED_PROFILACC).
    /// Un plan de classement qui a au moins une ligne est sécurisé : seuls les profils listés le voient.
    /// </summary>
    [BRIDATOAttributTableBdd("ARBOGED_PROFILACC", false, false)]
    public class BRIDATOEnrArboged_profilacc : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("ARBOPACC_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("ARBOGED_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idArboged;
        [BRIDATOAttributRubriqueBdd("PROFILACC_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 10)]
        private string private_sProfilaccCode = "";
        [BRIDATOAttributRubriqueBdd("ARBOPACC_B_LECTURE_SEULE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private bool private_bLectureSeule;

        public BRIDATOEnrArboged_profilacc()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableArboged_profilacc);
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
                // Assigning the current id again records no modification.
                if (value != private_idId)
                {
                    private_idId = value;
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        /// <summary>Plan de classement</summary>
        public long idArboged
        {
            get { return private_idArboged; }
            set
            {
                if (value != private_idArboged)
                {
                    private_idArboged = value;
                    AjouteHistoriqueModification("private_idArboged");
                }
            }
        }
        /// <summary>Code du profil d'accès</summary>
        public string sProfilaccCode
        {
            get { return private_sProfilaccCode; }
            set
            {
                // Null is stored as "". Truncation to 10 characters happens before the comparison,
                // unlike the ARBOGED setters, so a 12-character code whose first 10 characters
                // equal the stored one records nothing.
                if (value == null) value = "";
                if (value.Length > 10) value = value.Substring(0, 10);
                if (value != private_sProfilaccCode)
                {
                    private_sProfilaccCode = value;
                    AjouteHistoriqueModification("private_sProfilaccCode");
                }
            }
        }
        /// <summary>Le profil n'a que la lecture</summary>
        public bool bLectureSeule
        {
            get { return private_bLectureSeule; }
            set
            {
                // Only a real change of the flag is recorded.
                if (value != private_bLectureSeule)
                {
                    private_bLectureSeule = value;
                    AjouteHistoriqueModification("private_bLectureSeule");
                }
            }
        }
    }
}
