/*
 * Maps COEF_COL rows to BRIDATOEnrCoef_col records and pairs that record type with its table class
 * BRIDATOTableCoef_col, each returning the other's Type. Callers change values through the public
 * properties. Each setter calls AjouteHistoriqueModification with the private field name only when
 * the value really differs. Text is normalised or checked before it is stored.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;

namespace BRIDATO.DiaClient.Gestion
{
  internal class BRIDATOTableCoef_col : BRIDATOTable<BRIDATOEnrCoef_col>
  {
    /// <summary>
    /// A one-argument call binds to this constructor rather than the internal one with the optional
    /// flag, and both give barchive false in that case.
    /// </summary>
    public BRIDATOTableCoef_col(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
    {
    }

    internal BRIDATOTableCoef_col(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
    {
    }

    protected override Type getTypeEnregistrement()
    {
      return typeof(BRIDATOEnrCoef_col);
    }
  }

  [BRIDATOAttributTableBdd("COEF_COL", false, false)]
  public class BRIDATOEnrCoef_col : BRIDATOEnr
  {
    public BRIDATOEnrCoef_col() : base()
    {
    }

    #region Attribut_BDD

    [BRIDATOAttributRubriqueBdd("COEF_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 32, 0)]
    private long private_idId = 0;

    [BRIDATOAttributRubriqueBdd("COEF_R_MONTANT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 33, 0)]
    private double private_rMontant = 0;

    [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 32, 10)]
    private string private_sCol = "";

    /// <summary>
    /// The date is kept as a string, not a DateTime, and its format is checked only in the dDate
    /// setter.
    /// </summary>
    [BRIDATOAttributRubriqueBdd("COEF_DATE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 32, 8)]
    private string private_dDate = "";

    #endregion Attribut_BDD

    #region getTypeBRIDATOTable

    public override Type getTypeBRIDATOTable()
    {
      return typeof(BRIDATOTableCoef_col);
    }

    #endregion getTypeBRIDATOTable

    #region ToString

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

    public string sCol
    {
      get { return private_sCol; }
      set
      {
        // Null and empty both become "", so the getter never returns null. The 10-character cut
        // runs after the comparison: if "ABCDEFGHIJ" is stored, "ABCDEFGHIJKL" still differs, is
        // cut back to "ABCDEFGHIJ" and is logged as a change.
        if (string.IsNullOrEmpty(value)) { value = ""; }
        if (value != private_sCol)
        {
          if (!string.IsNullOrEmpty(value) && value.Length > 10) { value = value.Substring(0, 10); }
          private_sCol = value;
          AjouteHistoriqueModification("private_sCol");
        }
      }
    }

    public double rMontant
    {
      get { return private_rMontant; }
      set { if (value != private_rMontant) { private_rMontant = value; AjouteHistoriqueModification("private_rMontant"); } }
    }

    public string dDate
    {
      get { return private_dDate; }
      set
      {
        if (string.IsNullOrEmpty(value)) { value = ""; }
        if (value != private_dDate)
        {
          // An empty value clears the date. A non-empty value that fails the Ptet format throws
          // before assignment, so neither the field nor the history changes.
          if (!string.IsNullOrEmpty(value) && !BRIDATODate.DateValide(value, BRIDATODate.Format.Ptet)) { throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de valeur du coefficient) "); }
          private_dDate = value;
          AjouteHistoriqueModification("private_dDate");
        }
      }
    }

    #endregion Attribut_Externe
  }
}
