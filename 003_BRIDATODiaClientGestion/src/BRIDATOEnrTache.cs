/*
 * Represents one row of the TACHE table as an object whose private fields are bound to columns by
 * attributes and exposed through properties. Each string setter turns null into an empty string
 * and truncates text to the length given as the last attribute argument. Every setter calls
 * AjouteHistoriqueModification with the field name only when the value differs, so the inherited
 * change history lists just the fields that were touched. The two hex properties derive colour
 * strings from the stored integers, and getTypeBRIDATOTable ties the record to its table class.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{    
#pragma warning disable 1591
	[BRIDATOAttributTableBdd("TACHE", false, false)]
	public class BRIDATOEnrTache : BRIDATOEnr
	{
		#region Déclaration des variables					
        
		/// <summary>
		/// Only field here whose second attribute argument is true; its last argument, 10, is the
		/// same cut-off the sCode setter applies.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("TACHE_CODE", true, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 6, 10)]
		private string private_sCode = "";

		[BRIDATOAttributRubriqueBdd("TACHE_LIBELLE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 6, 50)]
		private string private_sLibelle = "";

		[BRIDATOAttributRubriqueBdd("TACHE_I_TYPE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 6, 0)]
		private int private_iType = 0;

		[BRIDATOAttributRubriqueBdd("TACHE_I_COULEURFOND", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 6, 0)]
		private int private_iCouleurfond = 0;

		[BRIDATOAttributRubriqueBdd("TACHE_I_COULEURTEXTE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 6, 0)]
		private int private_iCouleurtexte = 0;

		[BRIDATOAttributRubriqueBdd("TACHE_LIB_COURT", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 7, 1)]
		private string private_sLibCourt = "";

		[BRIDATOAttributRubriqueBdd("TACHE_I_EXERCICE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 1000, 0)]
		private int private_iExercice = 0;

		[BRIDATOAttributRubriqueBdd("MOTIFABS_CODE_PAIE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 271, 10)]
		private string private_sMotifabsPaie = "";

		[BRIDATOAttributRubriqueBdd("MISS_CODE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 1000, 10)]
		private string private_sMiss = "";

		[BRIDATOAttributRubriqueBdd("PREST_CODE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 1000, 10)]
		private string private_sPrest = "";

        /// <summary>
        /// Builds "#" plus six hex digits from iCouleurfond, with the byte order reversed so the
        /// integer's low byte comes first.
        /// </summary>
        public string sCouleurfondHexa
        {
            get
            {
                // "X6" pads to at least six uppercase hex digits, e.g. 255 gives "0000FF";
                // negative values or values above 0xFFFFFF give longer strings, and the substrings
                // then read the leading six digits.
                string coulHexaRGBfond =  iCouleurfond.ToString("X6");
                // Swaps the first and last digit pairs: "0000FF" becomes "FF0000", so 255 returns
                // "#FF0000".
                coulHexaRGBfond = coulHexaRGBfond.Substring(4, 2) + coulHexaRGBfond.Substring(2, 2) + coulHexaRGBfond.Substring(0, 2);
                return "#" + coulHexaRGBfond;
            }
        }

        /// <summary>
        /// Same conversion as sCouleurfondHexa, applied to iCouleurtexte; e.g. 0x00FF80 formats as
        /// "00FF80" and returns "#80FF00".
        /// </summary>
        public string sCouleurtexteHexa
        {
            get
            {
                string coulHexaRGBtext = iCouleurtexte.ToString("X6");
                coulHexaRGBtext = coulHexaRGBtext.Substring(4, 2) + coulHexaRGBtext.Substring(2, 2) + coulHexaRGBtext.Substring(0, 2);
                return "#" + coulHexaRGBtext;
            }
        }

		#endregion 	// Déclaration des variables		


        #region Constructeurs / Destructeur

        public BRIDATOEnrTache() { }

        /// <summary>
        /// Overrides the base member so the base class can map this record type to
        /// BRIDATOTableTache.
        /// </summary>
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableTache); }
        
        /// <summary>
        /// A task displays as its code alone; an unset record gives an empty string.
        /// </summary>
        public override string ToString()
        {
            return private_sCode.ToString();
        }

        #endregion

        public string sCode
		{
            get { return private_sCode; }
            set
            {
                // Null and "" both become "", so the field never holds null and clearing an
                // already empty code records nothing.
                if (string.IsNullOrEmpty(value)) value = "";
                // Equality is tested before truncation, so assigning a longer string whose first
                // ten characters equal the stored code still rewrites it and records a change.
                if (value != private_sCode)
				{
                    // Cut-off matches the 10 in the field attribute; e.g. "ABCDEFGHIJK" is stored
                    // as "ABCDEFGHIJ".
                    if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10);
                    private_sCode = value;
                    // The history gets the field name, not the column name, so renaming a field
                    // means updating this string too.
                    AjouteHistoriqueModification("private_sCode");
                }
            }
        }
		
		public string sLibelle
		{
            get { return private_sLibelle; }
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sLibelle)
				{
                    // Fifty characters, matching the last argument on TACHE_LIBELLE.
                    if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50);
                    private_sLibelle = value;
                    AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
		
		/// <summary>
		/// Integer setters have no range check; any value, negatives included, is stored and logged
		/// when it differs.
		/// </summary>
		public int iType
		{
            get { return private_iType; }
            set
            {
                if (value != private_iType)
				{
                    private_iType = value;
                    AjouteHistoriqueModification("private_iType");
                }
            }
        }
		
		public int iCouleurfond
		{
            get { return private_iCouleurfond; }
            set
            {
                if (value != private_iCouleurfond)
				{
                    private_iCouleurfond = value;
                    AjouteHistoriqueModification("private_iCouleurfond");
                }
            }
        }
		
		public int iCouleurtexte
		{
            get { return private_iCouleurtexte; }
            set
            {
                if (value != private_iCouleurtexte)
				{
                    private_iCouleurtexte = value;
                    AjouteHistoriqueModification("private_iCouleurtexte");
                }
            }
        }
		
		public string sLibCourt
		{
            get { return private_sLibCourt; }
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sLibCourt)
				{
                    // Keeps a single character: "Absence" is stored as "A".
                    if (!string.IsNullOrEmpty(value) && value.Length > 1) value = value.Substring(0, 1);
                    private_sLibCourt = value;
                    AjouteHistoriqueModification("private_sLibCourt");
                }
            }
        }
		
		public string sMotifabsPaie
		{
            get { return private_sMotifabsPaie; }
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sMotifabsPaie)
				{
                    if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10);
                    private_sMotifabsPaie = value;
                    AjouteHistoriqueModification("private_sMotifabsPaie");
                }
            }
        }
		
		public string sMiss
		{
            get { return private_sMiss; }
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sMiss)
				{
                    if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10);
                    private_sMiss = value;
                    AjouteHistoriqueModification("private_sMiss");
                }
            }
        }
		
		public string sPrest
		{
            get { return private_sPrest; }
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sPrest)
				{
                    if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10);
                    private_sPrest = value;
                    AjouteHistoriqueModification("private_sPrest");
                }
            }
        }	
		
		public int iExercice
		{
            get { return private_iExercice; }
            set
            {
                if (value != private_iExercice)
				{
                    private_iExercice = value;
                    AjouteHistoriqueModification("private_iExercice");
                }
            }
        }
	}
#pragma warning restore 1591
}
