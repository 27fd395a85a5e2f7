/*
 * Maps a row of PARAMETRE, a stored parameter value addressed by section and entry and scoped by a
 * company code (SOC_CODE) and a collaborator code (COL_CODE). It is exposed through
 * IACDEnrParametre in the same way as BRIDATOEnrModele_param. Here, though, sSocCode and sColCode
 * are real mapped columns, and the interface value sValeur reads and writes sVal. Each mapped
 * setter turns null into "", ignores unchanged values, cuts text to a fixed width, then hands the
 * private field name to AjouteHistoriqueModification.
 */
using System;
using BRIDATO.SQL;
using BRIDATO.Util.Parametres;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributTableBdd("PARAMETRE", false, false)]
    public class BRIDATOEnrParametre : BRIDATOEnr,IACDEnrParametre
    {
        public BRIDATOEnrParametre()
        {
        }

        /// <summary>
        /// Ties the record to BRIDATOTableParametre, the table class that reads and writes
        /// PARAMETRE rows.
        /// </summary>
        public override System.Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableParametre);
        }

        /// <summary>
        /// Returns only the PAR_ID key as text, not the section or value.
        /// </summary>
        public override string ToString()
        {
            return private_idId.ToString();
        }

        // Déclarations des variables privées  et attributs.
		[BRIDATOAttributRubriqueBdd("PAR_ID", true, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 0)]
		private long private_idId;

        /// <summary>
        /// Together with the entry, the section names the parameter, as in the model table.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PAR_SECTION", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 0)]
        private string private_sSection = "";

        [BRIDATOAttributRubriqueBdd("PAR_ENTREE", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 0)]
        private string private_sEntree = "";

        /// <summary>
        /// Company scope of the value; with COL_CODE it lets one section and entry hold different
        /// values per company and per collaborator.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("SOC_CODE", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 0)]
        private string private_sSocCode = "";

        [BRIDATOAttributRubriqueBdd("COL_CODE", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 0)]
        private string private_sColCode = "";

        [BRIDATOAttributRubriqueBdd("PAR_VAL", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 0)]
		private string private_sVal = "";

        public long idId
        {
            get
            {
                return private_idId;
            }
            set
            {
                if (value != private_idId)
                {
                    private_idId = value;
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }

        public string sSection
        {
            get
            {
                return private_sSection;
            }
            set
            {
                // Null and "" are treated alike, so clearing an already empty section records
                // nothing.
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // Si les valeurs sont différentes
                if (value != private_sSection)
                {
                    // The section is cut to 100 characters, so a longer name is stored as its
                    // first 100.
                    if (!String.IsNullOrEmpty(value) && value.Length > 100)
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sSection = value;
                    AjouteHistoriqueModification("private_sSection");
                }
            }
        }

        public string sEntree
        {
            get
            {
                return private_sEntree;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // Si les valeurs sont différentes
                if (value != private_sEntree)
                {
                    // The entry is cut to 100 characters like the section.
                    if (!String.IsNullOrEmpty(value) && value.Length > 100)
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sEntree = value;
                    AjouteHistoriqueModification("private_sEntree");
                }
            }
        }

        public string sSocCode
        {
            get
            {
                return private_sSocCode;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // Si les valeurs sont différentes
                if (value != private_sSocCode)
                {
                    // The company code is cut to 10 characters, so a 12-character code keeps its
                    // first 10.
                    if (!String.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }
                    private_sSocCode = value;
                    AjouteHistoriqueModification("private_sSocCode");
                }
            }
        }

        public string sColCode
        {
            get
            {
                return private_sColCode;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // Si les valeurs sont différentes
                if (value != private_sColCode)
                {
                    // The collaborator code is cut to 10 characters, like the company code.
                    if (!String.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }
                    private_sColCode = value;
                    AjouteHistoriqueModification("private_sColCode");
                }
            }
        }

        public string sVal
        {
            get
            {
                return private_sVal;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // Si les valeurs sont différentes
                if (value != private_sVal)
                {
                    // The value column takes up to 255 characters; anything past that is dropped.
                    if (!String.IsNullOrEmpty(value) && value.Length > 255)
                    {
                        value = value.Substring(0, 255);
                    }
                    private_sVal = value;
                    AjouteHistoriqueModification("private_sVal");
                }
            }
        }

        /// <summary>
        /// Interface value, routed through sVal so that the same 255-character cut and change
        /// tracking apply.
        /// </summary>
        public string sValeur { get { return sVal; } set { sVal = value; } }

        /// <summary>
        /// Held only in memory: it has no column attribute, and its setter makes no
        /// AjouteHistoriqueModification call.
        /// </summary>
        public string sMemo { get; set; }

    }

}
