/*
 * Maps one row of the LISTE table to an object whose private fields carry the column attributes
 * and whose public properties guard every write. Each setter acts only when the new value differs
 * from the stored one, then passes the private field name to AjouteHistoriqueModification. String
 * setters first turn null into "" and cut over-long text to a fixed width. getTypeBRIDATOTable
 * ties the record to BRIDATOTableListe, which loads rows, filters them by type, owner and access
 * profile, then has BRIDATOTableListe_crit fill champs.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributTableBdd("LISTE", false, false)]
    public class BRIDATOEnrListe : BRIDATOEnr
    {
        public BRIDATOEnrListe()
        {
        }

        /// <summary>
        /// Returns the table class that reads and writes this record type, the counterpart of
        /// BRIDATOTableListe.getTypeEnregistrement.
        /// </summary>
        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableListe);
        }

        /// <summary>
        /// Returns only the LST_ID key as text, so a list with id 42 prints as "42" and its name is
        /// not shown.
        /// </summary>
        public override string ToString()
        {
            return private_idId.ToString();
        }

        // Déclarations des variables privées  et attributs.
        [BRIDATOAttributRubriqueBdd("LST_ID", true, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 0)]
        private long private_idId;

        [BRIDATOAttributRubriqueBdd("LST_NOM", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 100)]
        private string private_sNom = "";

        [BRIDATOAttributRubriqueBdd("LST_ETAT", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 100)]
        private string private_sEtat = "";

        /// <summary>
        /// Owner collaborator code; BRIDATOTableListe compares it with the caller's code for
        /// private lists, and that class's security attribute names the same COL_CODE column.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 10)]
        private string private_sColCode = "";

        /// <summary>
        /// BRIDATOTableListe compares this with BRIDATOEnumListeType.Prive and Publique to decide
        /// who may see the list and whether access profiles apply.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("LST_I_TYPE", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 0)]
        private int private_iType;

        /// <summary>
        /// Matched against BRIDATOEnumListesComposant values in the LST_I_COMPOSANT conditions
        /// built by BRIDATOTableListe.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("LST_I_COMPOSANT", false, (BRIDATOAttributRubriqueBdd.ACDSQLConst)0, true, false, 1, 0)]
        private int private_iComposant;

        [BRIDATOAttributRubriqueBdd("LST_B_DEFAUT", false, "false", true, false, 12, 0)]
        private bool private_bDefaut;

        /// <summary>
        /// Criteria rows of this list. They are not a mapped column; they are filled by
        /// BRIDATOTableListe_crit.RecupererListesCritere and stay null when the list has no
        /// criteria.
        /// </summary>
        public BRIDATOEnrListe_crit[] champs { get; set; }

        /// <summary>
        /// Key that BRIDATOTableListe_crit matches against each criterion's idLst, and that
        /// BRIDATOTableListe uses to look up the list's access profiles.
        /// </summary>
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

        public string sNom
        {
            get
            {
                return private_sNom;
            }
            set
            {
                // Null and empty are treated alike, so assigning null to a name that is already ""
                // is no change and makes no AjouteHistoriqueModification call.
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // Si les valeurs sont différentes
                if (value != private_sNom)
                {
                    // Cut to 100 characters, the same 100 given in the field's attribute; a
                    // 130-character name keeps only its first 100.
                    if (!String.IsNullOrEmpty(value) && value.Length > 100)
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sNom = value;
                    AjouteHistoriqueModification("private_sNom");
                }
            }
        }

        public string sEtat
        {
            get
            {
                return private_sEtat;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // Si les valeurs sont différentes
                if (value != private_sEtat)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 100)
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sEtat = value;
                    AjouteHistoriqueModification("private_sEtat");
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
                    // Codes longer than 10 characters are cut rather than rejected, so a
                    // 12-character code is stored as its first 10.
                    if (!String.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }
                    private_sColCode = value;
                    AjouteHistoriqueModification("private_sColCode");
                }
            }
        }

        public int iType
        {
            get
            {
                return private_iType;
            }
            set
            {
                if (value != private_iType)
                {
                    private_iType = value;
                    AjouteHistoriqueModification("private_iType");
                }
            }
        }

        public int iComposant
        {
            get
            {
                return private_iComposant;
            }
            set
            {
                // Only a real change of the component value is passed on to
                // AjouteHistoriqueModification; ints need no normalizing.
                if (value != private_iComposant)
                {
                    private_iComposant = value;
                    AjouteHistoriqueModification("private_iComposant");
                }
            }
        }

        public bool bDefaut
        {
            get
            {
                return private_bDefaut;
            }
            set
            {
                if (value != private_bDefaut)
                {
                    private_bDefaut = value;
                    AjouteHistoriqueModification("private_bDefaut");
                }
            }
        }
    }
}
