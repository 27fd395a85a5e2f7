/*
 * Maps one MODELE_HONORAIRE_TYPE row, a text code and a label, onto a record object. Both setters
 * turn null into "", skip unchanged values, cut to the declared length and pass the private
 * field's name to AjouteHistoriqueModification. getTypeBRIDATOTable names
 * BRIDATOTableModele_honoraire_type, whose getTypeEnregistrement returns this class.
 */
using BRIDATO;
using BRIDATO.SQL;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    #region Enregistrement BRIDATOEnrModele_honoraire_type
    [BRIDATOAttributTableBdd("MODELE_HONORAIRE_TYPE", false, false)]
    public class BRIDATOEnrModele_honoraire_type : BRIDATOEnr
    {
        public BRIDATOEnrModele_honoraire_type()
            : base()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableModele_honoraire_type);
        }

        public override string ToString()
        {
            // The code text is returned as is; it is never null through the properties, since the
            // field starts as "" and null inputs become "".
            return private_sCode.ToString();
        }
        #region Variables privees Modele_honoraire_types
        /// <summary>
        /// The code is the only column here whose second attribute argument is true.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MODHONOTY_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 550, 10)]
        private string private_sCode = "";
        [BRIDATOAttributRubriqueBdd("MODHONOTY_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 550, 50)]
        private string private_sLibelle = "";
        #endregion
        #region Accesseurs Modele_honoraire_types
        public string sCode
        {
            get { return private_sCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sCode)
                {
                    // A code over 10 characters keeps its first 10, matching the length on
                    // MODHONOTY_CODE.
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
                    // Labels are cut to 50 characters, the length declared on MODHONOTY_LIBELLE.
                    if (value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sLibelle = value;
                    AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
        #endregion

    }
    #endregion
}
