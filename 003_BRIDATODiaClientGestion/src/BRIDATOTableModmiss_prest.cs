/*
 * Loads mission-template service records, either by the parent template's id or by mission-type
 * and service codes. It also exposes the linked template and service records, which are read
 * through getArrayTableLie.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableModmiss_prest : BRIDATOTable<BRIDATOEnrModmiss_prest>
    {

        public BRIDATOEnrModmiss_prest[] RecupererModelesMissionPrestation(long idMission)
        {
            // Zero is rejected as an absent id; a negative id is still queried.
            if (idMission == 0)
                throw new BRIDATOException("L'identifiant de la table Mod_Miss est obligatoire");

            // The id is a long, so its ToString is placed in the condition without quoting.
            SQLSelectEnregistrements(" MODMISS_PREST.MODMISS_ID=" + idMission.ToString(), "MODMISSPR_I_ORDRE");

            return enregistrements;
        }


        public BRIDATOEnrModmiss_prest[] RecupererModelesMissionPrestation(string codeMission, string codePrestation)
        {
            // The condition tests columns of MOD_MISS and PRESTATION rather than of MODMISS_PREST
            // itself, and both codes are quoted.
            SQLSelectEnregistrements(" MOD_MISS.MISST_CODE = " + outilSQL.Quote(codeMission) +
                 " AND PRESTATION.PREST_CODE = " + outilSQL.Quote(codePrestation), "MODMISSPR_I_ORDRE");

            return enregistrements;
        }


        public BRIDATOTableModmiss_prest(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
            
        }

        internal BRIDATOTableModmiss_prest(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {            
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrModmiss_prest);
        }

        public BRIDATOEnrMod_miss[] mod_miss
        {
            get
            {
                // Each read builds a new array. Cast throws InvalidCastException if a linked
                // element is not a BRIDATOEnrMod_miss.
                return getArrayTableLie("mod_miss").Cast<BRIDATOEnrMod_miss>().ToArray();
            }
        }

        

        public BRIDATOEnrPrestation[] prestations
        {
            get
            {
                return getArrayTableLie("prestations").Cast<BRIDATOEnrPrestation>().ToArray();
            }
        }
    }
}
