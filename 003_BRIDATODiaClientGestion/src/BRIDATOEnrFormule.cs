/*
 * Maps rows of the FORMULE table to BRIDATOEnrFormule records, each holding a code, a label, an
 * integer type and a long text body, with BRIDATOTableFormule as the table class typed on that
 * record. The two classes point at each other through getTypeEnregistrement and
 * getTypeBRIDATOTable. Each setter stores a new value and calls AjouteHistoriqueModification with
 * the backing field's name only when the value differs from the stored one. The string setters
 * also turn null into "" and cut the text to the colonne width declared on the field's attribute.
 */
using BRIDATO.SQL;
using System;
using System.Windows.Forms;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Objet FORMULE dans la base DiaClient
    /// </summary>
    internal class BRIDATOTableFormule : BRIDATOTable<BRIDATOEnrFormule>
    {

        /// <summary>
        /// A call with only a connection binds to this overload rather than the internal one,
        /// because C# prefers the candidate that needs no default argument. Both overloads end up
        /// passing false as barchive.
        /// </summary>
        public BRIDATOTableFormule(BRIDATOBddCnx bddcnx) : base(bddcnx, false) { }
        internal BRIDATOTableFormule(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }
        /// <summary>
        /// Must name the same record type as the generic argument, and must stay in step with
        /// getTypeBRIDATOTable on BRIDATOEnrFormule.
        /// </summary>
        protected override Type getTypeEnregistrement() { return typeof(BRIDATOEnrFormule); }
    }

    /// <summary>
    /// Enregistrement de la table FORMULE dans la base DiaClient 
    /// </summary>
    [BRIDATOAttributTableBdd("FORMULE")]
    public class BRIDATOEnrFormule : BRIDATOEnr
    {


        /// <summary>
        /// Code de la formule
        /// </summary>
        [BRIDATOAttributRubriqueBdd("FORMULE_CODE",
                                true,              //suit le store
                                lineaire:30,
                                colonne:10)]
        private string private_sCode = "";
        /// <summary>
        /// Le libelle de la formule
        /// </summary>
        [BRIDATOAttributRubriqueBdd("FORMULE_LIBELLE",
                                lineaire: 30,
                                colonne:50)]
        private string private_sLibelle = "";
        /// <summary>
        /// 0 = rtf
        /// </summary>
        [BRIDATOAttributRubriqueBdd("FORMULE_I_TYPE",
                                lineaire: 30)]
        private int private_iType = 0;
        /// <summary>
        /// la formule
        /// </summary>
        [BRIDATOAttributRubriqueBdd("FORMULE_MEMO",
                                lineaire: 30,
                                colonne:65536)]
        private string private_s = "";

        /// <summary>
        /// Enregistrement de la table FORMULE dans la base DiaClient
        /// </summary>
        public BRIDATOEnrFormule() : base() { }
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableFormule); }
        /// <summary>
        /// The text form of a record is its code alone, so two records with the same code print the
        /// same.
        /// </summary>
        public override string ToString()
        {
            return private_sCode.ToString();
        }
        /// <summary>
        /// Code de la formule
        /// </summary>
        public string sCode
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                // The comparison runs before truncation. If "ABCDEFGHIJ" is stored and
                // "ABCDEFGHIJK" is set, the values differ, the new one is cut back to
                // "ABCDEFGHIJ", and AjouteHistoriqueModification is still called.
                if (value != private_sCode)
                {
                    // The limit of 10 matches colonne:10 on the FORMULE_CODE attribute, so change
                    // both together.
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
        /// Le libelle de la formule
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
                    AjouteHistoriqueModification(nameof(private_sLibelle));
                }
            }
            get
            {
                return private_sLibelle;
            }
        }

        /// <summary>
        /// 0 = rtf
        /// </summary>
        public int iType
        {
            set
            {
                // No range check is made: any int is accepted, and only a different value is
                // stored and reported.
                if (value != private_iType)
                {
                    private_iType = value;
                    AjouteHistoriqueModification(nameof(private_iType));
                }
            }
            get
            {
                return private_iType;
            }
        }

        /// <summary>
        /// la formule
        /// </summary>
        public string s
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_s)
                {
                    // Cuts the text to 65536 characters, the colonne width declared for
                    // FORMULE_MEMO. A 70000-character text keeps its first 65536.
                    if (!string.IsNullOrEmpty(value) && value.Length > 65536) value = value.Substring(0, 65536);
                    private_s = value;
                    AjouteHistoriqueModification(nameof(private_s));
                }
            }
            get
            {
                return private_s;
            }
        }

    }
}
