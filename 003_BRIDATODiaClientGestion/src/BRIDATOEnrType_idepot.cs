/*
 * Maps one row of the TYPE_IDEPOT table to an object. Each private field is tied to its column by
 * an attribute. Each property setter only writes when the value really changes, and then records
 * the private field's name through AjouteHistoriqueModification. The two string setters turn null
 * into "" and cut the text to the column length. famille gives iType as an enum, and inbDoc counts
 * the attached documents array when there is one, or falls back to the internal counter.
 */
#region Namespace
namespace BRIDATO.DiaClient.Gestion
{

    using BRIDATO.SQL;
    using System;

    #endregion
    /// --------------------------------------------------------------------------
    /// <summary>
    /// 
    /// </summary>
    /// ///
    /// Enregistrement : TYPE_IDEPOT
    ///
    [BRIDATOAttributTableBdd("TYPE_IDEPOT", false, false)]
    public class BRIDATOEnrType_idepot : BRIDATO.SQL.BRIDATOEnr
    {
        /// <summary>
        /// Only this field passes true as the second attribute argument; every other column here
        /// passes false.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("TIDEPOT_ID", true, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 152, 0)]
        private Int64 private_idId ;
        /// <summary>
        /// The 100 in the attribute is the same length the sLibelle setter cuts the text to, so the
        /// two must be changed together.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("TIDEPOT_LIBELLE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 152, 100)]
        private String private_sLibelle="";
        [BRIDATOAttributRubriqueBdd("TIDEPOT_I_TYPE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 152, 0)]
        private Int32 private_iType;
        [BRIDATOAttributRubriqueBdd("TIDEPOT_B_DEFAUT", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 450, 0)]
        private Boolean private_bDefaut;
        [BRIDATOAttributRubriqueBdd("TIDEPOT_B_TRAITEMENT", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 515, 0)]
        private Boolean private_bTraitement;
        /// <summary>
        /// The 255 here matches the cut made in the sExtensions setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("TIDEPOT_EXTENSIONS", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 700, 255)]
        private String private_sExtensions = "";
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("TIDEPOT_I_TAILLEDOCMAX", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 700, 0)]
        private Int32 private_iTailledocmax;
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("TIDEPOT_B_COLLAB", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 700, 0)]
        private Boolean private_bCollab;
        /// --------------------------------------------------------------------------------- 
        ///
        /// 
        public BRIDATOEnrType_idepot()
        {
   
        }
        
        /// <summary>
        /// A plain cast with no range check, so an iType value with no named enum member still
        /// comes back as that raw number.
        /// </summary>
        public BRIDATOEnumFamilleType famille
        {
            get 
            { 
                return (BRIDATOEnumFamilleType)(this.iType);
            }    
        }

        /// <summary>
        /// Fallback count, used only while documents is null; being internal, it is set from
        /// elsewhere in the assembly.
        /// </summary>
        internal int _inbDoc=0;
        public int inbDoc 
        { 
            get
            { 
                // With a documents array of 3 entries this returns 3 whatever _inbDoc holds; with
                // no array it returns _inbDoc, which starts at 0.
                if (documents != null)
                    return documents.Length;
                else
                    return _inbDoc;
            }   
        }
        /// <summary>
        /// Once assigned, even as an empty array, this array decides inbDoc and _inbDoc is no
        /// longer read.
        /// </summary>
        public BRIDATOEnrPaniere_doc[] documents;


        /// --------------------------------------------------------------------------------- 
        public override Type getTypeBRIDATOTable()
        {
            // Ties the record to its table class, so the base SQL layer knows which table type
            // serves this record.
            return typeof(BRIDATOTableType_idepot);
        }
        /// --------------------------------------------------------------------------------- 
        ///
        public override string ToString()
        {
            // Only the identifier is printed, e.g. an idId of 42 gives "42", not the label.
            return private_idId.ToString();
        }

        ///
        /// --------------------------------------------------------------------------------- 
        ///
        #region accesseurs

        public Int64 idId
        {
            get
            {
                return private_idId;
            }
            set
            {
                // Assigning the current value again writes nothing and adds no history entry; the
                // entry holds the private field name, not the property name.
                if (value != private_idId)
                {
                    private_idId = value;
                    AjouteHistoriqueModification("private_idId");
                }

            }
        }

        public String sLibelle
        {
            get
            {
                return private_sLibelle;
            }
            set
            {
                 // null is turned into "", so setting null on an already empty label counts as no
                 // change.
                 if (string.IsNullOrEmpty(value))
                {
                    value = "";

                }

                if (value != private_sLibelle)
                {
                    // The cut comes after the comparison, so a 120-character value whose first 100
                    // characters equal the stored label still adds a history entry.
                    if (!String.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100);
                    private_sLibelle = value;
                    AjouteHistoriqueModification("private_sLibelle");
                }

            }

        }

        public Int32 iType
        {
            get
            {
                return private_iType;
            }
            set
            {
                if (value != private_iType)
                {
                    private_iType = value;
                    AjouteHistoriqueModification("private_iType");
                }

            }
        }

        public Boolean bDefaut
        {
            get
            {
                return private_bDefaut;
            }
            set
            {
                if (value != private_bDefaut)
                {
                    private_bDefaut = value;
                    AjouteHistoriqueModification("private_bDefaut");
                }

            }
        }

        public Boolean bTraitement
        {
            get
            {
                return private_bTraitement;
            }
            set
            {
                if (value != private_bTraitement)
                {
                    private_bTraitement = value;
                    AjouteHistoriqueModification("private_bTraitement");
                }

            }
        }

        public String sExtensions
        {
            get
            {
                return private_sExtensions;
            }
            set
            {
                // Same null handling as sLibelle: null and "" are stored alike as "".
                if (string.IsNullOrEmpty(value))
                {
                    value = "";

                }

                if (value != private_sExtensions)
                {
                    // Texts longer than the 255-character column keep only their first 255
                    // characters.
                    if (!String.IsNullOrEmpty(value) && value.Length > 255) value = value.Substring(0, 255);
                    private_sExtensions = value;
                    AjouteHistoriqueModification("private_sExtensions");
                }

            }

        }

        public Int32 iTailledocmax
        {
            get
            {
                return private_iTailledocmax;
            }
            set
            {
                // Like the other scalar setters, a change is recorded only when the new number
                // differs from the stored one.
                if (value != private_iTailledocmax)
                {
                    private_iTailledocmax = value;
                    AjouteHistoriqueModification("private_iTailledocmax");
                }

            }
        }

        public Boolean bCollab
        {
            get
            {
                return private_bCollab;
            }
            set
            {
                if (value != private_bCollab)
                {
                    private_bCollab = value;
                    AjouteHistoriqueModification("private_bCollab");
                }

            }
        }
        #endregion
    }
}
