/*
 * Table access for BRIDATOEnrAdresse_qonto rows; each of its two lookups runs a filtered select
 * and returns the first loaded record, or null when nothing matches.
 */
using BRIDATO.SQL;
using System;
using System.Linq;
namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableAdresse_qonto : BRIDATOTable<BRIDATOEnrAdresse_qonto>
    {
        public BRIDATOEnrAdresse_qonto RecupererParIdDossier(long id)
        {
            // ADR_ID is compared with the number as written; if several rows match, only the first
            // loaded one is returned.
            this.SQLSelectEnregistrements($"ADR_ID={id}");
            return this.enregistrements.FirstOrDefault();
        }

        public BRIDATOEnrAdresse_qonto RecupererParIdentifiantEnregistrementQonto(string id)
        {
            // A null identifier is searched as an empty string, and outilSQL quotes the value
            // before it goes into the condition.
            this.SQLSelectEnregistrements($"ADRQONTO_ID_ENREGISTREMENT={this.outilSQL.Quote(id ?? "")}");
            return this.enregistrements.FirstOrDefault();
        }
        #region "Constructeurs/Destructeurs"
        public BRIDATOTableAdresse_qonto(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }
        internal BRIDATOTableAdresse_qonto(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrAdresse_qonto);
        }
        #endregion
    }
}
