/*
 * Record mapped onto the AVCPRODUCTION table. Each private field carries an attribute naming its
 * column, and its public property is the only path that changes it. Every setter compares the new
 * value with the stored one. Only on a real change does it store the value and call
 * AjouteHistoriqueModification with the private field's name, so the base class can tell which
 * columns were modified. String setters turn null into "" and cut text to the size given as the
 * attribute's last argument. itrie combines the linked family's order with the record's own order
 * into one sortable number.
 */
namespace BRIDATO.DiaClient.Gestion
{
    using System;
    using BRIDATO.SQL;
    using BRIDATO.Util;

    [BRIDATOAttributTableBdd("AVCPRODUCTION", false, false)]
    public class BRIDATOEnrAvcproduction : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("AVCPROD_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 400, 0)]
        private long private_idId = 0;
        /// <summary>
        /// The family is held as a record object rather than as a code. The attribute ties
        /// AVCPRODUCTION.AVCPRODFAM_CODE to AVCPRODUCTIONFAMILLE.AVCPRODFAM_CODE under the
        /// collection name "avcproductionfamilles".
        /// </summary>
        [BRIDATOAttributCleExterneBdd("avcproductionfamilles", "AVCPRODUCTION.AVCPRODFAM_CODE", "AVCPRODUCTIONFAMILLE.AVCPRODFAM_CODE", 0, 400)]
        private BRIDATOEnrAvcproductionfamille private_oAvcproductionfamille = null;
        [BRIDATOAttributRubriqueBdd("AVCPROD_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 400, 20)]
        private string private_sCode = "";
        [BRIDATOAttributRubriqueBdd("AVCPROD_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 400, 30)]
        private string private_sLibelle = "";
        /// <summary>
        /// Column size 65536, the same limit the sDescription setter uses for truncation.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("AVCPROD_MEMO_DESCRIPTION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 400, 65536)]
        private string private_sDescription = "";
        [BRIDATOAttributRubriqueBdd("AVCPROD_I_ORDRE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 400, 0)]
        private int private_iOrdre = 0;
        [BRIDATOAttributRubriqueBdd("AVCPROD_B_VISIBLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 400, 0)]
        private bool private_bVisible = false;
        [BRIDATOAttributRubriqueBdd("PREST_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 400, 10)]
        private string private_sPrestCode = "";
        [BRIDATOAttributRubriqueBdd("AVCPROD_B_REGROUP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 400, 0)]
        private bool private_bRegroup = false;
        [BRIDATOAttributRubriqueBdd("AVCPROD_B_REGROUP_2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 400, 0)]
        private bool private_bRegroup2 = false;
        [BRIDATOAttributRubriqueBdd("PREST_CODE_FACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 472, 10)]
        private string private_sPrestCodeFact = "";

        /// <summary>
        /// Sort key with the family order as the integer part and the record's own order in
        /// thousandths. A family of order 3 with iOrdre 25 gives 3.025, and no family gives 0.025.
        /// The family order decides first only while iOrdre stays between 0 and 999, since an
        /// iOrdre of 1500 would add 1.5.
        /// </summary>
        internal decimal itrie
        {
            get
            {
                decimal ip;
                ip = oAvcproductionfamille != null ? oAvcproductionfamille.iOrdre : 0;
                // The cast to decimal comes before the division; integer division would turn
                // 25/1000 into 0 and drop the record's own order.
                ip += (decimal)iOrdre / 1000;
                return ip;
            }
        }

        public BRIDATOEnrAvcproduction()
        {
        }

        /// <summary>
        /// Tells the base class which table class loads and saves this record type.
        /// </summary>
        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableAvcproduction);
        }


        /// <summary>
        /// Text form is the numeric id alone, for example "42".
        /// </summary>
        public override string ToString()
        {
            return this.private_idId.ToString();
        }

        public long idId
        {
            get
            {
                return this.private_idId;
            }
            set
            {
                // Equal values are ignored, so re-assigning the loaded value does not mark the
                // record as modified.
                if (value != this.private_idId)
                {
                    this.private_idId = value;
                    base.AjouteHistoriqueModification("private_idId");
                }
            }
        }

        public string sCode
        {
            get
            {
                return this.private_sCode;
            }
            set
            {
                // Null and "" are made equal before the comparison, so setting null on an empty
                // code records nothing.
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_sCode)
                {
                    // Truncation runs after the change test. A 25-character value whose first 20
                    // characters equal the stored code is still recorded as a modification,
                    // although the stored text stays the same.
                    if (!string.IsNullOrEmpty(value) && (value.Length > 20))
                    {
                        value = value.Substring(0, 20);
                    }
                    this.private_sCode = value;
                    // The history entry names the private field, not the property, as every setter
                    // in this class does.
                    base.AjouteHistoriqueModification("private_sCode");
                }
            }
        }

        public BRIDATOEnrAvcproductionfamille oAvcproductionfamille
        {
            get
            {
                return this.private_oAvcproductionfamille;
            }
            set
            {
                // Null clears the link, and itrie then uses 0 as the family part.
                if (value != this.private_oAvcproductionfamille)
                {
                    this.private_oAvcproductionfamille = value;
                    base.AjouteHistoriqueModification("private_oAvcproductionfamille");
                }
            }
        }

        public string sLibelle
        {
            get
            {
                return this.private_sLibelle;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_sLibelle)
                {
                    if (!string.IsNullOrEmpty(value) && (value.Length > 30))
                    {
                        value = value.Substring(0, 30);
                    }
                    this.private_sLibelle = value;
                    base.AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }

        public string sDescription
        {
            get
            {
                return this.private_sDescription;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_sDescription)
                {
                    // Cut to 65536 characters, the column size declared on private_sDescription.
                    if (!string.IsNullOrEmpty(value) && (value.Length > 65536))
                    {
                        value = value.Substring(0, 65536);
                    }
                    this.private_sDescription = value;
                    base.AjouteHistoriqueModification("private_sDescription");
                }
            }
        }

        public int iOrdre
        {
            get
            {
                return this.private_iOrdre;
            }
            set
            {
                // No range check: any int is stored, negatives included, and it feeds itrie
                // directly.
                if (value != this.private_iOrdre)
                {
                    this.private_iOrdre = value;
                    base.AjouteHistoriqueModification("private_iOrdre");
                }
            }
        }

        public bool bVisible
        {
            get
            {
                return this.private_bVisible;
            }
            set
            {
                if (value != this.private_bVisible)
                {
                    this.private_bVisible = value;
                    base.AjouteHistoriqueModification("private_bVisible");
                }
            }
        }
        public string sPrestCode
        {
            get
            {
                return this.private_sPrestCode;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_sPrestCode)
                {
                    // Cut to 10 characters, the size declared for PREST_CODE.
                    if (!string.IsNullOrEmpty(value) && (value.Length > 10))
                    {
                        value = value.Substring(0, 10);
                    }
                    this.private_sPrestCode = value;
                    base.AjouteHistoriqueModification("private_sPrestCode");
                }
            }
        }

        public bool bRegroup
        {
            get
            {
                return this.private_bRegroup;
            }
            set
            {
                if (value != this.private_bRegroup)
                {
                    this.private_bRegroup = value;
                    base.AjouteHistoriqueModification("private_bRegroup");
                }
            }
        }

        public bool bRegroup2
        {
            get
            {
                return this.private_bRegroup2;
            }
            set
            {
                if (value != this.private_bRegroup2)
                {
                    this.private_bRegroup2 = value;
                    base.AjouteHistoriqueModification("private_bRegroup2");
                }
            }
        }
        public string sPrestCodeFact
        {
            get
            {
                return this.private_sPrestCodeFact;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_sPrestCodeFact)
                {
                    // Same 10-character limit as sPrestCode, taken from PREST_CODE_FACT's declared
                    // size.
                    if (!string.IsNullOrEmpty(value) && (value.Length > 10))
                    {
                        value = value.Substring(0, 10);
                    }
                    this.private_sPrestCodeFact = value;
                    base.AjouteHistoriqueModification("private_sPrestCodeFact");
                }
            }
        }
    }
}
