/*
 * Reads rows of the Pp_tbord table through the generic base class, attaches each row's
 * collaborator record, returns per-address counters and deletes a row by id. Each method runs its
 * own select, so the results of one call replace those of the previous call in the enregistrements
 * member.
 */
using BRIDATO.SQL;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    // Table Pp_tbord
    internal class BRIDATOTablePp_tbord : BRIDATOTable<BRIDATOEnrPp_tbord>
    {
        #region Méthodes Publiques

        public BRIDATOEnrPp_tbord[] getPp_tbord(BRIDATOEnrPp_tbord[] enrsFiltre)
        {
            // Rows are chosen by the filter records. Each loaded row then gets its collaborator
            // fetched by its sCol code, which costs one query per row.
            this.SQLSelectEnregistrements(enrsFiltre);

            if (this.enregistrements.Count() > 0)
            {
                BRIDATOTableCollab tableCollab = new BRIDATOTableCollab(this.cnx);
                foreach (BRIDATOEnrPp_tbord enrPP in this.enregistrements)
                {
                    enrPP.oCollab = tableCollab.SelectUnEnregistrement(enrPP.sCol);
                }
            }

            return this.enregistrements;
        }


        /// <summary>
        /// Returns the first row's counter for the address, or 0 when the address has no row. The
        /// two methods below follow the same pattern for other counters, and each one reruns the
        /// same query.
        /// </summary>
        public Int64 recupNbEmployesModif(Int64 adrid)
        {
            this.SQLSelectEnregistrements("ADR_ID=" + adrid.ToString());

            if(this.premierEnregistrementExist())
            {
                return enregistrements[0].iModifEmploye;
            }
            return 0;
        }
        public Int64 recupNbNewEntrees(Int64 adrid)
        {
            this.SQLSelectEnregistrements("ADR_ID=" + adrid.ToString());

            if (this.premierEnregistrementExist())
            {
                return enregistrements[0].iNewEmploye;
            }
            return 0;
        }
        public Int64 recupNbEntreesSorties(Int64 adrid)
        {
            this.SQLSelectEnregistrements("ADR_ID=" + adrid.ToString());

            if (this.premierEnregistrementExist())
            {
                return enregistrements[0].iSortieEmploye;
            }
            return 0;
        }

        public bool supprime(Int64 id)
        {
            // Récupération du paramètre à supprimer par son id
            BRIDATOEnrPp_tbord Pp_tbordSuppr = this.SelectUnEnregistrement(id);

            // Suppression du paramètre
            if (this.DeleteEnregistrement(Pp_tbordSuppr))
            {
                return true;
            }

            return false;
        }


        #endregion

        #region Constructor / Destructor
        public BRIDATOTablePp_tbord(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }
        internal BRIDATOTablePp_tbord(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }
        #endregion

        #region  Methodes Protégées
        /// <summary>
        /// Gives the base class the record type this table maps.
        /// </summary>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrPp_tbord);
        }
        #endregion
    }
}
