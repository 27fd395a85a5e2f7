/*
 * Declares one RubriqueSecurite per column of the CORRESP table. Each is a public static field
 * built from two strings: the table name, then the column name. Nothing here reads or checks these
 * objects; other code reaches them through the class name, so the class works as a fixed catalogue
 * of column descriptors. Per the C# rules for static fields, the initializers run once, in the
 * order they are written, before any of these fields is first read. The fields are sorted by
 * ordinal order of the column string (an underscore sorts after letters, so COR_MEMO comes before
 * COR_M_CHIFFRE1), and a new entry can keep that order.
 */
namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Holds no instance state: every member besides the constructor is static, so callers write
    /// CORRESP.COR_NOM and the like. In every field the first argument is "CORRESP" and the second
    /// is the field's own name, spelled exactly. Renaming a field does not change its string, so
    /// the column it names would stay the old one unless both are edited together.
    /// </summary>
    public class CORRESP
    {
        /// <summary>
        /// The constructor does nothing. An instance gives access to nothing more than the static
        /// fields already do, and creating one sets off no more than the one-time static
        /// initialization that a first field read would also cause.
        /// </summary>
        public CORRESP()
        {
        }

        /// <summary>Code dernier utilisateur ayant modifié la fiche</summary>
        public static RubriqueSecurite COL_CODE_MODIF = new RubriqueSecurite("CORRESP", "COL_CODE_MODIF");

        /// <summary>Adresse de ligne 1</summary>
        public static RubriqueSecurite COR_ADR1 = new RubriqueSecurite("CORRESP", "COR_ADR1");

        /// <summary>Adresse de ligne 2</summary>
        public static RubriqueSecurite COR_ADR2 = new RubriqueSecurite("CORRESP", "COR_ADR2");

        /// <summary>Adresse de ligne 3</summary>
        public static RubriqueSecurite COR_ADR3 = new RubriqueSecurite("CORRESP", "COR_ADR3");

        /// <summary>Image - Blob</summary>
        public static RubriqueSecurite COR_BLOB_IMAGE = new RubriqueSecurite("CORRESP", "COR_BLOB_IMAGE");

        /// <summary>Code</summary>
        public static RubriqueSecurite COR_CODE = new RubriqueSecurite("CORRESP", "COR_CODE");

        /// <summary>Commune de naissance</summary>
        public static RubriqueSecurite COR_COMMUNENAISS = new RubriqueSecurite("CORRESP", "COR_COMMUNENAISS");

        /// <summary>Date et heure de dernière modification de la fiche</summary>
        public static RubriqueSecurite COR_DATEHEURE_MODIF = new RubriqueSecurite("CORRESP", "COR_DATEHEURE_MODIF");

        /// <summary>Date 1</summary>
        public static RubriqueSecurite COR_DATE_1 = new RubriqueSecurite("CORRESP", "COR_DATE_1");

        /// <summary>Date 2</summary>
        public static RubriqueSecurite COR_DATE_2 = new RubriqueSecurite("CORRESP", "COR_DATE_2");

        /// <summary>Date de naissance</summary>
        public static RubriqueSecurite COR_DATE_NAISSANCE = new RubriqueSecurite("CORRESP", "COR_DATE_NAISSANCE");

        /// <summary>Département de naissance</summary>
        public static RubriqueSecurite COR_DEPTNAISS = new RubriqueSecurite("CORRESP", "COR_DEPTNAISS");

        /// <summary>Courriel 1</summary>
        public static RubriqueSecurite COR_EMAIL = new RubriqueSecurite("CORRESP", "COR_EMAIL");

        /// <summary>Numéro de fax 1</summary>
        public static RubriqueSecurite COR_FAX = new RubriqueSecurite("CORRESP", "COR_FAX");

        /// <summary>Numéro de GSM</summary>
        public static RubriqueSecurite COR_GSM = new RubriqueSecurite("CORRESP", "COR_GSM");

        /// <summary>Id Aministrateur Adjoint</summary>
        public static RubriqueSecurite COR_ID_ADJOINT = new RubriqueSecurite("CORRESP", "COR_ID_ADJOINT");

        /// <summary>No INSEE</summary>
        public static RubriqueSecurite COR_INSEE = new RubriqueSecurite("CORRESP", "COR_INSEE");

        /// <summary>N° INSEE de la commune de naissance</summary>
        public static RubriqueSecurite COR_INSEE_COMMUNENAISS = new RubriqueSecurite("CORRESP", "COR_INSEE_COMMUNENAISS");

        /// <summary>Liste 1</summary>
        public static RubriqueSecurite COR_LISTE1 = new RubriqueSecurite("CORRESP", "COR_LISTE1");

        /// <summary>Liste 2</summary>
        public static RubriqueSecurite COR_LISTE2 = new RubriqueSecurite("CORRESP", "COR_LISTE2");

        /// <summary>Liste 3</summary>
        public static RubriqueSecurite COR_LISTE3 = new RubriqueSecurite("CORRESP", "COR_LISTE3");

        /// <summary>Liste 4</summary>
        public static RubriqueSecurite COR_LISTE4 = new RubriqueSecurite("CORRESP", "COR_LISTE4");

        /// <summary>Mémo</summary>
        public static RubriqueSecurite COR_MEMO = new RubriqueSecurite("CORRESP", "COR_MEMO");

        /// <summary>Montant 1</summary>
        public static RubriqueSecurite COR_M_CHIFFRE1 = new RubriqueSecurite("CORRESP", "COR_M_CHIFFRE1");

        /// <summary>Montant 2</summary>
        public static RubriqueSecurite COR_M_CHIFFRE2 = new RubriqueSecurite("CORRESP", "COR_M_CHIFFRE2");

        /// <summary>No NIF</summary>
        public static RubriqueSecurite COR_NIF = new RubriqueSecurite("CORRESP", "COR_NIF");

        /// <summary>Nom</summary>
        public static RubriqueSecurite COR_NOM = new RubriqueSecurite("CORRESP", "COR_NOM");

        /// <summary>Nom marital</summary>
        public static RubriqueSecurite COR_NOM_MARITAL = new RubriqueSecurite("CORRESP", "COR_NOM_MARITAL");

        /// <summary>
        /// This field has no summary. Its column string is "COR_PAYS_CODE", which differs from the
        /// "PAYS_CODE" passed by the PAYS_CODE field further down. The two are separate
        /// descriptors, and one cannot replace the other.
        /// </summary>
        public static RubriqueSecurite COR_PAYS_CODE = new RubriqueSecurite("CORRESP", "COR_PAYS_CODE");

        /// <summary>Prénom</summary>
        public static RubriqueSecurite COR_PRENOM = new RubriqueSecurite("CORRESP", "COR_PRENOM");

        /// <summary>Numéro de téléphone 1</summary>
        public static RubriqueSecurite COR_TEL1 = new RubriqueSecurite("CORRESP", "COR_TEL1");

        /// <summary>Numéro de téléphone 2</summary>
        public static RubriqueSecurite COR_TEL2 = new RubriqueSecurite("CORRESP", "COR_TEL2");

        /// <summary>Texte 1</summary>
        public static RubriqueSecurite COR_TEXTE1 = new RubriqueSecurite("CORRESP", "COR_TEXTE1");

        /// <summary>Texte 2</summary>
        public static RubriqueSecurite COR_TEXTE2 = new RubriqueSecurite("CORRESP", "COR_TEXTE2");

        /// <summary>Texte 3</summary>
        public static RubriqueSecurite COR_TEXTE3 = new RubriqueSecurite("CORRESP", "COR_TEXTE3");

        /// <summary>Texte 4</summary>
        public static RubriqueSecurite COR_TEXTE4 = new RubriqueSecurite("CORRESP", "COR_TEXTE4");

        /// <summary>Commune</summary>
        public static RubriqueSecurite COR_VILLE = new RubriqueSecurite("CORRESP", "COR_VILLE");

        /// <summary>Site web</summary>
        public static RubriqueSecurite COR_WEB = new RubriqueSecurite("CORRESP", "COR_WEB");

        /// <summary>Code de critere</summary>
        public static RubriqueSecurite CRITCOR_CODE = new RubriqueSecurite("CORRESP", "CRITCOR_CODE");

        /// <summary>Pays</summary>
        public static RubriqueSecurite PAYS_CODE = new RubriqueSecurite("CORRESP", "PAYS_CODE");

        /// <summary>Champ GUID de synchronisation Spheres</summary>
        public static RubriqueSecurite PE_GUID = new RubriqueSecurite("CORRESP", "PE_GUID");

        /// <summary>Code postal</summary>
        public static RubriqueSecurite POSTAL_CODE = new RubriqueSecurite("CORRESP", "POSTAL_CODE");

        /// <summary>
        /// This is the last entry, and it has no summary. Like COL_CODE_MODIF, CRITCOR_CODE,
        /// PAYS_CODE, PE_GUID and POSTAL_CODE, its column string lacks the COR_ prefix. What ties
        /// it to this table is the "CORRESP" first argument, not the column name.
        /// </summary>
        public static RubriqueSecurite TITRE_CODE = new RubriqueSecurite("CORRESP", "TITRE_CODE");
    }
}
