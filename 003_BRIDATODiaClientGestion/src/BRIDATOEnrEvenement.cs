/*
 * Holds one event row as scalar columns plus five references to address, collaborator and
 * correspondent records. The references are declared by foreign-key attributes that pair an
 * EVENEMENT column with a column of another table. Every setter follows the same pattern, and
 * string setters also normalize their input first. A null becomes "", and text longer than the
 * column length is cut to that length. The setter then compares the result with the stored value
 * and, only if it differs, stores it and passes the field name to AjouteHistoriqueModification.
 * Because the comparison uses the normalized value, assigning null to a field that already holds
 * "" records nothing.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Evénement d'un dossier (table EVENEMENT).
    /// </summary>
    [BRIDATOAttributTableBdd("EVENEMENT", false, false)]
    public class BRIDATOEnrEvenement : BRIDATOEnr
    {
        /// <summary>
        /// Identifier field; among the column attributes in this class, only this one passes true
        /// as its second argument. A new record holds 0 until a value is assigned.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("EVE_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("QUALIFEVE_ID_N1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idQualifeveN1;
        [BRIDATOAttributRubriqueBdd("EVE_I_CATEGORIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iCategorie;
        /// <summary>
        /// The last attribute argument, 10, equals the truncation length in the sEveprio setter,
        /// and every string field here pairs its attribute length with its setter limit in the same
        /// way. A change to one of these lengths must be made in both places.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("EVEPRIO_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 10)]
        private string private_sEveprio = "";
        [BRIDATOAttributRubriqueBdd("EXO_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 10)]
        private string private_sExoCode = "";
        [BRIDATOAttributRubriqueBdd("EVE_TEL_REPONSE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 20)]
        private string private_sTelReponse = "";
        [BRIDATOAttributRubriqueBdd("EVE_GSM_REPONSE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 20)]
        private string private_sGsmReponse = "";
        [BRIDATOAttributRubriqueBdd("EVE_EMAIL_REPONSE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 100)]
        private string private_sEmailReponse = "";
        [BRIDATOAttributRubriqueBdd("COL_CODE_CREAT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 10)]
        private string private_sColCreat = "";
        /// <summary>
        /// Dates and times are kept as fixed-length text, not DateTime, and are "" when unset. The
        /// setters only truncate, so they accept any characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("EVE_DATE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 8)]
        private string private_dDate = "";
        [BRIDATOAttributRubriqueBdd("EVE_HEURE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 4)]
        private string private_hHeure = "";
        [BRIDATOAttributRubriqueBdd("EVE_DATEHEURE_CREATION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 14)]
        private string private_dhDateheureCreation = "";
        [BRIDATOAttributRubriqueBdd("EVE_DATE_VU", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 8)]
        private string private_dDateVu = "";
        [BRIDATOAttributRubriqueBdd("EVE_I_ETAT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iEtat;
        [BRIDATOAttributRubriqueBdd("EVE_I_SENS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iSens;
        /// <summary>
        /// Reference fields start null. The attribute pairs EVENEMENT.ADR_ID with ADRESSE.ADR_ID,
        /// so this object stands for that column rather than holding a raw id.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("adresses", "EVENEMENT.ADR_ID", "ADRESSE.ADR_ID", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 0)]
        private BRIDATOEnrAdresse private_oAdresse;
        [BRIDATOAttributCleExterneBdd("collabs", "EVENEMENT.COL_CODE", "COLLAB.COL_CODE", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 0)]
        private BRIDATOEnrCollab private_oCollab;
        [BRIDATOAttributCleExterneBdd("corresps", "EVENEMENT.COR_ID", "CORRESP.COR_ID", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 0)]
        private BRIDATOEnrCorresp private_oCorresp;
        /// <summary>
        /// Three collaborator references use three different EVENEMENT columns (COL_CODE,
        /// COL_CODE_TERMINE, COL_CODE_VU), each joined to the same COLLAB.COL_CODE. Each one
        /// therefore needs its own first attribute argument to stay distinct.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("collabsTERMINE", "EVENEMENT.COL_CODE_TERMINE", "COLLAB.COL_CODE", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 0)]
        private BRIDATOEnrCollab private_oCollabTERMINE;
        [BRIDATOAttributCleExterneBdd("collabsVU", "EVENEMENT.COL_CODE_VU", "COLLAB.COL_CODE", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 0)]
        private BRIDATOEnrCollab private_oCollabVU;

        /// <summary>
        /// Leaves every field at its declared default: numeric fields 0, strings "", references
        /// null.
        /// </summary>
        public BRIDATOEnrEvenement()
        {
        }

        /// <summary>
        /// Overrides the base method so that this record type maps to BRIDATOTableEvenement; the
        /// other record classes return their own table types.
        /// </summary>
        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableEvenement);
        }

        /// <summary>
        /// Returns only the identifier in decimal, for example 57 gives "57", so two unsaved events
        /// both display "0".
        /// </summary>
        public override string ToString()
        {
            return private_idId.ToString();
        }

        /// <summary>Identifiant de l'événement</summary>
        public long idId
        {
            get { return private_idId; }
            set
            {
                if (value != private_idId)
                {
                    private_idId = value;
                    // The history entry names the private field, not the property. The literal is
                    // not tied to the field by nameof, so a rename must update it by hand.
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        /// <summary>Qualification de premier niveau</summary>
        public long idQualifeveN1
        {
            get { return private_idQualifeveN1; }
            set
            {
                // A long is compared by value, so setting the same qualification id twice records
                // a single change.
                if (value != private_idQualifeveN1)
                {
                    private_idQualifeveN1 = value;
                    AjouteHistoriqueModification("private_idQualifeveN1");
                }
            }
        }
        /// <summary>Catégorie</summary>
        public int iCategorie
        {
            get { return private_iCategorie; }
            set
            {
                if (value != private_iCategorie)
                {
                    private_iCategorie = value;
                    AjouteHistoriqueModification("private_iCategorie");
                }
            }
        }
        /// <summary>Code de priorité</summary>
        public string sEveprio
        {
            get { return private_sEveprio; }
            set
            {
                // Null is turned into "" before the length test, so Length is never read on null
                // and the field never holds null.
                if (value == null) value = "";
                // Input longer than 10 characters keeps only its first 10; for example
                // "ABCDEFGHIJKL" is stored as "ABCDEFGHIJ". The text is cut silently, with no
                // error.
                if (value.Length > 10) value = value.Substring(0, 10);
                // The comparison runs after trimming, so assigning a longer string whose first 10
                // characters equal the stored value records no change.
                if (value != private_sEveprio)
                {
                    private_sEveprio = value;
                    AjouteHistoriqueModification("private_sEveprio");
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
                if (value.Length > 10) value = value.Substring(0, 10);
                if (value != private_sExoCode)
                {
                    private_sExoCode = value;
                    AjouteHistoriqueModification("private_sExoCode");
                }
            }
        }
        /// <summary>Téléphone de réponse</summary>
        public string sTelReponse
        {
            get { return private_sTelReponse; }
            set
            {
                if (value == null) value = "";
                // Phone and mobile numbers are capped at 20 characters with no format check, so
                // "+" signs, spaces and letters are all kept as given.
                if (value.Length > 20) value = value.Substring(0, 20);
                if (value != private_sTelReponse)
                {
                    private_sTelReponse = value;
                    AjouteHistoriqueModification("private_sTelReponse");
                }
            }
        }
        /// <summary>Portable de réponse</summary>
        public string sGsmReponse
        {
            get { return private_sGsmReponse; }
            set
            {
                if (value == null) value = "";
                if (value.Length > 20) value = value.Substring(0, 20);
                if (value != private_sGsmReponse)
                {
                    private_sGsmReponse = value;
                    AjouteHistoriqueModification("private_sGsmReponse");
                }
            }
        }
        /// <summary>E-mail de réponse</summary>
        public string sEmailReponse
        {
            get { return private_sEmailReponse; }
            set
            {
                if (value == null) value = "";
                // Email text is capped at 100 characters; an address that is too long is cut, not
                // rejected, so a stored value may be an incomplete address.
                if (value.Length > 100) value = value.Substring(0, 100);
                if (value != private_sEmailReponse)
                {
                    private_sEmailReponse = value;
                    AjouteHistoriqueModification("private_sEmailReponse");
                }
            }
        }
        /// <summary>Code du collaborateur créateur</summary>
        public string sColCreat
        {
            get { return private_sColCreat; }
            set
            {
                if (value == null) value = "";
                if (value.Length > 10) value = value.Substring(0, 10);
                if (value != private_sColCreat)
                {
                    private_sColCreat = value;
                    AjouteHistoriqueModification("private_sColCreat");
                }
            }
        }
        /// <summary>Date de l'événement (AAAAMMJJ)</summary>
        public string dDate
        {
            get { return private_dDate; }
            set
            {
                if (value == null) value = "";
                // Only the length is enforced: "1234567890" becomes "12345678", and a shorter
                // value such as "123" is stored unchanged.
                if (value.Length > 8) value = value.Substring(0, 8);
                if (value != private_dDate)
                {
                    private_dDate = value;
                    AjouteHistoriqueModification("private_dDate");
                }
            }
        }
        /// <summary>Heure de l'événement (HHMM)</summary>
        public string hHeure
        {
            get { return private_hHeure; }
            set
            {
                if (value == null) value = "";
                // Any input is cut to 4 characters, for example "12345" becomes "1234". No check
                // is made that the digits form a valid hour and minute.
                if (value.Length > 4) value = value.Substring(0, 4);
                if (value != private_hHeure)
                {
                    private_hHeure = value;
                    AjouteHistoriqueModification("private_hHeure");
                }
            }
        }
        /// <summary>Date et heure de création</summary>
        public string dhDateheureCreation
        {
            get { return private_dhDateheureCreation; }
            set
            {
                if (value == null) value = "";
                // The creation timestamp is limited to 14 characters, and as with the other date
                // fields no parsing takes place here.
                if (value.Length > 14) value = value.Substring(0, 14);
                if (value != private_dhDateheureCreation)
                {
                    private_dhDateheureCreation = value;
                    AjouteHistoriqueModification("private_dhDateheureCreation");
                }
            }
        }
        /// <summary>Date à laquelle l'événement a été vu (AAAAMMJJ)</summary>
        public string dDateVu
        {
            get { return private_dDateVu; }
            set
            {
                if (value == null) value = "";
                if (value.Length > 8) value = value.Substring(0, 8);
                if (value != private_dDateVu)
                {
                    private_dDateVu = value;
                    AjouteHistoriqueModification("private_dDateVu");
                }
            }
        }
        /// <summary>Etat (BRIDATOEnumTypeEvenementEtat)</summary>
        public int iEtat
        {
            get { return private_iEtat; }
            set
            {
                // The state is stored as a raw int; no range check limits it to the values of an
                // enumeration.
                if (value != private_iEtat)
                {
                    private_iEtat = value;
                    AjouteHistoriqueModification("private_iEtat");
                }
            }
        }
        /// <summary>Sens (1 : entrant)</summary>
        public int iSens
        {
            get { return private_iSens; }
            set
            {
                // Any int is accepted; the setter itself treats 1 no differently from any other
                // value.
                if (value != private_iSens)
                {
                    private_iSens = value;
                    AjouteHistoriqueModification("private_iSens");
                }
            }
        }
        /// <summary>Dossier de l'événement</summary>
        public BRIDATOEnrAdresse oAdresse
        {
            get { return private_oAdresse; }
            set
            {
                // The comparison uses != on the record type, which is a reference comparison
                // unless that type overloads the operator. Assigning null clears the link and is
                // recorded as a change when a record was set.
                if (value != private_oAdresse)
                {
                    private_oAdresse = value;
                    AjouteHistoriqueModification("private_oAdresse");
                }
            }
        }
        /// <summary>Collaborateur assigné</summary>
        public BRIDATOEnrCollab oCollab
        {
            get { return private_oCollab; }
            set
            {
                if (value != private_oCollab)
                {
                    private_oCollab = value;
                    AjouteHistoriqueModification("private_oCollab");
                }
            }
        }
        /// <summary>Correspondant</summary>
        public BRIDATOEnrCorresp oCorresp
        {
            get { return private_oCorresp; }
            set
            {
                if (value != private_oCorresp)
                {
                    private_oCorresp = value;
                    AjouteHistoriqueModification("private_oCorresp");
                }
            }
        }
        /// <summary>Collaborateur ayant terminé l'événement</summary>
        public BRIDATOEnrCollab oCollabTERMINE
        {
            get { return private_oCollabTERMINE; }
            set
            {
                if (value != private_oCollabTERMINE)
                {
                    // Setting this reference does not affect oCollab or oCollabVU; the three
                    // collaborator links are tracked independently.
                    private_oCollabTERMINE = value;
                    AjouteHistoriqueModification("private_oCollabTERMINE");
                }
            }
        }
        /// <summary>Collaborateur ayant vu l'événement</summary>
        public BRIDATOEnrCollab oCollabVU
        {
            get { return private_oCollabVU; }
            set
            {
                if (value != private_oCollabVU)
                {
                    private_oCollabVU = value;
                    AjouteHistoriqueModification("private_oCollabVU");
                }
            }
        }
    }
}
