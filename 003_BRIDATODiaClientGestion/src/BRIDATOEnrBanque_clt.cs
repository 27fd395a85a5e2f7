/*
 * Maps one row of BANQUE_CLT onto a record object, using the same attribute scheme as BANQUE. Each
 * private field names its column, and each property setter stores a changed value and passes the
 * field's name to AjouteHistoriqueModification. Here the identifier is the Int64 id, the only
 * field whose attribute has true as its second argument, and ToString returns it as digits. ADR_ID
 * is held as a plain long next to the address text fields, and nothing in this class fills those
 * text fields from it.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Record for one row of BANQUE_CLT, following the same setter rules as BRIDATOEnrBanque: null
    /// becomes "", text is cut to the column width, and only changes are logged.
    /// </summary>
    [BRIDATOAttributTableBdd("BANQUE_CLT", false, false)]
    public class BRIDATOEnrBanque_clt : BRIDATOEnr
    {

        /// <summary>
        /// id starts at 0, so a new record's ToString gives "0" until a value is set.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("BQ_CLT_ID", true, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 350, 0)]
        private Int64 private_id;
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 350, 0)]
        private Int64 private_idAdr;

        /// <summary>
        /// Text fields start as "", and each attribute's last number is the width its setter cuts
        /// to: 50 for most columns, 5 for BQ_CLT_CP.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("BQ_CLT_LIBELLE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 350, 50)]
        private String private_sLibelle = "";
        [BRIDATOAttributRubriqueBdd("BQ_CLT_DOMICILIATION", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 350, 50)]
        private String private_sDomiciliation = "";
        [BRIDATOAttributRubriqueBdd("BQ_CLT_ADR1", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 350, 50)]
        private String private_sAdr1 = "";
        [BRIDATOAttributRubriqueBdd("BQ_CLT_ADR2", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 350, 50)]
        private String private_sAdr2 = "";
        [BRIDATOAttributRubriqueBdd("BQ_CLT_ADR3", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 350, 50)]
        private String private_sAdr3 = "";
        [BRIDATOAttributRubriqueBdd("BQ_CLT_CP", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 350, 5)]
        private String private_sCp = "";
        [BRIDATOAttributRubriqueBdd("BQ_CLT_VILLE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 350, 50)]
        private String private_sVille = "";

        #region Méthodes implementant BRIDATOEnr
        /// <summary>
        /// Adds nothing to the base constructor. The starting values come from the field
        /// initializers.
        /// </summary>
        public BRIDATOEnrBanque_clt() : base() { }

        /// <summary>
        /// Names the table class for this record. Keep it in step with BRIDATOTableBanque_clt.
        /// </summary>
        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableBanque_clt);

        }

        public override String ToString()
        {
            // Formats the Int64 id as plain digits, so id 42 gives "42".
            return private_id.ToString();
        }
        #endregion

        /// <summary>
        /// Changing id goes through the same change record as any other column. The class itself
        /// puts no limit on changing it or on its range.
        /// </summary>
        public Int64 id
        {
            get => private_id;

            set
            {
                if (value != private_id)
                {
                    private_id = value;
                    AjouteHistoriqueModification("private_id");
                }
            }
        }

        public String sLibelle
        {
            get => private_sLibelle;

            set
            {
                // Null and "" both become "", so assigning null to an empty label records nothing.
                if (String.IsNullOrEmpty(value))
                    value = "";
                // The comparison happens before the cut. A 55-character value whose first 50
                // characters equal the stored label still records a change while storing the same
                // text.
                if (value != private_sLibelle)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sLibelle = value;
                    AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }

        /// <summary>
        /// Cut at 50 to match BQ_CLT_DOMICILIATION.
        /// </summary>
        public String sDomiciliation
        {
            get => private_sDomiciliation;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sDomiciliation)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sDomiciliation = value;
                    AjouteHistoriqueModification("private_sDomiciliation");
                }
            }
        }

        /// <summary>
        /// The three address lines each cut at 50 and record under their own field name.
        /// </summary>
        public String sAdr1
        {
            get => private_sAdr1;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sAdr1)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sAdr1 = value;
                    AjouteHistoriqueModification("private_sAdr1");
                }
            }
        }

        public String sAdr2
        {
            get => private_sAdr2;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sAdr2)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sAdr2 = value;
                    AjouteHistoriqueModification("private_sAdr2");
                }
            }
        }

        public String sAdr3
        {
            get => private_sAdr3;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sAdr3)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sAdr3 = value;
                    AjouteHistoriqueModification("private_sAdr3");
                }
            }
        }

        /// <summary>
        /// Cut at 5 to match BQ_CLT_CP, so "123456" is stored as "12345".
        /// </summary>
        public String sCp
        {
            get => private_sCp;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sCp)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 5)
                        value = value.Substring(0, 5);
                    private_sCp = value;
                    AjouteHistoriqueModification("private_sCp");
                }
            }
        }

        public String sVille
        {
            get => private_sVille;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sVille)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sVille = value;
                    AjouteHistoriqueModification("private_sVille");
                }
            }
        }

        /// <summary>
        /// Setting idAdr does not touch the address text properties, and they do not touch it. This
        /// class does not keep the two in step.
        /// </summary>
        public long idAdr
        {
            get => private_idAdr;

            set
            {
                if (value != private_idAdr)
                {
                    private_idAdr = value;
                    AjouteHistoriqueModification("private_idAdr");
                }
            }
        }

    }
}
