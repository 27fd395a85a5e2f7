using BRIDATO.SQL;
using System;
using System.Windows.Forms;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Objet FORME_JURIDIQUE dans la base DiaClient
    /// </summary>
    internal class BRIDATOTableForme_juridique : BRIDATOTable<BRIDATOEnrForme_juridique>
    {

        /// <summary>
        /// Public entry point always opens the live table; only code in this assembly can ask for
        /// the archive variant.
        /// </summary>
        public BRIDATOTableForme_juridique(BRIDATOBddCnx bddcnx) : base(bddcnx, false) { }
        internal BRIDATOTableForme_juridique(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }
        /// <summary>
        /// The base table uses this type to build records, so it must match the generic argument.
        /// </summary>
        protected override Type getTypeEnregistrement() { return typeof(BRIDATOEnrForme_juridique); }
    }

    /// <summary>
    /// Enregistrement de la table FORME_JURIDIQUE dans la base DiaClient 
    /// </summary>
    [BRIDATOAttributTableBdd("FORME_JURIDIQUE")]
    public class BRIDATOEnrForme_juridique : BRIDATOEnr
    {


        /// <summary>
        /// Code de la forme juridique (pour les DIA)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("JUR_CODE",
                                true,              //suit le store
                                lineaire:1,
                                colonne:10)]
        private string private_sCode = "";
        /// <summary>
        /// Le libelle de la forme juridique
        /// </summary>
        [BRIDATOAttributRubriqueBdd("JUR_LIBELLE",
                                lineaire: 1,
                                colonne:100)]
        private string private_sLibelle = "";

        /// <summary>
        /// Enregistrement de la table FORME_JURIDIQUE dans la base DiaClient
        /// </summary>
        public BRIDATOEnrForme_juridique() : base() { }
        /// <summary>
        /// Links the record back to its table class; keep it paired with getTypeEnregistrement on
        /// the table side.
        /// </summary>
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableForme_juridique); }
        public override string ToString()
        {
            // The code is the display text; it is never null because every setter stores "" in
            // place of null.
            return private_sCode.ToString();
        }
        /// <summary>
        /// Code de la forme juridique (pour les DIA)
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
        /// Le libelle de la forme juridique
        /// </summary>
        public string sLibelle
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sLibelle)
                {
                    // This label column is 100 wide, twice the 50 used by the other code tables;
                    // keep this limit and the attribute in step.
                    if (!string.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100);
                    private_sLibelle = value;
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
