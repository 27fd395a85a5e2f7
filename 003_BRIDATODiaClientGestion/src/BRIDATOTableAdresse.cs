using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.DiaClient.Gestion.Connexion;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using BRIDATO.DiaClient.Gestion.Dossier.Enum;
using BRIDATO.DiaClient.Gestion.Parametres;
using BRIDATO.DiaClient.Gestion.Securite;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace BRIDATO.DiaClient.Gestion
{

    /// <summary>
    /// RecupererDossiersGestionAcces and ModifierTypeEnvoiFacture read this attribute through
    /// reflection to build their security joins and WHERE conditions.
    /// </summary>
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    internal class BRIDATOTableAdresse : BRIDATOTable<BRIDATOEnrAdresse>, IACDAutorisationsISuiteExpert
    {
        #region Constantes

        /// <summary>
        /// Nombre de collaborateurs pouvant être renseignés par dossier.
        /// </summary>
        public const int inbMaxCollab = 15;

        #endregion

        #region Variables privées

        /// <summary>
        /// Le préfix du code dossier.
        /// </summary>
        private string _prefixCodeDefaut;

        /// <summary>
        /// Le préfix du code dossier est-il automatique?
        /// </summary>
        private bool? _prefixCodeAuto;

        /// <summary>
        /// Est-il autorisé d'utiliser des espaces dans le code dossier?
        /// </summary>
        private bool? _autoriseEspaceCodeDossier;


        #endregion

        #region Constructeur(s)

        /// <summary>
        /// Constructeur par défaut.

        /// C'est le constructeur à utiliser pour les accès simple sur une table ne contenant pas de champs binaires.
        /// 
        /// </summary>
        /// <param name="bddcnx"></param>
        public BRIDATOTableAdresse(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {
        }
        /// <summary>
        /// Constructeur par défaut.

        /// C'est le constructeur à utiliser pour les accès simple sur une table ne contenant pas de champs binaires.
        /// 
        /// </summary>
        /// <param name="bddcnx"></param>
        internal BRIDATOTableAdresse(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {

        }
        #endregion

        #region Fonctions publiques de type enregistrements

        /// <inheritdoc />
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrAdresse);
        }

        /// <summary>
        /// Récupère la table de lien "societes" et récupère les résultats sous forme de tableau d'enregistrement
        /// </summary>
        public BRIDATOEnrSociete[] societes
        {
            get
            {
                // Cast throws InvalidCastException if any linked record is not a
                // BRIDATOEnrSociete.
                return getArrayTableLie("societes").Cast<BRIDATOEnrSociete>().ToArray();
            }
        }

        /// <summary>
        /// Récupère la table de lien "titres" et récupère les résultats sous forme de tableau d'enregistrement
        /// </summary>
        public BRIDATOEnrTitre[] titres
        {
            get
            {
                return getArrayTableLie("titres").Cast<BRIDATOEnrTitre>().ToArray();
            }
        }

        /// <summary>
        /// Récupère la table de lien "genres" et récupère les résultats sous forme de tableau d'enregistrement
        /// </summary>
        public BRIDATOEnrGenre[] genres
        {
            get
            {
                return getArrayTableLie("genres").Cast<BRIDATOEnrGenre>().ToArray();
            }
        }

        #endregion

        #region Variables privées

        /// <summary>
        /// Le préfix du code dossier.
        /// </summary>
        private string prefixCodeDefaut
        {
            get
            {
                // The value is read lazily and cached per instance. An empty parameter is not
                // cached, so it is read again on every access.
                if (string.IsNullOrEmpty(_prefixCodeDefaut))
                    _prefixCodeDefaut = ((IACDConnexionDia)cnx).parametres.getParam("ADRESSE", "PREFIX_CODECLIENT");

                return _prefixCodeDefaut;
            }
        }

        /// <summary>
        /// Le préfix du code dossier est-il automatique?
        /// </summary>
        private bool prefixCodeAuto
        {
            get
            {
                // Once read, the flag stays cached for the life of this table instance, so later
                // parameter changes are not seen by it.
                if (!_prefixCodeAuto.HasValue)
                    _prefixCodeAuto = ((IACDConnexionDia)cnx).parametres.getParamBool("ADRESSE", "CODE_AUTO");

                return _prefixCodeAuto.Value;
            }
        }

        /// <summary>
        /// Est-il autorisé d'utiliser des espaces dans le code dossier?
        /// </summary>
        private bool autoriseEspaceCodeDossier
        {
            get
            {
                if (!_autoriseEspaceCodeDossier.HasValue)
                    _autoriseEspaceCodeDossier = ((IACDConnexionDia)cnx).parametres.getParamBool("DIVERS", "AUTORISER_ESPACE_CODEDOSSIER");

                return _autoriseEspaceCodeDossier.Value;
            }
        }
        #endregion


        #region Fonctions publiques SELECT
        /// <summary>
        /// Récupère en base la liste des dossiers correspondant au paramétres passer en paramètres sous forme d'un BRIDATOEnrAdresse.
        /// </summary>
        /// <param name="iAdrId">Identifiant du dossier</param>
        /// <param name="bavecSecurite">Doit-on tenir compte de la sécurité ? True par défaut.</param>
        /// <returns></returns>
        public BRIDATOEnrAdresse getDossier(long iAdrId, bool bavecSecurite = true)
        {
            // This fills this.enregistrements through getDossiers and returns the first record, or
            // null when nothing matches or security hides the dossier.
            BRIDATODossierFiltre filter = new BRIDATODossierFiltre() { AdrId = iAdrId };
            getDossiers(filter, bavecSecurite);
            return PremierEnregistrementOuNull();
        }

        /// <summary>
        /// Récupère en base la liste des dossiers correspondant au paramétres passer en paramètres sous forme d'un BRIDATOEnrAdresse.
        /// </summary>
        /// <param name="sCodeDossier">Code du dossier</param>
        /// <param name="bavecSecurite">Doit-on tenir compte de la sécurité ? True par défaut.</param>
        /// <returns></returns>
        public BRIDATOEnrAdresse getDossier(string sCodeDossier, bool bavecSecurite = true)
        {
            BRIDATODossierFiltre filter = new BRIDATODossierFiltre() { AdrCode = sCodeDossier };
            getDossiers(filter, bavecSecurite);
            return PremierEnregistrementOuNull();
        }

        /// <summary>
        /// Récupère la liste des dossiers avec leurs premiers correspondants et cabinets en tenant compte de la gestion d'accès.
        /// </summary>
        /// <param name="dossierFiltre">Filtre des dossiers à récupérer</param>
        /// <returns>Liste d'enregistrements adresse</returns>
        public List<BRIDATOEnrAdresse> RecupererDossiersGestionAcces(BRIDATODossierFiltre dossierFiltre = null)
        {
            IACDConnexionDia Icnx = (IACDConnexionDia)cnx;
            List<string> jointures = new List<string>();
            List<string> conditions = new List<string>();

            // In System mode no security join or condition is added, and every matching dossier is
            // returned.
            if (Icnx.Mode != BRIDATOEnumTypeConnexion.System)
            {
                // The letter starts at 'A', the alias given to ADRESSE in the query built below.
                // The security joins and conditions must refer to that same alias.
                char car = 'A';
                BRIDATOAttributTableBdd infos = BRIDATOTable<BRIDATOEnrAdresse>.getShemaClass(typeof(BRIDATOEnrAdresse), ref car);
                // This reads the security attributes declared on this class, such as the one on
                // the class declaration, including inherited ones. Each attribute adds one join
                // and one condition.
                IACDAttributSecurite[] att = (IACDAttributSecurite[])typeof(BRIDATOTableAdresse).GetCustomAttributes(typeof(IACDAttributSecurite), true);
                foreach (IACDAttributSecurite i in att)
                {
                    jointures.Add(i.getJointureSecurite(cnx, infos));
                    conditions.Add(i.getWhereSecurite(cnx, infos));
                }
            }

            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT A.ADR_ID, A.ADR_CODE, adr_cor_unique.COR_ID, A.ADR_DOSSCPTA, corresp.COR_NOM, corresp.COR_PRENOM, societe.SOC_CODE, societe.ADR_ID_PRODUCTION");
            strSQL.Append(", A.ADR_SIRET, A.ADR_NOM, A.ADR_PRENOM, A.ADR_B_ACCDISTANT, A.ADR_DATE_VALIDITEWEB, A.ADR_DATE_SORTIE, A.ADR_B_DESACTIV_EMAILGED_AUTO");
            strSQL.Append(" FROM ADRESSE AS A");
            // Only the smallest COR_ID of type Responsable is kept per dossier. The LEFT JOIN
            // therefore adds at most one row per address; a dossier with several responsables
            // would otherwise be listed once per responsable.
            strSQL.Append($" LEFT JOIN (SELECT ADR_ID, MIN(COR_ID) AS COR_ID FROM adr_cor WHERE AC_I_TYPE = {(int)BRIDATOEnumTypeCorrespondant.Responsable} GROUP BY ADR_ID) AS adr_cor_unique ON A.ADR_ID = adr_cor_unique.ADR_ID");
            strSQL.Append(" LEFT JOIN corresp ON adr_cor_unique.COR_ID = corresp.COR_ID");
            strSQL.Append(" LEFT JOIN societe ON A.SOC_CODE = societe.SOC_CODE");
            foreach (string i in jointures)
                strSQL.Append(" " + i);
            // "WHERE 1" is always true. It lets the filter and every security condition be
            // appended with " AND " without tracking which condition comes first.
            strSQL.Append(" WHERE 1");
            if (dossierFiltre != null)
            {
                // ADRESSE is aliased A in this query, so the table name is rewritten in the filter
                // SQL. Replace works on raw text, so every occurrence of "ADRESSE" in the
                // condition is changed, not only table prefixes.
                string conditionFiltre = dossierFiltre.ToSqlQuery(cnx).Replace("ADRESSE", "A");
                strSQL.Append(" AND " + conditionFiltre);
            }

            foreach (string i in conditions)
                strSQL.Append(" AND " + i);

            using (ACDSQL db = new ACDSQL(cnx))
            {
                List<BRIDATOEnrAdresse> listAdresses = new List<BRIDATOEnrAdresse>();
                db.Exec(strSQL.ToString());
                while (db.Suivant())
                {
                    long colId;
                    string colCode;
                    string colDosscpta;
                    long? colCorId;
                    string colCorNom;
                    string colCorPrenom;
                    string colSocCode;
                    long colSocAdrIdProd;
                    string colSiret;
                    string colNom;
                    string colPrenom;
                    bool colAccDistant;
                    string colDateValiditeWeb;
                    string colDateSortie;
                    bool colDesactivEmail;


                    colId = db.ColLong(0);
                    colCode = db.Col(1);
                    colDosscpta = db.Col(3);
                    // Through the LEFT JOIN, a dossier without a responsable has an empty COR_ID.
                    // ColLong is called only on a non-empty column, and null marks "no
                    // responsable".
                    if (!string.IsNullOrEmpty(db.Col(2))) { colCorId = db.ColLong(2); } else { colCorId = null; }
                    colCorNom = db.Col(4);
                    colCorPrenom = db.Col(5);
                    colSocCode = db.Col(6);
                    // A dossier without a matching societe row gets 0 as its production address
                    // id.
                    if (!string.IsNullOrEmpty(db.Col(7))) { colSocAdrIdProd = db.ColLong(7); } else { colSocAdrIdProd = 0; }
                    colSiret = db.Col(8);
                    colNom = db.Col(9);
                    colPrenom = db.Col(10);
                    if (!string.IsNullOrEmpty(db.Col(11))) { colAccDistant = BRIDATOChaine.ConvertirEnBooleen(db.ColInt(11).ToString()); } else { colAccDistant = false; }
                    if (!string.IsNullOrEmpty(db.Col(12))) { colDateValiditeWeb = db.Col(12); } else { colDateValiditeWeb = null; }
                    if (!string.IsNullOrEmpty(db.Col(13))) { colDateSortie = db.Col(13); } else { colDateSortie = null; }
                    if (!string.IsNullOrEmpty(db.Col(14))) { colDesactivEmail = BRIDATOChaine.ConvertirEnBooleen(db.ColInt(14).ToString()); } else { colDesactivEmail = false; }

                    BRIDATOEnrAdresse adresse = new BRIDATOEnrAdresse
                    {
                        idId = colId,
                        sCode = colCode,
                        sDosscpta = colDosscpta,
                        sSiret = colSiret,
                        sNom = colNom,
                        sPrenom = colPrenom,
                        bAccdistant = colAccDistant,
                        bDesactivEmailgedAuto = colDesactivEmail,
                        oSociete = new BRIDATOEnrSociete() { sCode = colSocCode, idAdrProduction = colSocAdrIdProd }
                    };
                    // Dates are copied only when BRIDATODate.DateValide accepts them. Otherwise
                    // the record keeps its default value.
                    if (BRIDATODate.DateValide(colDateSortie))
                    {
                        adresse.dDateSortie = colDateSortie;
                    }

                    if (BRIDATODate.DateValide(colDateValiditeWeb))
                    {
                        adresse.dDateValiditeweb = colDateValiditeWeb;
                    }

                    if (colCorId.HasValue)
                    {
                        // This holds only the single responsable chosen by the subquery, not the
                        // full list of correspondents. adr_corresp is left unset when there is
                        // none.
                        adresse.adr_corresp = new BRIDATOEnrAdr_cor[]
                        {
                            new BRIDATOEnrAdr_cor()
                            {
                                iType = (int)BRIDATOEnumTypeCorrespondant.Responsable,
                                oCorresp = new BRIDATOEnrCorresp()
                                {
                                    idId = (long)colCorId,
                                    sNom = db.Col(4),
                                    sPrenom = db.Col(5)
                                }
                            }
                        };
                    }

                    listAdresses.Add(adresse);
                }
                return listAdresses;
            }
        }

        /// <summary>
        /// Récupère en base la liste des dossiers correspondant au paramétres passer en paramètres sous forme d'un tableau de BRIDATOEnrAdresse.
        /// </summary>
        /// <param name="tabAdrId">Tableaux d'identifiants des dossiers</param>
        public BRIDATOEnrAdresse[] getDossiers(long[] tabAdrId)
        {
            BRIDATODossierFiltre filter = new BRIDATODossierFiltre() { TabAdrId = tabAdrId };
            return getDossiers(filter);
        }

        /// <summary>
        /// Récupère les dossiers depuis le filtre
        /// </summary>
        /// <param name="filtre"></param>
        /// <returns></returns>
        public BRIDATOEnrAdresse[] getDossiers(BRIDATODossierFiltre filtre, bool bavecSecurite = true)
        {
            bool avecCorresp = filtre.AvecCorresp;
            // The caller's AvecCorresp value is kept aside and cleared, so ToSqlQuery builds the
            // plain address query. It is set back to true only in the avecCorresp branch, so the
            // caller's filter object is changed by this call.
            filtre.AvecCorresp = false;

            string strLimit = "";
            if (filtre.Limit > 0)
                strLimit = string.Format("LIMIT {0} , {1}", filtre.Offset, filtre.Limit);

            string codeRechercheSQL = "";
            if (!string.IsNullOrEmpty(filtre.sRecherche))
            {
                if (filtre.RechercheEtendue)
                {
                    // In extended search, a row whose code, name and town do not contain the text
                    // gets position 9999, so it sorts after every match. Ties are broken by
                    // ADR_CODE. SQL positions start at 1, and 0 means not found.
                    codeRechercheSQL = "if(position(" + outilSQL.Quote(filtre.sRecherche) + " in concat(ADR_CODE," + outilSQL.Quote(" ") + ",ADR_NOM," + outilSQL.Quote(" ") + ",ADR_VILLE)) = 0,9999,position(" + outilSQL.Quote(filtre.sRecherche) + " in concat(ADR_CODE,ADR_NOM,ADR_VILLE))), ADR_CODE";
                }
                else
                {
                    codeRechercheSQL = "ADR_CODE, ADR_NOM";
                }
            }

            if (bavecSecurite)
            {
                SQLSelectEnregistrementsAvecSecurite(filtre.ToSqlQuery(cnx), codeRechercheSQL, strLimit);
            }
            else
            {
                SQLSelectEnregistrements(filtre.ToSqlQuery(cnx), codeRechercheSQL, strLimit);
            }

            if (avecCorresp)
            {
                // The flag is restored before the filter is handed to
                // RecupererAdressesAvecCorrespondants, together with the records the select has
                // just loaded into this.enregistrements.
                filtre.AvecCorresp = true;
                var result = new BRIDATOTableAdr_cor(cnx).RecupererAdressesAvecCorrespondants(this.enregistrements, filtre);

                // Re trier la liste par ordre de ressemblance, puis par ordre alphabétique
                if (!string.IsNullOrEmpty(filtre.sRecherche))
                    result = result?.OrderBy(T => T.orderResearch(filtre.sRecherche)).ThenBy(T => T.sCode).ToArray() ?? Array.Empty<BRIDATOEnrAdresse>();

                return result;
            }
            else
            {
                return enregistrements;
            }
        }

        /// <summary>
        /// Récupère le plus petit code d'un dossier en base sous forme d'un BRIDATOEnrAdresse.
        /// </summary>
        public BRIDATOEnrAdresse getPremierDossier()
        {
            // The first dossier by code among those visible to the user, or null when there is
            // none.
            SQLSelectEnregistrementsAvecSecurite("", "ADR_CODE", "LIMIT 1");
            return PremierEnregistrementOuNull();
        }

        /// <summary>
        /// Récupère le plus grand code d'un dossier en base sous forme d'un BRIDATOEnrAdresse.
        /// </summary>
        public BRIDATOEnrAdresse getDernierDossier()
        {
            SQLSelectEnregistrementsAvecSecurite("", "ADR_CODE DESC", "LIMIT 1");
            return PremierEnregistrementOuNull();
        }

        /// <summary>
        /// Récupère un enregistrement d'un dossier suivant le code du dossier passé en paramètre sous forme d'un BRIDATOEnrAdresse.
        /// </summary>
        /// <param name="adresse">Dossier</param>
        public BRIDATOEnrAdresse getDossierSuivant(BRIDATOEnrAdresse adresse)
        {
            // Codes are compared as strings, so the order is the database's collation order. For
            // example, "A10" comes before "A2".
            SQLSelectEnregistrementsAvecSecurite("ADR_CODE >" + outilSQL.Quote(adresse.sCode), "ADR_CODE", "LIMIT 1");
            // When no later dossier exists, the argument itself is returned. At the end of the
            // list a caller gets the same dossier back rather than null.
            if (!premierEnregistrementExist())
            {
                // On retourne le dossier en cours s'il n'y a pas de résultat.
                return adresse;
            }
            else
            {
                return enregistrements[0];
            }
        }

        /// <summary>
        /// Récupère un enregistrement d'un dossier précédent le code du dossier passé en paramètre sous forme d'un BRIDATOEnrAdresse.
        /// </summary>
        /// <param name="adresse">Dossier</param>
        public BRIDATOEnrAdresse getDossierPrecedent(BRIDATOEnrAdresse adresse)
        {
            SQLSelectEnregistrementsAvecSecurite("ADR_CODE <" + outilSQL.Quote(adresse.sCode), "ADR_CODE DESC", "LIMIT 1");
            // Same rule as getDossierSuivant: at the start of the list the given dossier is
            // returned unchanged.
            if (!premierEnregistrementExist())
            {
                // On retourne le dossier en cours s'il n'y a pas de résultat.
                return adresse;
            }
            else
            {
                return enregistrements[0];
            }
        }

        /// <summary>
        /// Retourne le nombre de dossiers contenus en base.
        /// </summary>
        /// <param name="filtre"></param>
        /// <param name="bavecSecurite">Utiliser la sécurité?</param>
        /// <returns></returns>
        public int getNbDossiers(BRIDATODossierFiltre filtre, bool bavecSecurite = true)
        {
            if (!bavecSecurite)
            {
                return SQLSelectEnregistrements(filtre.ToSqlQuery(cnx), "", "");
            }
            return 0;
        }

        /// <summary>
        /// Retourne le nombre de dossiers correspondant au filtre.
        /// </summary>
        /// <param name="filtre">Filtre des dossiers à compter</param>
        /// <returns></returns>
        public int RecupererNombreDossier(BRIDATODossierFiltre filtre)
        {
            return SQLCompte(filtre.ToSqlQuery(cnx));
        }

        #region Statistiques dossiers

        #region SQL

        /// <summary>
        /// Retourne le nombre de dossiers par rubrique
        /// </summary>
        /// <param name="rubrique">Champ à récupérer dans le select comme par exemple jur_libelle</param>
        /// <param name="condition">Conditions supplémentaires</param>
        /// <returns>Retourne un dictionnaire key=valeur du champ sélectionné / value=nombre de dossiers</returns>
        public Dictionary<string, int> RecupererNombreDossierParRegroupement(string rubrique, string condition = "")
        {
            // SQLCompte returns a key array per group. With a single grouping column, element 0 is
            // the group value, and the count is narrowed to int.
            return SQLCompte(new string[] { rubrique }, condition).ToDictionary(T => T.Key[0], T => (int)T.Value);
        }

        /// <summary>
        /// Retourne le nombre de dossiers par section NAF
        /// </summary>
        /// <param name="sectionsNaf">Clée=soussection Naf , Valeur = libellé constante</param>
        /// <returns>Retourne un dictionnaire key=valeur du champ sélectionné / value=nombre de dossiers</returns>
        public Dictionary<string, int> RecupererNombreDossierParActivite(long[] adrIds, Dictionary<string, string> sectionsNaf)
        {
            int nbDossierNaf2003 = 0, nbDossierNonReferencables = 0;
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("SELECT ADR_ID, NAF.NAF_CODE ");
            strSql.AppendLine("FROM ADRESSE, NAF ");
            // This is an inner join, so dossiers whose NAF code has no row in NAF are not counted
            // at all.
            strSql.AppendLine("WHERE ADRESSE.NAF_CODE = NAF.NAF_CODE ");
            BRIDATOChaineSQL outilSQL = new BRIDATOChaineSQL(cnx);
            //Filtre sur les dossiers de la sélection
            if (adrIds.Length != 0)
                strSql.AppendLine("AND " + outilSQL.construitConditionIn(adrIds, "ADR_ID"));


            Dictionary<string, int> nbDossiers = new Dictionary<string, int>();
            using (ACDSQL db = new ACDSQL(cnx))
            {

                db.Exec(strSql.ToString());
                while (db.Suivant())
                {
                    // A 5-character code is grouped by its first two characters through
                    // sectionsNaf; for example, "6201Z" is looked up as "62". A 5-character code
                    // whose prefix is missing from sectionsNaf is skipped, so the totals can be
                    // lower than the row count.
                    if (db.Col(1).Length == 5)
                    {
                        if (sectionsNaf.ContainsKey(db.Col(1).Substring(0, 2)))
                        {
                            if (!(nbDossiers.ContainsKey(sectionsNaf[db.Col(1).Substring(0, 2)])))
                            {
                                nbDossiers.Add(sectionsNaf[db.Col(1).Substring(0, 2)], 1);
                            }
                            else
                            {
                                nbDossiers[sectionsNaf[db.Col(1).Substring(0, 2)]] += 1;
                            }
                        }
                    }
                    else if (db.Col(1).Length == 4)
                    {
                        nbDossierNaf2003 += 1;
                    }
                    else
                    {
                        nbDossierNonReferencables += 1;
                    }
                }
                if (nbDossierNaf2003 > 0)
                {
                    nbDossiers.Add("Référenciel 2003", nbDossierNaf2003);
                }
                if (nbDossierNonReferencables > 0)
                {
                    nbDossiers.Add("Non référencable", nbDossierNonReferencables);
                }
                return nbDossiers;
            }
        }

        /// <summary>
        /// Retourne le nombre de dossiers par département
        /// </summary>
        /// <param name="adrIds">Identifiants des adresses</param>
        /// <returns>Retourne un dictionnaire key=département / value=nombre de dossiers</returns>
        public Dictionary<string, int> RecupererNombreDossierParDepartement(long[] adrIds)
        {
            StringBuilder strSql = new StringBuilder();
            // The department is the first two characters of the postal code; for example, "75012"
            // becomes "75". Grouping on the alias gives one row per key, so Add cannot meet a
            // duplicate.
            strSql.AppendLine("SELECT left(POSTAL_CODE,2) AS departement, COUNT(adr_id)");
            strSql.AppendLine("FROM ADRESSE");
            //Filtre sur les dossiers de la sélection
            BRIDATOChaineSQL outilSQL = new BRIDATOChaineSQL(cnx);
            if (adrIds.Length != 0)
                strSql.AppendLine("WHERE " + outilSQL.construitConditionIn(adrIds, "ADR_ID"));
            //Group by
            strSql.AppendLine("GROUP BY departement");

            Dictionary<string, int> nbDossiers = new Dictionary<string, int>();
            using (ACDSQL db = new ACDSQL(cnx))
            {
                db.Exec(strSql.ToString());
                while (db.Suivant())
                {
                    nbDossiers.Add(db.Col(0), db.ColInt(1));
                }
                return nbDossiers;
            }
        }

        /// <summary>
        /// Retourne le nombre de dossiers par mode de paiement
        /// </summary>
        /// <param name="adrIds">Identifiants des adresses</param>
        /// <returns>Retourne un dictionnaire key=mode de paiement / value=nombre de dossiers</returns>
        public Dictionary<string, int> RecupererNombreDossierParReglement(long[] adrIds)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("SELECT adresse.reg_code AS reglement , reg_libelle, COUNT(adr_id)");
            strSql.AppendLine("FROM ADRESSE");
            // The LEFT JOIN keeps dossiers whose reg_code has no reglement row; their label is
            // empty.
            strSql.AppendLine("LEFT JOIN reglement ON(adresse.reg_code = reglement.reg_code)");
            //Filtre sur les dossiers de la sélection
            BRIDATOChaineSQL outilSQL = new BRIDATOChaineSQL(cnx);
            if (adrIds.Length != 0)
                strSql.AppendLine("WHERE " + outilSQL.construitConditionIn(adrIds, "ADR_ID"));
            //Group by
            strSql.AppendLine("GROUP BY reglement");

            Dictionary<string, int> nbDossiers = new Dictionary<string, int>();
            using (ACDSQL db = new ACDSQL(cnx))
            {
                db.Exec(strSql.ToString());
                while (db.Suivant())
                {
                    // Groups are formed on the code but keyed by label. Add throws
                    // ArgumentException when two groups share a label, including two unknown codes
                    // with empty labels.
                    nbDossiers.Add(db.Col(1), db.ColInt(2));
                }
                return nbDossiers;
            }
        }

        /// <summary>
        /// Retourne le nombre de dossiers créés pour une période
        /// </summary>
        /// <param name="adrIds">Identifiants des adresses</param>
        /// <param name="nbMois">Nombre de mois de la période se terminant aujourd'hui</param>
        /// <returns>Retourne un tuple Item1 = Nb dossiers créés et Item2 = nb dossiers sortis</returns>
        public Tuple<int, int> RecupererNombreDossierEntreesSortis(long[] adrIds, int nbMois = 3)
        {
            // The period runs from now minus nbMois months to now, and BETWEEN includes both ends.
            // AddMonths clamps the day; for example, one month before the 31st lands on the last
            // day of the previous month.
            string dateDebut = BRIDATODate.DateTimeVersDateChaine(DateTime.Now.AddMonths(-nbMois));
            string dateFin = BRIDATODate.DateTimeVersDateChaine(DateTime.Now);
            StringBuilder strSql = new StringBuilder();
            // The two sums share one pass over ADRESSE, so entries and exits are counted over the
            // same set of dossiers.
            strSql.AppendLine("SELECT SUM(if(ADR_DATE_ENTREE BETWEEN '" + dateDebut + "' AND '" + dateFin + "',1,0)),");
            strSql.AppendLine("SUM(if(ADR_DATE_SORTIE BETWEEN '" + dateDebut + "' AND '" + dateFin + "',1,0))");
            strSql.AppendLine("FROM ADRESSE");
            //Filtre sur les dossiers de la sélection
            BRIDATOChaineSQL outilSQL = new BRIDATOChaineSQL(cnx);
            if (adrIds.Length != 0)
                strSql.AppendLine("WHERE " + outilSQL.construitConditionIn(adrIds, "ADR_ID"));
            using (ACDSQL db = new ACDSQL(cnx))
            {
                db.Exec(strSql.ToString());
                if (db.Suivant())
                {
                    return new Tuple<int, int>(db.ColInt(0), db.ColInt(1));
                }
            }

            return null;
        }
        #endregion
        #endregion

        #region SQL Tag
        /// <summary>
        /// Verifie si le module iged est autorisé
        /// </summary>
        /// <returns></returns>
        public bool EstModuleIGedAutorise()
        {
            BRIDATOTableLicence_affectation tableau = new BRIDATOTableLicence_affectation(cnx);
            return tableau.isModuleAutorise(((IACDConnexionDia)cnx).adresseEnCours, BRIDATOEnumOptionWeb._OPTION_IGED);
        }
        /// <summary>
        /// Verifie si le module paie iged est autorisé
        /// </summary>
        /// <returns></returns>
        public bool EstModuleIGedPaieAutorise()
        {
            return true;
        }
        /// <summary>
        /// Verifie si le module paie iged employé est autorisé
        /// </summary>
        /// <returns></returns>
        public bool EstModuleIGedPaieEmployeAutorise()
        {
            return true;
        }
        /// <summary>
        /// Verifie si le module paie iged paie BRIDATO est autorisé
        /// </summary>
        /// <returns></returns>
        public bool EstModuleIGedBRIDATOPaieAutorise()
        {
            return true;
        }
        /// <summary>
        /// Verifie si le module paie iged paie BRIDATO salarié est autorisé
        /// </summary>
        /// <returns></returns>
        public bool EstModuleIGedBRIDATOPaieSalarieAutorise()
        {
            return true;
        }
        /// <summary>
        /// Locktable
        /// </summary>
        public void locktable()
        {
            getAzUUID("ADRESSE", 1);

            using (ACDSQL db = new ACDSQL(cnx))
            {
                db.bdd.getLastInsertId();
            }
        }
        #endregion
        #region Fonctions publiques de sauvegarde

        /// <summary>
        /// Sauvegarde l'enregistrement passé en paramètre.
        /// </summary>
        /// <param name="enregistrement">Enregistrement de type BRIDATOEnrGeneric_T à sauvegarder en base.</param>
        public override BRIDATOEnrAdresse SauvegardeEnregistrement(BRIDATOEnrAdresse enregistrement)
        {
            #region Contrôle
            IACDConnexionDia connexion = (IACDConnexionDia)cnx;
            string terminolgieAdresse = connexion.RecupererTerminologie("ADRESSE");
            string sUsermaj = connexion.collabEnCours != null ? connexion.collabEnCours.sCode : string.Empty;
            BRIDATOEnrAdresse reponseSauvegardeEnrAdresse;

            // bFromBDD separates an update from a creation. An update only refreshes the
            // modification stamps.
            if (enregistrement.gestionEnr.bFromBDD)
            {
                // Mise à jour
                enregistrement.dhDateheureModif = BRIDATODate.DateTimeVersDateChaine(DateTime.Now, BRIDATODate.Format.Fmt3);
                enregistrement.dDateModif = BRIDATODate.DateTimeVersDateChaine(DateTime.Now);
                enregistrement.sColCodeModif = sUsermaj;
            }
            else
            {
                // Création
                DateTime date = DateTime.Now;
                enregistrement.dDateCreat = BRIDATODate.DateTimeVersDateChaine(date);
                enregistrement.hHeureCreation = BRIDATODate.DateTimeVersDateChaine(date, BRIDATODate.Format.Fmt4);
                enregistrement.sColCodeCreat = sUsermaj;

                enregistrement.dDateModif = enregistrement.dDateCreat;
                enregistrement.dhDateheureModif = BRIDATODate.DateTimeVersDateChaine(date, BRIDATODate.Format.Fmt3);
                enregistrement.sColCodeModif = sUsermaj;
            }

            // This flag must be read before the automatic code step below, which can assign idId;
            // read afterwards, a new dossier would look existing and its Chpparam_adresse row
            // would never be created.
            bool isNouveauDossier = enregistrement.idId == 0;

            // Si préfixe auto, le code est composé du préfixe et de l'identifiant.
            if (string.IsNullOrEmpty(enregistrement.sCode) && prefixCodeAuto)
            {
                if (enregistrement.idId == 0)
                    enregistrement.idId = getAzUUID();

                // A code is built only when none was given and ADRESSE/CODE_AUTO is on. For
                // example, prefix "CL" and id 42 give "CL42". The id is taken from getAzUUID first
                // if the record has none.
                enregistrement.sCode = prefixCodeDefaut + enregistrement.idId.ToString();
            }

            // A zero value defaults to 1; an empty or "0" sJFactauto defaults to "1".
            if (enregistrement.iNbechReg == 0)
                enregistrement.iNbechReg = 1;

            if (string.IsNullOrEmpty(enregistrement.sJFactauto) || enregistrement.sJFactauto == "0")
                enregistrement.sJFactauto = "1";

            // Spaces are removed before the emptiness check. A code made only of spaces therefore
            // becomes empty and is rejected as missing when spaces are not allowed.
            if (!string.IsNullOrEmpty(enregistrement.sCode) && enregistrement.sCode.Contains(" ") && !autoriseEspaceCodeDossier)
                enregistrement.sCode = enregistrement.sCode.Replace(" ", "");
            if (string.IsNullOrEmpty(enregistrement.sCode))
                throw new BRIDATOException("Le code du " + terminolgieAdresse + " est obligatoire!");
            // Only upper-case letters are accepted and lower case is not converted. The pattern is
            // enforced only for new records, so a code already stored in the database can be saved
            // again as it is.
            if (!Regex.IsMatch(enregistrement.sCode, (autoriseEspaceCodeDossier ? "^[ A-Z0-9@_]+$" : "^[A-Z0-9@_]+$")) && !enregistrement.gestionEnr.bFromBDD)
                throw new BRIDATOException("Le code du " + terminolgieAdresse + " doit être uniquement composé de lettres sans accent, chiffres" + (autoriseEspaceCodeDossier ? ", espaces" : "") + ", @ et _");
            if (string.IsNullOrEmpty(enregistrement.sNom))
                throw new BRIDATOException("Le nom du " + terminolgieAdresse + " est obligatoire!");
            if (!string.IsNullOrEmpty(enregistrement.sEmail) && !BRIDATOChaine.isValidEmail(enregistrement.sEmail))
                throw new BRIDATOException("L'adresse email renseignée n'est pas valide.");
            // With no societe given, the current collaborator's societe is used. The check below
            // runs only after this fallback.
            if (enregistrement.oSociete == null)
                enregistrement.oSociete = connexion.collabEnCours.oSociete;
            if (enregistrement.oSociete == null)
                throw new BRIDATOException("Le code du " + connexion.RecupererTerminologie("SOCIETE") + " est obligatoire!");
            if (enregistrement.oGenre == null)
                throw new BRIDATOException("Le code du " + connexion.RecupererTerminologie("genre") + " est obligatoire!");
            // Contrôle doublons d'adresse
            if (!string.IsNullOrEmpty(enregistrement.sCode) && !enregistrement.gestionEnr.bFromBDD)
            {
                // A separate table instance is used so the lookup does not overwrite
                // this.enregistrements. The select runs without security, so codes hidden from the
                // user still count as taken.
                BRIDATOTableAdresse table = new BRIDATOTableAdresse(cnx);
                table.SQLSelectEnregistrements("ADR_CODE = " + table.outilSQL.Quote(enregistrement.sCode), "", "");
                if (table.premierEnregistrementExist())
                    throw new BRIDATOException("Le code du " + terminolgieAdresse + " saisi existe déjà. Veuillez saisir un autre code");
            }
            // Contrôle comptes compta clients et fournisseurs
            if (!string.IsNullOrEmpty(enregistrement.sNumcompte))
            {
                string sPrefPaire = "";
                BRIDATOCacheParametres Iparam = connexion.parametres;
                if (enregistrement.oGenre.bClient)
                    sPrefPaire = Iparam.getParamSociete("COMPTA", "PREFIXE_COMPTECLIENT", enregistrement.oSociete.sCode, false);
                if (enregistrement.oGenre.bFournisseur)
                    sPrefPaire = Iparam.getParamSociete("COMPTA", "PREFIXE_COMPTEFOURNISSEUR", enregistrement.oSociete.sCode, false);
            }
            #endregion

            // The base save runs only after every check above has passed. A thrown
            // BRIDATOException leaves the database untouched by this method.
            reponseSauvegardeEnrAdresse = base.SauvegardeEnregistrement(enregistrement);


            //Mettre à jour le champs param liées à l'adresse si c'est un nouveau dossier.



            if (isNouveauDossier)
            {
                // A new dossier gets its Chpparam_adresse row, keyed by enregistrement.idId as it
                // stands after the base save.
                BRIDATOTableChpparam_adresse tableChpparam_adresse = new BRIDATOTableChpparam_adresse(cnx);
                BRIDATOEnrChpparam_adresse newChamp_adresseParam = new BRIDATOEnrChpparam_adresse()
                {
                    idAdr = enregistrement.idId
                };
                tableChpparam_adresse.SauvegardeEnregistrement(newChamp_adresseParam);
            }



            return reponseSauvegardeEnrAdresse;
        }

        /// <summary>
        /// Sauvegarder un tableau d'enregistrement.
        /// </summary>
        /// <param name="enregistrements"></param>
        /// <returns></returns>
        public override BRIDATOEnrAdresse[] SauvegardeEnregistrements(BRIDATOEnrAdresse[] enregistrements)
        {
            foreach (var enr in enregistrements)
            {
                SauvegardeEnregistrement(enr);
            }

            return base.SauvegardeEnregistrements(enregistrements);
        }
        #endregion

        #region Fonctions publiques de suppression
        /// <summary>
        /// Supprime l'enregistrement passé en paramètre en base.
        /// </summary>
        /// <param name="enregistrement">Le ou les enregistrements à supprimer.</param>
        /// <returns></returns>
        public override bool DeleteEnregistrement(BRIDATOEnrAdresse enregistrement)
        {
            // Favourites are removed only when the address delete reports success. A failed delete
            // leaves them in place and returns false.
            if (base.DeleteEnregistrements(new BRIDATOEnrAdresse[] { enregistrement }))
            {
                BRIDATOTableCollab_favoris_adresses ctlFav = new BRIDATOTableCollab_favoris_adresses(cnx);
                ctlFav.DeleteEnregistrements($"ADR_ID = {enregistrement.idId}");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Supprime les enregistrements passés en paramètre en base.
        /// </summary>
        /// <param name="enregistrements"></param>
        /// <returns></returns>
        public override bool DeleteEnregistrements(BRIDATOEnrAdresse[] enregistrements)
        {
            if (base.DeleteEnregistrements(enregistrements))
            {
                BRIDATOTableCollab_favoris_adresses ctlFav = new BRIDATOTableCollab_favoris_adresses(cnx);
                ctlFav.DeleteEnregistrements(outilSQL.construitConditionIn(enregistrements.Select(T => T.idId), "ADR_ID") ?? "");
                return true;
            }

            return false;
        }

        #endregion

        #endregion

        #region Fonctions publiques de mise à jour

        public void ModifierTypeEnvoiFacture(long[] adressesId, BRIDATOEnumTypeEnvoiFacture typeEnvoiFacture)
        {
            // A null or empty id list returns without running any query.
            if (adressesId == null || !adressesId.Any())
            {
                return;
            }

            var icnx = (IACDConnexionDia)cnx;

            List<string> jointures = new List<string>();
            List<string> conditions = new List<string>();

            if (icnx.Mode != BRIDATOEnumTypeConnexion.System)
            {
                char car = 'A';
                BRIDATOAttributTableBdd infos = BRIDATOTable<BRIDATOEnrAdresse>.getShemaClass(typeof(BRIDATOEnrAdresse), ref car);
                IACDAttributSecurite[] att = (IACDAttributSecurite[])typeof(BRIDATOTableAdresse).GetCustomAttributes(typeof(IACDAttributSecurite), true);
                foreach (IACDAttributSecurite i in att)
                {
                    jointures.Add(i.getJointureSecurite(cnx, infos));
                    conditions.Add(i.getWhereSecurite(cnx, infos));
                }
            }

            using (ACDSQL db = new ACDSQL(cnx))
            {
                var outilSQL = new BRIDATOChaineSQL(cnx);

                var now = DateTime.Now;
                var nowDatetime = BRIDATODate.DateTimeVersDateChaine(now, BRIDATODate.Format.Fmt3);
                var userCode = icnx.collabEnCours != null ? icnx.collabEnCours.sCode : "";

                StringBuilder sql = new StringBuilder();

                // This is the multi-table UPDATE form: the security joins must come between the
                // table and SET, and their conditions go in the WHERE.
                sql.AppendLine("UPDATE ADRESSE AS A");

                foreach (var joint in jointures)
                {
                    sql.AppendLine(joint);
                }

                // Along with the new value, the user and time of the change and the standard
                // modification stamps are written. Rows excluded by the condition below keep their
                // old stamps.
                sql.AppendLine($"SET A.ADR_I_ENVOIEMAILFACT = {(int)typeEnvoiFacture},");
                sql.AppendLine("A.ADR_ENVOIEMAILFACT_USER = " + outilSQL.Quote(userCode) + ",");
                sql.AppendLine("A.ADR_ENVOIEMAILFACT_DATE = " + outilSQL.Quote(nowDatetime) + ",");
                sql.AppendLine("A.COL_CODE_MODIF = " + outilSQL.Quote(userCode) + ",");
                sql.AppendLine("A.ADR_DATE_MODIF = " + outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine(now)) + ",");
                sql.AppendLine("A.ADR_DATEHEURE_MODIF = " + outilSQL.Quote(nowDatetime));

                sql.AppendLine("WHERE 1");
                sql.AppendLine("AND " + outilSQL.construitConditionIn(adressesId, "ADR_ID"));
                // ne pas mettre à jour les dossiers dont la valeur actuelle est déjà identique
                sql.AppendLine($"AND A.ADR_I_ENVOIEMAILFACT <> {(int)typeEnvoiFacture}");

                foreach (var cond in conditions)
                {
                    sql.AppendLine("AND " + cond);
                }

                db.Exec(sql.ToString());
            }
        }
        #endregion
        #region Portefeuille

        /// <summary>
        /// Récupère le portefeuille du collaborateur correspondant aux différents niveaux fournis.
        /// </summary>
        /// <param name="niveaux">Niveaux de responsables sur lesquels effectuer la recup</param>
        /// <param name="collaborateur">Le collaborateur dont on veut récupérer le portefeuille de dossier</param>
        /// <param name="filtre">Filtre sur lequel effectuer la recup</param>
        /// <returns></returns>
        public BRIDATOEnrAdresse[] RecupererPortefeuille(int[] niveaux, BRIDATOEnrCollab collaborateur, BRIDATODossierFiltre filtre = null)
        {
            // The ADRESSE/NIVEAU_COLLAB parameter raises or lowers the highest valid level when it
            // parses as an integer. Otherwise inbMaxCollab applies.
            if (!int.TryParse(((IACDConnexionDia)cnx).parametres.getParam("ADRESSE", "NIVEAU_COLLAB"), out int inbMaxCollabMax))
            {
                inbMaxCollabMax = inbMaxCollab;
            }

            // The group starts with "0" so every level can be added with " OR ". For example,
            // levels {1,3} give "( 0 OR <N1 test> OR <N3 test>)". An empty array gives "( 0)",
            // which matches no dossier.
            StringBuilder strCond = new StringBuilder("( 0");
            foreach (int i in niveaux)
            {
                // A level outside 1 to the maximum throws before any query runs, because it would
                // name a COL_CODE_N column that the level range does not include.
                if (i < 1 || i > inbMaxCollabMax)
                    throw new BRIDATOException("Le niveau de collaborateur est invalide.");
                strCond.AppendFormat(" OR {0}", outilSQL.construitConditionEgal(collaborateur.sCode, string.Format("COL_CODE_N{0}", i)));
            }
            strCond.Append(")");
            if (filtre != null)
                strCond.AppendFormat(" AND {0}", filtre.ToSqlQuery(cnx));
            SQLSelectEnregistrementsAvecSecurite(strCond.ToString(), "", "");
            return this.enregistrements;
        }
        #endregion
        #region Filtres generiques

        /// <summary>
        /// Récupère et retourne les dossiers en fonction du xml de filtre crée en parametre
        /// </summary>
        /// <param name="filtreGenerique"></param>
        /// <returns></returns>
        public BRIDATOEnrAdresse[] RecupererDossiersDepuisFiltreGenerique(BRIDATOEnrListe_crit filtreGenerique)
        {
            if (filtreGenerique == null)
            {
                return null;
            }

            // SingleOrDefault throws if the XML holds more than one FILTREGENERIQUE element. If
            // there is none, reading .Value on null throws NullReferenceException.
            XDocument doc = XDocument.Parse(filtreGenerique.sValeur);
            string infosFiltre = (doc.Descendants().SingleOrDefault(T => T.Name.LocalName == "FILTREGENERIQUE")).Value;
            // XElement.Value has already decoded one level of entities. These replacements decode
            // a second level, so the inner sConditionJointure and sConditionWhere tags become
            // visible to the regexes.
            infosFiltre = infosFiltre.Replace("&gt;", ">");
            infosFiltre = infosFiltre.Replace("&lt;", "<");
            // Without RegexOptions.Singleline, "." does not match a newline, so each condition
            // must fit on one line. The greedy "(.+)" runs to the last closing tag on that line.
            Regex myRegJoin = new Regex("<sConditionJointure>(.+)</sConditionJointure>", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            Regex myRegCond = new Regex("<sConditionWhere>(.+)</sConditionWhere>", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            Match strCondition = myRegCond.Match(infosFiltre);
            Match strJoin = myRegJoin.Match(infosFiltre);

            IACDConnexionDia icnx = (IACDConnexionDia)this.cnx;
            // Match is never null. When a tag is absent, Groups[1].Value is an empty string, so an
            // empty condition is passed on. "@MYUSER" is replaced by the current collaborator's
            // quoted code.
            string condition_where = strCondition?.Groups[1]?.Value?.Replace("@MYUSER", outilSQL.Quote((icnx.collabEnCours.sCode)));
            string condition_join = strJoin?.Groups[1]?.Value;

            this.SelectEnregistrements(condition_where, condition_join);

            return this.enregistrements;
        }
        #endregion

        #region Statistiques

        /// <summary>
        /// Recupere la repartition des dossiers par forme juridique
        /// </summary>
        /// <param name="adrIds"></param>
        /// <returns></returns>
        public Dictionary<string, int> RecupererRepartitionDossiersParFormeJuridique(long[] adrIds)
        {
            Dictionary<string, int> dicFormeJuridique = new Dictionary<string, int>();
            using (ACDSQL db = new ACDSQL(cnx))
            {
                var outilSQL = new BRIDATOChaineSQL(cnx);

                StringBuilder strSQL = new StringBuilder();
                strSQL.AppendLine("SELECT ADR_ID, FORME_JURIDIQUE.JUR_CODE, JUR_LIBELLE");
                strSQL.AppendLine("FROM ADRESSE, FORME_JURIDIQUE ");
                // This is an inner join: dossiers without a matching FORME_JURIDIQUE row are left
                // out. Counts are keyed by label, so codes sharing a label are merged.
                strSQL.AppendLine("WHERE ADRESSE.JUR_CODE = FORME_JURIDIQUE.JUR_CODE");
                strSQL.AppendLine($"AND {outilSQL.construitConditionIn(adrIds, "ADR_ID")}");

                db.Exec(strSQL.ToString());
                while (db.Suivant())
                {
                    if (!(dicFormeJuridique.ContainsKey(db.Col(2))))
                    {
                        dicFormeJuridique.Add(db.Col(2), 1);
                    }
                    else
                    {
                        dicFormeJuridique[db.Col(2)] += 1;
                    }
                }
            }
            return dicFormeJuridique;
        }

        /// <summary>
        /// Recupère la repartition des dossiers par booleen
        /// </summary>
        /// <param name="adrIds"></param>
        /// <param name="champ"></param>
        /// <param name="texteOui"></param>
        /// <param name="texteNon"></param>
        /// <returns></returns>
        public Dictionary<string, int> RecupererRepartitionDossiersParBooleen(long[] adrIds, string champ, string texteOui, string texteNon)
        {
            // champ is inserted into the SELECT as written, so only letters, digits, "_" and "."
            // are accepted, which still allows a table.column form. Null is treated as empty and
            // rejected.
            if (!Regex.IsMatch(champ ?? "", "^[A-Za-z0-9_.]+$"))
                throw new BRIDATOException("Le champ est invalide.");

            string texteAdapte = "";
            Dictionary<string, int> dicRepartition = new Dictionary<string, int>();
            using (ACDSQL db = new ACDSQL(cnx))
            {
                var outilSQL = new BRIDATOChaineSQL(cnx);

                StringBuilder strSQL = new StringBuilder();
                strSQL.AppendLine("SELECT ADR_ID, " + champ);
                strSQL.AppendLine("FROM ADRESSE ");
                strSQL.AppendLine($"WHERE {outilSQL.construitConditionIn(adrIds, "ADR_ID")}");

                db.Exec(strSQL.ToString());
                while (db.Suivant())
                {
                    if (db.Col(1) == "0")
                    {
                        texteAdapte = texteNon;
                    }
                    else if (db.Col(1) == "1")
                    {
                        texteAdapte = texteOui;
                    }

                    if (!(dicRepartition.ContainsKey(texteAdapte)))
                    {
                        dicRepartition.Add(texteAdapte, 1);
                    }
                    else
                    {
                        dicRepartition[texteAdapte] += 1;
                    }
                }
            }
            return dicRepartition;
        }

        /// <summary>
        /// Recupère la repartition des dossiers par mere/fille/non concerné
        /// </summary>
        /// <param name="adrIds"></param>
        /// <returns></returns>
        public Dictionary<string, int> RecupererRepartitionDossiersParMereFille(long[] adrIds)
        {
            string typeConstitution = "";
            Dictionary<string, int> dicRepartition = new Dictionary<string, int>();
            using (ACDSQL db = new ACDSQL(cnx))
            {
                var outilSQL = new BRIDATOChaineSQL(cnx);

                StringBuilder strSQL = new StringBuilder();
                strSQL.AppendLine("SELECT ADR_ID, ADR_I_TYPEINT_FISC ");
                strSQL.AppendLine("FROM ADRESSE ");
                strSQL.AppendLine($"WHERE {outilSQL.construitConditionIn(adrIds, "ADR_ID")}");

                db.Exec(strSQL.ToString());
                while (db.Suivant())
                {
                    if (db.ColInt(1) == (int)BRIDATOEnumTypeIntegrationFiscale.Aucune)
                    {
                        typeConstitution = "Non concerné";
                    }
                    else if (db.ColInt(1) == (int)BRIDATOEnumTypeIntegrationFiscale.Mere)
                    {
                        typeConstitution = "Mère";
                    }
                    else if (db.ColInt(1) == (int)BRIDATOEnumTypeIntegrationFiscale.Fille)
                    {
                        typeConstitution = "Fille";
                    }

                    if (!(dicRepartition.ContainsKey(typeConstitution)))
                    {
                        dicRepartition.Add(typeConstitution, 1);
                    }
                    else
                    {
                        dicRepartition[typeConstitution] += 1;
                    }
                }
            }
            return dicRepartition;
        }

        /// <summary>
        /// Retourne la répartition des dossiers en fonction d'un champ
        /// </summary>
        /// <param name="adrIds">Identifiants des adresses</param>
        /// <param name="champ"></param>
        /// <param name="codes">Codes</param>
        /// <returns>Retourne un dictionnaire key=code / value=nombre de dossiers</returns>
        public Dictionary<string, int> RecupererRepartitionDossiers(long[] adrIds, string champ, string[] codes)
        {
            // champ is checked here because it is inserted into both the SELECT list and the IN
            // condition.
            if (!Regex.IsMatch(champ ?? "", "^[A-Za-z0-9_.]+$"))
                throw new BRIDATOException("Le champ est invalide.");

            Dictionary<string, int> dossierParCode = new Dictionary<string, int>();
            int nbDossiersTotal = 0;
            using (ACDSQL db = new ACDSQL(cnx))
            {
                var outilSQL = new BRIDATOChaineSQL(cnx);

                StringBuilder strSQL = new StringBuilder();
                strSQL.AppendLine("SELECT ADR_ID, " + champ);
                strSQL.AppendLine("FROM ADRESSE");
                strSQL.AppendLine($"WHERE {outilSQL.construitConditionIn(adrIds, "ADR_ID")}");
                strSQL.AppendLine($"AND {outilSQL.construitConditionIn(codes, champ)}");

                db.Exec(strSQL.ToString());
                while (db.Suivant())
                {
                    nbDossiersTotal += 1;
                    if (!(dossierParCode.ContainsKey(db.Col(1))))
                    {
                        dossierParCode.Add(db.Col(1), 1);
                    }
                    else
                    {
                        dossierParCode[db.Col(1)] += 1;
                    }
                }
            }
            return dossierParCode;
        }

        /// <summary>
        /// Retourne les dossiers A vie / récemment sortis
        /// </summary>
        /// <param name="adrIds">Identifiants des adresses</param>
        /// <returns>Retourne un dictionnaire integer=adrid/ boolean=ADR_I_AVAC</returns>
        public Dictionary<long, bool> RecupererDossierAvac(long[] adrIds)
        {
            Dictionary<long, bool> dicDossierAvac = new Dictionary<long, bool>();
            using (ACDSQL db = new ACDSQL(cnx))
            {
                var outilSQL = new BRIDATOChaineSQL(cnx);

                StringBuilder strSQL = new StringBuilder();
                strSQL.AppendLine("SELECT ADR_ID, AD.ADR_I_AVAC, SO.SOC_I_AVAC");
                strSQL.AppendLine($"FROM ADRESSE AS AD LEFT JOIN SOCIETE AS SO ON AD.SOC_CODE = SO.SOC_CODE ");
                strSQL.AppendFormat("WHERE {0}", outilSQL.construitConditionIn(adrIds, "ADR_ID"));

                db.Exec(strSQL.ToString());
                while (db.Suivant())
                {
                    // A dossier counts as true when its own flag is "1", or when its flag is "0"
                    // and its societe's flag is "1". Any other value, including an empty one,
                    // gives false.
                    if (db.Col(1) == "1" || (db.Col(1) == "0" && db.Col(2) == "1"))
                    {
                        // ADR_ID is read with ColInt and widened to long for the key. Add throws
                        // if the same ADR_ID appears twice.
                        dicDossierAvac.Add(db.ColInt(0), true);
                    }
                    else
                    {
                        dicDossierAvac.Add(db.ColInt(0), false);
                    }
                }
            }
            return dicDossierAvac;
        }


        #endregion
    }
}
