using System;
using System.Collections.Generic;
using System.Globalization;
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
        /// Sélection par l'exemple : un enregistrement retenu vérifie toutes les rubriques modifiées d'un des exemples
        /// </summary>
        public int SQLSelectEnregistrements(T[] enrsFiltre, string sOrderBy = "", string limite = "")
        {
            Dictionary<string, object> parametres = new Dictionary<string, object>();
            List<string> ou = new List<string>();
            foreach (T exemple in enrsFiltre ?? new T[0])
            {
                List<string> et = new List<string>();
                BRIDATOEnr neuf = null;
                foreach (BRIDATOAttributRubriqueBdd r in shema.tabRubrique.Where(r => !r.isExpression && exemple.isChampModifie(r.champ, ref neuf)))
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
        /// SELECT avec une jointure supplémentaire donnée telle quelle ; renvoie les enregistrements
        /// </summary>
        public T[] SelectEnregistrements(string sWhere = "", string sJoin = "", string sOrderBy = "", string sLimit = "", bool bAvecSecurite = false)
        {
            selectionne(sWhere, sOrderBy, sLimit, null, sJoin);
            return enregistrements;
        }

        /// <summary>
        /// Enregistrement de clé primaire donnée, ou null
        /// </summary>
        public virtual T SelectUnEnregistrement(object clePrimaire, bool? bavecsecurite = null)
        {
            BRIDATOAttributRubriqueBdd cle = clePrincipale();
            selectionne(colonne(shema, cle) + "=@cle", "", "LIMIT 1", new Dictionary<string, object> { { "@cle", clePrimaire } });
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
                SauvegardeEnregistrement(enr);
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
            bool tous = true;
            foreach (T enr in e)
                tous &= DeleteEnregistrement(enr);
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
