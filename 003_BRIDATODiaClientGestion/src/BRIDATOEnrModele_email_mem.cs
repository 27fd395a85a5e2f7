/*
 * Maps one MODELE_EMAIL_MEM row onto a record object holding an id, a code, an integer type, a
 * description and two long texts, an object line and a body. Each property stores only changed
 * values and then passes the private field's name to AjouteHistoriqueModification; string setters
 * also turn null into "" and cut to the length given as the last argument of the column attribute.
 * getTypeBRIDATOTable names BRIDATOTableModele_email_mem as the table class for these records.
 */
using BRIDATO;
using BRIDATO.SQL;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    #region Enregistrement BRIDATOEnrModele_email_mem
    [BRIDATOAttributTableBdd("MODELE_EMAIL_MEM", false, false)]
    public class BRIDATOEnrModele_email_mem : BRIDATOEnr
    {
        public BRIDATOEnrModele_email_mem()
            : base()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableModele_email_mem);
        }

        public override string ToString()
        {
            // ToString gives MEM_ID as text, the only field whose second attribute argument is
            // true; a new record shows "0".
            return private_idId.ToString();
        }
        #region Variables privees Modele_email_mems
        [BRIDATOAttributRubriqueBdd("MEM_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 515, 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("MEM_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 515, 10)]
        private string private_sCode = "";
        [BRIDATOAttributRubriqueBdd("MEM_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 515, 0)]
        private int private_iType = 0;
        [BRIDATOAttributRubriqueBdd("MEM_DESCRIPTION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 515, 100)]
        private string private_sDescription = "";
        /// <summary>
        /// The object text column is declared with 65536 characters, which is 2^16, the cut used by
        /// the sObjet setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MEM_MEMO_OBJET", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 515, 65536)]
        private string private_sObjet = "";
        /// <summary>
        /// The body column allows 16777216 characters, which is 2^24, far above the other columns;
        /// the sCorps setter cuts to the same value.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MEM_MEMO_CORPS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 515, 16777216)]
        private string private_sCorps = "";
        #endregion
        #region Accesseurs Modele_email_mems
        public long idId
        {
            get { return private_idId; }
            set
            {
                if (value != private_idId)
                {
                    private_idId = value;
                    // Assigning the current id again makes no AjouteHistoriqueModification call.
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        public string sCode
        {
            get { return private_sCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sCode)
                {
                    // The length test runs after the equality test, so an over-long value whose
                    // first 10 characters equal the stored code is still recorded as a change.
                    if (value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sCode = value;
                    AjouteHistoriqueModification("private_sCode");
                }
            }
        }
        public int iType
        {
            get { return private_iType; }
            set
            {
                // A plain int compared directly: changing 0 to 2 records one call, and setting 2
                // again makes none.
                if (value != private_iType)
                {
                    private_iType = value;
                    AjouteHistoriqueModification("private_iType");
                }
            }
        }
        public string sDescription
        {
            get { return private_sDescription; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sDescription)
                {
                    // Descriptions longer than 100 characters keep their first 100, the length
                    // declared on MEM_DESCRIPTION.
                    if (value.Length > 100)
                        value = value.Substring(0, 100);
                    private_sDescription = value;
                    AjouteHistoriqueModification("private_sDescription");
                }
            }
        }
        public string sObjet
        {
            get { return private_sObjet; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sObjet)
                {
                    // The object text is cut at 65536 characters; shorter values are stored whole.
                    if (value.Length > 65536)
                        value = value.Substring(0, 65536);
                    private_sObjet = value;
                    AjouteHistoriqueModification("private_sObjet");
                }
            }
        }
        public string sCorps
        {
            get { return private_sCorps; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sCorps)
                {
                    // A body of 20,000,000 characters keeps only its first 16,777,216; every
                    // shorter body is stored unchanged.
                    if (value.Length > 16777216)
                        value = value.Substring(0, 16777216);
                    private_sCorps = value;
                    AjouteHistoriqueModification("private_sCorps");
                }
            }
        }
        #endregion

    }
    #endregion
}
