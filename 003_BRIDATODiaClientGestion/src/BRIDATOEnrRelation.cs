/*
 * Holds one RELATION row in two parts. The first is scalar columns: the identifier, the owning
 * ADR_ID, a label and bank mandate data. The second is four linked records, each declared by an
 * attribute that names a relation, a RELATION column and a target column. All setters compare
 * before assigning and call AjouteHistoriqueModification with the private field's name only on a
 * change. String setters replace null with "" and cut to the attribute's last argument (50, 30,
 * 34, 11, 35 or 8). The scalar identifiers and the linked objects are separate fields, and no
 * setter keeps them in step.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Relation d'un dossier (table RELATION) : adresse, correspondant ou banque liés, avec ses coordonnées bancaires.
    /// </summary>
    [BRIDATOAttributTableBdd("RELATION", false, false)]
    public class BRIDATOEnrRelation : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("REL_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;
        /// <summary>
        /// idAdr maps to ADR_ID, while the adresse link below names RELATION.ADR_ID_ID. Setting
        /// either one leaves the other untouched.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idAdr;
        [BRIDATOAttributRubriqueBdd("REL_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 50)]
        private string private_sLibelle = "";
        [BRIDATOAttributRubriqueBdd("REL_RIB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 30)]
        private string private_sRib = "";
        [BRIDATOAttributRubriqueBdd("REL_IBAN", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 34)]
        private string private_sIban = "";
        [BRIDATOAttributRubriqueBdd("REL_BIC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 11)]
        private string private_sBic = "";
        [BRIDATOAttributRubriqueBdd("REL_RUM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 35)]
        private string private_sRum = "";
        [BRIDATOAttributRubriqueBdd("REL_DATE_RUM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 8)]
        private string private_dDateRum = "";
        [BRIDATOAttributRubriqueBdd("REL_DATE_FRST", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 8)]
        private string private_dDateFrst = "";
        /// <summary>
        /// Each link field starts null and, within this class, changes only through its property
        /// setter. Nothing here fills it from idAdr or any other scalar column.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("adressesID", "RELATION.ADR_ID_ID", "ADRESSE.ADR_ID", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 0)]
        private BRIDATOEnrAdresse private_oAdresseID;
        [BRIDATOAttributCleExterneBdd("correspsID", "RELATION.COR_ID_ID", "CORRESP.COR_ID", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 0)]
        private BRIDATOEnrCorresp private_oCorrespID;
        /// <summary>
        /// Unlike the three identifier links, this one joins on a string code column, RELTYPE_CODE.
        /// That is the key of BRIDATOEnrRelation_type, whose sCode holds at most 10 characters.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("relation_types", "RELATION.RELTYPE_CODE", "RELATION_TYPE.RELTYPE_CODE", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 0)]
        private BRIDATOEnrRelation_type private_oRelation_type;
        [BRIDATOAttributCleExterneBdd("banque_cltsID", "RELATION.BQ_CLT_ID_ID", "BANQUE_CLT.BQ_CLT_ID", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 0)]
        private BRIDATOEnrBanque_clt private_oBanque_cltID;

        public BRIDATOEnrRelation()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableRelation);
        }

        /// <summary>
        /// Returns the numeric identifier rather than the label, for example "0" for a relation
        /// never given one.
        /// </summary>
        public override string ToString()
        {
            return private_idId.ToString();
        }

        /// <summary>Identifiant de la relation</summary>
        public long idId
        {
            get { return private_idId; }
            set
            {
                if (value != private_idId)
                {
                    private_idId = value;
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        /// <summary>Dossier propriétaire de la relation</summary>
        public long idAdr
        {
            get { return private_idAdr; }
            set
            {
                if (value != private_idAdr)
                {
                    private_idAdr = value;
                    AjouteHistoriqueModification("private_idAdr");
                }
            }
        }
        /// <summary>Libellé</summary>
        public string sLibelle
        {
            get { return private_sLibelle; }
            set
            {
                if (value == null) value = "";
                if (value.Length > 50) value = value.Substring(0, 50);
                if (value != private_sLibelle)
                {
                    private_sLibelle = value;
                    AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
        /// <summary>RIB</summary>
        public string sRib
        {
            get { return private_sRib; }
            set
            {
                if (value == null) value = "";
                // The RIB is only cut to 30 characters. Spaces or separators count toward the
                // limit and are stored as given, with no format check.
                if (value.Length > 30) value = value.Substring(0, 30);
                if (value != private_sRib)
                {
                    private_sRib = value;
                    AjouteHistoriqueModification("private_sRib");
                }
            }
        }
        /// <summary>IBAN</summary>
        public string sIban
        {
            get { return private_sIban; }
            set
            {
                if (value == null) value = "";
                // 34 characters is the longest IBAN length, so a well-formed IBAN is never cut.
                // The value is not validated, so a mistyped IBAN is stored as given.
                if (value.Length > 34) value = value.Substring(0, 34);
                if (value != private_sIban)
                {
                    private_sIban = value;
                    AjouteHistoriqueModification("private_sIban");
                }
            }
        }
        /// <summary>BIC</summary>
        public string sBic
        {
            get { return private_sBic; }
            set
            {
                if (value == null) value = "";
                // An 8-character BIC is kept as is; anything beyond 11 characters is dropped. No
                // check of the code's structure is made.
                if (value.Length > 11) value = value.Substring(0, 11);
                if (value != private_sBic)
                {
                    private_sBic = value;
                    AjouteHistoriqueModification("private_sBic");
                }
            }
        }
        /// <summary>Référence unique de mandat</summary>
        public string sRum
        {
            get { return private_sRum; }
            set
            {
                if (value == null) value = "";
                // The mandate reference is cut to 35 characters. This setter does not check
                // whether another relation already uses the same reference.
                if (value.Length > 35) value = value.Substring(0, 35);
                if (value != private_sRum)
                {
                    private_sRum = value;
                    AjouteHistoriqueModification("private_sRum");
                }
            }
        }
        /// <summary>Date de signature du mandat (AAAAMMJJ)</summary>
        public string dDateRum
        {
            get { return private_dDateRum; }
            set
            {
                if (value == null) value = "";
                // Like the other date strings in this class, the value is only truncated to 8
                // characters. It is not passed through a date validator, so any text up to that
                // length is accepted.
                if (value.Length > 8) value = value.Substring(0, 8);
                if (value != private_dDateRum)
                {
                    private_dDateRum = value;
                    AjouteHistoriqueModification("private_dDateRum");
                }
            }
        }
        /// <summary>Date du premier prélèvement (AAAAMMJJ)</summary>
        public string dDateFrst
        {
            get { return private_dDateFrst; }
            set
            {
                if (value == null) value = "";
                // This date is set independently of dDateRum; nothing checks that the first
                // collection comes after the mandate signature.
                if (value.Length > 8) value = value.Substring(0, 8);
                if (value != private_dDateFrst)
                {
                    private_dDateFrst = value;
                    AjouteHistoriqueModification("private_dDateFrst");
                }
            }
        }
        /// <summary>Adresse liée</summary>
        public BRIDATOEnrAdresse oAdresseID
        {
            get { return private_oAdresseID; }
            set
            {
                // The comparison uses the type's != operator. Assigning null clears the link and
                // records the change when a link was set; assigning the same object records
                // nothing.
                if (value != private_oAdresseID)
                {
                    private_oAdresseID = value;
                    AjouteHistoriqueModification("private_oAdresseID");
                }
            }
        }
        /// <summary>Correspondant lié</summary>
        public BRIDATOEnrCorresp oCorrespID
        {
            get { return private_oCorrespID; }
            set
            {
                if (value != private_oCorrespID)
                {
                    private_oCorrespID = value;
                    AjouteHistoriqueModification("private_oCorrespID");
                }
            }
        }
        /// <summary>Type de relation</summary>
        public BRIDATOEnrRelation_type oRelation_type
        {
            get { return private_oRelation_type; }
            set
            {
                // Changing the relation type does not touch any other field. In particular, the
                // bank fields sRib, sIban and sBic stay as they are even if the new type is not a
                // bank type.
                if (value != private_oRelation_type)
                {
                    private_oRelation_type = value;
                    AjouteHistoriqueModification("private_oRelation_type");
                }
            }
        }
        /// <summary>Banque liée</summary>
        public BRIDATOEnrBanque_clt oBanque_cltID
        {
            get { return private_oBanque_cltID; }
            set
            {
                if (value != private_oBanque_cltID)
                {
                    private_oBanque_cltID = value;
                    AjouteHistoriqueModification("private_oBanque_cltID");
                }
            }
        }
    }
}
