/*
 * Maps one MODMISS_PREST row onto a record object. Two links are held as whole records, a
 * BRIDATOEnrMod_miss and a BRIDATOEnrPrestation, each described by a foreign-key attribute; the
 * remaining fields are plain column values. Every setter stores only a changed value and then
 * passes the private field's name to AjouteHistoriqueModification, and string setters also turn
 * null into "" and cut to the declared length. getTypeBRIDATOTable names BRIDATOTableModmiss_prest
 * as the table class for these records.
 */
using System;
using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    #region Enregistrement BRIDATOEnrModmiss_prest
    [BRIDATOAttributTableBdd("MODMISS_PREST", false, false)]
    public class BRIDATOEnrModmiss_prest : BRIDATOEnr
    {
        public BRIDATOEnrModmiss_prest()
            : base()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableModmiss_prest);
        }

        public override string ToString()
        {
            // ToString gives MODMISSPR_ID as text, the only field here whose second attribute
            // argument is true; an unsaved record shows "0".
            return private_idId.ToString();
        }
        #region Variables privees Modmiss_prests
        [BRIDATOAttributRubriqueBdd("MODMISSPR_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 0)]
        private long private_idId;
        /// <summary>
        /// The attribute pairs MODMISS_PREST.MODMISS_ID with MOD_MISS.MODMISS_ID; the class keeps
        /// no numeric field for that id, only this object reference, which is null until assigned.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("mod_miss", "MODMISS_PREST.MODMISS_ID", "MOD_MISS.MODMISS_ID", 0, 1)]
        private BRIDATOEnrMod_miss private_oMod_miss;
        [BRIDATOAttributRubriqueBdd("MODMISSPR_I_ORDRE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 0)]
        private int private_iOrdre = 0;
        /// <summary>
        /// PREST_CODE is likewise held only through the linked record, while PREST_CODE_FACT below
        /// is kept as separate text.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("prestations", "MODMISS_PREST.PREST_CODE", "PRESTATION.PREST_CODE", 0, 1)]
        private BRIDATOEnrPrestation private_oPrestation;
        [BRIDATOAttributRubriqueBdd("MODMISSPR_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 50)]
        private string private_sLibelle = "";
        /// <summary>
        /// The description column is declared with 65536 characters, the cut used by the sDesc
        /// setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODMISSPR_DESC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 121, 65536)]
        private string private_sDesc = "";
        [BRIDATOAttributRubriqueBdd("MODMISSPR_I_CABINET", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 0)]
        private int private_iCabinet = 0;
        [BRIDATOAttributRubriqueBdd("MODMISSPR_I_CLIENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 0)]
        private int private_iClient = 0;
        [BRIDATOAttributRubriqueBdd("MODMISSPR_I_PERIODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 0)]
        private int private_iPeriode = 0;
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 10)]
        private string private_sColCode = "";
        [BRIDATOAttributRubriqueBdd("PREST_CODE_FACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 10)]
        private string private_sPrestCodeFact = "";
        /// <summary>
        /// The option flag starts as false, so a new record records nothing until it is set to
        /// true.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODMISSPR_B_OPTION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 93, 0)]
        private bool private_bOption = false;
        #endregion
        #region Accesseurs Modmiss_prests
        public long idId
        {
            get { return private_idId; }
            set
            {
                if (value != private_idId)
                {
                    private_idId = value;
                    // Only a real change reaches AjouteHistoriqueModification; writing back the
                    // current id makes no call.
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        public BRIDATOEnrMod_miss oMod_miss
        {
            get { return private_oMod_miss; }
            set
            {
                // The test uses the != operator of BRIDATOEnrMod_miss; replacing a link with null
                // counts as a change and is recorded.
                if (value != private_oMod_miss)
                {
                    private_oMod_miss = value;
                    AjouteHistoriqueModification("private_oMod_miss");
                }
            }
        }
        public int iOrdre
        {
            get { return private_iOrdre; }
            set
            {
                // The order value is compared directly: moving from 0 to 3 records one call, and
                // setting 3 again makes none.
                if (value != private_iOrdre)
                {
                    private_iOrdre = value;
                    AjouteHistoriqueModification("private_iOrdre");
                }
            }
        }
        public BRIDATOEnrPrestation oPrestation
        {
            get { return private_oPrestation; }
            set
            {
                if (value != private_oPrestation)
                {
                    private_oPrestation = value;
                    AjouteHistoriqueModification("private_oPrestation");
                }
            }
        }
        public string sLibelle
        {
            get { return private_sLibelle; }
            set
            {
                // Null and "" are both stored as "", so the field never holds null.
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sLibelle)
                {
                    // Equality is tested before the cut, so a 55-character label whose first 50
                    // characters match the stored one is still seen as new and recorded again.
                    if (value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sLibelle = value;
                    AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
        public string sDesc
        {
            get { return private_sDesc; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sDesc)
                {
                    // Descriptions above 65536 characters keep their first 65536.
                    if (value.Length > 65536)
                        value = value.Substring(0, 65536);
                    private_sDesc = value;
                    AjouteHistoriqueModification("private_sDesc");
                }
            }
        }
        public int iCabinet
        {
            get { return private_iCabinet; }
            set
            {
                // Each integer flag is recorded only when it actually changes, for example 0 to 1.
                if (value != private_iCabinet)
                {
                    private_iCabinet = value;
                    AjouteHistoriqueModification("private_iCabinet");
                }
            }
        }
        public int iClient
        {
            get { return private_iClient; }
            set
            {
                if (value != private_iClient)
                {
                    private_iClient = value;
                    AjouteHistoriqueModification("private_iClient");
                }
            }
        }
        public int iPeriode
        {
            get { return private_iPeriode; }
            set
            {
                if (value != private_iPeriode)
                {
                    private_iPeriode = value;
                    AjouteHistoriqueModification("private_iPeriode");
                }
            }
        }
        public string sColCode
        {
            get { return private_sColCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sColCode)
                {
                    // COL_CODE is kept to 10 characters, the length on its attribute.
                    if (value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sColCode = value;
                    AjouteHistoriqueModification("private_sColCode");
                }
            }
        }
        public string sPrestCodeFact
        {
            get { return private_sPrestCodeFact; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sPrestCodeFact)
                {
                    // The billed code is cut to 10 characters, independent of the oPrestation
                    // link.
                    if (value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sPrestCodeFact = value;
                    AjouteHistoriqueModification("private_sPrestCodeFact");
                }
            }
        }
        public bool bOption
        {
            get { return private_bOption; }
            set
            {
                if (value != private_bOption)
                {
                    // Only a flip of the flag is stored and recorded.
                    private_bOption = value;
                    AjouteHistoriqueModification("private_bOption");
                }
            }
        }
        #endregion

    }
    #endregion
}
