/*
 * Record mapped onto WEB_IDENTITY, holding per row an identifier string, a creation date and time,
 * an address string and a mode number. Setters share one pattern: null becomes "", unchanged
 * values are ignored, and a real change is stored and reported to AjouteHistoriqueModification
 * under the private field's name. Text fields are cut to 100 characters. Date and time are not cut
 * but validated, and an invalid value throws before anything is stored. Variables sits outside
 * this mechanism.
 */
namespace BRIDATO.DiaClient.Gestion
{
    using System;
    using System.Collections.Generic;
    using BRIDATO.SQL;
    using BRIDATO.Util;

    [BRIDATOAttributTableBdd("WEB_IDENTITY", false, false)]
    public class BRIDATOEnrWeb_identity : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("WID_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 50, 0)]
        private long private_idId = 0;
        [BRIDATOAttributRubriqueBdd("WID_UUID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 50, 100)]
        private string private_sUuid = "";
        /// <summary>
        /// Public dictionary with no column attribute and no property, so changes to it never reach
        /// the modification history. It stays null until assigned.
        /// </summary>
        public Dictionary<string, string> Variables;
        /// <summary>
        /// The date is kept as a string in a column of size 8, not as a DateTime.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WID_DATE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 50, 8)]
        private string private_dDate = "";
        /// <summary>
        /// The time is a string in a column of size 4, checked against BRIDATOHeure.Format.Court.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WID_HEURE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 50, 4)]
        private string private_hHeure = "";
        [BRIDATOAttributRubriqueBdd("WID_IP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 50, 100)]
        private string private_sIp = "";
        [BRIDATOAttributRubriqueBdd("WID_I_MODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 50, 0)]
        private int private_iMode = 0;

        public BRIDATOEnrWeb_identity()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableWeb_identity);
        }


        /// <summary>
        /// Text form is the id only.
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
                if (value != this.private_idId)
                {
                    this.private_idId = value;
                    base.AjouteHistoriqueModification("private_idId");
                }
            }
        }

        public string sUuid
        {
            get
            {
                return this.private_sUuid;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_sUuid)
                {
                    // Cut to 100 characters after the change test, as for sIp.
                    if (!string.IsNullOrEmpty(value) && (value.Length > 100))
                    {
                        value = value.Substring(0, 100);
                    }
                    this.private_sUuid = value;
                    base.AjouteHistoriqueModification("private_sUuid");
                }
            }
        }

        public string dDate
        {
            get
            {
                return this.private_dDate;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_dDate)
                {
                    // An empty value clears the date without any check. Any other value must pass
                    // BRIDATODate.DateValide with Format.Date, otherwise
                    // BRIDATOEnrExceptionDateInvalide is thrown and both the old date and the
                    // history are left unchanged.
                    if (!(string.IsNullOrEmpty(value) || BRIDATODate.DateValide(value, BRIDATODate.Format.Date)))
                    {
                        throw new BRIDATOEnrExceptionDateInvalide("Date invalide (date de la création de la session) ");
                    }
                    this.private_dDate = value;
                    base.AjouteHistoriqueModification("private_dDate");
                }
            }
        }

        public string hHeure
        {
            get
            {
                return this.private_hHeure;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_hHeure)
                {
                    // Same rule for the time, using BRIDATOHeure.HeureValide with Format.Court; a
                    // failure throws BRIDATOEnrExceptionHeureInvalide and leaves the field
                    // untouched.
                    if (!(string.IsNullOrEmpty(value) || BRIDATOHeure.HeureValide(value, BRIDATOHeure.Format.Court)))
                    {
                        throw new BRIDATOEnrExceptionHeureInvalide("Heure  invalide (heure de création de la session) ");
                    }
                    this.private_hHeure = value;
                    base.AjouteHistoriqueModification("private_hHeure");
                }
            }
        }

        public string sIp
        {
            get
            {
                return this.private_sIp;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_sIp)
                {
                    if (!string.IsNullOrEmpty(value) && (value.Length > 100))
                    {
                        value = value.Substring(0, 100);
                    }
                    this.private_sIp = value;
                    base.AjouteHistoriqueModification("private_sIp");
                }
            }
        }

        public int iMode
        {
            get
            {
                return this.private_iMode;
            }
            set
            {
                // Any int is stored; there is no range check on the mode.
                if (value != this.private_iMode)
                {
                    this.private_iMode = value;
                    base.AjouteHistoriqueModification("private_iMode");
                }
            }
        }
    }
}
