/*
 * Maps a row of MODELE_PARAM, a model parameter holding a section, an entry, a type, a default
 * value and help text. It is exposed through IACDEnrParametre so callers can handle it like a
 * stored parameter. The interface value is read and written through sValdef, while the company and
 * collaborator codes are fixed to "" and drop writes. Mapped properties share one pattern: null
 * becomes "", an unchanged value does nothing, text is cut to its width, then the private field
 * name goes to AjouteHistoriqueModification. BRIDATOTableModele_param loads these records, either
 * one by section and entry or all at once.
 */
using System;
using BRIDATO.Util.Parametres;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributTableBdd("MODELE_PARAM", false, false)]
    public class BRIDATOEnrModele_param : BRIDATOEnr,IACDEnrParametre
    {
        /// <summary>
        /// Value as seen through IACDEnrParametre; it reads and writes sValdef, so it follows the
        /// same null-to-"" and 255-character rules, and a change is recorded under private_sValdef.
        /// </summary>
        public string sValeur { get { return sValdef; } set { sValdef = value; } }

        /// <summary>
        /// Always returns "" and drops any write, so a model parameter never carries a company code
        /// even when a caller copies one in.
        /// </summary>
        public string sSocCode { get { return ""; } set { } }
        /// <summary>
        /// Same as sSocCode: reads as "" and ignores writes, so a model parameter has no
        /// collaborator scope.
        /// </summary>
        public string sColCode { get { return ""; } set { } }

        /// <summary>
        /// Held only in memory: it has no column attribute, and its setter makes no
        /// AjouteHistoriqueModification call.
        /// </summary>
        public string sMemo { get; set; }

        public BRIDATOEnrModele_param()
        {
        }

        /// <summary>
        /// Ties the record to BRIDATOTableModele_param, which names this type back in
        /// getTypeEnregistrement.
        /// </summary>
        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableModele_param);
        }

        /// <summary>
        /// Returns only the MPAR_ID key as text.
        /// </summary>
        public override string ToString()
        {
            return private_idId.ToString();
        }

        // Déclarations des variables privées  et attributs.
        [BRIDATOAttributRubriqueBdd("MPAR_ID", true, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 0)]
        private long private_idId;

        /// <summary>
        /// Section and entry together form the lookup that
        /// BRIDATOTableModele_param.RecupererParametreModele filters on.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MPAR_SECTION", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 100)]
        private string private_sSection = "";

        [BRIDATOAttributRubriqueBdd("MPAR_ENTREE", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 100)]
        private string private_sEntree = "";

        [BRIDATOAttributRubriqueBdd("MPAR_TYPE", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 100)]
        private string private_sType = "";

        /// <summary>
        /// Default value of the parameter; the interface property sValeur is mapped onto this
        /// field.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MPAR_VALDEF", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 255)]
        private string private_sValdef = "";

        [BRIDATOAttributRubriqueBdd("MPAR_AIDE", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 255)]
        private string private_sAide = "";

        [BRIDATOAttributRubriqueBdd("MPAR_B_MODIF", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 0)]
        private bool private_bModif;

        [BRIDATOAttributRubriqueBdd("MPAR_B_COMMUN", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 0)]
        private bool private_bCommun;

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
                // Null and "" are treated alike, so assigning null to an empty section is no
                // change and nothing is recorded.
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // Si les valeurs sont différentes
                if (value != private_sSection)
                {
                    // Cut to 100 characters; RecupererParametreModele builds its filter record
                    // through this setter, so a 120-character section is searched by its first 100
                    // characters.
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
                    // The entry is cut to 100 characters like the section, and this also applies
                    // to the key passed to RecupererParametreModele.
                    if (!String.IsNullOrEmpty(value) && value.Length > 100)
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sEntree = value;
                    AjouteHistoriqueModification("private_sEntree");
                }
            }
        }

        public string sType
        {
            get
            {
                return private_sType;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // Si les valeurs sont différentes
                if (value != private_sType)
                {
                    // The type text is cut to 100 characters like the section and the entry.
                    if (!String.IsNullOrEmpty(value) && value.Length > 100)
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sType = value;
                    AjouteHistoriqueModification("private_sType");
                }
            }
        }

        public string sValdef
        {
            get
            {
                return private_sValdef;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // Si les valeurs sont différentes
                if (value != private_sValdef)
                {
                    // The limit here is 255, so a 300-character default keeps characters 0 to 254;
                    // writes made through sValeur land here too.
                    if (!String.IsNullOrEmpty(value) && value.Length > 255)
                    {
                        value = value.Substring(0, 255);
                    }
                    private_sValdef = value;
                    AjouteHistoriqueModification("private_sValdef");
                }
            }
        }

        public string sAide
        {
            get
            {
                return private_sAide;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // Si les valeurs sont différentes
                if (value != private_sAide)
                {
                    // Help text also stops at 255 characters.
                    if (!String.IsNullOrEmpty(value) && value.Length > 255)
                    {
                        value = value.Substring(0, 255);
                    }
                    private_sAide = value;
                    AjouteHistoriqueModification("private_sAide");
                }
            }
        }

        /// <summary>
        /// Modifiable par l'utilisateur
        /// </summary>        
        public bool bModif
        {
            get
            {
                return private_bModif;
            }
            set
            {
                // Booleans are not normalized; only a real change calls
                // AjouteHistoriqueModification.
                if (value != private_bModif)
                {
                    private_bModif = value;
                    AjouteHistoriqueModification("private_bModif");
                }
            }
        }

        /// <summary>
        /// Si communs à tous les clients
        /// </summary>        
        public bool bCommun
        {
            get
            {
                return private_bCommun;
            }
            set
            {
                if (value != private_bCommun)
                {
                    private_bCommun = value;
                    AjouteHistoriqueModification("private_bCommun");
                }
            }
        }

    }

}
