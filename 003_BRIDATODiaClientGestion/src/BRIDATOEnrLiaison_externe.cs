/*
 * Holds one row linking an internal value to a value in an external system. Two int codes give the
 * internal table and the external system, text fields hold the internal value, the external column
 * and the external value, and two DateTime fields hold timestamps. Every setter stores a value
 * only when it differs from the current one and then records the field name with
 * AjouteHistoriqueModification. String setters first turn null into "" and cut the text to the
 * length given as the last argument of the field's attribute, which is 50, 100 or 65536 here.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Lien entre une valeur interne (table BRIDATOEnumLiaisonExtTable) et une valeur d'un système externe
    /// (BRIDATOEnumLiaisonExtType) : table LIAISON_EXTERNE.
    /// </summary>
    [BRIDATOAttributTableBdd("LIAISON_EXTERNE", false, false)]
    public class BRIDATOEnrLiaison_externe : BRIDATOEnr
    {
        /// <summary>
        /// Identifier field; among this class's fields, only this attribute passes true as its
        /// second argument, and its value is 0 until one is assigned.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("LEXT_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("LEXT_I_TABLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iTable;
        [BRIDATOAttributRubriqueBdd("LEXT_I_TYPE_EXT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iTypeExt;
        [BRIDATOAttributRubriqueBdd("LEXT_RUBRIQUE_EXT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 50)]
        private string private_sRubriqueExt = "";
        [BRIDATOAttributRubriqueBdd("LEXT_VALEUR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 100)]
        private string private_sValeur = "";
        /// <summary>
        /// This field's limit of 65536 is far larger than the other columns' limits. The attribute
        /// argument and the setter limit must be changed together.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("LEXT_VALEUR_EXT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 65536)]
        private string private_sValeurExt = "";
        /// <summary>
        /// A DateTime field starts at DateTime.MinValue, not null, so a record that was never
        /// stamped shows that minimum date instead of an empty value.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("LEXT_TIMESTP_MODIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private DateTime private_timestpModif;
        [BRIDATOAttributRubriqueBdd("LEXT_TIMESTP_SYNCHRO_EXT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private DateTime private_timestpSynchroExt;

        public BRIDATOEnrLiaison_externe()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableLiaison_externe);
        }

        public override string ToString()
        {
            // Shows only the identifier, so the table code, system code and values do not appear
            // in the text.
            return private_idId.ToString();
        }

        /// <summary>Identifiant du lien</summary>
        public long idId
        {
            get { return private_idId; }
            set
            {
                if (value != private_idId)
                {
                    private_idId = value;
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        /// <summary>Table de la valeur interne (BRIDATOEnumLiaisonExtTable)</summary>
        public int iTable
        {
            get { return private_iTable; }
            set
            {
                // The table code is stored as any int, with no check against a list of allowed
                // values.
                if (value != private_iTable)
                {
                    private_iTable = value;
                    AjouteHistoriqueModification("private_iTable");
                }
            }
        }
        /// <summary>Système externe (BRIDATOEnumLiaisonExtType)</summary>
        public int iTypeExt
        {
            get { return private_iTypeExt; }
            set
            {
                if (value != private_iTypeExt)
                {
                    private_iTypeExt = value;
                    AjouteHistoriqueModification("private_iTypeExt");
                }
            }
        }
        /// <summary>Rubrique externe</summary>
        public string sRubriqueExt
        {
            get { return private_sRubriqueExt; }
            set
            {
                if (value == null) value = "";
                // The external column name keeps its first 50 characters, so a 60-character name
                // is stored in truncated form.
                if (value.Length > 50) value = value.Substring(0, 50);
                if (value != private_sRubriqueExt)
                {
                    private_sRubriqueExt = value;
                    AjouteHistoriqueModification("private_sRubriqueExt");
                }
            }
        }
        /// <summary>Valeur interne</summary>
        public string sValeur
        {
            get { return private_sValeur; }
            set
            {
                if (value == null) value = "";
                // Cut to 100 characters, so two internal values that differ only after the 100th
                // character are stored as equal text.
                if (value.Length > 100) value = value.Substring(0, 100);
                if (value != private_sValeur)
                {
                    private_sValeur = value;
                    AjouteHistoriqueModification("private_sValeur");
                }
            }
        }
        /// <summary>Valeur externe (jetons compris)</summary>
        public string sValeurExt
        {
            get { return private_sValeurExt; }
            set
            {
                if (value == null) value = "";
                // Text over 65536 characters keeps its first 65536, and the setter compares that
                // truncated text with the stored value.
                if (value.Length > 65536) value = value.Substring(0, 65536);
                if (value != private_sValeurExt)
                {
                    private_sValeurExt = value;
                    AjouteHistoriqueModification("private_sValeurExt");
                }
            }
        }
        /// <summary>Horodatage de la dernière modification</summary>
        public DateTime timestpModif
        {
            get { return private_timestpModif; }
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so changing a value only
                // from local to UTC at the same tick count records no change.
                if (value != private_timestpModif)
                {
                    private_timestpModif = value;
                    AjouteHistoriqueModification("private_timestpModif");
                }
            }
        }
        /// <summary>Horodatage de la dernière synchronisation externe</summary>
        public DateTime timestpSynchroExt
        {
            get { return private_timestpSynchroExt; }
            set
            {
                // Follows the same rule as timestpModif, and the two timestamps are tracked
                // separately; setting one never updates the other.
                if (value != private_timestpSynchroExt)
                {
                    private_timestpSynchroExt = value;
                    AjouteHistoriqueModification("private_timestpSynchroExt");
                }
            }
        }
    }
}
