/*
 * Declares the security-controlled columns of the COLLAB table as shared RubriqueSecurite objects,
 * each built from "COLLAB" and a column string equal to its field name. Callers read them as
 * COLLAB.X, and the runtime creates all of them once, in the written order, before the first
 * access. The fields are static but not readonly, so any assignment changes the entry seen by
 * every later reader. Entries follow the ordinal order of the column strings, as in the ADRESSE
 * catalogue.
 */
namespace BRIDATO.DiaClient.Gestion.Securite
{
    public class COLLAB
    {
        /// <summary>
        /// Does nothing, and an instance gives no access to the static entries.
        /// </summary>
        public COLLAB() { }

        /// <summary>
        /// ACT_ID_PAIE still uses the table string "COLLAB" despite its different prefix.
        /// </summary>
        public static RubriqueSecurite ACT_ID_PAIE = new RubriqueSecurite("COLLAB", "ACT_ID_PAIE");
        public static RubriqueSecurite COL_ADRESSE1 = new RubriqueSecurite("COLLAB", "COL_ADRESSE1");
        public static RubriqueSecurite COL_ADRESSE2 = new RubriqueSecurite("COLLAB", "COL_ADRESSE2");
        public static RubriqueSecurite COL_ADRESSE3 = new RubriqueSecurite("COLLAB", "COL_ADRESSE3");
        public static RubriqueSecurite COL_BLOB_PIC = new RubriqueSecurite("COLLAB", "COL_BLOB_PIC");
        /// <summary>
        /// COL_B_PLANTHEOJOUR follows COL_BLOB_PIC because 'L' sorts before '_' at the fifth
        /// character.
        /// </summary>
        public static RubriqueSecurite COL_B_PLANTHEOJOUR = new RubriqueSecurite("COLLAB", "COL_B_PLANTHEOJOUR");
        /// <summary>
        /// COLLAB.COL_CODE is a different object from the COL_CODE_ entries in ADRESSE, because its
        /// table string is "COLLAB".
        /// </summary>
        public static RubriqueSecurite COL_CODE = new RubriqueSecurite("COLLAB", "COL_CODE");
        public static RubriqueSecurite COL_CODE_ADJOINT = new RubriqueSecurite("COLLAB", "COL_CODE_ADJOINT");
        public static RubriqueSecurite COL_DATE_ENTREE = new RubriqueSecurite("COLLAB", "COL_DATE_ENTREE");
        public static RubriqueSecurite COL_DATE_NAISSANCE = new RubriqueSecurite("COLLAB", "COL_DATE_NAISSANCE");
        public static RubriqueSecurite COL_DATE_SORTIE = new RubriqueSecurite("COLLAB", "COL_DATE_SORTIE");
        public static RubriqueSecurite COL_DATE_TEMPSVAL = new RubriqueSecurite("COLLAB", "COL_DATE_TEMPSVAL");
        public static RubriqueSecurite COL_EMAIL = new RubriqueSecurite("COLLAB", "COL_EMAIL");
        public static RubriqueSecurite COL_EQUIV_AROB = new RubriqueSecurite("COLLAB", "COL_EQUIV_AROB");
        public static RubriqueSecurite COL_FAX = new RubriqueSecurite("COLLAB", "COL_FAX");
        public static RubriqueSecurite COL_HASH_WEB = new RubriqueSecurite("COLLAB", "COL_HASH_WEB");
        public static RubriqueSecurite COL_ICAL_PKEY = new RubriqueSecurite("COLLAB", "COL_ICAL_PKEY");
        public static RubriqueSecurite COL_I_MODECNXWEB = new RubriqueSecurite("COLLAB", "COL_I_MODECNXWEB");
        public static RubriqueSecurite COL_LISTE1 = new RubriqueSecurite("COLLAB", "COL_LISTE1");
        public static RubriqueSecurite COL_LISTE2 = new RubriqueSecurite("COLLAB", "COL_LISTE2");
        public static RubriqueSecurite COL_MATRICULE = new RubriqueSecurite("COLLAB", "COL_MATRICULE");
        public static RubriqueSecurite COL_MEG_USERKEY = new RubriqueSecurite("COLLAB", "COL_MEG_USERKEY");
        public static RubriqueSecurite COL_MEMO = new RubriqueSecurite("COLLAB", "COL_MEMO");
        public static RubriqueSecurite COL_MOTIFSORTI = new RubriqueSecurite("COLLAB", "COL_MOTIFSORTI");
        /// <summary>
        /// COL_MOTPASSE_CRYPTE follows COL_MOTIFSORTI because 'I' precedes 'P'. COL_M_CHIFFRE1 then
        /// comes after both, since '_' sorts after 'O'.
        /// </summary>
        public static RubriqueSecurite COL_MOTPASSE_CRYPTE = new RubriqueSecurite("COLLAB", "COL_MOTPASSE_CRYPTE");
        public static RubriqueSecurite COL_M_CHIFFRE1 = new RubriqueSecurite("COLLAB", "COL_M_CHIFFRE1");
        public static RubriqueSecurite COL_M_CHIFFRE2 = new RubriqueSecurite("COLLAB", "COL_M_CHIFFRE2");
        public static RubriqueSecurite COL_NOM = new RubriqueSecurite("COLLAB", "COL_NOM");
        public static RubriqueSecurite COL_PASSWEB = new RubriqueSecurite("COLLAB", "COL_PASSWEB");
        /// <summary>
        /// COL_PASSWEB and COL_PASSWEB_CRYPTE are separate column strings with separate objects, so
        /// a rule set on one does not carry over to the other.
        /// </summary>
        public static RubriqueSecurite COL_PASSWEB_CRYPTE = new RubriqueSecurite("COLLAB", "COL_PASSWEB_CRYPTE");
        public static RubriqueSecurite COL_POSTE = new RubriqueSecurite("COLLAB", "COL_POSTE");
        public static RubriqueSecurite COL_PRENOM = new RubriqueSecurite("COLLAB", "COL_PRENOM");
        public static RubriqueSecurite COL_SECT_ANA = new RubriqueSecurite("COLLAB", "COL_SECT_ANA");
        public static RubriqueSecurite COL_SECU_ACDPAIE = new RubriqueSecurite("COLLAB", "COL_SECU_ACDPAIE");
        public static RubriqueSecurite COL_SECU_COMPTA = new RubriqueSecurite("COLLAB", "COL_SECU_COMPTA");
        public static RubriqueSecurite COL_SECU_GESCOM = new RubriqueSecurite("COLLAB", "COL_SECU_GESCOM");
        public static RubriqueSecurite COL_SECU_PAIE = new RubriqueSecurite("COLLAB", "COL_SECU_PAIE");
        public static RubriqueSecurite COL_TEL1 = new RubriqueSecurite("COLLAB", "COL_TEL1");
        public static RubriqueSecurite COL_TEL2 = new RubriqueSecurite("COLLAB", "COL_TEL2");
        /// <summary>
        /// COL_TELMOBILE sits after COL_TEL2 because '2' (0x32) sorts before 'M' (0x4D).
        /// </summary>
        public static RubriqueSecurite COL_TELMOBILE = new RubriqueSecurite("COLLAB", "COL_TELMOBILE");
        public static RubriqueSecurite COL_TEXTE1 = new RubriqueSecurite("COLLAB", "COL_TEXTE1");
        public static RubriqueSecurite COL_TEXTE2 = new RubriqueSecurite("COLLAB", "COL_TEXTE2");
        public static RubriqueSecurite COL_TIMESTP_PSYNC = new RubriqueSecurite("COLLAB", "COL_TIMESTP_PSYNC");
        public static RubriqueSecurite COL_VILLE = new RubriqueSecurite("COLLAB", "COL_VILLE");
        /// <summary>
        /// From here the column strings use prefixes other than COL_, but each keeps the table
        /// "COLLAB".
        /// </summary>
        public static RubriqueSecurite FONC_CODE = new RubriqueSecurite("COLLAB", "FONC_CODE");
        public static RubriqueSecurite HOR_CODE = new RubriqueSecurite("COLLAB", "HOR_CODE");
        public static RubriqueSecurite LOCALIS_CODE = new RubriqueSecurite("COLLAB", "LOCALIS_CODE");
        public static RubriqueSecurite PAYS_CODE = new RubriqueSecurite("COLLAB", "PAYS_CODE");
        public static RubriqueSecurite POSTAL_CODE = new RubriqueSecurite("COLLAB", "POSTAL_CODE");
        public static RubriqueSecurite QUALIF_CODE = new RubriqueSecurite("COLLAB", "QUALIF_CODE");
        public static RubriqueSecurite SERV_CODE = new RubriqueSecurite("COLLAB", "SERV_CODE");
        /// <summary>
        /// SOC_CODE shares its column text with ADRESSE.SOC_CODE and COMMANDE.SOC_CODE but not its
        /// table, so only the class name tells them apart. SOC_CODE_FRAIS follows it because a
        /// prefix sorts first.
        /// </summary>
        public static RubriqueSecurite SOC_CODE = new RubriqueSecurite("COLLAB", "SOC_CODE");
        public static RubriqueSecurite SOC_CODE_FRAIS = new RubriqueSecurite("COLLAB", "SOC_CODE_FRAIS");
        public static RubriqueSecurite TITRE_CODE = new RubriqueSecurite("COLLAB", "TITRE_CODE");
    }
}
