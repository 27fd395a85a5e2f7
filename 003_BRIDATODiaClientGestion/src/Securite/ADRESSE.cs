/*
 * Declares the security-controlled columns of the ADRESSE table as RubriqueSecurite objects, one
 * public static field per column. Each object is built from the table string "ADRESSE" and a
 * column string that matches the field name. Callers reach an entry through the class name, such
 * as ADRESSE.ADR_EMAIL, and hand that shared object on; nothing here reads or checks it. The
 * runtime runs the field initializers once for the type, in the order written, before any of these
 * fields is first read. Every caller in the process therefore sees the same instances.
 */
namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Holds no instance state. The fields are static but not readonly, so assigning one anywhere
    /// replaces that entry for all code that reads it afterwards.
    /// </summary>
    public class ADRESSE
    {
        /// <summary>
        /// The constructor sets nothing and the class has no instance members. An instance gives no
        /// route to the entries, since C# only lets static fields be read through the type name.
        /// </summary>
        public ADRESSE() { }

        /// <summary>
        /// ACT_CODE keeps the table string "ADRESSE" although its prefix differs from the ADR_
        /// majority. The first argument follows the containing class, not the column's prefix.
        /// </summary>
        public static RubriqueSecurite ACT_CODE = new RubriqueSecurite("ADRESSE", "ACT_CODE");
        /// <summary>
        /// Entries are listed in ordinal order of the column string, not by meaning. ADR_AD1FACT
        /// precedes ADR_ADR1 because at the seventh character '1' (0x31) sorts before 'R' (0x52).
        /// Keeping that order lets a new column be placed, and a duplicate spotted, by position
        /// alone; C# itself rejects a second field with the same name in this class.
        /// </summary>
        public static RubriqueSecurite ADR_AD1FACT = new RubriqueSecurite("ADRESSE", "ADR_AD1FACT");
        public static RubriqueSecurite ADR_AD2FACT = new RubriqueSecurite("ADRESSE", "ADR_AD2FACT");
        public static RubriqueSecurite ADR_AD3FACT = new RubriqueSecurite("ADRESSE", "ADR_AD3FACT");
        public static RubriqueSecurite ADR_ADR1 = new RubriqueSecurite("ADRESSE", "ADR_ADR1");
        public static RubriqueSecurite ADR_ADR2 = new RubriqueSecurite("ADRESSE", "ADR_ADR2");
        public static RubriqueSecurite ADR_ADR3 = new RubriqueSecurite("ADRESSE", "ADR_ADR3");
        public static RubriqueSecurite ADR_ALIAS = new RubriqueSecurite("ADRESSE", "ADR_ALIAS");
        public static RubriqueSecurite ADR_B_ACCDISTANT = new RubriqueSecurite("ADRESSE", "ADR_B_ACCDISTANT");
        public static RubriqueSecurite ADR_B_ACCWEB = new RubriqueSecurite("ADRESSE", "ADR_B_ACCWEB");
        /// <summary>
        /// ADR_B_CHORUS and the ADR_CHORUS_ entries below are distinct column strings, each with
        /// its own object, so granting one does not cover the others.
        /// </summary>
        public static RubriqueSecurite ADR_B_CHORUS = new RubriqueSecurite("ADRESSE", "ADR_B_CHORUS");
        public static RubriqueSecurite ADR_B_DECAD_REG = new RubriqueSecurite("ADRESSE", "ADR_B_DECAD_REG");
        public static RubriqueSecurite ADR_B_DESACTIV_EMAILGED_AUTO = new RubriqueSecurite("ADRESSE", "ADR_B_DESACTIV_EMAILGED_AUTO");
        public static RubriqueSecurite ADR_B_FINMOIS_REG = new RubriqueSecurite("ADRESSE", "ADR_B_FINMOIS_REG");
        public static RubriqueSecurite ADR_B_INTERNE = new RubriqueSecurite("ADRESSE", "ADR_B_INTERNE");
        public static RubriqueSecurite ADR_B_MORALE = new RubriqueSecurite("ADRESSE", "ADR_B_MORALE");
        public static RubriqueSecurite ADR_B_NOTTRANSFERT_HA = new RubriqueSecurite("ADRESSE", "ADR_B_NOTTRANSFERT_HA");
        public static RubriqueSecurite ADR_B_PAS_RELANCE = new RubriqueSecurite("ADRESSE", "ADR_B_PAS_RELANCE");
        public static RubriqueSecurite ADR_B_SORTIE_TVA_GROUPE = new RubriqueSecurite("ADRESSE", "ADR_B_SORTIE_TVA_GROUPE");
        public static RubriqueSecurite ADR_B_SSF = new RubriqueSecurite("ADRESSE", "ADR_B_SSF");
        public static RubriqueSecurite ADR_CDI = new RubriqueSecurite("ADRESSE", "ADR_CDI");
        public static RubriqueSecurite ADR_CHORUS_ENGAGEMENT = new RubriqueSecurite("ADRESSE", "ADR_CHORUS_ENGAGEMENT");
        public static RubriqueSecurite ADR_CHORUS_ROUTAGE = new RubriqueSecurite("ADRESSE", "ADR_CHORUS_ROUTAGE");
        public static RubriqueSecurite ADR_CHORUS_SERVICE = new RubriqueSecurite("ADRESSE", "ADR_CHORUS_SERVICE");
        public static RubriqueSecurite ADR_CHORUS_SIRET = new RubriqueSecurite("ADRESSE", "ADR_CHORUS_SIRET");
        /// <summary>
        /// ADR_CODE comes before ADR_CODE_PAYSFACT and ADR_CODE_TITREFACT because a string that is
        /// a prefix of another sorts first.
        /// </summary>
        public static RubriqueSecurite ADR_CODE = new RubriqueSecurite("ADRESSE", "ADR_CODE");
        public static RubriqueSecurite ADR_CODE_PAYSFACT = new RubriqueSecurite("ADRESSE", "ADR_CODE_PAYSFACT");
        public static RubriqueSecurite ADR_CODE_TITREFACT = new RubriqueSecurite("ADRESSE", "ADR_CODE_TITREFACT");
        public static RubriqueSecurite ADR_COLLECTIF = new RubriqueSecurite("ADRESSE", "ADR_COLLECTIF");
        public static RubriqueSecurite ADR_COMMUNENAISS = new RubriqueSecurite("ADRESSE", "ADR_COMMUNENAISS");
        public static RubriqueSecurite ADR_CPOSTALFACT = new RubriqueSecurite("ADRESSE", "ADR_CPOSTALFACT");
        public static RubriqueSecurite ADR_DATEHEURE_MODIF = new RubriqueSecurite("ADRESSE", "ADR_DATEHEURE_MODIF");
        /// <summary>
        /// ADR_DATENAISS precedes ADR_DATE_CREAT because at the ninth character 'N' (0x4E) sorts
        /// before '_' (0x5F). ADR_DATEHEURE_MODIF comes first for the same reason with 'H'.
        /// </summary>
        public static RubriqueSecurite ADR_DATENAISS = new RubriqueSecurite("ADRESSE", "ADR_DATENAISS");
        public static RubriqueSecurite ADR_DATE_CREAT = new RubriqueSecurite("ADRESSE", "ADR_DATE_CREAT");
        public static RubriqueSecurite ADR_DATE_ENTREE = new RubriqueSecurite("ADRESSE", "ADR_DATE_ENTREE");
        public static RubriqueSecurite ADR_DATE_MODIF = new RubriqueSecurite("ADRESSE", "ADR_DATE_MODIF");
        public static RubriqueSecurite ADR_DATE_SOLDE = new RubriqueSecurite("ADRESSE", "ADR_DATE_SOLDE");
        public static RubriqueSecurite ADR_DATE_SORTIE = new RubriqueSecurite("ADRESSE", "ADR_DATE_SORTIE");
        public static RubriqueSecurite ADR_DATE_VALIDITEWEB = new RubriqueSecurite("ADRESSE", "ADR_DATE_VALIDITEWEB");
        public static RubriqueSecurite ADR_DEPTNAISS = new RubriqueSecurite("ADRESSE", "ADR_DEPTNAISS");
        public static RubriqueSecurite ADR_DOSSCPTA = new RubriqueSecurite("ADRESSE", "ADR_DOSSCPTA");
        public static RubriqueSecurite ADR_DOSSPAIE = new RubriqueSecurite("ADRESSE", "ADR_DOSSPAIE");
        public static RubriqueSecurite ADR_EMAIL = new RubriqueSecurite("ADRESSE", "ADR_EMAIL");
        public static RubriqueSecurite ADR_ETAB_I_ETAT = new RubriqueSecurite("ADRESSE", "ADR_ETAB_I_ETAT");
        public static RubriqueSecurite ADR_FAX = new RubriqueSecurite("ADRESSE", "ADR_FAX");
        public static RubriqueSecurite ADR_FRP = new RubriqueSecurite("ADRESSE", "ADR_FRP");
        public static RubriqueSecurite ADR_HASH = new RubriqueSecurite("ADRESSE", "ADR_HASH");
        public static RubriqueSecurite ADR_HEURE_CREATION = new RubriqueSecurite("ADRESSE", "ADR_HEURE_CREATION");
        public static RubriqueSecurite ADR_ID_ASSUJETTI_TVA_GROUPE = new RubriqueSecurite("ADRESSE", "ADR_ID_ASSUJETTI_TVA_GROUPE");
        public static RubriqueSecurite ADR_ID_CONSEIL = new RubriqueSecurite("ADRESSE", "ADR_ID_CONSEIL");
        public static RubriqueSecurite ADR_ID_FACT = new RubriqueSecurite("ADRESSE", "ADR_ID_FACT");
        public static RubriqueSecurite ADR_ID_OGA = new RubriqueSecurite("ADRESSE", "ADR_ID_OGA");
        public static RubriqueSecurite ADR_ID_PRESC = new RubriqueSecurite("ADRESSE", "ADR_ID_PRESC");
        public static RubriqueSecurite ADR_ID_SIE = new RubriqueSecurite("ADRESSE", "ADR_ID_SIE");
        public static RubriqueSecurite ADR_ID_TYPEINT = new RubriqueSecurite("ADRESSE", "ADR_ID_TYPEINT");
        public static RubriqueSecurite ADR_IMPOSITION = new RubriqueSecurite("ADRESSE", "ADR_IMPOSITION");
        public static RubriqueSecurite ADR_INSEE_COMMUNE = new RubriqueSecurite("ADRESSE", "ADR_INSEE_COMMUNE");
        public static RubriqueSecurite ADR_INSEE_COMMUNENAISS = new RubriqueSecurite("ADRESSE", "ADR_INSEE_COMMUNENAISS");
        public static RubriqueSecurite ADR_INSP = new RubriqueSecurite("ADRESSE", "ADR_INSP");
        public static RubriqueSecurite ADR_INT_FISCALE = new RubriqueSecurite("ADRESSE", "ADR_INT_FISCALE");
        /// <summary>
        /// ADR_INT_FISCALE, just above, sorts before this ADR_I_ block because 'N' comes before
        /// '_'. The same rule puts ADR_J_FACTAUTO after ADR_JUR_CODE_INSEE and ADR_M_NBPART after
        /// ADR_MOTIF_SORTIE.
        /// </summary>
        public static RubriqueSecurite ADR_I_ARRET_ACTIVITE = new RubriqueSecurite("ADRESSE", "ADR_I_ARRET_ACTIVITE");
        public static RubriqueSecurite ADR_I_AVAC = new RubriqueSecurite("ADRESSE", "ADR_I_AVAC");
        public static RubriqueSecurite ADR_I_DELAI_REG = new RubriqueSecurite("ADRESSE", "ADR_I_DELAI_REG");
        public static RubriqueSecurite ADR_I_ENVOIEMAILFACT = new RubriqueSecurite("ADRESSE", "ADR_I_ENVOIEMAILFACT");
        public static RubriqueSecurite ADR_I_NBECH_REG = new RubriqueSecurite("ADRESSE", "ADR_I_NBECH_REG");
        public static RubriqueSecurite ADR_I_NIVEAU_RELANCE_MAXI = new RubriqueSecurite("ADRESSE", "ADR_I_NIVEAU_RELANCE_MAXI");
        public static RubriqueSecurite ADR_I_ORIGINE = new RubriqueSecurite("ADRESSE", "ADR_I_ORIGINE");
        public static RubriqueSecurite ADR_I_PERIODE_REG = new RubriqueSecurite("ADRESSE", "ADR_I_PERIODE_REG");
        public static RubriqueSecurite ADR_I_TVA_GROUPE = new RubriqueSecurite("ADRESSE", "ADR_I_TVA_GROUPE");
        public static RubriqueSecurite ADR_I_TYPEINT_FISC = new RubriqueSecurite("ADRESSE", "ADR_I_TYPEINT_FISC");
        public static RubriqueSecurite ADR_JOURS_REG = new RubriqueSecurite("ADRESSE", "ADR_JOURS_REG");
        public static RubriqueSecurite ADR_JUR_CODE_INSEE = new RubriqueSecurite("ADRESSE", "ADR_JUR_CODE_INSEE");
        public static RubriqueSecurite ADR_J_FACTAUTO = new RubriqueSecurite("ADRESSE", "ADR_J_FACTAUTO");
        public static RubriqueSecurite ADR_MEMO_1 = new RubriqueSecurite("ADRESSE", "ADR_MEMO_1");
        public static RubriqueSecurite ADR_MEMO_2 = new RubriqueSecurite("ADRESSE", "ADR_MEMO_2");
        public static RubriqueSecurite ADR_MEMO_3 = new RubriqueSecurite("ADRESSE", "ADR_MEMO_3");
        public static RubriqueSecurite ADR_MEMO_PROV = new RubriqueSecurite("ADRESSE", "ADR_MEMO_PROV");
        public static RubriqueSecurite ADR_MEMO_RELANCE = new RubriqueSecurite("ADRESSE", "ADR_MEMO_RELANCE");
        public static RubriqueSecurite ADR_MOTIF_SORTIE = new RubriqueSecurite("ADRESSE", "ADR_MOTIF_SORTIE");
        public static RubriqueSecurite ADR_M_NBPART = new RubriqueSecurite("ADRESSE", "ADR_M_NBPART");
        public static RubriqueSecurite ADR_M_RELANCE_MINI = new RubriqueSecurite("ADRESSE", "ADR_M_RELANCE_MINI");
        public static RubriqueSecurite ADR_M_RISQUEMAX = new RubriqueSecurite("ADRESSE", "ADR_M_RISQUEMAX");
        public static RubriqueSecurite ADR_M_SOLDE_COMPTABLE = new RubriqueSecurite("ADRESSE", "ADR_M_SOLDE_COMPTABLE");
        public static RubriqueSecurite ADR_M_TAUXPROV = new RubriqueSecurite("ADRESSE", "ADR_M_TAUXPROV");
        public static RubriqueSecurite ADR_NIF = new RubriqueSecurite("ADRESSE", "ADR_NIF");
        public static RubriqueSecurite ADR_NOM = new RubriqueSecurite("ADRESSE", "ADR_NOM");
        public static RubriqueSecurite ADR_NOMFACT = new RubriqueSecurite("ADRESSE", "ADR_NOMFACT");
        public static RubriqueSecurite ADR_NOM_MARITAL = new RubriqueSecurite("ADRESSE", "ADR_NOM_MARITAL");
        public static RubriqueSecurite ADR_NUMCOMPTE = new RubriqueSecurite("ADRESSE", "ADR_NUMCOMPTE");
        public static RubriqueSecurite ADR_NUMRC = new RubriqueSecurite("ADRESSE", "ADR_NUMRC");
        public static RubriqueSecurite ADR_NUMTVA = new RubriqueSecurite("ADRESSE", "ADR_NUMTVA");
        /// <summary>
        /// ADR_NUMTVA, ADR_NUMTVA_FACT and ADR_NUM_TVA_GROUPE differ only in where the underscores
        /// fall. Each carries a separate column string, so picking the wrong field names another
        /// column without any compile error.
        /// </summary>
        public static RubriqueSecurite ADR_NUMTVA_FACT = new RubriqueSecurite("ADRESSE", "ADR_NUMTVA_FACT");
        public static RubriqueSecurite ADR_NUM_TVA_GROUPE = new RubriqueSecurite("ADRESSE", "ADR_NUM_TVA_GROUPE");
        public static RubriqueSecurite ADR_OGA_ANNEE = new RubriqueSecurite("ADRESSE", "ADR_OGA_ANNEE");
        public static RubriqueSecurite ADR_OGA_DATE = new RubriqueSecurite("ADRESSE", "ADR_OGA_DATE");
        public static RubriqueSecurite ADR_OGA_NUMADHR = new RubriqueSecurite("ADRESSE", "ADR_OGA_NUMADHR");
        public static RubriqueSecurite ADR_OGA_NUMAGREMENT = new RubriqueSecurite("ADRESSE", "ADR_OGA_NUMAGREMENT");
        public static RubriqueSecurite ADR_PAYSNAISS = new RubriqueSecurite("ADRESSE", "ADR_PAYSNAISS");
        public static RubriqueSecurite ADR_PRENOM = new RubriqueSecurite("ADRESSE", "ADR_PRENOM");
        public static RubriqueSecurite ADR_PROFESSION = new RubriqueSecurite("ADRESSE", "ADR_PROFESSION");
        public static RubriqueSecurite ADR_QUALITE = new RubriqueSecurite("ADRESSE", "ADR_QUALITE");
        public static RubriqueSecurite ADR_REG_FISCAL = new RubriqueSecurite("ADRESSE", "ADR_REG_FISCAL");
        public static RubriqueSecurite ADR_SIRET = new RubriqueSecurite("ADRESSE", "ADR_SIRET");
        public static RubriqueSecurite ADR_TEL1 = new RubriqueSecurite("ADRESSE", "ADR_TEL1");
        public static RubriqueSecurite ADR_TEL2 = new RubriqueSecurite("ADRESSE", "ADR_TEL2");
        public static RubriqueSecurite ADR_TENUE = new RubriqueSecurite("ADRESSE", "ADR_TENUE");
        /// <summary>
        /// The two TIMESTP entries are ordered by the text after the second underscore, 'M' before
        /// 'P'.
        /// </summary>
        public static RubriqueSecurite ADR_TIMESTP_MEG_SYNC = new RubriqueSecurite("ADRESSE", "ADR_TIMESTP_MEG_SYNC");
        public static RubriqueSecurite ADR_TIMESTP_PSYNC = new RubriqueSecurite("ADRESSE", "ADR_TIMESTP_PSYNC");
        public static RubriqueSecurite ADR_TRESORERIE = new RubriqueSecurite("ADRESSE", "ADR_TRESORERIE");
        public static RubriqueSecurite ADR_TVA_REG = new RubriqueSecurite("ADRESSE", "ADR_TVA_REG");
        public static RubriqueSecurite ADR_TYP_REG = new RubriqueSecurite("ADRESSE", "ADR_TYP_REG");
        public static RubriqueSecurite ADR_VILLE = new RubriqueSecurite("ADRESSE", "ADR_VILLE");
        public static RubriqueSecurite ADR_VILLEFACT = new RubriqueSecurite("ADRESSE", "ADR_VILLEFACT");
        public static RubriqueSecurite ADR_WEB = new RubriqueSecurite("ADRESSE", "ADR_WEB");
        /// <summary>
        /// COL_CODE_CREAT and the COL_CODE_ entries below carry the table string "ADRESSE", not
        /// "COLLAB". They are separate objects from anything in the COLLAB class, even where the
        /// column text looks alike.
        /// </summary>
        public static RubriqueSecurite COL_CODE_CREAT = new RubriqueSecurite("ADRESSE", "COL_CODE_CREAT");
        public static RubriqueSecurite COL_CODE_MODIF = new RubriqueSecurite("ADRESSE", "COL_CODE_MODIF");
        public static RubriqueSecurite COL_CODE_N1 = new RubriqueSecurite("ADRESSE", "COL_CODE_N1");
        /// <summary>
        /// N10 to N15 sit between N1 and N2 because the column strings are compared character by
        /// character. "COL_CODE_N10" extends "COL_CODE_N1" and so follows it, while '1' sorts
        /// before '2'. Since the numbers are not ordered by value, a new N16 would go after N15 and
        /// before N2.
        /// </summary>
        public static RubriqueSecurite COL_CODE_N10 = new RubriqueSecurite("ADRESSE", "COL_CODE_N10");
        public static RubriqueSecurite COL_CODE_N11 = new RubriqueSecurite("ADRESSE", "COL_CODE_N11");
        public static RubriqueSecurite COL_CODE_N12 = new RubriqueSecurite("ADRESSE", "COL_CODE_N12");
        public static RubriqueSecurite COL_CODE_N13 = new RubriqueSecurite("ADRESSE", "COL_CODE_N13");
        public static RubriqueSecurite COL_CODE_N14 = new RubriqueSecurite("ADRESSE", "COL_CODE_N14");
        public static RubriqueSecurite COL_CODE_N15 = new RubriqueSecurite("ADRESSE", "COL_CODE_N15");
        public static RubriqueSecurite COL_CODE_N2 = new RubriqueSecurite("ADRESSE", "COL_CODE_N2");
        public static RubriqueSecurite COL_CODE_N3 = new RubriqueSecurite("ADRESSE", "COL_CODE_N3");
        public static RubriqueSecurite COL_CODE_N4 = new RubriqueSecurite("ADRESSE", "COL_CODE_N4");
        public static RubriqueSecurite COL_CODE_N5 = new RubriqueSecurite("ADRESSE", "COL_CODE_N5");
        public static RubriqueSecurite COL_CODE_N6 = new RubriqueSecurite("ADRESSE", "COL_CODE_N6");
        public static RubriqueSecurite COL_CODE_N7 = new RubriqueSecurite("ADRESSE", "COL_CODE_N7");
        public static RubriqueSecurite COL_CODE_N8 = new RubriqueSecurite("ADRESSE", "COL_CODE_N8");
        public static RubriqueSecurite COL_CODE_N9 = new RubriqueSecurite("ADRESSE", "COL_CODE_N9");
        /// <summary>
        /// From here the column strings carry prefixes other than ADR_, yet the table string stays
        /// "ADRESSE" for each one.
        /// </summary>
        public static RubriqueSecurite EVEPRIO_CODE = new RubriqueSecurite("ADRESSE", "EVEPRIO_CODE");
        public static RubriqueSecurite GENRE_CODE = new RubriqueSecurite("ADRESSE", "GENRE_CODE");
        public static RubriqueSecurite GRP_CODE = new RubriqueSecurite("ADRESSE", "GRP_CODE");
        public static RubriqueSecurite JUR_CODE = new RubriqueSecurite("ADRESSE", "JUR_CODE");
        public static RubriqueSecurite NAF_CODE = new RubriqueSecurite("ADRESSE", "NAF_CODE");
        /// <summary>
        /// PAYS_CODE, POSTAL_CODE, SOC_CODE and TITRE_CODE also exist in COLLAB with the same
        /// column text but the table "COLLAB", and SOC_CODE exists once more in COMMANDE. Callers
        /// pick the table only through the class name, as in ADRESSE.SOC_CODE versus
        /// COLLAB.SOC_CODE, so swapping the class silently swaps the table.
        /// </summary>
        public static RubriqueSecurite PAYS_CODE = new RubriqueSecurite("ADRESSE", "PAYS_CODE");
        public static RubriqueSecurite POSTAL_CODE = new RubriqueSecurite("ADRESSE", "POSTAL_CODE");
        public static RubriqueSecurite REGION_CODE = new RubriqueSecurite("ADRESSE", "REGION_CODE");
        /// <summary>
        /// REGION_CODE precedes REG_CODE because 'I' sorts before '_'. The same rule orders
        /// RELTYPE_CODE before REL_ID_BANQUE.
        /// </summary>
        public static RubriqueSecurite REG_CODE = new RubriqueSecurite("ADRESSE", "REG_CODE");
        public static RubriqueSecurite RELTYPE_CODE = new RubriqueSecurite("ADRESSE", "RELTYPE_CODE");
        public static RubriqueSecurite REL_ID_BANQUE = new RubriqueSecurite("ADRESSE", "REL_ID_BANQUE");
        public static RubriqueSecurite SOC_CODE = new RubriqueSecurite("ADRESSE", "SOC_CODE");
        public static RubriqueSecurite TARIF_CODE = new RubriqueSecurite("ADRESSE", "TARIF_CODE");
        public static RubriqueSecurite TITRE_CODE = new RubriqueSecurite("ADRESSE", "TITRE_CODE");
        public static RubriqueSecurite TVACLI_CODE = new RubriqueSecurite("ADRESSE", "TVACLI_CODE");
        /// <summary>
        /// To add a column, write a field whose name equals the column string, pass "ADRESSE" as
        /// the table, and place it at its ordinal position. The field name is only how callers
        /// refer to the entry, while the two strings are the only data handed to RubriqueSecurite,
        /// so a typo in either is not caught at compile time.
        /// </summary>
        public static RubriqueSecurite VENTCLI_CODE = new RubriqueSecurite("ADRESSE", "VENTCLI_CODE");
    }
}
