/*
 * Holds several GED-related types rather than a table class. BRIDATOArboiGed presents an ARBOIGED
 * record as a read-only node and can carry classification filters built from link records;
 * ACDiGedRacine wraps such a node as a GED root. BRIDATOEnrDoc_log is mapped onto DOC_LOG, follows
 * the change-tracking setter pattern and derives dateheure from its date and time strings.
 * BRIDATOEnrDoc_arbo_adr_Recent groups created, modified and viewed log entries with a document
 * link, and is settable only inside this assembly.
 */
using System;
using System.Linq;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOArboiGed : BRIDATOEnrArboged
    {
        public GED.Filtre.BRIDATOGedFiltrePlanDeClassement.BRIDATOGedFiltreArboGed[] pdc { get; set; }
        public BRIDATOEnrArboiged arboiged { get; set; }

        /// <summary>
        /// Copies the id, parent and label from the record, marks the node read-only and leaves
        /// gestionEnr and pdc null. pdc stays null until affecteArboGed is called.
        /// </summary>
        public BRIDATOArboiGed(BRIDATOEnrArboiged enr)
        {
            arboiged = enr;
            this.idId = enr.idId;
            this.idParent = enr.idParent;
            this.sLibelle = enr.sLibelle;
            this.bLectureSeul = true;
            this.gestionEnr = null;
            pdc = null;
        }
        public void affecteArboGed(BRIDATOEnrArboiged_arboged[] arboigedged)
        {
            // Replaces pdc with one filter per link record, built from its idArboged and bFils. An
            // empty array gives an empty pdc, while a null array makes the LINQ query throw.
            pdc = (from T in arboigedged select new GED.Filtre.BRIDATOGedFiltrePlanDeClassement.BRIDATOGedFiltreArboGed(T.idArboged, T.bFils)).ToArray();
        }
        public override string ToString()
        {
            // The label followed by the source record's id, for example "Archives/12"; the id part
            // is "0" when arboiged is null.
            return this.sLibelle + "/" + (arboiged != null ? arboiged.idId.ToString() : "0");
        }
    }

    /// <summary>
    /// Holder with no logic of its own; its setters are internal.
    /// </summary>
    public class BRIDATOEnrDoc_arbo_adr_Recent
    {
        public BRIDATOEnrDoc_log Cree { get; internal set; }

        public BRIDATOEnrDoc_log Modifie { get; internal set; }

        public BRIDATOEnrDoc_log Vu { get; internal set; }

        public BRIDATOEnrDoc_arbo_adr DocArboAdr { get; internal set; }
    }

    [BRIDATOAttributTableBdd("DOC_LOG", false, false)]
    public class BRIDATOEnrDoc_log : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("DOCLOG_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 90, 0)]
        private long private_idId = 0;
        [BRIDATOAttributRubriqueBdd("DOC_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 90, 0)]
        private long private_idDoc = 0;
        [BRIDATOAttributRubriqueBdd("DOCLOG_DATE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 90, 8)]
        private string private_dDate = "";
        [BRIDATOAttributRubriqueBdd("DOCLOG_HEURE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 90, 4)]
        private string private_hHeure = "";

        /// <summary>
        /// Value assigned through dateheure; while it is null, the getter recomputes from dDate and
        /// hHeure on every read.
        /// </summary>
        DateTime? _dateheure;
        /// <summary>
        /// A non-null assigned value takes priority over the strings, and later changes to dDate or
        /// hHeure do not update it; assigning null returns to parsing. Otherwise dDate and hHeure
        /// are joined with no separator and parsed with Format.YYYYMMDD_HHDDSS, and any exception
        /// yields null.
        /// </summary>
        public DateTime? dateheure
        {
            get
            {
                try
                {
                    if (_dateheure != null)
                    {
                        return _dateheure;
                    }
                    else
                    {
                        return BRIDATODate.DateChaineVersDateTime(dDate + hHeure, BRIDATODate.Format.YYYYMMDD_HHDDSS);
                    }

                }
                catch
                {
                    return null;
                }
            }
            set
            {
                _dateheure = value;
            }
        }
        /// <summary>
        /// Stored without a range check.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DOCLOG_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 90, 0)]
        private int private_iType = 0;
        /// <summary>
        /// Three foreign keys, each held as a record object: collaborator by COL_CODE, address by
        /// ADR_ID and web user by WUSER_ID.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("collabs", "DOC_LOG.COL_CODE", "COLLAB.COL_CODE", 0, 90)]
        private BRIDATOEnrCollab private_oCollab = null;
        [BRIDATOAttributCleExterneBdd("adresses", "DOC_LOG.ADR_ID", "ADRESSE.ADR_ID", 0, 470)]
        private BRIDATOEnrAdresse private_oAdresse = null;
        [BRIDATOAttributCleExterneBdd("webuser_isuites", "DOC_LOG.WUSER_ID", "WEBUSER_ISUITE.WUSER_ID", 0, 470)]
        private BRIDATOEnrWebuser_isuite private_oWebuser_isuite = null;

        public BRIDATOEnrDoc_log()
        {
        }

        public override System.Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableDoc_log);
        }


        public override string ToString()
        {
            return this.private_idId.ToString();
        }

        public long idId
        {
            get
            {
                return this.private_idId;
            }
            set
            {
                if (value != this.private_idId)
                {
                    this.private_idId = value;
                    base.AjouteHistoriqueModification("private_idId");
                }
            }
        }
        public long idDoc
        {
            get
            {
                return this.private_idDoc;
            }
            set
            {
                if (value != this.private_idDoc)
                {
                    this.private_idDoc = value;
                    base.AjouteHistoriqueModification("private_idDoc");
                }
            }
        }

        public string dDate
        {
            get
            {
                return this.private_dDate;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_dDate)
                {
                    // An empty value clears the date. Anything else must pass DateValide with
                    // Format.Date, or BRIDATOEnrExceptionDateInvalide is thrown before the field
                    // or history changes.
                    if (!(string.IsNullOrEmpty(value) || BRIDATODate.DateValide(value, BRIDATODate.Format.Date)))
                    {
                        throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date du log) ");
                    }
                    this.private_dDate = value;
                    base.AjouteHistoriqueModification("private_dDate");
                }
            }
        }

        public string hHeure
        {
            get
            {
                return this.private_hHeure;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != this.private_hHeure)
                {
                    // Same rule for the time, using HeureValide, Format.Court and
                    // BRIDATOEnrExceptionHeureInvalide.
                    if (!(string.IsNullOrEmpty(value) || BRIDATOHeure.HeureValide(value, BRIDATOHeure.Format.Court)))
                    {
                        throw new BRIDATOEnrExceptionHeureInvalide("Heure  invalide (Heure du log) ");
                    }
                    this.private_hHeure = value;
                    base.AjouteHistoriqueModification("private_hHeure");
                }
            }
        }

        public int iType
        {
            get
            {
                return this.private_iType;
            }
            set
            {
                if (value != this.private_iType)
                {
                    this.private_iType = value;
                    base.AjouteHistoriqueModification("private_iType");
                }
            }
        }

        public BRIDATOEnrCollab oCollab
        {
            get
            {
                return this.private_oCollab;
            }
            set
            {
                // Assigning null removes the collaborator link, and that removal is recorded like
                // any other change.
                if (value != this.private_oCollab)
                {
                    this.private_oCollab = value;
                    base.AjouteHistoriqueModification("private_oCollab");
                }
            }
        }

        public BRIDATOEnrAdresse oAdresse
        {
            get
            {
                return this.private_oAdresse;
            }
            set
            {
                if (value != this.private_oAdresse)
                {
                    this.private_oAdresse = value;
                    base.AjouteHistoriqueModification("private_oAdresse");
                }
            }
        }

        public BRIDATOEnrWebuser_isuite oWebuser_isuite
        {
            get
            {
                return this.private_oWebuser_isuite;
            }
            set
            {
                if (value != this.private_oWebuser_isuite)
                {
                    this.private_oWebuser_isuite = value;
                    base.AjouteHistoriqueModification("private_oWebuser_isuite");
                }
            }
        }
    }

    /// <summary>
    /// GED root that keeps, in a public field, the BRIDATOArboiGed it was built from.
    /// </summary>
    public class ACDiGedRacine : BRIDATOGedRacine
    {
        public BRIDATOArboiGed arboiged;
        public ACDiGedRacine(BRIDATOArboiGed arboiged)
        {
            this.arboiged = arboiged;
        }
    }
}
