/*
 * Maps TARIF_PVTC rows to BRIDATOEnrTarif_pvtc records, with BRIDATOTableTarif_pvtc as the
 * matching table type, and each side returns the other's Type. The record holds an id, an int
 * level value, a validity date, a decimal amount, two long ids and several short codes. Every
 * setter compares against the stored value first and only then calls AjouteHistoriqueModification
 * with the private field name, so assigning an unchanged value leaves the history alone. The code
 * setters share one rule: null becomes "" and text over 10 characters is cut to 10.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;

namespace BRIDATO.DiaClient.Gestion
{
  internal class BRIDATOTableTarif_pvtc : BRIDATOTable<BRIDATOEnrTarif_pvtc>
  {
    public BRIDATOTableTarif_pvtc(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
    {
    }

    /// <summary>
    /// When barchive is left out, this constructor gives the same result as the public one. Passing
    /// true is the only way to build the table with that flag set, and only from inside the
    /// assembly.
    /// </summary>
    internal BRIDATOTableTarif_pvtc(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
    {
    }

    /// <summary>
    /// Returns the same record type that is given as BRIDATOTable's generic argument.
    /// </summary>
    protected override Type getTypeEnregistrement()
    {
      return typeof(BRIDATOEnrTarif_pvtc);
    }
  }

  [BRIDATOAttributTableBdd("TARIF_PVTC", false, false)]
  public class BRIDATOEnrTarif_pvtc : BRIDATOEnr
  {
    public BRIDATOEnrTarif_pvtc() : base()
    {
    }

    #region Attribut_BDD

    [BRIDATOAttributRubriqueBdd("TPVTC_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 0)]
    private long private_idId = 0;

    /// <summary>
    /// Mapped to TPVTC_INIVEAU and typed int, unlike the long id fields; its setter applies no
    /// range check, so zero or negative values are stored as given.
    /// </summary>
    [BRIDATOAttributRubriqueBdd("TPVTC_INIVEAU", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 0)]
    private int private_iIniveau = 0;

    [BRIDATOAttributRubriqueBdd("TPVTC_DATE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 8)]
    private string private_dDate = "";

    [BRIDATOAttributRubriqueBdd("TPVTC_M", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 0)]
    private decimal private_rM = 0;

    [BRIDATOAttributRubriqueBdd("FAMCOL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 10)]
    private string private_sFamcolCode = "";

    [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 10)]
    private string private_sColCode = "";

    /// <summary>
    /// ADR_ID and MISS_ID are plain long values with a default of 0, and nothing in this class
    /// checks them against other rows.
    /// </summary>
    [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 0)]
    private long private_idAdr = 0;

    [BRIDATOAttributRubriqueBdd("MISS_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 0)]
    private long private_idMiss = 0;

    [BRIDATOAttributRubriqueBdd("MISS_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 10)]
    private string private_sMissCode = "";

    [BRIDATOAttributRubriqueBdd("PREST_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 10)]
    private string private_sPrestCode = "";

    [BRIDATOAttributRubriqueBdd("EXO_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 10)]
    private string private_sExoCode = "";

    [BRIDATOAttributRubriqueBdd("TARIF_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 94, 10)]
    private string private_sTarifCode = "";

    #endregion Attribut_BDD

    #region getTypeBRIDATOTable

    /// <summary>
    /// Mirrors getTypeEnregistrement in the table class above, so the record and the table each
    /// name the other.
    /// </summary>
    public override Type getTypeBRIDATOTable()
    {
      return typeof(BRIDATOTableTarif_pvtc);
    }

    #endregion getTypeBRIDATOTable

    #region ToString

    /// <summary>
    /// Only the id is shown, so two records with different codes but the same id print alike, and a
    /// new record prints "0".
    /// </summary>
    public override string ToString()
    {
      return "" + private_idId;
    }

    #endregion ToString

    #region Attribut_Externe

    public long idId
    {
      get { return private_idId; }
      set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } }
    }

    public int iIniveau
    {
      get { return private_iIniveau; }
      set { if (value != private_iIniveau) { private_iIniveau = value; AjouteHistoriqueModification("private_iIniveau"); } }
    }

    public string dDate
    {
      get { return private_dDate; }
      set
      {
        if (string.IsNullOrEmpty(value)) { value = ""; }
        if (value != private_dDate)
        {
          // An empty date clears the field; any other value must be valid in the Ptet format or a
          // BRIDATOEnrExceptionDateInvalide is thrown before anything changes.
          if (!string.IsNullOrEmpty(value) && !BRIDATODate.DateValide(value, BRIDATODate.Format.Ptet)) { throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de validité) "); }
          private_dDate = value;
          AjouteHistoriqueModification("private_dDate");
        }
      }
    }

    public decimal rM
    {
      get { return private_rM; }
      // Decimal equality ignores trailing zeros, so setting 10.0m over a stored 10m records no
      // change.
      set { if (value != private_rM) { private_rM = value; AjouteHistoriqueModification("private_rM"); } }
    }

    public string sFamcolCode
    {
      get { return private_sFamcolCode; }
      set
      {
        if (string.IsNullOrEmpty(value)) { value = ""; }
        if (value != private_sFamcolCode)
        {
          // For example, "ABCDEFGHIJKL" is stored as "ABCDEFGHIJ". The cut comes after the
          // comparison, so if "ABCDEFGHIJ" is already stored, the setter still reassigns it and
          // logs a change.
          if (!string.IsNullOrEmpty(value) && value.Length > 10) { value = value.Substring(0, 10); }
          private_sFamcolCode = value;
          AjouteHistoriqueModification("private_sFamcolCode");
        }
      }
    }

    public string sColCode
    {
      get { return private_sColCode; }
      set
      {
        if (string.IsNullOrEmpty(value)) { value = ""; }
        if (value != private_sColCode)
        {
          if (!string.IsNullOrEmpty(value) && value.Length > 10) { value = value.Substring(0, 10); }
          private_sColCode = value;
          AjouteHistoriqueModification("private_sColCode");
        }
      }
    }

    public long idAdr
    {
      get { return private_idAdr; }
      set { if (value != private_idAdr) { private_idAdr = value; AjouteHistoriqueModification("private_idAdr"); } }
    }

    public long idMiss
    {
      get { return private_idMiss; }
      set { if (value != private_idMiss) { private_idMiss = value; AjouteHistoriqueModification("private_idMiss"); } }
    }

    public string sMissCode
    {
      get { return private_sMissCode; }
      set
      {
        if (string.IsNullOrEmpty(value)) { value = ""; }
        // sMissCode and idMiss are set independently; changing one does not update the other.
        if (value != private_sMissCode)
        {
          if (!string.IsNullOrEmpty(value) && value.Length > 10) { value = value.Substring(0, 10); }
          private_sMissCode = value;
          AjouteHistoriqueModification("private_sMissCode");
        }
      }
    }

    public string sPrestCode
    {
      get { return private_sPrestCode; }
      set
      {
        if (string.IsNullOrEmpty(value)) { value = ""; }
        if (value != private_sPrestCode)
        {
          if (!string.IsNullOrEmpty(value) && value.Length > 10) { value = value.Substring(0, 10); }
          private_sPrestCode = value;
          AjouteHistoriqueModification("private_sPrestCode");
        }
      }
    }

    public string sExoCode
    {
      get { return private_sExoCode; }
      set
      {
        if (string.IsNullOrEmpty(value)) { value = ""; }
        if (value != private_sExoCode)
        {
          if (!string.IsNullOrEmpty(value) && value.Length > 10) { value = value.Substring(0, 10); }
          private_sExoCode = value;
          AjouteHistoriqueModification("private_sExoCode");
        }
      }
    }

    public string sTarifCode
    {
      get { return private_sTarifCode; }
      set
      {
        // TARIF_CODE follows the same null-to-empty and 10-character rules as the other codes.
        if (string.IsNullOrEmpty(value)) { value = ""; }
        if (value != private_sTarifCode)
        {
          if (!string.IsNullOrEmpty(value) && value.Length > 10) { value = value.Substring(0, 10); }
          private_sTarifCode = value;
          AjouteHistoriqueModification("private_sTarifCode");
        }
      }
    }

    #endregion Attribut_Externe
  }
}
