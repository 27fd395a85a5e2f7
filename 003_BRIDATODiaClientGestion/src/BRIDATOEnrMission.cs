/*
 * Holds one row of the MISSION table, with each private field mapped to a column by an attribute
 * and a foreign-key link to an address record. Every property setter compares the new value with
 * the stored one, and only when they differ does it store the value and call
 * AjouteHistoriqueModification with the private field's name. String setters also turn null into
 * "" and then either cut the text to the column length or, for the three date properties, reject
 * text that is not a valid JJMMAAAA date. Rules that span fields are applied by
 * BRIDATOTableMission when the record is saved.
 */
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    #region SQL
    [BRIDATOAttributTableBdd("MISSION", bARCHIVE: false, bTRACELOG: false)]
    public class BRIDATOEnrMission : BRIDATO.SQL.BRIDATOEnr
    {
        #region private_variables
        /// <summary>
        /// MISS_ID is the only field whose second attribute argument is true. BRIDATOTableMission
        /// compares this value to tell whether a duplicate mission code belongs to another mission.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISS_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 1, 0)]
        private long private_idId;
        /// <summary>
        /// The link is named "adresses" and joins MISSION.ADR_ID to ADRESSE.ADR_ID.
        /// BRIDATOTableMission.adresses reads the link by that name, so the two strings must stay
        /// identical. Saving throws when this field is null.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("adresses", "MISSION.ADR_ID", "ADRESSE.ADR_ID", 1, 1)]
        private BRIDATO.DiaClient.Gestion.BRIDATOEnrAdresse private_oAdresse;
        [BRIDATOAttributRubriqueBdd("MISS_I_ORDRE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 1, 0)]
        private int private_iOrdre;
        /// <summary>
        /// Saving replaces any value outside BRIDATOEnumMissionEtat with _ENCOURS. A _TERMINE state
        /// also requires dDateTermine to be set.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISS_I_ETAT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 400, 0)]
        private int private_iEtat;
        /// <summary>
        /// Saving replaces any value outside BRIDATOEnumMissionType with _RECONDUCTIBLE.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISS_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 1, 0)]
        private int private_iType;
        /// <summary>
        /// For string fields, the last attribute argument equals the length the matching setter
        /// truncates to, here 10. Keep the two in step when a column size changes.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISS_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 1, 10)]
        private string private_sCode = "";
        [BRIDATOAttributRubriqueBdd("MISS_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 93, 255)]
        private string private_sLibelle = "";
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 1, 10)]
        private string private_sColCode = "";
        [BRIDATOAttributRubriqueBdd("EXO_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 1, 10)]
        private string private_sExoCode = "";
        /// <summary>
        /// Dates are kept as text in the JJMMAAAA form checked by the setters, and "" means no
        /// date. Saving fills an empty start or end date from the fiscal period and refuses a start
        /// date later than the end date.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISS_DATE_DEB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 1, 8)]
        private string private_dDateDeb = "";
        [BRIDATOAttributRubriqueBdd("MISS_DATE_FIN", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 1, 8)]
        private string private_dDateFin = "";
        /// <summary>
        /// Saving clears this field whenever the state is not _TERMINE.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISS_DATE_TERMINE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 1, 8)]
        private string private_dDateTermine = "";
        [BRIDATOAttributRubriqueBdd("PREST_CODE_FACTURE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 1, 10)]
        private string private_sPrestCodeFacture = "";
        [BRIDATOAttributRubriqueBdd("MISS_MEMO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 15, 65536)]
        private string private_s = "";
        [BRIDATOAttributRubriqueBdd("MISS_B_REGROUP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 40, 0)]
        private bool private_bRegroup;
        [BRIDATOAttributRubriqueBdd("MISS_TEXTE1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 150, 50)]
        private string private_sTexte1 = "";
        [BRIDATOAttributRubriqueBdd("MISS_TEXTE2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 150, 50)]
        private string private_sTexte2 = "";
        /// <summary>
        /// This is the only field declared with ACDSQLConst.dateheure; its setter compares the
        /// DateTime values directly.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISS_TIMESTP_PSYNC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.dateheure, true, false, 450, 0)]
        private DateTime private_timestpPsync;
        [BRIDATOAttributRubriqueBdd("MISSLST_CODE_1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 700, 20)]
        private string private_sMisslstCode1 = "";
        [BRIDATOAttributRubriqueBdd("MISSLST_CODE_2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 700, 20)]
        private string private_sMisslstCode2 = "";
        [BRIDATOAttributRubriqueBdd("MISSLST_CODE_3", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.entier, true, false, 700, 20)]
        private string private_sMisslstCode3 = "";
 
        #endregion
        public BRIDATOEnrMission() : base() { }
        /// <summary>
        /// Tells the base record which table class handles it, so queries and saves for this record
        /// go through BRIDATOTableMission.
        /// </summary>
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableMission); }
        public override string ToString()
        {
            // Returns only the identifier, so two missions with the same id print the same text
            // even when other fields differ.
            return private_idId.ToString();
        }
        #region accesseurs
        public Int64 idId { get { return private_idId; } set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } } }
        /// <summary>
        /// Truncation happens after the equality test. With "ABCDEFGHIJ" stored, assigning
        /// "ABCDEFGHIJK" passes the test, is cut back to "ABCDEFGHIJ" and is still logged as a
        /// modification. Saving requires a non-empty code. When the code is modified and the
        /// MISS_CODE_UNIQUE parameter is on, saving also rejects a code already used by another
        /// mission of the same address and fiscal period.
        /// </summary>
        public string sCode { get { return private_sCode; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_sCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) { value = value.Substring(0, 10); } private_sCode = value; AjouteHistoriqueModification("private_sCode"); } } }
        /// <summary>
        /// Saving reads oAdresse.idId to look up the fiscal period, so the address must carry its
        /// identifier before the mission is saved.
        /// </summary>
        public BRIDATOEnrAdresse oAdresse { get { return private_oAdresse; } set { if (value != private_oAdresse) { private_oAdresse = value; AjouteHistoriqueModification("private_oAdresse"); } } }
        public int iOrdre { get { return private_iOrdre; } set { if (value != private_iOrdre) { private_iOrdre = value; AjouteHistoriqueModification("private_iOrdre"); } } }
        public string sLibelle { get { return private_sLibelle; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_sLibelle) { if (!string.IsNullOrEmpty(value) && value.Length > 255) { value = value.Substring(0, 255); } private_sLibelle = value; AjouteHistoriqueModification("private_sLibelle"); } } }
        /// <summary>
        /// At save time a non-empty code must match an existing collaborator row; "" skips that
        /// check.
        /// </summary>
        public string sColCode { get { return private_sColCode; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_sColCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) { value = value.Substring(0, 10); } private_sColCode = value; AjouteHistoriqueModification("private_sColCode"); } } }
        /// <summary>
        /// When this is empty at save time, the current fiscal period of the address is looked up
        /// and its code is written here. Otherwise the named period must exist. In both cases the
        /// period must not be closed.
        /// </summary>
        public string sExoCode { get { return private_sExoCode; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_sExoCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) { value = value.Substring(0, 10); } private_sExoCode = value; AjouteHistoriqueModification("private_sExoCode"); } } }
        public int iEtat { get { return private_iEtat; } set { if (value != private_iEtat) { private_iEtat = value; AjouteHistoriqueModification("private_iEtat"); } } }
        public int iType { get { return private_iType; } set { if (value != private_iType) { private_iType = value; AjouteHistoriqueModification("private_iType"); } } }
        /// <summary>
        /// Null or "" clears the date without validation. Any other text that DateValide rejects
        /// throws BRIDATOEnrExceptionDateInvalide before anything is stored, so the old value and
        /// the change history stay as they were.
        /// </summary>
        public string dDateDeb { get { return private_dDateDeb; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_dDateDeb) { if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.JJMMAAAA)) { throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Début de la mission) "); } private_dDateDeb = value; AjouteHistoriqueModification("private_dDateDeb"); } } }
        public string dDateFin { get { return private_dDateFin; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_dDateFin) { if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.JJMMAAAA)) { throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Fin de la mission) "); } private_dDateFin = value; AjouteHistoriqueModification("private_dDateFin"); } } }
        /// <summary>
        /// Same check as the start date. Saving overwrites this value with "" unless the state is
        /// _TERMINE, so set the state before relying on this date.
        /// </summary>
        public string dDateTermine { get { return private_dDateTermine; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_dDateTermine) { if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.JJMMAAAA)) { throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de fin des travaux sur la mission) "); } private_dDateTermine = value; AjouteHistoriqueModification("private_dDateTermine"); } } }
        /// <summary>
        /// At save time a non-empty value must match an existing prestation row, or the save
        /// throws.
        /// </summary>
        public string sPrestCodeFacture { get { return private_sPrestCodeFacture; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_sPrestCodeFacture) { if (!string.IsNullOrEmpty(value) && value.Length > 10) { value = value.Substring(0, 10); } private_sPrestCodeFacture = value; AjouteHistoriqueModification("private_sPrestCodeFacture"); } } }
        /// <summary>
        /// The 65536-character limit matches the last argument of the MISS_MEMO attribute.
        /// </summary>
        public string s { get { return private_s; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_s) { if (!string.IsNullOrEmpty(value) && value.Length > 65536) { value = value.Substring(0, 65536); } private_s = value; AjouteHistoriqueModification("private_s"); } } }
        public bool bRegroup { get { return private_bRegroup; } set { if (value != private_bRegroup) { private_bRegroup = value; AjouteHistoriqueModification("private_bRegroup"); } } }
        /// <summary>
        /// Cut to 50 characters, so a 60-character text keeps its first 50.
        /// </summary>
        public string sTexte1 { get { return private_sTexte1; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_sTexte1) { if (!string.IsNullOrEmpty(value) && value.Length > 50) { value = value.Substring(0, 50); } private_sTexte1 = value; AjouteHistoriqueModification("private_sTexte1"); } } }
        public string sTexte2 { get { return private_sTexte2; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_sTexte2) { if (!string.IsNullOrEmpty(value) && value.Length > 50) { value = value.Substring(0, 50); } private_sTexte2 = value; AjouteHistoriqueModification("private_sTexte2"); } } }
        public System.DateTime timestpPsync { get { return private_timestpPsync; } set { if (value != private_timestpPsync) { private_timestpPsync = value; AjouteHistoriqueModification("private_timestpPsync"); } } }
        /// <summary>
        /// The three MISSLST codes share the same pattern and a 20-character limit, matching their
        /// column attributes.
        /// </summary>
        public string sMisslstCode1 { get { return private_sMisslstCode1; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_sMisslstCode1) { if (!string.IsNullOrEmpty(value) && value.Length > 20) { value = value.Substring(0, 20); } private_sMisslstCode1 = value; AjouteHistoriqueModification("private_sMisslstCode1"); } } }
        public string sMisslstCode2 { get { return private_sMisslstCode2; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_sMisslstCode2) { if (!string.IsNullOrEmpty(value) && value.Length > 20) { value = value.Substring(0, 20); } private_sMisslstCode2 = value; AjouteHistoriqueModification("private_sMisslstCode2"); } } }
        public string sMisslstCode3 { get { return private_sMisslstCode3; } set { if (string.IsNullOrEmpty(value)) { value = ""; } if (value != private_sMisslstCode3) { if (!string.IsNullOrEmpty(value) && value.Length > 20) { value = value.Substring(0, 20); } private_sMisslstCode3 = value; AjouteHistoriqueModification("private_sMisslstCode3"); } } }
        #endregion
    }
    #endregion
}
