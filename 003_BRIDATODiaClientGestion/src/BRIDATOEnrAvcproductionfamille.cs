/*
 * Maps one row of AVCPRODUCTIONFAMILLE, keyed by a text code rather than a number, with an order
 * and two integer kinds. Each property setter compares the new value with the stored one and, only
 * when they differ, stores it and passes the backing field's name to AjouteHistoriqueModification.
 * ToString returns the code, so a record whose code is unset prints as an empty string.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Famille de codes d'avancement de production (table AVCPRODUCTIONFAMILLE), rejointe par
    /// AVCPRODUCTION.AVCPRODFAM_CODE.
    /// </summary>
    [BRIDATOAttributTableBdd("AVCPRODUCTIONFAMILLE", false, false)]
    public class BRIDATOEnrAvcproductionfamille : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("AVCPRODFAM_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 20)]
        private string private_sCode = "";
        [BRIDATOAttributRubriqueBdd("AVCPRODFAM_I_ORDRE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iOrdre;
        [BRIDATOAttributRubriqueBdd("AVCPRODFAM_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iType;
        [BRIDATOAttributRubriqueBdd("AVCPRODFAM_I_STYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iStype;

        public BRIDATOEnrAvcproductionfamille()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableAvcproductionfamille);
        }

        public override string ToString()
        {
            // Returns the key itself, unlike the numeric-key records, whose ToString formats their
            // id.
            return private_sCode;
        }

        /// <summary>Code de la famille</summary>
        public string sCode
        {
            get { return private_sCode; }
            set
            {
                // Null becomes "" so the length check and the comparison below never see null.
                if (value == null) value = "";
                // Cutting before comparing means a 25-character input whose first 20 characters
                // equal the current code counts as no change.
                if (value.Length > 20) value = value.Substring(0, 20);
                if (value != private_sCode)
                {
                    private_sCode = value;
                    AjouteHistoriqueModification("private_sCode");
                }
            }
        }
        /// <summary>Ordre d'affichage de la famille</summary>
        public int iOrdre
        {
            get { return private_iOrdre; }
            set
            {
                // A reorder is reported only when the number changes; setting 3 over 3 skips
                // AjouteHistoriqueModification.
                if (value != private_iOrdre)
                {
                    private_iOrdre = value;
                    AjouteHistoriqueModification("private_iOrdre");
                }
            }
        }
        /// <summary>Type de production (BRIDATOEnumAvcTypeProduction)</summary>
        public int iType
        {
            get { return private_iType; }
            set
            {
                // iType and iStype are plain ints, so any value is accepted here without being
                // checked against an enumeration.
                if (value != private_iType)
                {
                    private_iType = value;
                    AjouteHistoriqueModification("private_iType");
                }
            }
        }
        /// <summary>Sous-type de la famille (BRIDATOEnumAvcSousTypeFamille)</summary>
        public int iStype
        {
            get { return private_iStype; }
            set
            {
                if (value != private_iStype)
                {
                    private_iStype = value;
                    AjouteHistoriqueModification("private_iStype");
                }
            }
        }
    }
}
