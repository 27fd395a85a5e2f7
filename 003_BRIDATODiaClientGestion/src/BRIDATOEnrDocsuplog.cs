/*
 * Maps one DOCSUPLOG row onto an entity object. Each column-backed private field is exposed
 * through a property whose setter acts only when the incoming value differs from the stored one,
 * and then reports the field's name to AjouteHistoriqueModification. String setters turn null into
 * "" before comparing. The date and time setters reject badly formatted input by throwing before
 * anything is stored, and the column-code and file-name setters cut input down to 10 and 100
 * characters. getTypeBRIDATOTable ties this record type to its table class.
 */
using System;

using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// The attribute binds this record type to the DOCSUPLOG table; each field below carries its
    /// own column attribute naming the matching column.
    /// </summary>
    [BRIDATOAttributTableBdd("DOCSUPLOG", false, false)]
    public class BRIDATOEnrDocsuplog : BRIDATOEnr
    {
        /// <summary>
        /// Identifiant de l'enregistrement
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DSL_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 46, 0)]
        private long private_idId = 0;

        /// <summary>
        /// Identifiant de l'adresse
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 46, 0)]
        private long private_idAdr = 0;

        /// <summary>
        /// Identifiant du DocBlob
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DOCBLOB_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 46, 0)]
        private long private_idDocblob = 0;

        /// <summary>
        /// Identifiant de Activite_Modele
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ARBOGED_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 154, 0)]
        private long private_idArboged = 0;

        /// <summary>
        /// Identifiant de Doc_Arbo_Adr
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DAA_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 551, 0)]
        private long private_idDaa = 0;

        /// <summary>
        /// Date de création de l'enregistrement dans la table
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DSL_DATE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 46, 8)]
        private string private_dDate = "";

        /// <summary>
        /// Heure de création de l'enregistrement dans la table
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DSL_HEURE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 46, 4)]
        private string private_hHeure = "";

        /// <summary>
        /// Code de la colonne de l'arborescence d'Intégration concernée
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 46, 10)]
        private string private_sCol = "";

        /// <summary>
        /// Nom du fichier
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DSL_NOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 46, 100)]
        private string private_sNom = "";

        /// <summary>
        /// Constructeur à partir d’un enregistrement vide
        /// </summary>
        public BRIDATOEnrDocsuplog()
        {
        }

        /// <summary>
        /// Retourne le type de la table BRIDATO Correspondante
        /// </summary>
        /// <returns>type</returns>
        public override Type getTypeBRIDATOTable()
        {
            // Lets generic code that only holds a record find the table class that reads and
            // writes it.
            return typeof(BRIDATOTableDocsuplog);
        }

        /// <summary>
        /// Méthode qui retourne le Numero en chaine de caractère (identifiant de l'image)
        /// </summary>
        public override string ToString()
        {
            // Only the row identifier is rendered, so a record with id 42 prints "42" whatever its
            // name or date.
            return private_idId.ToString();
        }

        /// <summary>
        /// Lire / écrire Id 
        /// </summary>
        public long idId
        {
            get { return private_idId; }
            set
            {
                // Assigning the value already held records nothing, so setting idId to 42 twice
                // adds one history entry, not two.
                if (value != private_idId)
                {
                    private_idId = value;
                    // The literal names the backing field, not the property; renaming private_idId
                    // without updating this string makes the two diverge.
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }

        /// <summary>
        /// Lire / écrire Date
        /// </summary>
        public string dDate
        {
            get { return private_dDate; }
            set
            {
                // Null and empty are treated alike, so the field never holds null and assigning
                // null over a stored "" counts as no change.
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_dDate)
                {
                    // Empty input skips the check, which lets a date be cleared. A non-empty value
                    // must pass DateSansSlash, and the throw happens before assignment, so a
                    // failed set leaves both the field and the history unchanged.
                    if (!string.IsNullOrEmpty(value) && !BRIDATODate.DateValide(value, BRIDATODate.Format.DateSansSlash))
                        throw new BRIDATOEnrExceptionDateInvalide("Date invalide (date suppression) ");
                    private_dDate = value;
                    AjouteHistoriqueModification("private_dDate");
                }
            }
        }

        /// <summary>
        /// Lire / écrire Heure
        /// </summary>
        public string hHeure
        {
            get { return private_hHeure; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_hHeure)
                {
                    // Same rule as the date setter, with the SansSeparateur time format: "" clears
                    // the time, and an invalid value throws before the field or history is
                    // touched.
                    if (!string.IsNullOrEmpty(value) && !BRIDATOHeure.HeureValide(value, BRIDATOHeure.Format.SansSeparateur))
                        throw new BRIDATOEnrExceptionHeureInvalide("Heure  invalide (heure suppresssion) ");
                    private_hHeure = value;
                    AjouteHistoriqueModification("private_hHeure");
                }
            }
        }

        /// <summary>
        /// Lire / écrire Col
        /// </summary>
        public string sCol
        {
            get { return private_sCol; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_sCol)
                {
                    // The change test runs on the untruncated input. A 12-character code is
                    // therefore compared whole, then cut to its first 10 characters, e.g.
                    // "ABCDEFGHIJKL" is stored as "ABCDEFGHIJ", matching the 10 declared on the
                    // COL_CODE column.
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }
                    private_sCol = value;
                    AjouteHistoriqueModification("private_sCol");
                }
            }
        }

        /// <summary>
        /// Lire / écrire IdAdr
        /// </summary>
        public long idAdr
        {
            get { return private_idAdr; }
            set
            {
                // Like the other identifier setters, no range check is applied: 0, negatives and
                // any long are stored as given.
                if (value != private_idAdr)
                {
                    private_idAdr = value;
                    AjouteHistoriqueModification("private_idAdr");
                }
            }
        }

        /// <summary>
        /// Lire / écrire IDocblob
        /// </summary>
        public long idDocblob
        {
            get { return private_idDocblob; }
            set
            {
                // Only a real change to the blob identifier is stored and reported to the
                // modification history.
                if (value != private_idDocblob)
                {
                    private_idDocblob = value;
                    AjouteHistoriqueModification("private_idDocblob");
                }
            }
        }

        /// <summary>
        /// Lire / écrire Nom
        /// </summary>
        public string sNom
        {
            get { return private_sNom; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_sNom)
                {
                    // File names longer than 100 characters keep only their first 100, e.g. a
                    // 130-character name loses its last 30, so the value fits the 100 declared on
                    // DSL_NOM.
                    if (!string.IsNullOrEmpty(value) && value.Length > 100)
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sNom = value;
                    AjouteHistoriqueModification("private_sNom");
                }
            }
        }

        /// <summary>
        /// Lire / écrire Arboged_id
        /// </summary>
        public long idArboged
        {
            get { return private_idArboged; }
            set
            {
                // The history entry uses the backing field's name, consistent with every other
                // setter in this class.
                if (value != private_idArboged)
                {
                    private_idArboged = value;
                    AjouteHistoriqueModification("private_idArboged");
                }
            }
        }

        /// <summary>
        /// Lire / écrire Daa_id
        /// </summary>
        public long idDaa
        {
            get { return private_idDaa; }
            set
            {
                // Same change-only rule for DAA_ID: an unchanged value leaves the modification
                // history untouched.
                if (value != private_idDaa)
                {
                    private_idDaa = value;
                    AjouteHistoriqueModification("private_idDaa");
                }
            }
        }
    }
}
