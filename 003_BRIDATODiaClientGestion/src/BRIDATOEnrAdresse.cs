using System;
using BRIDATO.Util;
using BRIDATO.SQL;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Class BRIDATOEnrAdresse
    /// Représente un enregistrement de la table ADRESSE de la base BRIDATO.
    /// Utilise des ACDSQLAttribut pour la liaison avec la PBDD
    /// </summary>
    ///
    [BRIDATOAttributTableBdd("ADRESSE", false, false)]
    public class BRIDATOEnrAdresse : BRIDATOEnr
    {
        /// <summary>
        /// Links to the correspondents of this record. Null means none are attached, and the
        /// correspondent lookups below then return null rather than an empty array.
        /// </summary>
        internal BRIDATOEnrAdr_cor[] adr_corresp;

        /// <summary>
        /// Numéro SIREN du client (9 premiers chiffres du SIRET)
        /// </summary>
        public string Siren
        {
            get
            {
                // A blank or whitespace-only SIRET gives an empty SIREN and not null, so callers
                // can compare the result without a null check.
                if (string.IsNullOrWhiteSpace(sSiret)) return string.Empty;
                // Only digits are kept, so spaces or separators typed into the SIRET do not shift
                // the split. For example "123 456 789 00012" becomes "12345678900012".
                var siren = new string(sSiret.Where(char.IsDigit).ToArray());
                // Fewer than nine digits are returned as they are, not padded and not rejected.
                // With the example above the result is "123456789".
                return siren.Length < 9 ? siren : siren.Substring(0, 9);
            }
        }

        /// <summary>
        /// Retourne les correspondants d'un certain type
        /// </summary>
        /// <param name="type">Type</param>
        /// <returns>Tableau des correspondants demandés ou null</returns>
        public BRIDATOModeleCorrespondant[] getCorresps(
            BRIDATOEnumTypeCorrespondant type)
        {
            // This propagates a null from the unfiltered lookup, so no correspondents gives null,
            // not an empty array. A correspondent is kept when any of its roles matches the
            // requested type.
            return getCorresps()?.Where((T) => T.Roles.Contains(type)).ToArray();
        }

        /// <summary>
        /// Retourne l'ensemble des correspondants
        /// </summary>
        /// <param name="codeCollaborateur">Code collaborateur ou null pour retourner
        /// tous les correspondants</param>
        /// <returns>Tableau des correspondants demandés ou null</returns>
        public BRIDATOModeleCorrespondant[] getCorresps(string codeCollaborateur = null)
        {
            // No correspondent links means null, not an empty array. Callers must test for null
            // before they enumerate the result.
            if (adr_corresp == null) return null;
            // Passing a null collaborator code asks for every correspondent.
            return BRIDATOModeleCorrespondant.RecupererCorrespondants(adr_corresp, codeCollaborateur);
        }

        /// <summary>
        /// Génére un libellé pour l'enregistrement
        /// </summary>
        /// <returns>Libellé</returns>
        public string getLibelle()
        {
            // The short form of the title goes before the name when a title is set. The first name
            // is added only when it is not empty, so no trailing space appears. For example "M." +
            // "DUPONT" + "Jean" gives "M. DUPONT Jean".
            return (oTitre != null ? oTitre.sCourt + " " + this.sNom : this.sNom)
              + (!string.IsNullOrEmpty(sPrenom) ? " " + this.sPrenom : "");
        }
        /// <summary>
        /// Génére un libellé pour l'enregistrement sans la forme juridique
        /// </summary>
        /// <returns>Libellé</returns>
        public string GetLibelleSansFormeJuridique()
        {
            // Same layout as getLibelle but without the title. The name is used as it stands, so
            // an empty name with a first name gives a leading space.
            var builder = new System.Text.StringBuilder(this.sNom);
            if (!string.IsNullOrEmpty(sPrenom))
                builder.Append(" " + this.sPrenom);

            // For example "DUPONT" and "Jean" give "DUPONT Jean". An empty first name gives
            // "DUPONT".
            return builder.ToString();
        }
        /// <summary>
        /// Génère une valeur d'ordre pour l'enregistrement
        /// </summary>
        /// <param name="sRecherche">Chaîne de recherche</param>
        /// <returns>Valeur calculée</returns>
        public int orderResearch(string sRecherche)
        {
            // Only the first correspondent with the Responsable role counts. Its name and first
            // name form the last text that is searched.
            BRIDATOModeleCorrespondant[] c
              = getCorresps(BRIDATOEnumTypeCorrespondant.Responsable);
            string resp = "";
            if (c != null && c.Length != 0)
                resp = c.First().Correspondant.sNom + " "
                  + c.First().Correspondant.sPrenom;
            // Lower results sort first. A match in the code gives its 1-based position, so a match
            // at the start of the code gives 1. The search ignores case using the current culture.
            int nOrder = (sCode.IndexOf(sRecherche, 0, StringComparison.CurrentCultureIgnoreCase) + 1);
            // A match in "name first-name" is scaled by 100, so it always ranks after any code
            // match. For example a match at index 2 gives 100 * 3 = 300.
            if (nOrder < 1) nOrder =
                    100 * ((this.sNom + " " + this.sPrenom).IndexOf(sRecherche, 0,
                    StringComparison.CurrentCultureIgnoreCase) + 1);
            // A match in the city is scaled by 10000. The city sorts after the name as long as the
            // name match position stays below 100.
            if (nOrder < 1) nOrder =
                    10000 * (this.sVille.IndexOf(sRecherche, 0,
                    StringComparison.CurrentCultureIgnoreCase) + 1);
            // A match in the responsible collaborator's name is scaled by 1000000. For example a
            // match at index 0 gives 1000000.
            if (nOrder < 1) nOrder =
                    1000000 * (resp.IndexOf(sRecherche, 0,
                    StringComparison.CurrentCultureIgnoreCase) + 1);
            // No match anywhere gives the largest value, so the record sorts last. A match far
            // inside a long text could still produce a larger value than this, or overflow int.
            if (nOrder < 1) nOrder = 100000000;
            return nOrder;
        }

        /// <summary>
        /// Vérifie si la client est sorti
        /// </summary>
        /// <returns>Booléen sortie ou non</returns>
        public bool isSorti()
        {
            bool bSorti;

            // An empty exit date means the client is still active.
            if (!string.IsNullOrEmpty(this.dDateSortie))
            {
                try
                {
                    // The exit date is read as YYYYMMDD and compared with the current date and
                    // time. An exit date equal to today counts as exited from midnight, because
                    // DateTime.Now is later than the parsed midnight.
                    bSorti = BRIDATODate.DateChaineVersDateTime(this.dDateSortie, BRIDATODate.Format._YYYYMMDD) < DateTime.Now;
                }
                catch
                {
                    // An exit date that cannot be parsed is treated as not exited. It does not
                    // raise an error.
                    bSorti = false;
                }
            }
            else return false;

            return bSorti;
        }

        /// <summary>
        /// Vérifie si le client a accès à Isuite
        /// </summary>
        /// <returns>Booléen vérification</returns>
        public bool EstIsuiteAutorise()
        {
            // A validity date narrows remote access only when it is present and valid. An invalid
            // date falls through to the flag alone.
            if (!string.IsNullOrEmpty(this.dDateValiditeweb) && BRIDATODate.DateValide(dDateValiditeweb))
            {
                var dateFin = BRIDATODate.DateChaineVersDateTime(dDateValiditeweb);
                // The end date is inclusive. Access is still allowed on the day itself, because
                // the comparison uses Today.
                return this.bAccdistant && dateFin >= DateTime.Today;
            }
            // With no usable validity date, the remote-access flag alone decides.
            return this.bAccdistant;
        }

        /// <summary>
        /// Vérifie si des correspondants sont attribués pour l'adresse
        /// </summary>
        /// <returns>Booleen vérification</returns>
        public bool hasCorresps()
        {
            // This only tests that the link array exists. An empty array still returns true, and
            // getCorresps then returns an empty result.
            return this.adr_corresp != null;
        }

        /// <summary>
        /// Fonction qui récupère l'activité du client
        /// </summary>
        /// <param name="activites">Liste des activités</param>
        /// <returns>L'activité du client</returns>
        public string RecupererLibelleActivite(BRIDATOEnrActivite[] activites)
        {
            // The activity list is used only when an activity code is set and no free-text
            // profession is set. Otherwise the profession is returned as it is, even when it is
            // empty.
            if (!string.IsNullOrEmpty(sActCode) && string.IsNullOrEmpty(sProfession))
            {
                // A null list or an unknown code gives an empty string, not null.
                var activite = activites?.FirstOrDefault(T => T.sCode == sActCode);
                return activite?.sLibelle ?? string.Empty;
            }
            else
            {
                return sProfession;
            }
        }

        /// <summary>
        /// Récupère le code d'un collaborateur d'un niveau spécifié
        /// </summary>
        /// <param name="niveau">Niveau du collaborateur à trouver</param>
        /// <returns>Un code si on trouve un collaborateur du niveau spécifié</returns>
        public string RecupererCollaborateurAffecteParNiveau(int niveau)
        {
            // On forme le nom du champ vers lequel on recherche.
            string nomColonne = "COL_CODE_N" + niveau;

            // On récupère l'ensemble des champs
            foreach (FieldInfo field in this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance))
            {
                // Puis les attributs de type BRIDATOAttributRubriqueBdd
                object[] attrList = field.GetCustomAttributes(typeof(BRIDATOAttributRubriqueBdd), false);

                // Et vérifie si le nom est commun au nom de notre colonne
                if (attrList.Count() > 0 && ((BRIDATOAttributRubriqueBdd)attrList[0]).sNomRubrique == nomColonne)
                    return (string)field.GetValue(this);
            }

            // A level with no COL_CODE_N column, for example 0 or 16, returns an empty string. A
            // column that exists but is unset also returns an empty string.
            return "";
        }

        /// <summary>
        /// Récupère les identifiants et collaborateurs associés sur les niveaux inférieurs ou égaux à une limite
        /// </summary>
        /// <param name="limite">Limite du niveau des collaborateurs des niveaux</param>
        /// <returns>Une liste d'identifiant de niveau associé à un collaborateur</returns>
        public Dictionary<int, string> RecupererCollaborateursAffectesParNiveaux(int limite)
        {
            // On forme le dictionnaire de sortie
            Dictionary<int, string> dict = new Dictionary<int, string>();

            // On forme la liste des nom de colonne inférieur ou égale à la limite
            List<string> nomColonneInferieur = new List<string>();
            // Levels start at 1. A limit of zero or less gives an empty dictionary.
            for (int i = 1; i <= limite; i++)
                nomColonneInferieur.Add(string.Format("COL_CODE_N{0}", i));

            // Puis on regarde les colonnes de la table client
            foreach (FieldInfo field in this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance))
            {
                // Puis on récupère les attributs
                object[] attrList = field.GetCustomAttributes(typeof(BRIDATOAttributRubriqueBdd), false);

                // On récupère son nom de colonne
                string nomColonne = attrList.Count() > 0 ? ((BRIDATOAttributRubriqueBdd)attrList[0]).sNomRubrique : string.Empty;

                // On vérifie si le nom de la colonne est dans la liste et que le collaborateur est non vide
                if (nomColonneInferieur.Contains(nomColonne) && !string.IsNullOrEmpty((string)field.GetValue(this)))
                {
                    // On ajoute si ces conditions sont vérifiées
                    dict.Add(int.Parse(nomColonne.Substring(10, nomColonne.Length - 10)), (string)field.GetValue(this));
                }
            }

            // On retourne le dictionnaire du résultat
            return dict;
        }

        /// <summary>
        /// Code unique client défini par votre cabinet
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 10)]
        private string private_sCode = "";

        /// <summary>
        /// Renseignez le Code Client (client) "Gescom" pour les portefeuilles ADRESSE appartenant à une gestion commerciale.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_CLICODE_GESCOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 20)]
        private string private_sClicodeGescom = "";

        /// <summary>
        /// Référence ID clé interne de ID_ID
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 30, 0)]
        private long private_idId;

        /// <summary>
        /// Cet indicateur permet d'activer l'édition de certaines pages pour l'adresse en cours (lettre de mission).
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_B_MORALE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 90, 0)]
        private bool private_bMorale;

        /// <summary>
        /// Référence vers l'enregistrement de la société.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("societes", "ADRESSE.SOC_CODE", "SOCIETE.SOC_CODE", 0, 7)]
        private BRIDATOEnrSociete private_oSociete;

        /// <summary>
        /// Titre associé à la personne
        /// </summary>
        [BRIDATOAttributCleExterneBdd("titres", "ADRESSE.TITRE_CODE", "TITRE.TITRE_CODE", 0, 270)]
        private BRIDATOEnrTitre private_oTitre;

        /// <summary>
        /// Raison sociale ou nom de la société ou de la personne
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_NOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 50)]
        private string private_sNom = "";

        /// <summary>
        /// Complément de nom: Prénom ou raison sociale (suite)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_PRENOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 50)]
        private string private_sPrenom = "";

        /// <summary>
        /// Nom phonétique du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_NOMPHON", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 10)]
        private string private_sNomphon = "";

        /// <summary>
        /// Genre associé au correspondant
        /// </summary>
        [BRIDATOAttributCleExterneBdd("genres", "ADRESSE.GENRE_CODE", "GENRE.GENRE_CODE", 0, 270)]
        private BRIDATOEnrGenre private_oGenre;

        /// <summary>
        /// Adresse: ligne 1
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ADR1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 50)]
        private string private_sAdr1 = "";

        /// <summary>
        /// Adresse: ligne 2
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ADR2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 50)]
        private string private_sAdr2 = "";

        /// <summary>
        /// Adresse: ligne 3
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ADR3", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 50)]
        private string private_sAdr3 = "";

        /// <summary>
        /// Ville
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_VILLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 50)]
        private string private_sVille = "";

        /// <summary>
        /// Code postal
        /// </summary>
        [BRIDATOAttributRubriqueBdd("POSTAL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 10)]
        private string private_sPostalCode = "";

        /// <summary>
        /// Pays
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PAYS_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 10)]
        private string private_sPaysCode = "";

        /// <summary>
        /// Région
        /// </summary>
        [BRIDATOAttributRubriqueBdd("REGION_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 10)]
        private string private_sRegionCode = "";

        /// <summary>
        /// Numéro prescripteur pour la Maison du comptable
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID_PRESC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 0)]
        private long private_idPresc;

        /// <summary>
        /// Numéro de téléphone 1
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_TEL1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 20)]
        private string private_sTel1 = "";

        /// <summary>
        /// Numéro de téléphone 2
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_TEL2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 304, 20)]
        private string private_sTel2 = "";

        /// <summary>
        /// Numéro de Fax
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_FAX", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 20)]
        private string private_sFax = "";

        /// <summary>
        /// Adresse email
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_EMAIL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 22, 100)]
        private string private_sEmail = "";

        /// <summary>
        /// Adresse du site Web
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_WEB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 22, 100)]
        private string private_sWeb = "";

        /// <summary>
        /// Mémo 1
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_MEMO_1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 271, 65536)]
        private string private_s1 = "";

        /// <summary>
        /// Mémo 2
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_MEMO_2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 65536)]
        private string private_s2 = "";

        /// <summary>
        /// Mémo 3
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_MEMO_3", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 65536)]
        private string private_s3 = "";

        /// <summary>
        /// Référence de la forme juridique
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ACT_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 10)]
        private string private_sActCode = "";

        /// <summary>
        /// Référence de l'activité NAF
        /// </summary>
        [BRIDATOAttributRubriqueBdd("NAF_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 10)]
        private string private_sNafCode = "";

        /// <summary>
        /// Référence de la domiciliation juridique
        /// </summary>
        [BRIDATOAttributRubriqueBdd("JUR_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 10)]
        private string private_sJurCode = "";

        /// <summary>
        /// Numéro SIRET (9 chiffres + 5 chiffres de nic). Accepte aussi tout autre code établit par un organisme officiel.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_SIRET", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 20)]
        private string private_sSiret = "";

        /// <summary>
        /// Numéro d'enregistrement au registre du commerce et des sociétés
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_NUMRC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 50)]
        private string private_sNumrc = "";

        /// <summary>
        /// Numéro d'immatriculation européen de la TVA
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_NUMTVA", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 450, 20)]
        private string private_sNumtva = "";

        /// <summary>
        /// Collaborateur responsable 1 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 270, 10)]
        private string private_sColN1 = "";

        /// <summary>
        /// Collaborateur responsable 2 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 270, 10)]
        private string private_sColN2 = "";

        /// <summary>
        /// Collaborateur responsable 3 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N3", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 270, 10)]
        private string private_sColN3 = "";

        /// <summary>
        /// Collaborateur responsable 4 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N4", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 270, 10)]
        private string private_sColN4 = "";

        /// <summary>
        /// Référence du dossier compta du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_DOSSCPTA", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 10)]
        private string private_sDosscpta = "";

        /// <summary>
        /// Référence du dossier Paie du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_DOSSPAIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 10)]
        private string private_sDosspaie = "";

        /// <summary>
        /// Référence du tarif client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("TARIF_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 94, 10)]
        private string private_sTarifCode = "";

        /// <summary>
        /// Référence du code TVA client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("TVACLI_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 10)]
        private string private_sTvacliCode = "";

        /// <summary>
        /// Nombre de jours de decalage pour l'emission du reglement
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_I_PERIODE_REG", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 0)]
        private int private_iPeriodeReg;

        /// <summary>
        /// Date d'echéance de paiement
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_I_DELAI_REG", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 0)]
        private int private_iDelareg;

        /// <summary>
        /// Cet indicateur = 1 si la date d'échéance est à la fin du mois
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_B_FINMOIS_REG", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 0)]
        private bool private_bFinmoisReg;

        /// <summary>
        /// Jour(s) emission règlement
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_JOURS_REG", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 2)]
        private string private_sJoursReg = "";

        /// <summary>
        /// Pour générer des échéances trimestrielles, il faut saisir "4"
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_I_NBECH_REG", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 0)]
        private int private_iNbechReg;

        /// <summary>
        /// Cet indicateur permet d'indiquer si les écheances sont émise tous les 10
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_B_DECAD_REG", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 0)]
        private bool private_bDecadReg;

        /// <summary>
        /// Jour dans le mois de l'emission des factures automatiques
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_J_FACTAUTO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 2)]
        private string private_sJFactauto = "";

        /// <summary>
        /// Code de la forme de règlement
        /// </summary>
        [BRIDATOAttributRubriqueBdd("REG_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 10)]
        private string private_sRegCode = "";

        /// <summary>
        /// Numéro RIB
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_RIB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 44, 30)]
        private string private_sRib = "";

        /// <summary>
        /// Numéro IBAN du RIB
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_IBAN", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 56, 34)]
        private string private_sIban = "";

        /// <summary>
        /// Numéro BIC du RIB
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_BIC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 56, 11)]
        private string private_sBic = "";

        /// <summary>
        /// Nom du garant associé à l'adresse du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_NOMBANQ", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 30)]
        private string private_sNombanq = "";

        /// <summary>
        /// Adresse du garant - Adresse ligne 1
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_AD1BANQ", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 30)]
        private string private_sAd1banq = "";

        /// <summary>
        /// Ville du garant
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_VILLBANQ", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 30)]
        private string private_sVillbanq = "";

        /// <summary>
        /// Indique si le collaborateur associé au dossier est considéré comme un collaborateur interne (Travail pour le cabinet)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_B_INTERNE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 0)]
        private bool private_bInterne;

        /// <summary>
        /// Numéro du compte comptable du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_NUMCOMPTE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 40, 13)]
        private string private_sNumcompte = "";

        /// <summary>
        /// Numéro du compte représentatif d'un bloc de compte
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_COLLECTIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 21, 13)]
        private string private_sCollectif = "";

        /// <summary>
        /// Référence unique d'une adresse FACTURATION associée.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID_FACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 16, 0)]
        private long private_idFact;

        /// <summary>
        /// Date d'entrée du client dans le cabinet
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_DATE_ENTREE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 8)]
        private string private_dDateEntree = "";

        /// <summary>
        /// Date de sortie du client du cabinet
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_DATE_SORTIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 8)]
        private string private_dDateSortie = "";

        /// <summary>
        /// Motif de sortie
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_MOTIF_SORTIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 50)]
        private string private_sMotifSortie = "";

        /// <summary>
        /// Référence du centre d'analyse client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("VENTCLI_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 10)]
        private string private_sVentcliCode = "";

        /// <summary>
        /// Référence au groupe de client.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GRP_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 10)]
        private string private_sGrpCode = "";

        /// <summary>
        /// Code pour le titre de l'adresse de facturation
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_CODE_TITREFACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 10)]
        private string private_sCodeTitrefact = "";

        /// <summary>
        /// Nom de l'adresse de facturation
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_NOMFACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 100)]
        private string private_sNomfact = "";

        /// <summary>
        /// Adresse: ligne 1 (Adresse de facturation)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_AD1FACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 50)]
        private string private_sAd1fact = "";

        /// <summary>
        /// Adresse: ligne 2 (Adresse de facturation)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_AD2FACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 50)]
        private string private_sAd2fact = "";

        /// <summary>
        /// Adresse: ligne 3 (Adresse de facturation)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_AD3FACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 50)]
        private string private_sAd3fact = "";

        /// <summary>
        /// Code postal (Adresse de facturation)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_CPOSTALFACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 10)]
        private string private_sCpostalfact = "";

        /// <summary>
        /// Ville (Adresse de facturation)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_VILLEFACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 50)]
        private string private_sVillefact = "";

        /// <summary>
        /// Code du pays (Adresse de facturation)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_CODE_PAYSFACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 10)]
        private string private_sCodePaysfact = "";

        /// <summary>
        /// Solde comptable
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_M_SOLDE_COMPTABLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 400, 0)]
        private decimal private_rSoldeComptable = 0;

        /// <summary>
        /// Date d'import du solde comptable
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_DATE_SOLDE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 8)]
        private string private_dDateSolde = "";

        /// <summary>
        /// Indique si les emails automatiques pour le client sont désactivé
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_B_DESACTIV_EMAILGED_AUTO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 450, 0)]
        private bool private_bDesactivEmailgedAuto;

        /// <summary>
        /// Code arret d'activité
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_I_ARRET_ACTIVITE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 450, 0)]
        private int private_iArretActivite;

        /// <summary>
        /// Indique si le client est archivé automatiquement en manuel
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_I_ARCHIVEMLAUTO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 0)]
        private int private_iArchivemlauto;

        /// <summary>
        /// Identifiant de l'utilisateur qui a crée l'enregistrement.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_CREAT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 93, 10)]
        private string private_sColCodeCreat = "";

        /// <summary>
        /// Date de création de l’enregistrement.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_DATE_CREAT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 8)]
        private string private_dDateCreat = "";

        /// <summary>
        /// Identifiant de l'utilisateur qui a modifié pour la dernière fois l'ADRESSE
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_MODIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 180, 10)]
        private string private_sColCodeModif = "";

        /// <summary>
        /// Date de la modification pour la dernière fois l'adresse
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_DATE_MODIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1, 8)]
        private string private_dDateModif = "";

        /// <summary>
        /// Date de saisie temps minimum
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_DATE_TEMPSMIN", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 8, 8)]
        private string private_dDateTempsmin = "";

        /// <summary>
        /// Adresse visible par seulement l"auteur de l'enregistrement
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ALIAS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 7, 30)]
        private string private_sAlias = "";

        /// <summary>
        /// Mot de passe d'accès à iSuite
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_MDPWEB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 300, 100)]
        private string private_sMdpweb = "";

        /// <summary>
        /// Indique le type d'imposition de TVA (Normal, mensuel, trimestriel, Simplifié, Franchise en base, exonéré)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_TYP_REG", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 16, 5)]
        private string private_sTypReg = "";

        /// <summary>
        /// Indique le type d'imposition au réel (IS, BNC, BIC, BA)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_REG_FISCAL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 16, 5)]
        private string private_sRegFiscal = "";

        /// <summary>
        /// Indique le type d'imposition (Réel simplifié, réel normal, conplémentaire)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_IMPOSITION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 16, 5)]
        private string private_sImposition = "";

        /// <summary>
        /// N° SIREN correspondant à l'employeur dans le cadre de la réévalution forfaitaire
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_FRP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 16, 15)]
        private string private_sFrp = "";

        /// <summary>
        /// Code à 5 caractères pour périmètre comptable CDI
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_CDI", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 16, 10)]
        private string private_sCdi = "";

        /// <summary>
        /// Clé d'inspecteur pour périmètre comptable
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_INSP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 16, 10)]
        private string private_sInsp = "";

        /// <summary>
        /// Type d'interlocuteur fiscal possible: PRO ou SSF
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_I_TYPEINT_FISC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 16, 0)]
        private int private_iTypeintFisc;

        /// <summary>
        /// Code de l'interlocutuer fiscal présent dans le tableau ADR_FISC
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID_TYPEINT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 40, 0)]
        private long private_idTypeint;

        /// <summary>
        /// Indique si le client est Sans Suite fiscale ou non
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_B_SSF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 16, 0)]
        private bool private_bSsf;

        /// <summary>
        /// Référence vers le SIE associé au client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID_SIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 450, 0)]
        private long private_idSie;

        /// <summary>
        /// Référence vers le sous SIE associé au client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID_CONSEIL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 16, 0)]
        private long private_idConseil;

        /// <summary>
        /// Référence vers l'OGA
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID_OGA", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 16, 0)]
        private long private_idOga;

        /// <summary>
        /// Numéro d'adhérent de l'OGA
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_OGA_NUMADHR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 16, 32)]
        private string private_sOgaNumadhr = "";

        /// <summary>
        /// Année d'adhésion à l'OGA
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_OGA_ANNEE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 16, 4)]
        private string private_sOgaAnnee = "";

        /// <summary>
        /// Type d'imposition de la TVA au réel
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_TVA_REG", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 18, 5)]
        private string private_sTvaReg = "";

        /// <summary>
        /// Qualité du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_QUALITE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 18, 255)]
        private string private_sQualite = "";

        /// <summary>
        /// Date/Heure de la dernière modification
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_DATEHEURE_MODIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 19, 14)]
        private string private_dhDateheureModif = "";

        /// <summary>
        /// Mémo de provision
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_MEMO_PROV", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 32, 65536)]
        private string private_sProv = "";

        /// <summary>
        /// Code de l'événement prioritaire
        /// </summary>
        [BRIDATOAttributRubriqueBdd("EVEPRIO_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 37, 10)]
        private string private_sEveprio = "";

        /// <summary>
        /// Mot de passe Apache
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_MDPAPACHE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 300, 100)]
        private string private_sMdpapache = "";

        /// <summary>
        /// Profession du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_PROFESSION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 153, 30)]
        private string private_sProfession = "";

        /// <summary>
        /// Type de relation
        /// </summary>
        [BRIDATOAttributRubriqueBdd("RELTYPE_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 54, 10)]
        private string private_sReltype = "";

        /// <summary>
        /// Code client unique pour PolyOffice
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_CODE_POLYOFFICE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 90, 100)]
        private string private_sCodePolyoffice = "";

        /// <summary>
        /// Guid utilisé pour la dématérialisation d'un document (fonctionalité iged)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DO_GUID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 73, 100)]
        private string private_sDoGuid = "";

        /// <summary>
        /// Guid utilisé pour la dématérialisation d'un document via PayeWeb (fonctionalité iged)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PE_GUID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 73, 100)]
        private string private_sPeGuid = "";

        /// <summary>
        /// Montant du risque maximal accepté sur le client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_M_RISQUEMAX", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 22, 0)]
        private decimal private_rRisquemax = 0;

        /// <summary>
        /// Taux de provision pour dépréciation
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_M_TAUXPROV", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 32, 0)]
        private decimal private_rTauxprov = 0;

        /// <summary>
        /// Indique si l'accéssion à la fiche client à distance est autorisé
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_B_ACCDISTANT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 40, 0)]
        private bool private_bAccdistant;

        /// <summary>
        /// Indique si les clients associés à l'adresse ont accès à l'interface web iSuite
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_B_ACCWEB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 40, 0)]
        private bool private_bAccweb;

        /// <summary>
        /// Nombre de parts de la société
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_M_NBPART", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 153, 0)]
        private double private_rMNbpart;

        /// <summary>
        /// Montant minimum pour un embryon de dette
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_M_RELANCE_MINI", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 90, 0)]
        private decimal private_rRelanceMini = 0;

        /// <summary>
        /// Indique si on doit procéder aux relances automatiques pour le client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_B_PAS_RELANCE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 270, 0)]
        private bool private_bPasRelance;

        /// <summary>
        /// Niveau maximum des relances affectées au client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_I_NIVEAU_RELANCE_MAXI", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 90, 0)]
        private int private_iNiveauRelanceMaxi;

        /// <summary>
        /// Code du profil de LM courant associé au client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("DAA_ID_LM_PRINCIPALE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 270, 0)]
        private long private_idDaaLmPrincipale;

        /// <summary>
        /// Date de fin de validité de la connexion iSuite
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_DATE_VALIDITEWEB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 92, 8)]
        private string private_dDateValiditeweb = "";

        /// <summary>
        /// Collaborateur responsable 5 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N5", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 122, 10)]
        private string private_sColN5 = "";

        /// <summary>
        /// Collaborateur responsable 6 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N6", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 122, 10)]
        private string private_sColN6 = "";

        /// <summary>
        /// Collaborateur responsable 7 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N7", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 122, 10)]
        private string private_sColN7 = "";

        /// <summary>
        /// Collaborateur responsable 8 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N8", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 122, 10)]
        private string private_sColN8 = "";

        /// <summary>
        /// Collaborateur responsable 9 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N9", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 122, 10)]
        private string private_sColN9 = "";

        /// <summary>
        /// Collaborateur responsable 10 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N10", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 122, 10)]
        private string private_sColN10 = "";

        /// <summary>
        /// Collaborateur responsable 11 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N11", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 122, 10)]
        private string private_sColN11 = "";

        /// <summary>
        /// Collaborateur responsable 12 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N12", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 122, 10)]
        private string private_sColN12 = "";

        /// <summary>
        /// Collaborateur responsable 13 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N13", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 122, 10)]
        private string private_sColN13 = "";

        /// <summary>
        /// Collaborateur responsable 14 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N14", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 122, 10)]
        private string private_sColN14 = "";

        /// <summary>
        /// Collaborateur responsable 15 du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_N15", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 122, 10)]
        private string private_sColN15 = "";

        /// <summary>
        /// Code Insee du commune
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_INSEE_COMMUNE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 180, 10)]
        private string private_sInseeCommune = "";

        /// <summary>
        /// Nom marital du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_NOM_MARITAL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 221, 50)]
        private string private_sNomMarital = "";

        /// <summary>
        /// Code du département de naissance du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_DEPTNAISS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 221, 2)]
        private string private_sDeptnaiss = "";

        /// <summary>
        /// Pays de naissance du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_PAYSNAISS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 221, 40)]
        private string private_sPaysnaiss = "";

        /// <summary>
        /// Commune de naissance du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_COMMUNENAISS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 221, 50)]
        private string private_sCommunenaiss = "";

        /// <summary>
        /// Date de naissance du client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_DATENAISS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 221, 8)]
        private string private_dDatenaiss = "";

        /// <summary>
        /// Code Insee du commune de naissance (dépendant du pays si étrangé)
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_INSEE_COMMUNENAISS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 221, 5)]
        private string private_sInseeCommunenaiss = "";

        /// <summary>
        /// Date de l'OGA
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_OGA_DATE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 270, 8)]
        private string private_dOga = "";

        /// <summary>
        /// Numéro d'agrément de l'OGA
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_OGA_NUMAGREMENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 270, 20)]
        private string private_sOgaNumagrement = "";

        /// <summary>
        /// Référence unique d'une relation banque
        /// </summary>
        [BRIDATOAttributRubriqueBdd("REL_ID_BANQUE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 350, 0)]
        private long private_idRelBanque;

        /// <summary>
        /// Lieu de domiciliation de la société
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_DOMICILIATION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 351, 50)]
        private string private_sDomiciliation = "";

        /// <summary>
        /// Date de synchronisation avec PERIDOT
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_TIMESTP_PSYNC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.DateTimeSQL, true,
        false, 400, 0)]
        private System.DateTime private_timestpPsync;

        /// <summary>
        /// Numéro d'identification fiscal pour les clients non domiciliés en France
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_NUMTVA_FACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 450, 20)]
        private string private_sNumtvaFact = "";

        /// <summary>
        /// Champ mémo de la rubrique de relance
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_MEMO_RELANCE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 451, 65536)]
        private string private_sRelance = "";

        /// <summary>
        /// Indique si les transfert automatique des factures en gescom sur AutoentrepriseCloud peuvent être réalisées
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_B_NOTTRANSFERT_HA", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 470, 0)]
        private bool private_bNottransfertHa;

        /// <summary>
        /// Indique comment envoyer les emails de type factures par client.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_I_ENVOIEMAILFACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 500, 0)]
        private int private_iEnvoiemailfact;

        /// <summary>
        /// Utilisateur de l'envoi
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ENVOIEMAILFACT_USER", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 500, 50)]
        private string private_sEnvoiemailfactUser = "";

        /// <summary>
        /// Date/Heure de l'envoi
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ENVOIEMAILFACT_DATE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 500, 14)]
        private string private_dhEnvoiemailfactDate = "";

        /// <summary>
        /// Date de synchronisation avec Maison En Ligne
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_TIMESTP_MEG_SYNC", false, "0", true,
        false, 503, 0)]
        private System.DateTime private_timestpMegSync;

        /// <summary>
        /// Indicateur de tenue de compte
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_TENUE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 550, 1)]
        private string private_sTenue = "";

        /// <summary>
        /// Indicateur de trésorerie
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_TRESORERIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 550, 1)]
        private string private_sTresorerie = "";

        /// <summary>
        /// Client soumis à Chorus Pro ?
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_B_CHORUS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 600, 0)]
        private bool private_bChorus;

        /// <summary>
        /// Siret du client destinataire des factures
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_CHORUS_SIRET", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 600, 20)]
        private string private_sChorusSiret = "";

        /// <summary>
        /// N° de l'engagement juridique
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_CHORUS_ENGAGEMENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 600, 20)]
        private string private_sChorusEngagement = "";

        /// <summary>
        /// Code service destinataire de la prestation dans chorus pro
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_CHORUS_SERVICE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 600, 100)]
        private string private_sChorusService = "";

        /// <summary>
        /// Client hors de France
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_INT_FISCALE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 700, 1)]
        private string private_sIntFiscale = "";

        /// <summary>
        /// 1 s'il s'agit d'un client assujettie avec activité sécurisée
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_I_AVAC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 700, 0)]
        private int private_iAvac;

        /// <summary>
        /// Code Insée pour la domiciliation juridique
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_JUR_CODE_INSEE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 800, 4)]
        private string private_sJurCodeInsee = "";

        /// <summary>
        /// Numéro d'identification fiscal FATCA
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_NIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 800, 13)]
        private string private_sNif = "";

        /// <summary>
        /// Hash utilisé pour l'API publique de type V2 (optimisée) sécurisé par Token
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_HASH", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 900, 128)]
        private string private_sHash = "";

        /// <summary>
        /// Etat du client
        /// 
        /// 0 : n'existe plus dans le cabinet
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ETAB_I_ETAT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1000, 0)]
        private int private_iEtabEtat;

        /// <summary>
        /// Indique l'origine du client
        /// 
        /// 1=Client changement de comptable
        /// 2=Création start up
        /// 3=Client reprise de comptabilité
        /// 4=Client en transformation
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_I_ORIGINE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1000, 0)]
        private int private_iOrigine;

        /// <summary>
        /// Heure de création dossier Client
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_HEURE_CREATION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1000, 4)]
        private string private_hHeureCreation = "";

        /// <summary>
        /// Numéro d'identification à la TVA pour le groupe
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_NUM_TVA_GROUPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1000, 20)]
        private string private_sNumTvaGroupe = "";

        /// <summary>
        /// 7 s'il s'agit d'un client adérant a un groupe d'assujettis tva
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_I_TVA_GROUPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1000, 0)]
        private int private_iTvaGroupe;

        /// <summary>
        /// 8 s'il s'agit d'un client adérant a un groupe d'assujettis tva et que au sortis de ce groupe il doit attendre le 25 du mois pour 
        /// changé de regime tva
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_B_SORTIE_TVA_GROUPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1000, 0)]
        private bool private_bSortieTvaGroupe;

        /// <summary>
        /// 9 fk des client assujetties associé au groupe
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID_ASSUJETTI_TVA_GROUPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1000, 0)]
        private long private_idAssujettiTvaGroupe;

        /// <summary>
        /// Adresse de routage chorus pro
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_CHORUS_ROUTAGE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true,
        false, 1319, 50)]
        private string private_sChorusRoutage = "";

        /// <summary>
        /// Constructeur
        /// </summary>
        public BRIDATOEnrAdresse()
        {
        }

        /// <summary>
        /// Retourne un objet Type représentant le type de table BDD correppondante à l'enregistrement
        /// </summary>
        /// <returns>Type TABLE BDD</returns>
        public override System.Type getTypeBRIDATOTable()
        {
            // This gives the table type used to map this record, which is the ADRESSE table.
            return typeof(BRIDATOTableAdresse);
        }

        /// <summary>
        /// Retourne l'id de l'enregistrement
        /// </summary>
        /// <returns>Id</returns>
        public override string ToString()
        {
            // The text form of the record is its internal id alone, for example "42". It is not a
            // readable label; use getLibelle for that.
            return private_idId.ToString();
        }
        /// <summary>
        /// Accésseur setter/getter Référence ID clé interne de ID_ID
        /// </summary>
        public long idId
        {
            get { return private_idId; }
            set
            {
                // The history entry is added only when the value really changes, so setting the
                // same value twice logs nothing. The same rule applies to every setter below.
                if (value != private_idId)
                {
                    private_idId = value;

                    // The history is keyed by the name of the private field, not by the property
                    // name. The string must change if the field is renamed.
                    this.AjouteHistoriqueModification("private_idId");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Cet indicateur permet d'activer l'édition de certaines pages pour l'adresse en cours (lettre de mission).
        /// </summary>
        public bool bMorale
        {
            get { return private_bMorale; }
            set
            {
                if (value != private_bMorale)
                {
                    private_bMorale = value;

                    this.AjouteHistoriqueModification("private_bMorale");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code unique client défini par votre cabinet
        /// </summary>
        public string sCode
        {
            get { return private_sCode; }
            set
            {
                // Null is stored as an empty string, so the getter never returns null. This is the
                // same in every text setter.
                if (string.IsNullOrEmpty(value))
                    value = "";

                // The change test runs before truncation. A longer value whose first 10 characters
                // equal the stored code still logs a history entry even though the stored value
                // does not change.
                if (value != private_sCode)
                {
                    // Values longer than the 10-character column are cut without warning. For
                    // example "ABCDEFGHIJKL" is stored as "ABCDEFGHIJ".
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sCode = value;

                    this.AjouteHistoriqueModification("private_sCode");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Renseignez le Code Client (client) "Gescom" pour les portefeuilles ADRESSE appartenant à une gestion commerciale.
        /// </summary>
        public string sClicodeGescom
        {
            get { return private_sClicodeGescom; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sClicodeGescom)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 20)
                            value = value.Substring(0, 20);

                    private_sClicodeGescom = value;

                    this.AjouteHistoriqueModification("private_sClicodeGescom");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence vers l'enregistrement de la société.
        /// </summary>
        public BRIDATOEnrSociete oSociete
        {
            get { return private_oSociete; }
            set
            {
                // Linked records are compared by reference. An equal but distinct object still
                // counts as a change and is logged.
                if (value != private_oSociete)
                {
                    private_oSociete = value;

                    this.AjouteHistoriqueModification("private_oSociete");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Titre associé à la personne
        /// </summary>
        public BRIDATOEnrTitre oTitre
        {
            get { return private_oTitre; }
            set
            {
                if (value != private_oTitre)
                {
                    private_oTitre = value;

                    this.AjouteHistoriqueModification("private_oTitre");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Raison sociale ou nom de la société ou de la personne
        /// </summary>
        public string sNom
        {
            get { return private_sNom; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sNom)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sNom = value;

                    this.AjouteHistoriqueModification("private_sNom");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Complément de nom: Prénom ou raison sociale (suite)
        /// </summary>
        public string sPrenom
        {
            get { return private_sPrenom; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sPrenom)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sPrenom = value;

                    this.AjouteHistoriqueModification("private_sPrenom");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Nom phonétique du client
        /// </summary>
        public string sNomphon
        {
            get { return private_sNomphon; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sNomphon)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sNomphon = value;

                    this.AjouteHistoriqueModification("private_sNomphon");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Genre associé au correspondant
        /// </summary>
        public BRIDATOEnrGenre oGenre
        {
            get { return private_oGenre; }
            set
            {
                if (value != private_oGenre)
                {
                    private_oGenre = value;

                    this.AjouteHistoriqueModification("private_oGenre");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Adresse: ligne 1
        /// </summary>
        public string sAdr1
        {
            get { return private_sAdr1; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sAdr1)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sAdr1 = value;

                    this.AjouteHistoriqueModification("private_sAdr1");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Adresse: ligne 2
        /// </summary>
        public string sAdr2
        {
            get { return private_sAdr2; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sAdr2)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sAdr2 = value;

                    this.AjouteHistoriqueModification("private_sAdr2");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Adresse: ligne 3
        /// </summary>
        public string sAdr3
        {
            get { return private_sAdr3; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sAdr3)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sAdr3 = value;

                    this.AjouteHistoriqueModification("private_sAdr3");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Ville
        /// </summary>
        public string sVille
        {
            get { return private_sVille; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sVille)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sVille = value;

                    this.AjouteHistoriqueModification("private_sVille");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code postal
        /// </summary>
        public string sPostalCode
        {
            get { return private_sPostalCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sPostalCode)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sPostalCode = value;

                    this.AjouteHistoriqueModification("private_sPostalCode");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Pays
        /// </summary>
        public string sPaysCode
        {
            get { return private_sPaysCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sPaysCode)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sPaysCode = value;

                    this.AjouteHistoriqueModification("private_sPaysCode");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Région
        /// </summary>
        public string sRegionCode
        {
            get { return private_sRegionCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sRegionCode)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sRegionCode = value;

                    this.AjouteHistoriqueModification("private_sRegionCode");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro prescripteur pour la Maison du comptable
        /// </summary>
        public long idPresc
        {
            get { return private_idPresc; }
            set
            {
                if (value != private_idPresc)
                {
                    private_idPresc = value;

                    this.AjouteHistoriqueModification("private_idPresc");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro de téléphone 1
        /// </summary>
        public string sTel1
        {
            get { return private_sTel1; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sTel1)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 20)
                            value = value.Substring(0, 20);

                    private_sTel1 = value;

                    this.AjouteHistoriqueModification("private_sTel1");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro de téléphone 2
        /// </summary>
        public string sTel2
        {
            get { return private_sTel2; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sTel2)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 20)
                            value = value.Substring(0, 20);

                    private_sTel2 = value;

                    this.AjouteHistoriqueModification("private_sTel2");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro de Fax
        /// </summary>
        public string sFax
        {
            get { return private_sFax; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sFax)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 20)
                            value = value.Substring(0, 20);

                    private_sFax = value;

                    this.AjouteHistoriqueModification("private_sFax");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Adresse email
        /// </summary>
        public string sEmail
        {
            get { return private_sEmail; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sEmail)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sEmail = value;

                    this.AjouteHistoriqueModification("private_sEmail");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Adresse du site Web
        /// </summary>
        public string sWeb
        {
            get { return private_sWeb; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sWeb)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sWeb = value;

                    this.AjouteHistoriqueModification("private_sWeb");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Mémo 1
        /// </summary>
        public string s1
        {
            get { return private_s1; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_s1)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 65536)
                            value = value.Substring(0, 65536);

                    private_s1 = value;

                    this.AjouteHistoriqueModification("private_s1");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Mémo 2
        /// </summary>
        public string s2
        {
            get { return private_s2; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_s2)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 65536)
                            value = value.Substring(0, 65536);

                    private_s2 = value;

                    this.AjouteHistoriqueModification("private_s2");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Mémo 3
        /// </summary>
        public string s3
        {
            get { return private_s3; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_s3)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 65536)
                            value = value.Substring(0, 65536);

                    private_s3 = value;

                    this.AjouteHistoriqueModification("private_s3");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence de la forme juridique
        /// </summary>
        public string sActCode
        {
            get { return private_sActCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sActCode)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sActCode = value;

                    this.AjouteHistoriqueModification("private_sActCode");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence de l'activité NAF
        /// </summary>
        public string sNafCode
        {
            get { return private_sNafCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sNafCode)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sNafCode = value;

                    this.AjouteHistoriqueModification("private_sNafCode");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence de la domiciliation juridique
        /// </summary>
        public string sJurCode
        {
            get { return private_sJurCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sJurCode)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sJurCode = value;

                    this.AjouteHistoriqueModification("private_sJurCode");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro SIRET (9 chiffres + 5 chiffres de nic). Accepte aussi tout autre code établit par un organisme officiel.
        /// </summary>
        public string sSiret
        {
            get { return private_sSiret; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                // The SIRET is cut at 20 characters. The Siren property then keeps only the first
                // nine digits of what remains.
                if (value != private_sSiret)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 20)
                            value = value.Substring(0, 20);

                    private_sSiret = value;

                    this.AjouteHistoriqueModification("private_sSiret");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro d'enregistrement au registre du commerce et des sociétés
        /// </summary>
        public string sNumrc
        {
            get { return private_sNumrc; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sNumrc)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sNumrc = value;

                    this.AjouteHistoriqueModification("private_sNumrc");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro d'immatriculation européen de la TVA
        /// </summary>
        public string sNumtva
        {
            get { return private_sNumtva; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sNumtva)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 20)
                            value = value.Substring(0, 20);

                    private_sNumtva = value;

                    this.AjouteHistoriqueModification("private_sNumtva");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 1 du client
        /// </summary>
        public string sColN1
        {
            get { return private_sColN1; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN1)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN1 = value;

                    this.AjouteHistoriqueModification("private_sColN1");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 2 du client
        /// </summary>
        public string sColN2
        {
            get { return private_sColN2; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN2)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN2 = value;

                    this.AjouteHistoriqueModification("private_sColN2");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 3 du client
        /// </summary>
        public string sColN3
        {
            get { return private_sColN3; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN3)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN3 = value;

                    this.AjouteHistoriqueModification("private_sColN3");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 4 du client
        /// </summary>
        public string sColN4
        {
            get { return private_sColN4; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN4)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN4 = value;

                    this.AjouteHistoriqueModification("private_sColN4");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence du dossier compta du client
        /// </summary>
        public string sDosscpta
        {
            get { return private_sDosscpta; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sDosscpta)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sDosscpta = value;

                    this.AjouteHistoriqueModification("private_sDosscpta");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence du dossier Paie du client
        /// </summary>
        public string sDosspaie
        {
            get { return private_sDosspaie; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sDosspaie)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sDosspaie = value;

                    this.AjouteHistoriqueModification("private_sDosspaie");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence du tarif client
        /// </summary>
        public string sTarifCode
        {
            get { return private_sTarifCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sTarifCode)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sTarifCode = value;

                    this.AjouteHistoriqueModification("private_sTarifCode");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence du code TVA client
        /// </summary>
        public string sTvacliCode
        {
            get { return private_sTvacliCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sTvacliCode)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sTvacliCode = value;

                    this.AjouteHistoriqueModification("private_sTvacliCode");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Nombre de jours de decalage pour l'emission du reglement
        /// </summary>
        public int iPeriodeReg
        {
            get { return private_iPeriodeReg; }
            set
            {
                if (value != private_iPeriodeReg)
                {
                    private_iPeriodeReg = value;

                    this.AjouteHistoriqueModification("private_iPeriodeReg");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date d'echéance de paiement
        /// </summary>
        public int iDelareg
        {
            get { return private_iDelareg; }
            set
            {
                if (value != private_iDelareg)
                {
                    private_iDelareg = value;

                    this.AjouteHistoriqueModification("private_iDelareg");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Cet indicateur = 1 si la date d'échéance est à la fin du mois
        /// </summary>
        public bool bFinmoisReg
        {
            get { return private_bFinmoisReg; }
            set
            {
                if (value != private_bFinmoisReg)
                {
                    private_bFinmoisReg = value;

                    this.AjouteHistoriqueModification("private_bFinmoisReg");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Jour(s) emission règlement
        /// </summary>
        public string sJoursReg
        {
            get { return private_sJoursReg; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sJoursReg)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 2)
                            value = value.Substring(0, 2);

                    private_sJoursReg = value;

                    this.AjouteHistoriqueModification("private_sJoursReg");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Pour générer des échéances trimestrielles, il faut saisir "4"
        /// </summary>
        public int iNbechReg
        {
            get { return private_iNbechReg; }
            set
            {
                if (value != private_iNbechReg)
                {
                    private_iNbechReg = value;

                    this.AjouteHistoriqueModification("private_iNbechReg");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Cet indicateur permet d'indiquer si les écheances sont émise tous les 10
        /// </summary>
        public bool bDecadReg
        {
            get { return private_bDecadReg; }
            set
            {
                if (value != private_bDecadReg)
                {
                    private_bDecadReg = value;

                    this.AjouteHistoriqueModification("private_bDecadReg");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Jour dans le mois de l'emission des factures automatiques
        /// </summary>
        public string sJFactauto
        {
            get { return private_sJFactauto; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sJFactauto)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 2)
                            value = value.Substring(0, 2);

                    private_sJFactauto = value;

                    this.AjouteHistoriqueModification("private_sJFactauto");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code de la forme de règlement
        /// </summary>
        public string sRegCode
        {
            get { return private_sRegCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sRegCode)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sRegCode = value;

                    this.AjouteHistoriqueModification("private_sRegCode");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro RIB
        /// </summary>
        public string sRib
        {
            get { return private_sRib; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sRib)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 30)
                            value = value.Substring(0, 30);

                    private_sRib = value;

                    this.AjouteHistoriqueModification("private_sRib");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro IBAN du RIB
        /// </summary>
        public string sIban
        {
            get { return private_sIban; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sIban)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 34)
                            value = value.Substring(0, 34);

                    private_sIban = value;

                    this.AjouteHistoriqueModification("private_sIban");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro BIC du RIB
        /// </summary>
        public string sBic
        {
            get { return private_sBic; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sBic)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 11)
                            value = value.Substring(0, 11);

                    private_sBic = value;

                    this.AjouteHistoriqueModification("private_sBic");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Nom du garant associé à l'adresse du client
        /// </summary>
        public string sNombanq
        {
            get { return private_sNombanq; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sNombanq)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 30)
                            value = value.Substring(0, 30);

                    private_sNombanq = value;

                    this.AjouteHistoriqueModification("private_sNombanq");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Adresse du garant - Adresse ligne 1
        /// </summary>
        public string sAd1banq
        {
            get { return private_sAd1banq; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sAd1banq)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 30)
                            value = value.Substring(0, 30);

                    private_sAd1banq = value;

                    this.AjouteHistoriqueModification("private_sAd1banq");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Ville du garant
        /// </summary>
        public string sVillbanq
        {
            get { return private_sVillbanq; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sVillbanq)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 30)
                            value = value.Substring(0, 30);

                    private_sVillbanq = value;

                    this.AjouteHistoriqueModification("private_sVillbanq");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indique si le collaborateur associé au dossier est considéré comme un collaborateur interne (Travail pour le cabinet)
        /// </summary>
        public bool bInterne
        {
            get { return private_bInterne; }
            set
            {
                if (value != private_bInterne)
                {
                    private_bInterne = value;

                    this.AjouteHistoriqueModification("private_bInterne");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro du compte comptable du client
        /// </summary>
        public string sNumcompte
        {
            get { return private_sNumcompte; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sNumcompte)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 13)
                            value = value.Substring(0, 13);

                    private_sNumcompte = value;

                    this.AjouteHistoriqueModification("private_sNumcompte");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro du compte représentatif d'un bloc de compte
        /// </summary>
        public string sCollectif
        {
            get { return private_sCollectif; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sCollectif)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 13)
                            value = value.Substring(0, 13);

                    private_sCollectif = value;

                    this.AjouteHistoriqueModification("private_sCollectif");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence unique d'une adresse FACTURATION associée.
        /// </summary>
        public long idFact
        {
            get { return private_idFact; }
            set
            {
                if (value != private_idFact)
                {
                    private_idFact = value;

                    this.AjouteHistoriqueModification("private_idFact");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date d'entrée du client dans le cabinet
        /// </summary>
        public string dDateEntree
        {
            get { return private_dDateEntree; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_dDateEntree)
                {
                    // The date is checked only when it is not empty. An invalid date throws, and
                    // then the field and the history are left unchanged. Clearing the date with
                    // null or "" is always allowed.
                    if (!string.IsNullOrEmpty(value))
                        if (!BRIDATODate.DateValide(value))
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date entrée) ");

                    private_dDateEntree = value;

                    this.AjouteHistoriqueModification("private_dDateEntree");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date de sortie du client du cabinet
        /// </summary>
        public string dDateSortie
        {
            get { return private_dDateSortie; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_dDateSortie)
                {
                    // isSorti reads this field as YYYYMMDD.
                    if (!string.IsNullOrEmpty(value))
                        if (!BRIDATODate.DateValide(value))
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de Sortie) ");

                    private_dDateSortie = value;

                    this.AjouteHistoriqueModification("private_dDateSortie");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Motif de sortie
        /// </summary>
        public string sMotifSortie
        {
            get { return private_sMotifSortie; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sMotifSortie)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sMotifSortie = value;

                    this.AjouteHistoriqueModification("private_sMotifSortie");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence du centre d'analyse client
        /// </summary>
        public string sVentcliCode
        {
            get { return private_sVentcliCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sVentcliCode)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sVentcliCode = value;

                    this.AjouteHistoriqueModification("private_sVentcliCode");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence au groupe de client.
        /// </summary>
        public string sGrpCode
        {
            get { return private_sGrpCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sGrpCode)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sGrpCode = value;

                    this.AjouteHistoriqueModification("private_sGrpCode");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code pour le titre de l'adresse de facturation
        /// </summary>
        public string sCodeTitrefact
        {
            get { return private_sCodeTitrefact; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sCodeTitrefact)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sCodeTitrefact = value;

                    this.AjouteHistoriqueModification("private_sCodeTitrefact");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Nom de l'adresse de facturation
        /// </summary>
        public string sNomfact
        {
            get { return private_sNomfact; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sNomfact)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sNomfact = value;

                    this.AjouteHistoriqueModification("private_sNomfact");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Adresse: ligne 1 (Adresse de facturation)
        /// </summary>
        public string sAd1fact
        {
            get { return private_sAd1fact; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sAd1fact)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sAd1fact = value;

                    this.AjouteHistoriqueModification("private_sAd1fact");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Adresse: ligne 2 (Adresse de facturation)
        /// </summary>
        public string sAd2fact
        {
            get { return private_sAd2fact; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sAd2fact)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sAd2fact = value;

                    this.AjouteHistoriqueModification("private_sAd2fact");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Adresse: ligne 3 (Adresse de facturation)
        /// </summary>
        public string sAd3fact
        {
            get { return private_sAd3fact; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sAd3fact)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sAd3fact = value;

                    this.AjouteHistoriqueModification("private_sAd3fact");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code postal (Adresse de facturation)
        /// </summary>
        public string sCpostalfact
        {
            get { return private_sCpostalfact; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sCpostalfact)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sCpostalfact = value;

                    this.AjouteHistoriqueModification("private_sCpostalfact");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Ville (Adresse de facturation)
        /// </summary>
        public string sVillefact
        {
            get { return private_sVillefact; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sVillefact)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sVillefact = value;

                    this.AjouteHistoriqueModification("private_sVillefact");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code du pays (Adresse de facturation)
        /// </summary>
        public string sCodePaysfact
        {
            get { return private_sCodePaysfact; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sCodePaysfact)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sCodePaysfact = value;

                    this.AjouteHistoriqueModification("private_sCodePaysfact");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Solde comptable
        /// </summary>
        public decimal rSoldeComptable
        {
            get { return private_rSoldeComptable; }
            set
            {
                if (value != private_rSoldeComptable)
                {
                    private_rSoldeComptable = value;

                    this.AjouteHistoriqueModification("private_rSoldeComptable");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date d'import du solde comptable
        /// </summary>
        public string dDateSolde
        {
            get { return private_dDateSolde; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_dDateSolde)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (!BRIDATODate.DateValide(value))
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date système d'import du solde comptable) ");

                    private_dDateSolde = value;

                    this.AjouteHistoriqueModification("private_dDateSolde");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indique si le client est archivé automatiquement en manuel
        /// </summary>
        public int iArchivemlauto
        {
            get { return private_iArchivemlauto; }
            set
            {
                if (value != private_iArchivemlauto)
                {
                    private_iArchivemlauto = value;

                    this.AjouteHistoriqueModification("private_iArchivemlauto");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Identifiant de l'utilisateur qui a crée l'enregistrement.
        /// </summary>
        public string sColCodeCreat
        {
            get { return private_sColCodeCreat; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColCodeCreat)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColCodeCreat = value;

                    this.AjouteHistoriqueModification("private_sColCodeCreat");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date de création de l’enregistrement.
        /// </summary>
        public string dDateCreat
        {
            get { return private_dDateCreat; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_dDateCreat)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (!BRIDATODate.DateValide(value))
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de Création de l'adresse) ");

                    private_dDateCreat = value;

                    this.AjouteHistoriqueModification("private_dDateCreat");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Identifiant de l'utilisateur qui a modifié pour la dernière fois l'ADRESSE
        /// </summary>
        public string sColCodeModif
        {
            get { return private_sColCodeModif; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColCodeModif)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColCodeModif = value;

                    this.AjouteHistoriqueModification("private_sColCodeModif");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date de la modification pour la dernière fois l'adresse
        /// </summary>
        public string dDateModif
        {
            get { return private_dDateModif; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_dDateModif)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (!BRIDATODate.DateValide(value))
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date dernière modification) ");

                    private_dDateModif = value;

                    this.AjouteHistoriqueModification("private_dDateModif");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date de saisie temps minimum
        /// </summary>
        public string dDateTempsmin
        {
            get { return private_dDateTempsmin; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_dDateTempsmin)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (!BRIDATODate.DateValide(value))
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de saisie temps minimum (facturation)) ");

                    private_dDateTempsmin = value;

                    this.AjouteHistoriqueModification("private_dDateTempsmin");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Adresse visible par seulement l"auteur de l'enregistrement
        /// </summary>
        public string sAlias
        {
            get { return private_sAlias; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sAlias)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 30)
                            value = value.Substring(0, 30);

                    private_sAlias = value;

                    this.AjouteHistoriqueModification("private_sAlias");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Mot de passe d'accès à iSuite
        /// </summary>
        public string sMdpweb
        {
            get { return private_sMdpweb; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sMdpweb)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sMdpweb = value;

                    this.AjouteHistoriqueModification("private_sMdpweb");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indique le type d'imposition de TVA (Normal, mensuel, trimestriel, Simplifié, Franchise en base, exonéré)
        /// </summary>
        public string sTypReg
        {
            get { return private_sTypReg; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sTypReg)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 5)
                            value = value.Substring(0, 5);

                    private_sTypReg = value;

                    this.AjouteHistoriqueModification("private_sTypReg");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indique le type d'imposition au réel (IS, BNC, BIC, BA)
        /// </summary>
        public string sRegFiscal
        {
            get { return private_sRegFiscal; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sRegFiscal)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 5)
                            value = value.Substring(0, 5);

                    private_sRegFiscal = value;

                    this.AjouteHistoriqueModification("private_sRegFiscal");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indique le type d'imposition (Réel simplifié, réel normal, conplémentaire)
        /// </summary>
        public string sImposition
        {
            get { return private_sImposition; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sImposition)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 5)
                            value = value.Substring(0, 5);

                    private_sImposition = value;

                    this.AjouteHistoriqueModification("private_sImposition");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter N° SIREN correspondant à l'employeur dans le cadre de la réévalution forfaitaire
        /// </summary>
        public string sFrp
        {
            get { return private_sFrp; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sFrp)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 15)
                            value = value.Substring(0, 15);

                    private_sFrp = value;

                    this.AjouteHistoriqueModification("private_sFrp");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code à 5 caractères pour périmètre comptable CDI
        /// </summary>
        public string sCdi
        {
            get { return private_sCdi; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sCdi)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sCdi = value;

                    this.AjouteHistoriqueModification("private_sCdi");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Clé d'inspecteur pour périmètre comptable
        /// </summary>
        public string sInsp
        {
            get { return private_sInsp; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sInsp)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sInsp = value;

                    this.AjouteHistoriqueModification("private_sInsp");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Type d'interlocuteur fiscal possible: PRO ou SSF
        /// </summary>
        public int iTypeintFisc
        {
            get { return private_iTypeintFisc; }
            set
            {
                if (value != private_iTypeintFisc)
                {
                    private_iTypeintFisc = value;

                    this.AjouteHistoriqueModification("private_iTypeintFisc");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code de l'interlocutuer fiscal présent dans le tableau ADR_FISC
        /// </summary>
        public long idTypeint
        {
            get { return private_idTypeint; }
            set
            {
                if (value != private_idTypeint)
                {
                    private_idTypeint = value;

                    this.AjouteHistoriqueModification("private_idTypeint");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indique si le client est Sans Suite fiscale ou non
        /// </summary>
        public bool bSsf
        {
            get { return private_bSsf; }
            set
            {
                if (value != private_bSsf)
                {
                    private_bSsf = value;

                    this.AjouteHistoriqueModification("private_bSsf");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence vers le SIE associé au client
        /// </summary>
        public long idSie
        {
            get { return private_idSie; }
            set
            {
                if (value != private_idSie)
                {
                    private_idSie = value;

                    this.AjouteHistoriqueModification("private_idSie");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence vers le sous SIE associé au client
        /// </summary>
        public long idConseil
        {
            get { return private_idConseil; }
            set
            {
                if (value != private_idConseil)
                {
                    private_idConseil = value;

                    this.AjouteHistoriqueModification("private_idConseil");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence vers l'OGA
        /// </summary>
        public long idOga
        {
            get { return private_idOga; }
            set
            {
                if (value != private_idOga)
                {
                    private_idOga = value;

                    this.AjouteHistoriqueModification("private_idOga");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro d'adhérent de l'OGA
        /// </summary>
        public string sOgaNumadhr
        {
            get { return private_sOgaNumadhr; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sOgaNumadhr)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 32)
                            value = value.Substring(0, 32);

                    private_sOgaNumadhr = value;

                    this.AjouteHistoriqueModification("private_sOgaNumadhr");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Année d'adhésion à l'OGA
        /// </summary>
        public string sOgaAnnee
        {
            get { return private_sOgaAnnee; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sOgaAnnee)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 4)
                            value = value.Substring(0, 4);

                    private_sOgaAnnee = value;

                    this.AjouteHistoriqueModification("private_sOgaAnnee");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Type d'imposition de la TVA au réel
        /// </summary>
        public string sTvaReg
        {
            get { return private_sTvaReg; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sTvaReg)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 5)
                            value = value.Substring(0, 5);

                    private_sTvaReg = value;

                    this.AjouteHistoriqueModification("private_sTvaReg");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Qualité du client
        /// </summary>
        public string sQualite
        {
            get { return private_sQualite; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sQualite)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 255)
                            value = value.Substring(0, 255);

                    private_sQualite = value;

                    this.AjouteHistoriqueModification("private_sQualite");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date/Heure de la dernière modification
        /// </summary>
        public string dhDateheureModif
        {
            get { return private_dhDateheureModif; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_dhDateheureModif)
                {
                    // This date-time text is only cut to 14 characters; it is not checked like the
                    // date fields are.
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 14)
                            value = value.Substring(0, 14);

                    private_dhDateheureModif = value;

                    this.AjouteHistoriqueModification("private_dhDateheureModif");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Montant du risque maximal accepté sur le client
        /// </summary>
        public decimal rRisquemax
        {
            get { return private_rRisquemax; }
            set
            {
                if (value != private_rRisquemax)
                {
                    private_rRisquemax = value;

                    this.AjouteHistoriqueModification("private_rRisquemax");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Taux de provision pour dépréciation
        /// </summary>
        public decimal rTauxprov
        {
            get { return private_rTauxprov; }
            set
            {
                if (value != private_rTauxprov)
                {
                    private_rTauxprov = value;

                    this.AjouteHistoriqueModification("private_rTauxprov");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Mémo de provision
        /// </summary>
        public string sProv
        {
            get { return private_sProv; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sProv)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 65536)
                            value = value.Substring(0, 65536);

                    private_sProv = value;

                    this.AjouteHistoriqueModification("private_sProv");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code de l'événement prioritaire
        /// </summary>
        public string sEveprio
        {
            get { return private_sEveprio; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sEveprio)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sEveprio = value;

                    this.AjouteHistoriqueModification("private_sEveprio");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indique si l'accéssion à la fiche client à distance est autorisé
        /// </summary>
        public bool bAccdistant
        {
            get { return private_bAccdistant; }
            set
            {
                if (value != private_bAccdistant)
                {
                    private_bAccdistant = value;

                    this.AjouteHistoriqueModification("private_bAccdistant");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indique si les clients associés à l'adresse ont accès à l'interface web iSuite
        /// </summary>
        public bool bAccweb
        {
            get { return private_bAccweb; }
            set
            {
                if (value != private_bAccweb)
                {
                    private_bAccweb = value;

                    this.AjouteHistoriqueModification("private_bAccweb");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Mot de passe Apache
        /// </summary>
        public string sMdpapache
        {
            get { return private_sMdpapache; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sMdpapache)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sMdpapache = value;

                    this.AjouteHistoriqueModification("private_sMdpapache");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Profession du client
        /// </summary>
        public string sProfession
        {
            get { return private_sProfession; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sProfession)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 30)
                            value = value.Substring(0, 30);

                    private_sProfession = value;

                    this.AjouteHistoriqueModification("private_sProfession");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Type de relation
        /// </summary>
        public string sReltype
        {
            get { return private_sReltype; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sReltype)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sReltype = value;

                    this.AjouteHistoriqueModification("private_sReltype");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Nombre de parts de la société
        /// </summary>
        public double rMNbpart
        {
            get { return private_rMNbpart; }
            set
            {
                if (value != private_rMNbpart)
                {
                    private_rMNbpart = value;

                    this.AjouteHistoriqueModification("private_rMNbpart");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code client unique pour PolyOffice
        /// </summary>
        public string sCodePolyoffice
        {
            get { return private_sCodePolyoffice; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sCodePolyoffice)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sCodePolyoffice = value;

                    this.AjouteHistoriqueModification("private_sCodePolyoffice");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Guid utilisé pour la dématérialisation d'un document (fonctionalité iged)
        /// </summary>
        public string sDoGuid
        {
            get { return private_sDoGuid; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sDoGuid)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sDoGuid = value;

                    this.AjouteHistoriqueModification("private_sDoGuid");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Guid utilisé pour la dématérialisation d'un document via PayeWeb (fonctionalité iged)
        /// </summary>
        public string sPeGuid
        {
            get { return private_sPeGuid; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sPeGuid)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sPeGuid = value;

                    this.AjouteHistoriqueModification("private_sPeGuid");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Montant minimum pour un embryon de dette
        /// </summary>
        public decimal rRelanceMini
        {
            get { return private_rRelanceMini; }
            set
            {
                if (value != private_rRelanceMini)
                {
                    private_rRelanceMini = value;

                    this.AjouteHistoriqueModification("private_rRelanceMini");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indique si on doit procéder aux relances automatiques pour le client
        /// </summary>
        public bool bPasRelance
        {
            get { return private_bPasRelance; }
            set
            {
                if (value != private_bPasRelance)
                {
                    private_bPasRelance = value;

                    this.AjouteHistoriqueModification("private_bPasRelance");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Niveau maximum des relances affectées au client
        /// </summary>
        public int iNiveauRelanceMaxi
        {
            get { return private_iNiveauRelanceMaxi; }
            set
            {
                if (value != private_iNiveauRelanceMaxi)
                {
                    private_iNiveauRelanceMaxi = value;

                    this.AjouteHistoriqueModification("private_iNiveauRelanceMaxi");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date de fin de validité de la connexion iSuite
        /// </summary>
        public string dDateValiditeweb
        {
            get { return private_dDateValiditeweb; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_dDateValiditeweb)
                {
                    // EstIsuiteAutorise reads this field as the last day that remote access is
                    // allowed.
                    if (!string.IsNullOrEmpty(value))
                        if (!BRIDATODate.DateValide(value))
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de fin de validité de la connexion iSuite) ");

                    private_dDateValiditeweb = value;

                    this.AjouteHistoriqueModification("private_dDateValiditeweb");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code du profil de LM courant associé au client
        /// </summary>
        public long idDaaLmPrincipale
        {
            get { return private_idDaaLmPrincipale; }
            set
            {
                if (value != private_idDaaLmPrincipale)
                {
                    private_idDaaLmPrincipale = value;

                    this.AjouteHistoriqueModification("private_idDaaLmPrincipale");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 5 du client
        /// </summary>
        public string sColN5
        {
            get { return private_sColN5; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN5)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN5 = value;

                    this.AjouteHistoriqueModification("private_sColN5");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 6 du client
        /// </summary>
        public string sColN6
        {
            get { return private_sColN6; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN6)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN6 = value;

                    this.AjouteHistoriqueModification("private_sColN6");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 7 du client
        /// </summary>
        public string sColN7
        {
            get { return private_sColN7; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN7)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN7 = value;

                    this.AjouteHistoriqueModification("private_sColN7");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 8 du client
        /// </summary>
        public string sColN8
        {
            get { return private_sColN8; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN8)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN8 = value;

                    this.AjouteHistoriqueModification("private_sColN8");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 9 du client
        /// </summary>
        public string sColN9
        {
            get { return private_sColN9; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN9)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN9 = value;

                    this.AjouteHistoriqueModification("private_sColN9");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 10 du client
        /// </summary>
        public string sColN10
        {
            get { return private_sColN10; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN10)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN10 = value;

                    this.AjouteHistoriqueModification("private_sColN10");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 11 du client
        /// </summary>
        public string sColN11
        {
            get { return private_sColN11; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN11)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN11 = value;

                    this.AjouteHistoriqueModification("private_sColN11");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 12 du client
        /// </summary>
        public string sColN12
        {
            get { return private_sColN12; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN12)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN12 = value;

                    this.AjouteHistoriqueModification("private_sColN12");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 13 du client
        /// </summary>
        public string sColN13
        {
            get { return private_sColN13; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN13)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN13 = value;

                    this.AjouteHistoriqueModification("private_sColN13");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 14 du client
        /// </summary>
        public string sColN14
        {
            get { return private_sColN14; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN14)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN14 = value;

                    this.AjouteHistoriqueModification("private_sColN14");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Collaborateur responsable 15 du client
        /// </summary>
        public string sColN15
        {
            get { return private_sColN15; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sColN15)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sColN15 = value;

                    this.AjouteHistoriqueModification("private_sColN15");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code Insee du commune
        /// </summary>
        public string sInseeCommune
        {
            get { return private_sInseeCommune; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sInseeCommune)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sInseeCommune = value;

                    this.AjouteHistoriqueModification("private_sInseeCommune");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Nom marital du client
        /// </summary>
        public string sNomMarital
        {
            get { return private_sNomMarital; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sNomMarital)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sNomMarital = value;

                    this.AjouteHistoriqueModification("private_sNomMarital");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code du département de naissance du client
        /// </summary>
        public string sDeptnaiss
        {
            get { return private_sDeptnaiss; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sDeptnaiss)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 2)
                            value = value.Substring(0, 2);

                    private_sDeptnaiss = value;

                    this.AjouteHistoriqueModification("private_sDeptnaiss");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Pays de naissance du client
        /// </summary>
        public string sPaysnaiss
        {
            get { return private_sPaysnaiss; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sPaysnaiss)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 40)
                            value = value.Substring(0, 40);

                    private_sPaysnaiss = value;

                    this.AjouteHistoriqueModification("private_sPaysnaiss");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Commune de naissance du client
        /// </summary>
        public string sCommunenaiss
        {
            get { return private_sCommunenaiss; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sCommunenaiss)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sCommunenaiss = value;

                    this.AjouteHistoriqueModification("private_sCommunenaiss");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date de naissance du client
        /// </summary>
        public string dDatenaiss
        {
            get { return private_dDatenaiss; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_dDatenaiss)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (!BRIDATODate.DateValide(value))
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de naissance) ");

                    private_dDatenaiss = value;

                    this.AjouteHistoriqueModification("private_dDatenaiss");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code Insee du commune de naissance (dépendant du pays si étrangé)
        /// </summary>
        public string sInseeCommunenaiss
        {
            get { return private_sInseeCommunenaiss; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sInseeCommunenaiss)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 5)
                            value = value.Substring(0, 5);

                    private_sInseeCommunenaiss = value;

                    this.AjouteHistoriqueModification("private_sInseeCommunenaiss");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date de l'OGA
        /// </summary>
        public string dOga
        {
            get { return private_dOga; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_dOga)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (!BRIDATODate.DateValide(value))
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de l'OGA) ");

                    private_dOga = value;

                    this.AjouteHistoriqueModification("private_dOga");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro d'agrément de l'OGA
        /// </summary>
        public string sOgaNumagrement
        {
            get { return private_sOgaNumagrement; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sOgaNumagrement)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 20)
                            value = value.Substring(0, 20);

                    private_sOgaNumagrement = value;

                    this.AjouteHistoriqueModification("private_sOgaNumagrement");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Référence unique d'une relation banque
        /// </summary>
        public long idRelBanque
        {
            get { return private_idRelBanque; }
            set
            {
                if (value != private_idRelBanque)
                {
                    private_idRelBanque = value;

                    this.AjouteHistoriqueModification("private_idRelBanque");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Lieu de domiciliation de la société
        /// </summary>
        public string sDomiciliation
        {
            get { return private_sDomiciliation; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sDomiciliation)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sDomiciliation = value;

                    this.AjouteHistoriqueModification("private_sDomiciliation");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date de synchronisation avec PERIDOT
        /// </summary>
        public System.DateTime timestpPsync
        {
            get { return private_timestpPsync; }
            set
            {
                // DateTime values are compared by value, so setting the same instant does not log
                // a change.
                if (value != private_timestpPsync)
                {
                    private_timestpPsync = value;

                    this.AjouteHistoriqueModification("private_timestpPsync");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indique si les emails automatiques pour le client sont désactivé
        /// </summary>
        public bool bDesactivEmailgedAuto
        {
            get { return private_bDesactivEmailgedAuto; }
            set
            {
                if (value != private_bDesactivEmailgedAuto)
                {
                    private_bDesactivEmailgedAuto = value;

                    this.AjouteHistoriqueModification("private_bDesactivEmailgedAuto");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code arret d'activité
        /// </summary>
        public int iArretActivite
        {
            get { return private_iArretActivite; }
            set
            {
                if (value != private_iArretActivite)
                {
                    private_iArretActivite = value;

                    this.AjouteHistoriqueModification("private_iArretActivite");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro d'identification fiscal pour les clients non domiciliés en France
        /// </summary>
        public string sNumtvaFact
        {
            get { return private_sNumtvaFact; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sNumtvaFact)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 20)
                            value = value.Substring(0, 20);

                    private_sNumtvaFact = value;

                    this.AjouteHistoriqueModification("private_sNumtvaFact");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Champ mémo de la rubrique de relance
        /// </summary>
        public string sRelance
        {
            get { return private_sRelance; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sRelance)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 65536)
                            value = value.Substring(0, 65536);

                    private_sRelance = value;

                    this.AjouteHistoriqueModification("private_sRelance");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indique si les transfert automatique des factures en gescom sur AutoentrepriseCloud peuvent être réalisées
        /// </summary>
        public bool bNottransfertHa
        {
            get { return private_bNottransfertHa; }
            set
            {
                if (value != private_bNottransfertHa)
                {
                    private_bNottransfertHa = value;

                    this.AjouteHistoriqueModification("private_bNottransfertHa");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indique comment envoyer les emails de type factures par client.
        /// </summary>
        public int iEnvoiemailfact
        {
            get { return private_iEnvoiemailfact; }
            set
            {
                if (value != private_iEnvoiemailfact)
                {
                    private_iEnvoiemailfact = value;

                    this.AjouteHistoriqueModification("private_iEnvoiemailfact");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Utilisateur de l'envoi
        /// </summary>
        public string sEnvoiemailfactUser
        {
            get { return private_sEnvoiemailfactUser; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sEnvoiemailfactUser)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sEnvoiemailfactUser = value;

                    this.AjouteHistoriqueModification("private_sEnvoiemailfactUser");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date/Heure de l'envoi
        /// </summary>
        public string dhEnvoiemailfactDate
        {
            get { return private_dhEnvoiemailfactDate; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_dhEnvoiemailfactDate)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 14)
                            value = value.Substring(0, 14);

                    private_dhEnvoiemailfactDate = value;

                    this.AjouteHistoriqueModification("private_dhEnvoiemailfactDate");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Date de synchronisation avec Maison En Ligne
        /// </summary>
        public System.DateTime timestpMegSync
        {
            get { return private_timestpMegSync; }
            set
            {
                if (value != private_timestpMegSync)
                {
                    private_timestpMegSync = value;

                    this.AjouteHistoriqueModification("private_timestpMegSync");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indicateur de tenue de compte
        /// </summary>
        public string sTenue
        {
            get { return private_sTenue; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sTenue)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 1)
                            value = value.Substring(0, 1);

                    private_sTenue = value;

                    this.AjouteHistoriqueModification("private_sTenue");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indicateur de trésorerie
        /// </summary>
        public string sTresorerie
        {
            get { return private_sTresorerie; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sTresorerie)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 1)
                            value = value.Substring(0, 1);

                    private_sTresorerie = value;

                    this.AjouteHistoriqueModification("private_sTresorerie");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Client soumis à Chorus Pro ?
        /// </summary>
        public bool bChorus
        {
            get { return private_bChorus; }
            set
            {
                if (value != private_bChorus)
                {
                    private_bChorus = value;

                    this.AjouteHistoriqueModification("private_bChorus");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Siret du client destinataire des factures
        /// </summary>
        public string sChorusSiret
        {
            get { return private_sChorusSiret; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sChorusSiret)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 20)
                            value = value.Substring(0, 20);

                    private_sChorusSiret = value;

                    this.AjouteHistoriqueModification("private_sChorusSiret");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter N° de l'engagement juridique
        /// </summary>
        public string sChorusEngagement
        {
            get { return private_sChorusEngagement; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sChorusEngagement)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 20)
                            value = value.Substring(0, 20);

                    private_sChorusEngagement = value;

                    this.AjouteHistoriqueModification("private_sChorusEngagement");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code service destinataire de la prestation dans chorus pro
        /// </summary>
        public string sChorusService
        {
            get { return private_sChorusService; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sChorusService)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sChorusService = value;

                    this.AjouteHistoriqueModification("private_sChorusService");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Client hors de France
        /// </summary>
        public string sIntFiscale
        {
            get { return private_sIntFiscale; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sIntFiscale)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 1)
                            value = value.Substring(0, 1);

                    private_sIntFiscale = value;

                    this.AjouteHistoriqueModification("private_sIntFiscale");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter 1 s'il s'agit d'un client assujettie avec activité sécurisée
        /// </summary>
        public int iAvac
        {
            get { return private_iAvac; }
            set
            {
                if (value != private_iAvac)
                {
                    private_iAvac = value;

                    this.AjouteHistoriqueModification("private_iAvac");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Code Insée pour la domiciliation juridique
        /// </summary>
        public string sJurCodeInsee
        {
            get { return private_sJurCodeInsee; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sJurCodeInsee)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 4)
                            value = value.Substring(0, 4);

                    private_sJurCodeInsee = value;

                    this.AjouteHistoriqueModification("private_sJurCodeInsee");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro d'identification fiscal FATCA
        /// </summary>
        public string sNif
        {
            get { return private_sNif; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sNif)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 13)
                            value = value.Substring(0, 13);

                    private_sNif = value;

                    this.AjouteHistoriqueModification("private_sNif");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Hash utilisé pour l'API publique de type V2 (optimisée) sécurisé par Token
        /// </summary>
        public string sHash
        {
            get { return private_sHash; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sHash)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 128)
                            value = value.Substring(0, 128);

                    private_sHash = value;

                    this.AjouteHistoriqueModification("private_sHash");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Etat du client<br/>
        /// <br/>
        /// 0 : n'existe plus dans le cabinet
        /// </summary>
        public int iEtabEtat
        {
            get { return private_iEtabEtat; }
            set
            {
                if (value != private_iEtabEtat)
                {
                    private_iEtabEtat = value;

                    this.AjouteHistoriqueModification("private_iEtabEtat");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Indique l'origine du client<br/>
        /// <br/>
        /// 1=Client changement de comptable<br/>
        /// 2=Création start up<br/>
        /// 3=Client reprise de comptabilité<br/>
        /// 4=Client en transformation
        /// </summary>
        public int iOrigine
        {
            get { return private_iOrigine; }
            set
            {
                if (value != private_iOrigine)
                {
                    private_iOrigine = value;

                    this.AjouteHistoriqueModification("private_iOrigine");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Heure de création dossier Client
        /// </summary>
        public string hHeureCreation
        {
            get { return private_hHeureCreation; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_hHeureCreation)
                {
                    // An invalid time throws, and then the field and the history are left
                    // unchanged. An empty value clears the field without any check.
                    if (!string.IsNullOrEmpty(value))
                        if (!BRIDATOHeure.HeureValide(value))
                            throw new BRIDATOEnrExceptionHeureInvalide("Heure  invalide (Heure de création du dossier) ");

                    private_hHeureCreation = value;

                    this.AjouteHistoriqueModification("private_hHeureCreation");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter 7 s'il s'agit d'un client adérant a un groupe d'assujettis tva
        /// </summary>
        public int iTvaGroupe
        {
            get { return private_iTvaGroupe; }
            set
            {
                if (value != private_iTvaGroupe)
                {
                    private_iTvaGroupe = value;

                    this.AjouteHistoriqueModification("private_iTvaGroupe");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Numéro d'identification à la TVA pour le groupe
        /// </summary>
        public string sNumTvaGroupe
        {
            get { return private_sNumTvaGroupe; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sNumTvaGroupe)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 20)
                            value = value.Substring(0, 20);

                    private_sNumTvaGroupe = value;

                    this.AjouteHistoriqueModification("private_sNumTvaGroupe");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter 8 s'il s'agit d'un client adérant a un groupe d'assujettis tva et que au sortis de ce groupe il doit attendre le 25 du mois pour <br/>
        /// changé de regime tva
        /// </summary>
        public bool bSortieTvaGroupe
        {
            get { return private_bSortieTvaGroupe; }
            set
            {
                if (value != private_bSortieTvaGroupe)
                {
                    private_bSortieTvaGroupe = value;

                    this.AjouteHistoriqueModification("private_bSortieTvaGroupe");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter 9 fk des client assujetties associé au groupe
        /// </summary>
        public long idAssujettiTvaGroupe
        {
            get { return private_idAssujettiTvaGroupe; }
            set
            {
                if (value != private_idAssujettiTvaGroupe)
                {
                    private_idAssujettiTvaGroupe = value;

                    this.AjouteHistoriqueModification("private_idAssujettiTvaGroupe");
                }
            }
        }
        /// <summary>
        /// Accésseur setter/getter Adresse de routage chorus pro
        /// </summary>
        public string sChorusRoutage
        {
            get { return private_sChorusRoutage; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";

                if (value != private_sChorusRoutage)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 50)
                            value = value.Substring(0, 50);

                    private_sChorusRoutage = value;

                    this.AjouteHistoriqueModification("private_sChorusRoutage");
                }
            }
        }
    }
}
