/*
 * Maps one MODELE_MISSION_TYPE row, a text code and a label, onto a record object. Each setter
 * turns null into "", ignores values equal to the current one, cuts to the declared length and
 * then passes the private field's name to AjouteHistoriqueModification. getTypeBRIDATOTable names
 * BRIDATOTableModele_mission_type, whose getTypeEnregistrement points back to this class.
 */
using BRIDATO;
using BRIDATO.SQL;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    #region Enregistrement BRIDATOEnrModele_mission_type
    [BRIDATOAttributTableBdd("MODELE_MISSION_TYPE", false, false)]
    public class BRIDATOEnrModele_mission_type : BRIDATOEnr
    {
        public BRIDATOEnrModele_mission_type()
            : base()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableModele_mission_type);
        }

        public override string ToString()
        {
            // Returns the code text; it cannot be null through the properties, because the setter
            // stores "" in place of null.
            return private_sCode.ToString();
        }
        #region Variables privees Modele_mission_types
        /// <summary>
        /// The code is the only column here whose second attribute argument is true.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODMISSTY_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 7, 10)]
        private string private_sCode = "";
        [BRIDATOAttributRubriqueBdd("MODMISSTY_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 93, 255)]
        private string private_sLibelle = "";
        #endregion
        #region Accesseurs Modele_mission_types
        public string sCode
        {
            get { return private_sCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sCode)
                {
                    // Codes longer than 10 characters are stored as their first 10; the equality
                    // test runs first, on the full input.
                    if (value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sCode = value;
                    AjouteHistoriqueModification("private_sCode");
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
                    // This label allows 255 characters, more than the 50 used for labels in the
                    // other records here; a 300-character value keeps its first 255.
                    if (value.Length > 255)
                        value = value.Substring(0, 255);
                    private_sLibelle = value;
                    AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
        #endregion

    }
    #endregion
}
