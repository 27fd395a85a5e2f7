using BRIDATO.SQL;
using System;
using System.Windows.Forms;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Objet FAM_PREST2 dans la base DiaClient
    /// </summary>
    internal class BRIDATOTableFam_prest2 : BRIDATOTable<BRIDATOEnrFam_prest2>
    {

        /// <summary>
        /// Public entry point always opens the live table; only code in this assembly can ask for
        /// the archive variant.
        /// </summary>
        public BRIDATOTableFam_prest2(BRIDATOBddCnx bddcnx) : base(bddcnx, false) { }
        internal BRIDATOTableFam_prest2(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }
        /// <summary>
        /// The base table uses this type to build records, so it must match the generic argument.
        /// </summary>
        protected override Type getTypeEnregistrement() { return typeof(BRIDATOEnrFam_prest2); }
    }

    /// <summary>
    /// Enregistrement de la table FAM_PREST2 dans la base DiaClient 
    /// </summary>
    [BRIDATOAttributTableBdd("FAM_PREST2")]
    public class BRIDATOEnrFam_prest2 : BRIDATOEnr
    {


        /// <summary>
        /// Code de la famille préstataire
        /// </summary>
        [BRIDATOAttributRubriqueBdd("FAM2_CODE",
                                true,              //suit le store
                                lineaire:1,
                                colonne:10)]
        private string private_sCode = "";
        /// <summary>
        /// Le libelle du code famille prestataire
        /// </summary>
        [BRIDATOAttributRubriqueBdd("FAM2_LIBELLE",
                                lineaire: 1,
                                colonne:50)]
        private string private_sLibelle = "";

        /// <summary>
        /// Enregistrement de la table FAM_PREST2 dans la base DiaClient
        /// </summary>
        public BRIDATOEnrFam_prest2() : base() { }
        /// <summary>
        /// Links the record back to its table class; keep it paired with getTypeEnregistrement on
        /// the table side.
        /// </summary>
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableFam_prest2); }
        public override string ToString()
        {
            // The code is the display text; it is never null because every setter stores "" in
            // place of null.
            return private_sCode.ToString();
        }
        /// <summary>
        /// Code de la famille préstataire
        /// </summary>
        public string sCode
        {
            set
            {
                // Null is stored as "", so a null and an empty value never differ and no change is
                // logged.
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sCode)
                {
                    // Cut to the 10-character column; a 14-character code keeps its first 10. The
                    // compare runs before the cut, so a long value equal in its first 10
                    // characters still logs a change.
                    if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10);
                    private_sCode = value;
                    AjouteHistoriqueModification(nameof(private_sCode));
                }
            }
            get
            {
                return private_sCode;
            }
        }

        /// <summary>
        /// Le libelle du code famille prestataire
        /// </summary>
        public string sLibelle
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sLibelle)
                {
                    if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50);
                    private_sLibelle = value;
                    // Logs the field name, not the property name; the save step is keyed on the
                    // private member.
                    AjouteHistoriqueModification(nameof(private_sLibelle));
                }
            }
            get
            {
                return private_sLibelle;
            }
        }

    }
}
