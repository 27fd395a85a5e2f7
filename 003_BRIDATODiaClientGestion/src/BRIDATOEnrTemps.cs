/*
 * Maps one row of the TEMPS table to a record. Each private field carries the column it is read
 * from and written to, and each public property wraps one field. A setter first normalises the
 * value: null strings become empty and strings are cut to their column length. It then stores the
 * value and calls AjouteHistoriqueModification with the field's name, but only when the value
 * differs from the stored one. getTypeBRIDATOTable ties the record to BRIDATOTableTemps, and
 * ToString gives the id.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Saisie de temps (table TEMPS) ; les rubriques sont celles que filtre BRIDATOFiltreTemps.
    /// </summary>
    [BRIDATOAttributTableBdd("TEMPS", false, false)]
    public partial class BRIDATOEnrTemps : BRIDATOEnr
    {
        /// <summary>
        /// TEMPS_ID is the only column here whose second attribute argument is true, and its value
        /// is also what ToString returns.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("TEMPS_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;
        /// <summary>
        /// The date is kept as text. The last attribute argument, 8, equals the length the dDate
        /// setter cuts to, so the two must change together.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("TEMPS_DATE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 8)]
        private string private_dDate = "";
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 10)]
        private string private_sColCode = "";
        [BRIDATOAttributRubriqueBdd("TEMPS_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iType;
        [BRIDATOAttributRubriqueBdd("TEMPS_B_VALIDE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private bool private_bValide;
        [BRIDATOAttributRubriqueBdd("TEMPS_I_ETAT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iEtat;
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idAdr;
        [BRIDATOAttributRubriqueBdd("EXO_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 10)]
        private string private_sExoCode = "";
        [BRIDATOAttributRubriqueBdd("MISS_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idMiss;
        [BRIDATOAttributRubriqueBdd("TEMPS_M_FACTURE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private decimal private_rFacture;
        [BRIDATOAttributRubriqueBdd("LFACT_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idLfact;
        [BRIDATOAttributRubriqueBdd("BROU_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idBrou;
        [BRIDATOAttributRubriqueBdd("LBROU_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idLbrou;
        [BRIDATOAttributRubriqueBdd("PLA_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idPla;

        /// <summary>
        /// Fields start at their initialisers (empty strings, zero ids and amount, false for
        /// bValide), and no history entry is recorded for them.
        /// </summary>
        public BRIDATOEnrTemps()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            // Links this record type to its table class, BRIDATOTableTemps.
            return typeof(BRIDATOTableTemps);
        }

        public override string ToString()
        {
            // Returns the id as text, so a record whose id was never set gives "0".
            return private_idId.ToString();
        }

        /// <summary>Identifiant du temps</summary>
        public long idId
        {
            get { return private_idId; }
            set
            {
                // An equal value is ignored, so setting the same id again adds no history entry.
                if (value != private_idId)
                {
                    private_idId = value;
                    // The name passed is the private field's name, not the property or the
                    // TEMPS_ID column, as in every setter here.
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        /// <summary>Date (AAAAMMJJ)</summary>
        public string dDate
        {
            get { return private_dDate; }
            set
            {
                // Null and overlong input are normalised before the comparison: null becomes "",
                // and "ABCDEFGHIJ" becomes "ABCDEFGH".
                if (value == null) value = "";
                if (value.Length > 8) value = value.Substring(0, 8);
                // The comparison comes after normalisation, so setting null on an empty date
                // records nothing. The same holds for a longer string whose first eight characters
                // match the stored one.
                if (value != private_dDate)
                {
                    private_dDate = value;
                    AjouteHistoriqueModification("private_dDate");
                }
            }
        }
        /// <summary>Code du collaborateur</summary>
        public string sColCode
        {
            get { return private_sColCode; }
            set
            {
                if (value == null) value = "";
                // Cut to 10 characters, which matches the last argument of the COL_CODE attribute.
                if (value.Length > 10) value = value.Substring(0, 10);
                if (value != private_sColCode)
                {
                    private_sColCode = value;
                    AjouteHistoriqueModification("private_sColCode");
                }
            }
        }
        /// <summary>Type (BRIDATOEnumTempsType)</summary>
        public int iType
        {
            get { return private_iType; }
            set
            {
                // Any int is stored as given, and no range check is made here.
                if (value != private_iType)
                {
                    private_iType = value;
                    AjouteHistoriqueModification("private_iType");
                }
            }
        }
        /// <summary>Temps validé</summary>
        public bool bValide
        {
            get { return private_bValide; }
            set
            {
                if (value != private_bValide)
                {
                    // Assigning the current flag again, for example false on a new record, records
                    // nothing.
                    private_bValide = value;
                    AjouteHistoriqueModification("private_bValide");
                }
            }
        }
        /// <summary>Etat</summary>
        public int iEtat
        {
            get { return private_iEtat; }
            set
            {
                if (value != private_iEtat)
                {
                    private_iEtat = value;
                    AjouteHistoriqueModification("private_iEtat");
                }
            }
        }
        /// <summary>Dossier</summary>
        public long idAdr
        {
            get { return private_idAdr; }
            set
            {
                // Zero or negative ids are stored as given, and nothing here checks that the
                // dossier exists.
                if (value != private_idAdr)
                {
                    private_idAdr = value;
                    AjouteHistoriqueModification("private_idAdr");
                }
            }
        }
        /// <summary>Code de l'exercice</summary>
        public string sExoCode
        {
            get { return private_sExoCode; }
            set
            {
                if (value == null) value = "";
                // Same 10-character cut as COL_CODE: a 12-character exercise code keeps only its
                // first 10 characters.
                if (value.Length > 10) value = value.Substring(0, 10);
                if (value != private_sExoCode)
                {
                    private_sExoCode = value;
                    AjouteHistoriqueModification("private_sExoCode");
                }
            }
        }
        /// <summary>Mission</summary>
        public long idMiss
        {
            get { return private_idMiss; }
            set
            {
                if (value != private_idMiss)
                {
                    private_idMiss = value;
                    AjouteHistoriqueModification("private_idMiss");
                }
            }
        }
        /// <summary>Montant facturé</summary>
        public decimal rFacture
        {
            get { return private_rFacture; }
            set
            {
                // Decimal equality ignores scale. With 1.0 stored, setting 1.00 counts as equal,
                // so 1.0 stays and no history entry is added.
                if (value != private_rFacture)
                {
                    private_rFacture = value;
                    AjouteHistoriqueModification("private_rFacture");
                }
            }
        }
        /// <summary>Ligne de facture</summary>
        public long idLfact
        {
            get { return private_idLfact; }
            set
            {
                // idLfact, idBrou, idLbrou and idPla all follow the same rule: store and record
                // only on a real change, with no range check.
                if (value != private_idLfact)
                {
                    private_idLfact = value;
                    AjouteHistoriqueModification("private_idLfact");
                }
            }
        }
        /// <summary>Brouillard</summary>
        public long idBrou
        {
            get { return private_idBrou; }
            set
            {
                if (value != private_idBrou)
                {
                    private_idBrou = value;
                    AjouteHistoriqueModification("private_idBrou");
                }
            }
        }
        /// <summary>Ligne de brouillard</summary>
        public long idLbrou
        {
            get { return private_idLbrou; }
            set
            {
                if (value != private_idLbrou)
                {
                    private_idLbrou = value;
                    AjouteHistoriqueModification("private_idLbrou");
                }
            }
        }
        /// <summary>Tâche du planning liée</summary>
        public long idPla
        {
            get { return private_idPla; }
            set
            {
                if (value != private_idPla)
                {
                    private_idPla = value;
                    AjouteHistoriqueModification("private_idPla");
                }
            }
        }
    }
}
