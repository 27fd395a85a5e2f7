/*
 * Maps TARIF_PRC rows to BRIDATOEnrTarif_prc records in the same way, with BRIDATOTableTarif_prc
 * as the table type and the two classes naming each other by Type. The record exposes an id, a
 * decimal price, a COL_CODE value and a date through setters that log only real changes.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;

namespace BRIDATO.DiaClient.Gestion
{
  internal class BRIDATOTableTarif_prc : BRIDATOTable<BRIDATOEnrTarif_prc>
  {
    public BRIDATOTableTarif_prc(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
    {
    }

    internal BRIDATOTableTarif_prc(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
    {
    }

    protected override Type getTypeEnregistrement()
    {
      return typeof(BRIDATOEnrTarif_prc);
    }
  }

  [BRIDATOAttributTableBdd("TARIF_PRC", false, false)]
  public class BRIDATOEnrTarif_prc : BRIDATOEnr
  {
    public BRIDATOEnrTarif_prc() : base()
    {
    }

    #region Attribut_BDD

    [BRIDATOAttributRubriqueBdd("TPRC_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 0)]
    private long private_idId = 0;

    /// <summary>
    /// The price is decimal, so the != test in rPrc compares numeric values exactly; 1.50m and 1.5m
    /// count as equal and log nothing.
    /// </summary>
    [BRIDATOAttributRubriqueBdd("TPRC_M_PRC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 0)]
    private decimal private_rPrc = 0;

    [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 20, 10)]
    private string private_sCol = "";

    [BRIDATOAttributRubriqueBdd("TPRC_DATE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 1, 8)]
    private string private_dDate = "";


    #endregion Attribut_BDD

    #region getTypeBRIDATOTable

    public override Type getTypeBRIDATOTable()
    {
      return typeof(BRIDATOTableTarif_prc);
    }

    #endregion getTypeBRIDATOTable

    #region ToString

    /// <summary>
    /// Returns only the id as text; for example, id 42 gives "42" and a record still holding the
    /// default id gives "0".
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
      // The string passed to AjouteHistoriqueModification names the private field, not the
      // property or the column.
      set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } }
    }

    public string sCol
    {
      get { return private_sCol; }
      set
      {
        // Null becomes "", then values longer than 10 characters are cut to their first 10; a
        // value of exactly 10 characters is stored whole.
        if (string.IsNullOrEmpty(value)) { value = ""; }
        if (value != private_sCol)
        {
          if (!string.IsNullOrEmpty(value) && value.Length > 10) { value = value.Substring(0, 10); }
          private_sCol = value;
          AjouteHistoriqueModification("private_sCol");
        }
      }
    }

    public string dDate
    {
      get { return private_dDate; }
      set
      {
        if (string.IsNullOrEmpty(value)) { value = ""; }
        if (value != private_dDate)
        {
          // A rejected date throws before assignment, so the previous date and the history stay as
          // they were; "" skips the check and clears the date.
          if (!string.IsNullOrEmpty(value) && !BRIDATODate.DateValide(value, BRIDATODate.Format.Ptet)) { throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de Valeur du Prix) "); }
          private_dDate = value;
          AjouteHistoriqueModification("private_dDate");
        }
      }
    }

    public decimal rPrc
    {
      get { return private_rPrc; }
      set { if (value != private_rPrc) { private_rPrc = value; AjouteHistoriqueModification("private_rPrc"); } }
    }

    #endregion Attribut_Externe
  }
}
