using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using BRIDATO.Util;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Table de la base vue au travers de ses enregistrements T : les SELECT rejoignent (LEFT JOIN) les tables
    /// liées par clé externe et remplissent les enregistrements liés ; chaque table jointe est désignée par son
    /// alias (son nom de table). Les valeurs écrites passent en paramètres.
    /// </summary>
    public abstract class BRIDATOTable<T> where T : BRIDATOEnr, new()
    {
        private BRIDATOAttributTableBdd _shema;

        public BRIDATOBddCnx cnx { get; }
        public BRIDATOChaineSQL outilSQL { get; }
        /// <summary>Enregistrements lus par le dernier SELECT (jamais null)</summary>
        public T[] enregistrements { get; protected set; } = new T[0];
        /// <summary>Les SELECT rejoignent-ils les tables liées (et remplissent les enregistrements liés) ?</summary>
        public bool bRecuperesLesValeursDesTablesLies { get; set; } = true;

        protected BRIDATOTable(BRIDATOBddCnx cnx, bool bArchive = false)
        {
            this.cnx = cnx;
            this.outilSQL = new BRIDATOChaineSQL(cnx);
            char alias = 'A';
            _shema = BRIDATOAttributTableBdd.construire(getTypeEnregistrement() ?? typeof(T), bArchive, ref alias, false);
        }

        protected abstract Type getTypeEnregistrement();

        public BRIDATOAttributTableBdd shema
        {
            get { return _shema; }
        }

        /// <summary>
        /// Schéma d'un type d'enregistrement, la table principale et chaque table liée prenant une lettre d'alias
        /// à partir de 'alias'
        /// </summary>
        public static BRIDATOAttributTableBdd getShemaClass(Type typeEnr, ref char alias)
        {
            return BRIDATOAttributTableBdd.construire(typeEnr, false, ref alias, true);
        }

        /// <summary>Nom physique courant de la table</summary>
        public string getNomTable()
        {
            return shema._sNomTable;
        }

        #region Lecture

        private IEnumerable<BRIDATOAttributTableBdd> tablesLues
        {
            get { return bRecuperesLesValeursDesTablesLies ? new[] { shema }.Concat(shema.tabTables) : new[] { shema }; }
        }

        private static string nomSql(string nom)
        {
            return "`" + nom.Replace("`", "``") + "`";
        }

        private static string colonne(BRIDATOAttributTableBdd table, BRIDATOAttributRubriqueBdd rubrique)
        {
            return rubrique.isExpression ? rubrique.sNomRubrique : nomSql(table.sNomAlias) + "." + rubrique.sNomRubrique;
        }

        /// <summary>
        /// FROM de la table et de ses tables liées (LEFT JOIN)
        /// </summary>
        private string clauseFrom(bool bTablesLiees)
        {
            StringBuilder from = new StringBuilder(" FROM " + nomSql(shema._sNomTable) + " AS " + nomSql(shema.sNomAlias));
            if (bTablesLiees)
            {
                foreach (BRIDATOAttributTableBdd t in shema.tabTables)
                {
                    from.Append(" LEFT JOIN " + nomSql(t._sNomTable) + " AS " + nomSql(t.sNomAlias)
                        + " ON " + nomSql(t.parent.sNomAlias) + "." + t.cleParent.colonneLocale
                        + "=" + nomSql(t.sNomAlias) + "." + t.cleParent.colonneDistante);
                }
            }
            return from.ToString();
        }

        private static string suite(string sWhere, string sOrderBy, string sLimit)
        {
            string sql = "";
            if (!string.IsNullOrWhiteSpace(sWhere)) sql += " WHERE " + sWhere;
            if (!string.IsNullOrWhiteSpace(sOrderBy)) sql += " ORDER BY " + sOrderBy;
            if (!string.IsNullOrWhiteSpace(sLimit)) sql += " " + sLimit;
            return sql;
        }

        /// <summary>
        /// SELECT des enregistrements (et des enregistrements liés), qui remplacent "enregistrements"
        /// </summary>
        private int selectionne(string sWhere, string sOrderBy, string sLimit, IDictionary<string, object> parametres, string sJoin = "")
        {
            List<BRIDATOAttributTableBdd> tables = tablesLues.ToList();
            List<string> colonnes = new List<string>();
            foreach (BRIDATOAttributTableBdd t in tables)
                colonnes.AddRange(t.tabRubrique.Select(r => colonne(t, r)));
            string sql = "SELECT " + string.Join(", ", colonnes) + clauseFrom(bRecuperesLesValeursDesTablesLies)
                + (string.IsNullOrWhiteSpace(sJoin) ? "" : " " + sJoin) + suite(sWhere, sOrderBy, sLimit);
            List<object[]> lignes;
            try
            {
                lignes = cnx.lit(sql, parametres, out _);
            }
            catch (Exception e)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur SQL : " + e.Message + " : " + sql);
            }
            List<T> resultat = new List<T>();
            foreach (object[] ligne in lignes)
            {
                // enregistrements de la ligne, au rang de leur table (les attributs ne servent pas de clés :
                // leur égalité compare leurs champs)
                BRIDATOEnr[] lus = new BRIDATOEnr[tables.Count];
                int col = 0;
                for (int n = 0; n < tables.Count; n++)
                {
                    BRIDATOAttributTableBdd t = tables[n];
                    int debut = col;
                    col += t.tabRubrique.Length;
                    BRIDATOEnr parent = t.parent == null ? null : lus[t.parent.rang];
                    if (t.parent != null && parent == null)
                        continue;
                    int cle = Array.FindIndex(t.tabRubrique, r => r.isKey);
                    bool vide = cle >= 0 ? ligne[debut + cle] is DBNull
                                         : ligne.Skip(debut).Take(t.tabRubrique.Length).All(v => v is DBNull);
                    if (t.parent != null && vide)
                        continue;
                    BRIDATOEnr enr = (BRIDATOEnr)Activator.CreateInstance(t.typeEnr, true);
                    for (int i = 0; i < t.tabRubrique.Length; i++)
                        t.tabRubrique[i].champ.SetValue(enr, versChamp(ligne[debut + i], t.tabRubrique[i].champ.FieldType));
                    if (parent != null)
                        t.cleParent.champ.SetValue(parent, enr);
                    lus[n] = enr;
                }
                for (int n = tables.Count - 1; n >= 0; n--)
                {
                    if (lus[n] == null) continue;
                    lus[n].marqueCommeLu(champsSuivis(tables[n]));
                    lus[n].afterSelect();
                }
                resultat.Add((T)lus[0]);
            }
            enregistrements = resultat.ToArray();
            return enregistrements.Length;
        }

        private static IEnumerable<FieldInfo> champsSuivis(BRIDATOAttributTableBdd t)
        {
            return t.tabRubrique.Select(r => r.champ).Concat(t.tabCles.Select(c => c.champ));
        }

        /// <summary>
        /// SELECT ... WHERE sWhere ORDER BY sOrderBy sLimit ; renvoie le nombre d'enregistrements lus
        /// </summary>
        public int SQLSelectEnregistrements(string sWhere = "", string sOrderBy = "", string sLimit = "")
        {
            return selectionne(sWhere, sOrderBy, sLimit, null);
        }

        /// <summary>
        /// Sélection par l'exemple : un enregistrement retenu vérifie toutes les rubriques modifiées d'un des exemples,
        /// et les rubriques nommées même laissées à la valeur d'un enregistrement neuf (un setter ne note pas une valeur
        /// inchangée, un code vide par exemple)
        /// </summary>
        public int SQLSelectEnregistrements(T[] enrsFiltre, string sOrderBy = "", string limite = "", params string[] rubriques)
        {
            Dictionary<string, object> parametres = new Dictionary<string, object>();
            List<string> ou = new List<string>();
            foreach (T exemple in enrsFiltre ?? new T[0])
            {
                List<string> et = new List<string>();
                BRIDATOEnr neuf = null;
                foreach (BRIDATOAttributRubriqueBdd r in shema.tabRubrique.Where(r => !r.isExpression && (rubriques.Contains(r.sNomRubrique) || exemple.isChampModifie(r.champ, ref neuf))))
                {
                    object valeur = versBase(r.champ.GetValue(exemple), r);
                    if (valeur is DBNull)
                        et.Add(colonne(shema, r) + " IS NULL");
                    else
                    {
                        string nom = "@p" + parametres.Count;
                        parametres[nom] = valeur;
                        et.Add(colonne(shema, r) + "=" + nom);
                    }
                }
                ou.Add(et.Count == 0 ? "1=1" : "(" + string.Join(" AND ", et) + ")");
            }
            return selectionne(ou.Count == 0 ? "" : string.Join(" OR ", ou), sOrderBy, limite, parametres);
        }

        /// <summary>
        /// Jointures et conditions des attributs de sécurité (IACDAttributSecurite) de la classe de table
        /// </summary>
        private void securite(ref string sWhere, ref string sJoin)
        {
            foreach (IACDAttributSecurite attribut in GetType().GetCustomAttributes(typeof(IACDAttributSecurite), true))
            {
                sJoin = (sJoin ?? "") + " " + attribut.getJointureSecurite(cnx, shema);
                sWhere = outilSQL.OperationEt(sWhere, attribut.getWhereSecurite(cnx, shema));
            }
        }

        /// <summary>
        /// SELECT restreint par les attributs de sécurité de la table
        /// </summary>
        public int SQLSelectEnregistrementsAvecSecurite(string sWhere = "", string sOrderBy = "", string sLimit = "")
        {
            string sJoin = "";
            securite(ref sWhere, ref sJoin);
            return selectionne(sWhere, sOrderBy, sLimit, null, sJoin);
        }

        /// <summary>
        /// SELECT avec une jointure supplémentaire donnée telle quelle (et la sécurité) ; renvoie les enregistrements
        /// </summary>
        public T[] SelectEnregistrements(string sWhere = "", string sJoin = "", string sOrderBy = "", string sLimit = "", bool bAvecSecurite = false)
        {
            if (bAvecSecurite)
                securite(ref sWhere, ref sJoin);
            selectionne(sWhere, sOrderBy, sLimit, null, sJoin);
            return enregistrements;
        }

        /// <summary>
        /// Enregistrement de clé primaire donnée (avec la sécurité si demandée), ou null
        /// </summary>
        public virtual T SelectUnEnregistrement(object clePrimaire, bool? bavecsecurite = null)
        {
            string sWhere = colonne(shema, clePrincipale()) + "=@cle", sJoin = "";
            if (bavecsecurite == true)
                securite(ref sWhere, ref sJoin);
            selectionne(sWhere, "", "LIMIT 1", new Dictionary<string, object> { { "@cle", clePrimaire } }, sJoin);
            return PremierEnregistrementOuNull();
        }

        public void recupAll()
        {
            SQLSelectEnregistrements();
        }

        public bool premierEnregistrementExist()
        {
            return enregistrements.Length > 0;
        }

        public T PremierEnregistrementOuNull()
        {
            return enregistrements.Length > 0 ? enregistrements[0] : null;
        }

        /// <summary>
        /// Enregistrements liés, sous la relation donnée, des enregistrements lus (chacun une fois)
        /// </summary>
        public BRIDATOEnr[] getArrayTableLie(string sNomRelation)
        {
            BRIDATOAttributTableBdd lie = shema.tabTables.FirstOrDefault(t => string.Equals(t.cleParent.sNomRelation, sNomRelation, StringComparison.OrdinalIgnoreCase));
            if (lie == null)
                throw new BRIDATOException("Relation " + sNomRelation + " inconnue pour la table " + shema.sNomTableBase);
            List<FieldInfo> chemin = new List<FieldInfo>();
            for (BRIDATOAttributTableBdd t = lie; t.parent != null; t = t.parent)
                chemin.Insert(0, t.cleParent.champ);
            BRIDATOAttributRubriqueBdd cle = lie.cle;
            List<BRIDATOEnr> liste = new List<BRIDATOEnr>();
            HashSet<object> cles = new HashSet<object>();
            foreach (T enr in enregistrements)
            {
                object o = enr;
                foreach (FieldInfo f in chemin)
                    o = o == null ? null : f.GetValue(o);
                if (o != null && (cle == null ? !liste.Contains(o) : cles.Add(cle.champ.GetValue(o))))
                    liste.Add((BRIDATOEnr)o);
            }
            return liste.ToArray();
        }

        #endregion

        #region Agrégats

        private object agrege(string expression, string sWhere)
        {
            string sql = "SELECT " + expression + clauseFrom(bRecuperesLesValeursDesTablesLies) + suite(sWhere, "", "");
            try
            {
                return cnx.litValeur(sql);
            }
            catch (Exception e)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur SQL : " + e.Message + " : " + sql);
            }
        }

        private Dictionary<string[], decimal> agregeParGroupe(string expression, string[] groupBy, string sWhere)
        {
            string groupes = string.Join(", ", groupBy);
            string sql = "SELECT " + groupes + ", " + expression + clauseFrom(bRecuperesLesValeursDesTablesLies) + suite(sWhere, "", "") + " GROUP BY " + groupes;
            Dictionary<string[], decimal> resultat = new Dictionary<string[], decimal>();
            try
            {
                foreach (object[] ligne in cnx.lit(sql, null, out _))
                {
                    object total = ligne[groupBy.Length];
                    resultat[ligne.Take(groupBy.Length).Select(ACDSQL.enChaine).ToArray()] = total is DBNull ? 0 : Convert.ToDecimal(total, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception e)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur SQL : " + e.Message + " : " + sql);
            }
            return resultat;
        }

        /// <summary>Nombre d'enregistrements vérifiant la condition</summary>
        public int SQLCompte(string sWhere = "")
        {
            return Convert.ToInt32(agrege("COUNT(*)", sWhere), CultureInfo.InvariantCulture);
        }

        /// <summary>Nombre d'enregistrements par groupe (clé : valeurs des rubriques de groupement)</summary>
        public Dictionary<string[], decimal> SQLCompte(string[] groupBy, string sWhere = "")
        {
            return agregeParGroupe("COUNT(*)", groupBy, sWhere);
        }

        /// <summary>Somme d'une rubrique (0 sans ligne)</summary>
        public decimal SQLSomme(string rubrique, string sWhere = "")
        {
            object total = agrege("SUM(" + rubrique + ")", sWhere);
            return total == null ? 0 : Convert.ToDecimal(total, CultureInfo.InvariantCulture);
        }

        /// <summary>Somme d'une rubrique par groupe</summary>
        public Dictionary<string[], decimal> SQLSomme(string rubrique, string[] groupBy, string sWhere = "")
        {
            return agregeParGroupe("SUM(" + rubrique + ")", groupBy, sWhere);
        }

        /// <summary>Maximum d'une rubrique (0 sans ligne)</summary>
        public decimal SQLMaximum(string rubrique, string sWhere = "")
        {
            object max = agrege("MAX(" + rubrique + ")", sWhere);
            return max == null ? 0 : Convert.ToDecimal(max, CultureInfo.InvariantCulture);
        }

        /// <summary>Minimum d'une rubrique (0 sans ligne)</summary>
        public decimal SQLMinimum(string rubrique, string sWhere = "")
        {
            object min = agrege("MIN(" + rubrique + ")", sWhere);
            return min == null ? 0 : Convert.ToDecimal(min, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Valeurs distinctes des rubriques (une ligne par combinaison) ; bTablesLiees rejoint les tables liées
        /// </summary>
        public object[][] SQLDistinct(string[] rubriques, string sWhere = "", string sOrderBy = "", bool bTablesLiees = false)
        {
            string sql = "SELECT DISTINCT " + string.Join(", ", rubriques) + clauseFrom(bTablesLiees) + suite(sWhere, sOrderBy, "");
            try
            {
                return cnx.lit(sql, null, out _).Select(l => l.Select(v => v is DBNull ? null : v).ToArray()).ToArray();
            }
            catch (Exception e)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur SQL : " + e.Message + " : " + sql);
            }
        }

        /// <summary>
        /// SELECT fonction(arguments) : arguments passés en paramètres, un tableau donne un argument par élément
        /// </summary>
        public object[][] ExecuteFunctionSQL(string fonction, params object[] arguments)
        {
            if (arguments.Length == 1 && arguments[0] is Array tableau && !(arguments[0] is byte[]))
                arguments = tableau.Cast<object>().ToArray();
            Dictionary<string, object> parametres = new Dictionary<string, object>();
            foreach (object a in arguments)
                parametres["@p" + parametres.Count] = a;
            string sql = "SELECT " + fonction + "(" + string.Join(", ", parametres.Keys) + ")";
            try
            {
                return cnx.lit(sql, parametres, out _).Select(l => l.Select(v => v is DBNull ? null : v).ToArray()).ToArray();
            }
            catch (Exception e)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur SQL : " + e.Message + " : " + sql);
            }
        }

        /// <summary>
        /// Prochain identifiant d'une séquence nommée (par défaut celle de la table) ; une séquence neuve qui porte le
        /// nom d'une table à clé numérique part de la plus grande clé de cette table
        /// </summary>
        public long getAzUUID(string sSequence = null, int n = 1)
        {
            sSequence = string.IsNullOrEmpty(sSequence) ? shema.sNomTableBase : sSequence;
            List<object[]> cles = cnx.lit("SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@table AND COLUMN_KEY='PRI' AND DATA_TYPE IN ('bigint','int')",
                new Dictionary<string, object> { { "@table", sSequence } }, out _);
            object depart = cles.Count == 1 ? cnx.litValeur("SELECT IFNULL(MAX(" + nomSql(ACDSQL.enChaine(cles[0][0])) + "), 0) FROM " + nomSql(sSequence)) ?? 0 : 0;
            cnx.execute("INSERT INTO AZ_SEQUENCE (SEQ_NOM, SEQ_VALEUR) VALUES (@nom, LAST_INSERT_ID(@depart + @n)) ON DUPLICATE KEY UPDATE SEQ_VALEUR = LAST_INSERT_ID(SEQ_VALEUR + @n)",
                new Dictionary<string, object> { { "@nom", sSequence.ToUpperInvariant() }, { "@depart", depart }, { "@n", n } });
            return Convert.ToInt64(cnx.litValeur("SELECT LAST_INSERT_ID()"), CultureInfo.InvariantCulture);
        }

        /// <summary>La table physique courante existe-t-elle ?</summary>
        public bool Exists()
        {
            return Convert.ToInt64(cnx.litValeur("SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@table",
                new Dictionary<string, object> { { "@table", shema._sNomTable } }), CultureInfo.InvariantCulture) > 0;
        }

        /// <summary>Somme de contrôle du contenu de la table (CHECKSUM TABLE)</summary>
        public string getChecksum()
        {
            List<object[]> lignes = cnx.lit("CHECKSUM TABLE " + nomSql(shema._sNomTable), null, out _);
            return lignes.Count == 0 ? "" : ACDSQL.enChaine(lignes[0][1]);
        }

        /// <summary>Reprend la trace des requêtes de la session (voir desactiveLogRequete)</summary>
        public void activeLogRequete()
        {
            cnx.evenementsSQL.bSuspendu = false;
        }

        /// <summary>Suspend la trace des requêtes de la session</summary>
        public void desactiveLogRequete()
        {
            cnx.evenementsSQL.bSuspendu = true;
        }

        #endregion

        #region Ecriture

        private BRIDATOAttributRubriqueBdd clePrincipale()
        {
            BRIDATOAttributRubriqueBdd cle = shema.cle;
            if (cle == null)
                throw new BRIDATOException("La table " + shema.sNomTableBase + " n'a pas de clé primaire.");
            return cle;
        }

        /// <summary>
        /// Colonnes écrites : rubriques persistantes, puis colonnes de clés externes qui ne sont pas des rubriques
        /// (valeur prise dans la clé de l'enregistrement lié)
        /// </summary>
        private IEnumerable<KeyValuePair<string, object>> valeursEcrites(T e, Func<FieldInfo, bool> retenu)
        {
            foreach (BRIDATOAttributRubriqueBdd r in shema.tabRubrique.Where(r => r.bPersistant && !r.isExpression && retenu(r.champ)))
                yield return new KeyValuePair<string, object>(r.sNomRubrique, versBase(r.champ.GetValue(e), r));
            foreach (BRIDATOAttributCleExterneBdd c in shema.tabCles.Where(c => shema.getRubrique(c.colonneLocale) == null && retenu(c.champ)))
            {
                BRIDATOEnr lie = (BRIDATOEnr)c.champ.GetValue(e);
                BRIDATOAttributRubriqueBdd distante = lie == null ? null : BRIDATOAttributTableBdd.lire(lie.GetType(), false)?.getRubrique(c.colonneDistante);
                if (distante != null)
                    yield return new KeyValuePair<string, object>(c.colonneLocale, versBase(distante.champ.GetValue(lie), distante));
            }
        }

        /// <summary>
        /// INSERT d'un nouvel enregistrement (une clé numérique à 0 est donnée par la base), UPDATE des rubriques
        /// modifiées d'un enregistrement lu ; l'enregistrement est ensuite celui de la base
        /// </summary>
        public virtual T SauvegardeEnregistrement(T e)
        {
            return sauvegarde(e);
        }

        /// <summary>
        /// Sauvegarde sans les règles des tables dérivées : la sauvegarde d'un lot ne les applique pas une seconde fois
        /// </summary>
        private T sauvegarde(T e)
        {
            BRIDATOAttributRubriqueBdd cle = clePrincipale();
            Dictionary<string, object> parametres = new Dictionary<string, object>();
            string sql;
            bool cleAuto = false;
            if (e.gestionEnr == null || !e.gestionEnr.bFromBDD)
            {
                object valeurCle = cle.champ.GetValue(e);
                cleAuto = valeurCle is long || valeurCle is int ? Convert.ToInt64(valeurCle) == 0 : false;
                List<string> colonnes = new List<string>();
                foreach (KeyValuePair<string, object> v in valeursEcrites(e, f => !(cleAuto && f == cle.champ)))
                {
                    colonnes.Add(v.Key);
                    parametres["@p" + parametres.Count] = v.Value;
                }
                sql = "INSERT INTO " + nomSql(shema._sNomTable) + " (" + string.Join(", ", colonnes) + ") VALUES (" + string.Join(", ", parametres.Keys) + ")";
            }
            else
            {
                BRIDATOEnr neuf = null;
                List<string> affectations = new List<string>();
                foreach (KeyValuePair<string, object> v in valeursEcrites(e, f => f != cle.champ && e.isChampModifie(f, ref neuf)))
                {
                    string nom = "@p" + parametres.Count;
                    affectations.Add(v.Key + "=" + nom);
                    parametres[nom] = v.Value;
                }
                if (affectations.Count == 0)
                {
                    e.marqueCommeLu(champsSuivis(shema));
                    return e;
                }
                parametres["@cle"] = versBase(cle.champ.GetValue(e), cle);
                sql = "UPDATE " + nomSql(shema._sNomTable) + " SET " + string.Join(", ", affectations) + " WHERE " + cle.sNomRubrique + "=@cle";
            }
            try
            {
                cnx.execute(sql, parametres);
                if (cleAuto)
                    cle.champ.SetValue(e, versChamp(cnx.litValeur("SELECT LAST_INSERT_ID()"), cle.champ.FieldType));
            }
            catch (Exception ex)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur SQL : " + ex.Message + " : " + sql);
            }
            e.marqueCommeLu(champsSuivis(shema));
            return e;
        }

        public virtual T[] SauvegardeEnregistrements(T[] e)
        {
            foreach (T enr in e)
                sauvegarde(enr);
            return e;
        }

        private int supprime(string sWhere, IDictionary<string, object> parametres)
        {
            string sql = "DELETE FROM " + nomSql(shema._sNomTable) + suite(sWhere, "", "");
            try
            {
                return cnx.execute(sql, parametres);
            }
            catch (Exception e)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur SQL : " + e.Message + " : " + sql);
            }
        }

        /// <summary>Supprime l'enregistrement de clé donnée ; vrai s'il existait</summary>
        public virtual bool DeleteEnregistrement(object clePrimaire)
        {
            BRIDATOAttributRubriqueBdd cle = clePrincipale();
            return supprime(cle.sNomRubrique + "=@cle", new Dictionary<string, object> { { "@cle", clePrimaire } }) > 0;
        }

        public virtual bool DeleteEnregistrement(T e)
        {
            return DeleteEnregistrement(clePrincipale().champ.GetValue(e));
        }

        /// <summary>Supprime les enregistrements donnés ; vrai si tous existaient</summary>
        public virtual bool DeleteEnregistrements(T[] e)
        {
            // par la clé, sans les règles des tables dérivées (qui suppriment elles-mêmes par lot)
            BRIDATOAttributRubriqueBdd cle = clePrincipale();
            bool tous = true;
            foreach (T enr in e)
                tous &= supprime(cle.sNomRubrique + "=@cle", new Dictionary<string, object> { { "@cle", cle.champ.GetValue(enr) } }) > 0;
            return tous;
        }

        /// <summary>DELETE ... WHERE sWhere (la condition porte sur la seule table)</summary>
        public virtual bool DeleteEnregistrements(string sWhere)
        {
            supprime(sWhere, null);
            return true;
        }

        /// <summary>La rubrique existe-t-elle dans la table physique courante ?</summary>
        public virtual bool isRubriqueExiste(string rubrique)
        {
            return Convert.ToInt64(cnx.litValeur("SELECT COUNT(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@table AND COLUMN_NAME=@rubrique",
                new Dictionary<string, object> { { "@table", shema._sNomTable }, { "@rubrique", rubrique } }), CultureInfo.InvariantCulture) > 0;
        }

        /// <summary>Requête sans résultat sur la session</summary>
        public void ExecuteCommandSQL(string sql)
        {
            new ACDSQL(cnx).ExecClose(sql);
        }

        #endregion

        #region Blobs

        /// <summary>
        /// Pointe le schéma sur une table physique de blobs (ex. docblob_12), créée comme la table du modèle si absente
        /// </summary>
        public void prepareblob(string sNomTable)
        {
            string modele = shema.sNomTableBase;
            shema._sNomTable = sNomTable;
            if (!string.Equals(sNomTable, modele, StringComparison.OrdinalIgnoreCase))
                cnx.execute("CREATE TABLE IF NOT EXISTS " + nomSql(sNomTable) + " LIKE " + nomSql(modele));
        }

        /// <summary>
        /// Valeur de clé en paramètre : une chaîne déjà entre quotes (BRIDATOChaineSQL.Quote) est reprise telle quelle
        /// </summary>
        private static object valeurCle(object cle)
        {
            if (cle is string s && s.Length >= 2 && s[0] == '\'' && s[s.Length - 1] == '\'')
                return s.Substring(1, s.Length - 2).Replace("\\'", "'").Replace("\\\\", "\\");
            return cle;
        }

        private bool ecritBlob(string sql, object cle, object contenu)
        {
            if (contenu is Stream flux)
            {
                using (MemoryStream copie = new MemoryStream())
                {
                    if (flux.CanSeek)
                        flux.Seek(0, SeekOrigin.Begin);
                    flux.CopyTo(copie);
                    contenu = copie.ToArray();
                }
            }
            try
            {
                return cnx.execute(sql, new Dictionary<string, object> { { "@cle", valeurCle(cle) }, { "@blob", contenu } }) > 0;
            }
            catch (Exception e)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur SQL : " + e.Message + " : " + sql);
            }
        }

        /// <summary>Ajoute une ligne (clé, blob) à la table courante</summary>
        public bool addBlob(object cle, string rubrique, Stream contenu)
        {
            return ecritBlob("INSERT INTO " + nomSql(shema._sNomTable) + " (" + clePrincipale().sNomRubrique + ", " + rubrique + ") VALUES (@cle, @blob)", cle, contenu);
        }

        /// <summary>Remplace le blob de la ligne de clé donnée</summary>
        public bool setBlob(object cle, string rubrique, Stream contenu)
        {
            return ecritBlob("UPDATE " + nomSql(shema._sNomTable) + " SET " + rubrique + "=@blob WHERE " + clePrincipale().sNomRubrique + "=@cle", cle, contenu);
        }

        public bool setBlob(object cle, string rubrique, byte[] contenu)
        {
            return ecritBlob("UPDATE " + nomSql(shema._sNomTable) + " SET " + rubrique + "=@blob WHERE " + clePrincipale().sNomRubrique + "=@cle", cle, contenu);
        }

        /// <summary>Contenu du blob de la ligne de clé donnée (null si la ligne ou le blob manque)</summary>
        public byte[] getBlob(object cle, string rubrique)
        {
            object valeur = cnx.litValeur("SELECT " + rubrique + " FROM " + nomSql(shema._sNomTable) + " WHERE " + clePrincipale().sNomRubrique + "=@cle",
                new Dictionary<string, object> { { "@cle", valeurCle(cle) } });
            return valeur as byte[] ?? (valeur is string texte ? System.Text.Encoding.UTF8.GetBytes(texte) : null);
        }

        /// <summary>
        /// Sans rubrique : supprime la ligne de la table de blobs ; avec une rubrique : vide ce blob (la ligne reste)
        /// </summary>
        public bool delBlob(object cle, string rubrique = null)
        {
            string sql = rubrique == null
                ? "DELETE FROM " + nomSql(shema._sNomTable) + " WHERE " + clePrincipale().sNomRubrique + "=@cle"
                : "UPDATE " + nomSql(shema._sNomTable) + " SET " + rubrique + "=NULL WHERE " + clePrincipale().sNomRubrique + "=@cle";
            return cnx.execute(sql, new Dictionary<string, object> { { "@cle", valeurCle(cle) } }) > 0;
        }

        /// <summary>Ecrit le blob dans le fichier ; faux s'il n'y a pas de blob</summary>
        public bool getBlobToFile(object cle, string rubrique, FileInfo fichier)
        {
            byte[] contenu = getBlob(cle, rubrique);
            if (contenu == null)
                return false;
            File.WriteAllBytes(fichier.FullName, contenu);
            fichier.Refresh();
            return true;
        }

        /// <summary>
        /// Le blob en mémoire s'il fait moins de tailleMax octets, sinon dans un fichier temporaire ; faux sans blob
        /// </summary>
        public bool getBlobToMemoryOrFile(object cle, string rubrique, out Stream flux, out FileInfo fichier, int tailleMax)
        {
            flux = null;
            fichier = null;
            byte[] contenu = getBlob(cle, rubrique);
            if (contenu == null)
                return false;
            if (contenu.Length < tailleMax)
                flux = new MemoryStream(contenu);
            else
            {
                fichier = BRIDATOFile.getFichierTemporaire();
                File.WriteAllBytes(fichier.FullName, contenu);
                fichier.Refresh();
            }
            return true;
        }

        /// <summary>Compresse et crypte le flux (BRIDATOCryptographie) puis remplace le blob de la ligne</summary>
        public bool setFilecrypziptoblob(object cle, string rubrique, Stream contenu)
        {
            return setBlob(cle, rubrique, crypteZippe(contenu));
        }

        public bool setFilecrypziptoblob(object cle, string rubrique, FileInfo fichier)
        {
            using (FileStream contenu = fichier.OpenRead())
                return setFilecrypziptoblob(cle, rubrique, contenu);
        }

        /// <summary>Compresse et crypte le flux puis ajoute la ligne (clé, blob)</summary>
        public bool addFilecrypziptoblob(object cle, string rubrique, Stream contenu)
        {
            return addBlob(cle, rubrique, new MemoryStream(crypteZippe(contenu)));
        }

        private static byte[] crypteZippe(Stream contenu)
        {
            using (MemoryStream crypte = new MemoryStream())
            {
                BRIDATOCryptographie.BRIDATOCompressCrypteDocument(contenu, crypte);
                return crypte.ToArray();
            }
        }

        /// <summary>Décrypte et décompresse le blob dans le fichier ; faux s'il n'y a pas de blob</summary>
        public bool getBlobToFileDecrypDezip(object cle, string rubrique, FileInfo fichier)
        {
            byte[] contenu = getBlob(cle, rubrique);
            if (contenu == null)
                return false;
            using (MemoryStream crypte = new MemoryStream(contenu))
            using (FileStream destination = new FileStream(fichier.FullName, FileMode.Create, FileAccess.Write))
                BRIDATOCryptographie.BRIDATODecompressDecrypteDocument(crypte, destination);
            fichier.Refresh();
            return true;
        }

        /// <summary>
        /// Ecrit dans chaque fichier le blob de la ligne de clé correspondante (décrypté et décompressé avec bDecrypt)
        /// </summary>
        public void RecupererBlobsVersFichiers(Dictionary<object, FileInfo> clesFichiers, string rubrique, bool bDecrypt)
        {
            foreach (KeyValuePair<object, FileInfo> cleFichier in clesFichiers)
            {
                if (bDecrypt)
                    getBlobToFileDecrypDezip(cleFichier.Key, rubrique, cleFichier.Value);
                else
                    getBlobToFile(cleFichier.Key, rubrique, cleFichier.Value);
            }
        }

        /// <summary>
        /// Code de délocalisation : quand le contenu est stocké ailleurs, le blob ne contient que le code (court, en
        /// majuscules) de la localisation ; sinon ""
        /// </summary>
        public string getCodeDeloc(object cle, string rubrique)
        {
            byte[] contenu = getBlob(cle, rubrique);
            if (contenu == null || contenu.Length == 0 || contenu.Length > LONGUEUR_CODE_DELOC || !contenu.All(o => (o >= 'A' && o <= 'Z') || (o >= '0' && o <= '9') || o == '_' || o == '-'))
                return "";
            return System.Text.Encoding.ASCII.GetString(contenu);
        }

        /// <summary>Longueur maximale d'un code de localisation (LOCALIS_CODE)</summary>
        private const int LONGUEUR_CODE_DELOC = 10;

        #endregion

        #region Conversions

        /// <summary>
        /// Valeur de la base vers le type du champ : NULL donne "" (chaîne), 0, false, DateTime.MinValue ou null (nullable)
        /// </summary>
        internal static object versChamp(object valeur, Type type)
        {
            Type sousType = Nullable.GetUnderlyingType(type);
            if (valeur == null || valeur is DBNull)
            {
                if (type == typeof(string)) return "";
                if (sousType != null || !type.IsValueType) return null;
                return type == typeof(DateTime) ? DateTime.MinValue : Activator.CreateInstance(type);
            }
            Type t = sousType ?? type;
            if (t == typeof(string)) return ACDSQL.enChaine(valeur);
            if (t == typeof(bool))
                return valeur is bool b ? b : valeur is string s ? (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) : Convert.ToInt64(valeur, CultureInfo.InvariantCulture) != 0;
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(valeur, CultureInfo.InvariantCulture));
            if (t == typeof(DateTime))
                return valeur is DateTime d ? d : DateTime.Parse(ACDSQL.enChaine(valeur), CultureInfo.InvariantCulture);
            if (t == typeof(byte[]))
                return valeur is byte[] ? valeur : System.Text.Encoding.UTF8.GetBytes(ACDSQL.enChaine(valeur));
            return Convert.ChangeType(valeur, t, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Valeur d'un champ vers la base : booléen 0/1, énumération entière, date minimale et null en NULL
        /// (chaîne non nullable : "")
        /// </summary>
        internal static object versBase(object valeur, BRIDATOAttributRubriqueBdd rubrique)
        {
            if (valeur == null)
                return rubrique.champ.FieldType == typeof(string) && !rubrique.bNullable ? (object)"" : DBNull.Value;
            if (valeur is bool b) return b ? 1 : 0;
            if (valeur is Enum) return Convert.ToInt64(valeur, CultureInfo.InvariantCulture);
            if (valeur is DateTime d && d == DateTime.MinValue) return DBNull.Value;
            return valeur;
        }

        #endregion
    }
}
