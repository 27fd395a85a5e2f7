/*
 * Maps a PLANNING_COLLAB row that links a planning entry to a collaborator, with an optional alarm
 * and two boolean flags. The links are held as record objects whose foreign-key attributes name
 * the joined columns. Each setter records the changed field name in the modification history, as
 * the other records do. Clone builds a new link that shares the planning and the collaborator but
 * gets its own copy of the alarm.
 */
using BRIDATO.Util;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{

    [BRIDATOAttributTableBdd("PLANNING_COLLAB", false, false)]
    public class BRIDATOEnrPlanning_collab : BRIDATOEnr
    {


        /// <summary>
        /// Primary key PLACOL_ID, the value ToString returns.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PLACOL_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 6, 0)]
        private long private_idId;
        /// <summary>
        /// Linked planning, joined on PLANNING_COLLAB.PLA_ID = PLANNING.PLA_ID; this is the only
        /// link here declared as PK_UNIQUE_ENREG, while the other two are PARENT_POINTEUR.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("plannings", "PLANNING_COLLAB.PLA_ID", "PLANNING.PLA_ID", (int)BRIDATOAttributCleExterneBdd.BRIDATOTypeCleExterneSQL.PK_UNIQUE_ENREG, 6)]
        private BRIDATOEnrPlanning private_oPlanning;

        /// <summary>
        /// Linked collaborator, joined on COL_CODE.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("collabs", "PLANNING_COLLAB.COL_CODE", "COLLAB.COL_CODE", (int)BRIDATOAttributCleExterneBdd.BRIDATOTypeCleExterneSQL.PARENT_POINTEUR, 6)]
        private BRIDATOEnrCollab private_oCollab;
        /// <summary>
        /// Linked alarm, joined on ALARME_ID; it may be null, a case Clone checks for.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("alarmes", "PLANNING_COLLAB.ALARME_ID", "ALARME.ALARME_ID", (int)BRIDATOAttributCleExterneBdd.BRIDATOTypeCleExterneSQL.PARENT_POINTEUR, 6)]
        private BRIDATOEnrAlarme private_oAlarme;

        #region "Propriete(s)"

        #region "BRIDATOId"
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
                    this.AjouteHistoriqueModification("private_idId");
                }
            }
        }
        #endregion

        #region "ACDOPlanning"
        /// <summary>
        /// The setter records "private_oPlanning" only when != reports a difference from the
        /// current object.
        /// </summary>
        public BRIDATOEnrPlanning oPlanning
        {
            get
            {
                return this.private_oPlanning;
            }
            set
            {
                if ((value != this.private_oPlanning))
                {
                    this.private_oPlanning = value;
                    this.AjouteHistoriqueModification("private_oPlanning");
                }
            }
        }
        #endregion
        #region "ACDOCollab"
        /// <summary>
        /// Same rule for the collaborator link: a change is recorded only when != reports a
        /// difference.
        /// </summary>
        public BRIDATOEnrCollab oCollab
        {
            get
            {
                return this.private_oCollab;
            }
            set
            {
                if ((value != this.private_oCollab))
                {
                    this.private_oCollab = value;
                    this.AjouteHistoriqueModification("private_oCollab");
                }
            }
        }
        #endregion
        #region "ACDOAlarme"
        /// <summary>
        /// Same rule for the alarm link; assigning null over an alarm counts as a change.
        /// </summary>
        public BRIDATOEnrAlarme oAlarme
        {
            get
            {
                return this.private_oAlarme;
            }
            set
            {
                if ((value != this.private_oAlarme))
                {
                    this.private_oAlarme = value;
                    this.AjouteHistoriqueModification("private_oAlarme");
                }
            }
        }
        #endregion
        #region "ACDBEmail"
        /// <summary>
        /// Boolean column PLACOL_B_EMAIL.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PLACOL_B_EMAIL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 6, 0)]
        private bool private_bEmail;

        public bool bEmail
        {
            get
            {
                return this.private_bEmail;
            }
            set
            {
                if (value != this.private_bEmail)
                {
                    this.private_bEmail = value;
                    this.AjouteHistoriqueModification("private_bEmail");
                }
            }
        }

        #endregion
        #region "ACDBConfirme"
        /// <summary>
        /// Boolean column PLACOL_B_CONFIRME.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PLACOL_B_CONFIRME", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 6, 0)]
        private bool private_bConfirme;

        public bool bConfirme
        {
            get
            {
                return this.private_bConfirme;
            }
            set
            {
                if (value != this.private_bConfirme)
                {
                    this.private_bConfirme = value;
                    this.AjouteHistoriqueModification("private_bConfirme");
                }
            }
        }


        #endregion


        #endregion
        #region "fonction"
        #region "Clone"
        /// <summary>
        /// Clone de l'enregistrement BRIDATOEnrPlanning_collab pour distinguer les enregistrements
        /// </summary>
        /// <returns></returns>
        public BRIDATOEnrPlanning_collab Clone()
        {
            // The new link leaves idId at its default, while oPlanning and oCollab refer to the
            // same instances as the source.
            var accule = new BRIDATOEnrPlanning_collab()
            {
                bConfirme = this.bConfirme,
                bEmail = this.bEmail,
                oCollab = this.oCollab,
                oPlanning = this.oPlanning

            };
            // The alarm is copied with the copy constructor rather than shared, so later edits to
            // the clone's alarm don't reach the source's alarm, and the copy has no alarm id
            // either; without a source alarm, the clone's alarm stays null.
            if (this.oAlarme != null)
            {
                accule.oAlarme = new BRIDATOEnrAlarme(this.oAlarme);
            }
            return accule;
        }
        #endregion 

        #endregion
        #region "Constructeur"
        public BRIDATOEnrPlanning_collab()
        {

        }
        #endregion
        #region "Methodes"
        /// <summary>
        /// Tells the base record which table class loads and saves this record type.
        /// </summary>
        public override System.Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTablePlanning_collab);
        }

        /// <summary>
        /// Shows only the key, for example "7" for idId 7.
        /// </summary>
        public override string ToString() => this.private_idId.ToString();
        #endregion
    }
}
