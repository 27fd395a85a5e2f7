/*
 * Maps one MISSPREST row onto a record object. It holds plain column values, and one linked
 * BRIDATOEnrPrestation record described by a foreign-key attribute rather than a column attribute.
 * Every property setter follows one pattern: normalise strings, skip values equal to the current
 * one, cut strings to the column length, store, then pass the private field's name to
 * AjouteHistoriqueModification. getTypeBRIDATOTable names BRIDATOTableMissprest as the table class
 * that works on these records.
 */
using BRIDATO;
using BRIDATO.SQL;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    #region Enregistrement BRIDATOEnrMissprest
    [BRIDATOAttributTableBdd("MISSPREST", false, false)]
    public class BRIDATOEnrMissprest : BRIDATOEnr
    {
        public BRIDATOEnrMissprest()
            : base()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableMissprest);
        }

        public override string ToString()
        {
            // The text of MISSP_ID is used, the only field here whose second attribute argument is
            // true; an unsaved record shows "0".
            return private_idId.ToString();
        }
        #region Variables privees Missprests
        [BRIDATOAttributRubriqueBdd("MISSP_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 0)]
        private long private_idId;
        /// <summary>
        /// The parent reference is a plain long defaulting to 0, whereas the prestation link below
        /// is held as a whole record object.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISS_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 0)]
        private long private_idMiss;
        /// <summary>
        /// The attribute pairs MISSPREST.PREST_CODE with PRESTATION.PREST_CODE, but the class has
        /// no string field for that code; the link lives only in this object reference, which stays
        /// null until assigned.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("prestations", "MISSPREST.PREST_CODE", "PRESTATION.PREST_CODE", 0, 1)]
        private BRIDATOEnrPrestation private_oPrestation;
        [BRIDATOAttributRubriqueBdd("MISS_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 10)]
        private string private_sMissCode = "";
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 0)]
        private long private_idAdr = 0;
        [BRIDATOAttributRubriqueBdd("EXO_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 10)]
        private string private_sExoCode = "";
        /// <summary>
        /// The last argument, 50, is the same length the sLibelle setter cuts to; each string
        /// column here has a matching cut in its setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISSP_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 121, 50)]
        private string private_sLibelle = "";
        /// <summary>
        /// 65536 is 2^16 characters, the cut applied by the sDesc setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISSP_DESC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 121, 65536)]
        private string private_sDesc = "";
        [BRIDATOAttributRubriqueBdd("MISSP_I_CABINET", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 0)]
        private int private_iCabinet = 0;
        [BRIDATOAttributRubriqueBdd("MISSP_I_CLIENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 0)]
        private int private_iClient = 0;
        [BRIDATOAttributRubriqueBdd("MISSP_I_PERIODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 0)]
        private int private_iPeriode = 0;
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 10)]
        private string private_sColCode = "";
        [BRIDATOAttributRubriqueBdd("MISSP_I_ORDRE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 0)]
        private int private_iOrdre = 0;
        [BRIDATOAttributRubriqueBdd("PREST_CODE_FACTURE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 10)]
        private string private_sPrestCodeFacture = "";
        [BRIDATOAttributRubriqueBdd("DAA_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 93, 0)]
        private long private_idDaa = 0;
        [BRIDATOAttributRubriqueBdd("MISSP_B_OPTION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 93, 0)]
        private bool private_bOption = false;
        /// <summary>
        /// With no initializer this field starts at default(DateTime), that is DateTime.MinValue,
        /// unlike the other value fields, which are set explicitly to 0 or false.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISSP_TIMESTP_PSYNC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 450, 0)]
        private DateTime private_timestpPsync;
        #endregion
        #region Accesseurs Missprests
        public long idId
        {
            get { return private_idId; }
            set
            {
                // Only a real change reaches AjouteHistoriqueModification; writing back the value
                // already held makes no call.
                if (value != private_idId)
                {
                    private_idId = value;
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        public long idMiss
        {
            get { return private_idMiss; }
            set
            {
                if (value != private_idMiss)
                {
                    private_idMiss = value;
                    AjouteHistoriqueModification("private_idMiss");
                }
            }
        }
        public BRIDATOEnrPrestation oPrestation
        {
            get { return private_oPrestation; }
            set
            {
                // The change test uses the != operator of BRIDATOEnrPrestation on the two objects;
                // assigning null over a non-null link counts as a change and is recorded.
                if (value != private_oPrestation)
                {
                    private_oPrestation = value;
                    AjouteHistoriqueModification("private_oPrestation");
                }
            }
        }
        public string sMissCode
        {
            get { return private_sMissCode; }
            set
            {
                // Null and "" are both stored as "", so the field never holds null and
                // ToString-style use of it needs no null check.
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sMissCode)
                {
                    // The test runs on the untruncated value: a 14-character code whose first 10
                    // characters equal the stored one is still seen as new, cut back to the same
                    // 10 characters and recorded again.
                    if (value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sMissCode = value;
                    AjouteHistoriqueModification("private_sMissCode");
                }
            }
        }
        public long idAdr
        {
            get { return private_idAdr; }
            set
            {
                if (value != private_idAdr)
                {
                    private_idAdr = value;
                    AjouteHistoriqueModification("private_idAdr");
                }
            }
        }
        public string sExoCode
        {
            get { return private_sExoCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sExoCode)
                {
                    // Values longer than the 10 characters declared for EXO_CODE keep only their
                    // first 10.
                    if (value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sExoCode = value;
                    AjouteHistoriqueModification("private_sExoCode");
                }
            }
        }
        public string sLibelle
        {
            get { return private_sLibelle; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sLibelle)
                {
                    // A 60-character label is stored as its first 50 characters, the length
                    // declared on MISSP_LIBELLE.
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
                    // Descriptions above 65536 characters are cut to that length before storing.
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
                // Integer flags and counters are compared directly, so going from 0 to 1 records
                // one history call and setting 1 again makes none.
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
                    // COL_CODE is limited to 10 characters here, the same limit as the other code
                    // columns in this record.
                    if (value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sColCode = value;
                    AjouteHistoriqueModification("private_sColCode");
                }
            }
        }
        public int iOrdre
        {
            get { return private_iOrdre; }
            set
            {
                if (value != private_iOrdre)
                {
                    private_iOrdre = value;
                    AjouteHistoriqueModification("private_iOrdre");
                }
            }
        }
        public string sPrestCodeFacture
        {
            get { return private_sPrestCodeFacture; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sPrestCodeFacture)
                {
                    // The billed prestation code is kept as plain text cut to 10 characters,
                    // separate from the oPrestation link.
                    if (value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sPrestCodeFacture = value;
                    AjouteHistoriqueModification("private_sPrestCodeFacture");
                }
            }
        }
        public long idDaa
        {
            get { return private_idDaa; }
            set
            {
                if (value != private_idDaa)
                {
                    private_idDaa = value;
                    AjouteHistoriqueModification("private_idDaa");
                }
            }
        }
        public bool bOption
        {
            get { return private_bOption; }
            set
            {
                // For a bool only a flip is recorded; assigning false to a new record, which
                // already holds false, makes no history call.
                if (value != private_bOption)
                {
                    private_bOption = value;
                    AjouteHistoriqueModification("private_bOption");
                }
            }
        }
        public DateTime timestpPsync
        {
            get { return private_timestpPsync; }
            set
            {
                // DateTime inequality compares only ticks, so a value that differs from the stored
                // one only in Kind is not seen as a change and is not stored.
                if (value != private_timestpPsync)
                {
                    private_timestpPsync = value;
                    AjouteHistoriqueModification("private_timestpPsync");
                }
            }
        }
        #endregion

    }
    #endregion
}
