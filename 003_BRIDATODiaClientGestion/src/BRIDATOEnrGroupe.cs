/*
 * Maps rows of the GROUPE table to BRIDATOEnrGroupe records, which hold an internal order number,
 * an access code, a person's name and contact details, and a long memo. BRIDATOTableGroupe is the
 * table class typed on that record, and the two classes name each other through
 * getTypeEnregistrement and getTypeBRIDATOTable. Each string setter replaces null with "",
 * truncates to the colonne width on the matching field attribute, and reports the backing field's
 * name to AjouteHistoriqueModification only when the value changed. The long setter for idOrdre
 * does only the change check. ToString yields the code.
 */
using BRIDATO.SQL;
using System;
using System.Windows.Forms;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Objet GROUPE dans la base DiaClient
    /// </summary>
    internal class BRIDATOTableGroupe : BRIDATOTable<BRIDATOEnrGroupe>
    {

        /// <summary>
        /// This is the constructor for callers outside the assembly, and it passes false as
        /// barchive. A one-argument call from inside the assembly also lands here, because C# picks
        /// this overload over the internal one with its default.
        /// </summary>
        public BRIDATOTableGroupe(BRIDATOBddCnx bddcnx) : base(bddcnx, false) { }
        /// <summary>
        /// Lets code inside the assembly choose barchive explicitly. A call with only a connection
        /// never reaches this overload.
        /// </summary>
        internal BRIDATOTableGroupe(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }
        /// <summary>
        /// Must name BRIDATOEnrGroupe, the same record type given as the generic argument, so that
        /// the table and the record stay paired.
        /// </summary>
        protected override Type getTypeEnregistrement() { return typeof(BRIDATOEnrGroupe); }
    }

    /// <summary>
    /// Enregistrement de la table GROUPE dans la base DiaClient 
    /// </summary>
    [BRIDATOAttributTableBdd("GROUPE")]
    public class BRIDATOEnrGroupe : BRIDATOEnr
    {


        /// <summary>
        /// N° interne de l'enregistrement.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_ORDRE",
                                lineaire: 1300)]
        private long private_idOrdre = 0;
        /// <summary>
        /// Code d'accès de l'enregistrement.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_CODE",
                                true,              //suit le store
                                lineaire:1,
                                colonne:10)]
        private string private_sCode = "";
        /// <summary>
        /// GRP_TITRE is 10 characters wide, the same width as GRP_CODE, and the sTitre setter
        /// truncates to that width.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_TITRE",
                                lineaire: 1,
                                colonne:10)]
        private string private_sTitre = "";
        /// <summary>
        /// Nom de la personne.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_NOM",
                                lineaire: 93,
                                colonne:50)]
        private string private_sNom = "";
        /// <summary>
        /// prénom de la personne.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_PRENOM",
                                lineaire: 1,
                                colonne:100)]
        private string private_sPrenom = "";
        /// <summary>
        /// Uses the same column name and width (10) as the code of FONCTION records, so a full
        /// FONCTION code fits here without truncation.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("FONC_CODE",
                                lineaire: 1,
                                colonne:10)]
        private string private_sFoncCode = "";
        /// <summary>
        /// Première ligne de l'adresse de la personne.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_ADR1",
                                lineaire: 1,
                                colonne:50)]
        private string private_sAdr1 = "";
        /// <summary>
        /// 2e ligne de l'adresse
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_ADR2",
                                lineaire: 1,
                                colonne:50)]
        private string private_sAdr2 = "";
        /// <summary>
        /// Code postal de la ville.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_CPOSTAL",
                                lineaire: 1,
                                colonne:10)]
        private string private_sCpostal = "";
        /// <summary>
        /// GRP_VILLE holds up to 50 characters, and sVille truncates to match.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_VILLE",
                                lineaire: 1,
                                colonne:50)]
        private string private_sVille = "";
        /// <summary>
        /// Stocke le téléphone principal de la personne.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_TEL1",
                                lineaire: 1,
                                colonne:20)]
        private string private_sTel1 = "";
        /// <summary>
        /// Stocke le téléphone bureau de la personne.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_TEL2",
                                lineaire: 1,
                                colonne:20)]
        private string private_sTel2 = "";
        /// <summary>
        /// GRP_GSM shares the 20-character width of the two telephone columns above it.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_GSM",
                                lineaire: 1,
                                colonne:20)]
        private string private_sGsm = "";
        /// <summary>
        /// GRP_FAX is also 20 characters wide, the same as the telephone columns, and sFax
        /// truncates to it.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_FAX",
                                lineaire: 22,
                                colonne:20)]
        private string private_sFax = "";
        /// <summary>
        /// Stocke l'adresse mail de la personne.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_EMAIL",
                                lineaire: 22,
                                colonne:100)]
        private string private_sEmail = "";
        /// <summary>
        /// GRP_ADJOINT holds up to 80 characters, a width no other column in this record uses.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_ADJOINT",
                                lineaire: 1,
                                colonne:80)]
        private string private_sAdjoint = "";
        /// <summary>
        /// Declared 65536 wide, and the s setter cuts longer text to that many characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_MEMO",
                                lineaire: 1,
                                colonne:65536)]
        private string private_s = "";

        /// <summary>
        /// Enregistrement de la table GROUPE dans la base DiaClient
        /// </summary>
        public BRIDATOEnrGroupe() : base() { }
        /// <summary>
        /// Points from the record to BRIDATOTableGroupe, whose getTypeEnregistrement points back.
        /// If either class is renamed, both methods must be changed together.
        /// </summary>
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableGroupe); }
        public override string ToString()
        {
            // Returns only the code, so an empty code prints as "".
            return private_sCode.ToString();
        }
        /// <summary>
        /// Code d'accès de l'enregistrement.
        /// </summary>
        public string sCode
        {
            set
            {
                // Null and "" are treated alike: both become "". Clearing a code that is already
                // empty therefore records no change.
                if (string.IsNullOrEmpty(value)) value = "";
                // The comparison runs before truncation, so an 11-character value whose first 10
                // characters equal the stored code still passes this test and is reported as a
                // change.
                if (value != private_sCode)
                {
                    // Keeps at most 10 characters, as colonne:10 on GRP_CODE declares. For
                    // example, "GROUPE-0001" (11 characters) becomes "GROUPE-000".
                    if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10);
                    private_sCode = value;
                    // nameof yields the backing field's name, "private_sCode", not the property
                    // name. That field is the one carrying the column attribute.
                    AjouteHistoriqueModification(nameof(private_sCode));
                }
            }
            get
            {
                return private_sCode;
            }
        }

        public string sTitre
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sTitre)
                {
                    // Truncates to 10 characters, the width declared for GRP_TITRE.
                    if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10);
                    private_sTitre = value;
                    AjouteHistoriqueModification(nameof(private_sTitre));
                }
            }
            get
            {
                return private_sTitre;
            }
        }

        /// <summary>
        /// Nom de la personne.
        /// </summary>
        public string sNom
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sNom)
                {
                    // Keeps 50 characters for the name, matching GRP_NOM.
                    if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50);
                    private_sNom = value;
                    AjouteHistoriqueModification(nameof(private_sNom));
                }
            }
            get
            {
                return private_sNom;
            }
        }

        /// <summary>
        /// prénom de la personne.
        /// </summary>
        public string sPrenom
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sPrenom)
                {
                    // sPrenom allows 100 characters, twice the width of sNom, matching GRP_PRENOM.
                    if (!string.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100);
                    private_sPrenom = value;
                    AjouteHistoriqueModification(nameof(private_sPrenom));
                }
            }
            get
            {
                return private_sPrenom;
            }
        }

        public string sFoncCode
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                // "" and null both mean no function code, so setting either on a record whose
                // sFoncCode is already "" does nothing.
                if (value != private_sFoncCode)
                {
                    // Uses the same 10-character limit as the sCode setter of FONCTION records, so
                    // a code set there fits here unchanged.
                    if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10);
                    private_sFoncCode = value;
                    AjouteHistoriqueModification(nameof(private_sFoncCode));
                }
            }
            get
            {
                return private_sFoncCode;
            }
        }

        /// <summary>
        /// Première ligne de l'adresse de la personne.
        /// </summary>
        public string sAdr1
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sAdr1)
                {
                    // Keeps 50 characters per address line, and sAdr2 below applies the same
                    // limit.
                    if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50);
                    private_sAdr1 = value;
                    AjouteHistoriqueModification(nameof(private_sAdr1));
                }
            }
            get
            {
                return private_sAdr1;
            }
        }

        /// <summary>
        /// 2e ligne de l'adresse
        /// </summary>
        public string sAdr2
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sAdr2)
                {
                    if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50);
                    private_sAdr2 = value;
                    AjouteHistoriqueModification(nameof(private_sAdr2));
                }
            }
            get
            {
                return private_sAdr2;
            }
        }

        /// <summary>
        /// Code postal de la ville.
        /// </summary>
        public string sCpostal
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sCpostal)
                {
                    // Cuts the postal code to 10 characters. Because it is kept as a string,
                    // leading zeros survive.
                    if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10);
                    private_sCpostal = value;
                    AjouteHistoriqueModification(nameof(private_sCpostal));
                }
            }
            get
            {
                return private_sCpostal;
            }
        }

        public string sVille
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sVille)
                {
                    if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50);
                    private_sVille = value;
                    AjouteHistoriqueModification(nameof(private_sVille));
                }
            }
            get
            {
                return private_sVille;
            }
        }

        /// <summary>
        /// Stocke le téléphone principal de la personne.
        /// </summary>
        public string sTel1
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                // Setting the number already held skips both the assignment and the
                // AjouteHistoriqueModification call.
                if (value != private_sTel1)
                {
                    // Both telephone setters, sGsm and sFax all keep 20 characters, so a
                    // 25-character number keeps its first 20.
                    if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20);
                    private_sTel1 = value;
                    AjouteHistoriqueModification(nameof(private_sTel1));
                }
            }
            get
            {
                return private_sTel1;
            }
        }

        /// <summary>
        /// Stocke le téléphone bureau de la personne.
        /// </summary>
        public string sTel2
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sTel2)
                {
                    if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20);
                    private_sTel2 = value;
                    AjouteHistoriqueModification(nameof(private_sTel2));
                }
            }
            get
            {
                return private_sTel2;
            }
        }

        public string sGsm
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                // Setting sGsm to the value it already holds does nothing, including no call to
                // AjouteHistoriqueModification.
                if (value != private_sGsm)
                {
                    if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20);
                    private_sGsm = value;
                    AjouteHistoriqueModification(nameof(private_sGsm));
                }
            }
            get
            {
                return private_sGsm;
            }
        }

        public string sFax
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sFax)
                {
                    if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20);
                    private_sFax = value;
                    AjouteHistoriqueModification(nameof(private_sFax));
                }
            }
            get
            {
                return private_sFax;
            }
        }

        /// <summary>
        /// Stocke l'adresse mail de la personne.
        /// </summary>
        public string sEmail
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sEmail)
                {
                    // Allows 100 characters for the e-mail, matching GRP_EMAIL.
                    if (!string.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100);
                    private_sEmail = value;
                    AjouteHistoriqueModification(nameof(private_sEmail));
                }
            }
            get
            {
                return private_sEmail;
            }
        }

        public string sAdjoint
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_sAdjoint)
                {
                    // Truncation to 80 matches the GRP_ADJOINT width.
                    if (!string.IsNullOrEmpty(value) && value.Length > 80) value = value.Substring(0, 80);
                    private_sAdjoint = value;
                    AjouteHistoriqueModification(nameof(private_sAdjoint));
                }
            }
            get
            {
                return private_sAdjoint;
            }
        }

        public string s
        {
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                if (value != private_s)
                {
                    // For a memo of 70000 characters, Substring(0, 65536) keeps the first 65536
                    // and drops the remaining 3464.
                    if (!string.IsNullOrEmpty(value) && value.Length > 65536) value = value.Substring(0, 65536);
                    private_s = value;
                    AjouteHistoriqueModification(nameof(private_s));
                }
            }
            get
            {
                return private_s;
            }
        }

        /// <summary>
        /// N° interne de l'enregistrement.
        /// </summary>
        public long idOrdre
        {
            set
            {
                // idOrdre is a long with no range check, so zero, negative values and duplicates
                // are all accepted here. Only a changed value is stored and reported.
                if (value != private_idOrdre)
                {
                    private_idOrdre = value;
                    AjouteHistoriqueModification(nameof(private_idOrdre));
                }
            }
            get
            {
                // Returns the stored number unchanged; 0 is the field's initial value.
                return private_idOrdre;
            }
        }

    }
}
