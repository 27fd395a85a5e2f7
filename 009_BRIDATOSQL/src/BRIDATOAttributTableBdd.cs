using System;
using System.Collections.Generic;
using System.Reflection;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Table de la base d'un enregistrement. Lu par BRIDATOTable pour construire le schéma (shema) :
    /// rubriques de l'enregistrement et tables liées par clé externe, chacune sous son alias.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class BRIDATOAttributTableBdd : Attribute
    {
        /// <summary>Nom physique de la table (modifiable : tables par dossier, archive)</summary>
        public string _sNomTable;
        /// <summary>Nom de la table dans le modèle</summary>
        public string sNomTableBase;
        /// <summary>Alias de la table dans les requêtes</summary>
        public string sNomAlias;
        /// <summary>La table a une variante archive (TABLE_ARCHIVE)</summary>
        public bool bHisto;
        public bool bTraceLog;
        public BRIDATOAttributRubriqueBdd[] tabRubrique = new BRIDATOAttributRubriqueBdd[0];
        public BRIDATOAttributTableBdd[] tabTables = new BRIDATOAttributTableBdd[0];

        // Liens de clés externes suivis depuis la table principale, et tables jointes au plus (MySQL en accepte 61)
        private const int PROFONDEUR_MAX = 3;
        private const int JOINTURES_MAX = 60;
        private bool bModeArchive;
        internal Type typeEnr;
        internal BRIDATOAttributCleExterneBdd cleParent;
        internal BRIDATOAttributTableBdd parent;
        /// <summary>Rang de la table dans le schéma : 0 pour la table principale, puis celui de tabTables + 1</summary>
        internal int rang;
        internal List<BRIDATOAttributCleExterneBdd> tabCles = new List<BRIDATOAttributCleExterneBdd>();
        internal List<BRIDATOAttributTableBdd> enfants = new List<BRIDATOAttributTableBdd>();

        public BRIDATOAttributTableBdd(string sNomTableBase, bool bAnalytique = false, bool bArchivage = false, bool bARCHIVE = false, bool bTRACELOG = false)
        {
            this.sNomTableBase = sNomTableBase;
            this._sNomTable = sNomTableBase;
            this.sNomAlias = sNomTableBase;
            this.bHisto = bAnalytique || bARCHIVE;
            this.bTraceLog = bArchivage || bTRACELOG;
        }

        public bool isModeArchive()
        {
            return bModeArchive;
        }

        internal BRIDATOAttributRubriqueBdd cle
        {
            get { return Array.Find(tabRubrique, r => r.isKey); }
        }

        internal BRIDATOAttributRubriqueBdd getRubrique(string nom)
        {
            return Array.Find(tabRubrique, r => string.Equals(r.sNomRubrique, nom, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Schéma d'un type d'enregistrement : ses rubriques (champs de la classe et de ses bases, le plus dérivé
        /// l'emporte à nom égal), puis récursivement les tables liées par clé externe. Un type déjà présent
        /// sur le chemin n'est pas rejoint une seconde fois (cycles), ni au-delà de trois liens. L'alias d'une table liée est son nom,
        /// ou le nom de la relation si ce nom est déjà pris (suivi de son rang si lui aussi l'est) ; avec un alias lettre ('A'...), chaque table prend
        /// la lettre suivante.
        /// </summary>
        internal static BRIDATOAttributTableBdd construire(Type typeEnr, bool bArchive, ref char alias, bool bAliasLettre)
        {
            BRIDATOAttributTableBdd racine = lire(typeEnr, bArchive);
            if (racine == null)
                throw new BRIDATO.Util.BRIDATOException("Pas d'attribut BRIDATOAttributTableBdd sur " + typeEnr.FullName);
            HashSet<string> alias_pris = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            List<BRIDATOAttributTableBdd> toutes = new List<BRIDATOAttributTableBdd>();
            racine.sNomAlias = bAliasLettre ? (alias++).ToString() : racine.sNomTableBase;
            alias_pris.Add(racine.sNomAlias);
            Queue<BRIDATOAttributTableBdd> file = new Queue<BRIDATOAttributTableBdd>();
            file.Enqueue(racine);
            while (file.Count > 0)
            {
                BRIDATOAttributTableBdd t = file.Dequeue();
                foreach (BRIDATOAttributCleExterneBdd cle in t.tabCles)
                {
                    bool cycle = false;
                    int profondeur = 0;
                    for (BRIDATOAttributTableBdd p = t; p != null; p = p.parent, profondeur++)
                        cycle |= p.typeEnr == cle.champ.FieldType;
                    if (cycle || profondeur > PROFONDEUR_MAX || toutes.Count >= JOINTURES_MAX) continue;
                    BRIDATOAttributTableBdd lie = lire(cle.champ.FieldType, bArchive);
                    if (lie == null) continue;
                    lie.parent = t;
                    lie.rang = toutes.Count + 1;
                    lie.cleParent = cle;
                    if (bAliasLettre)
                        lie.sNomAlias = (alias++).ToString();
                    else if (alias_pris.Contains(lie.sNomTableBase))
                        lie.sNomAlias = alias_pris.Contains(cle.sNomRelation) ? cle.sNomRelation + (toutes.Count + 1) : cle.sNomRelation;
                    alias_pris.Add(lie.sNomAlias);
                    t.enfants.Add(lie);
                    toutes.Add(lie);
                    file.Enqueue(lie);
                }
            }
            racine.tabTables = toutes.ToArray();
            return racine;
        }

        internal static BRIDATOAttributTableBdd lire(Type typeEnr, bool bArchive)
        {
            BRIDATOAttributTableBdd shema = (BRIDATOAttributTableBdd)GetCustomAttribute(typeEnr, typeof(BRIDATOAttributTableBdd), true);
            if (shema == null) return null;
            shema.typeEnr = typeEnr;
            shema.bModeArchive = bArchive;
            if (bArchive && shema.bHisto)
                shema._sNomTable = shema.sNomTableBase + "_ARCHIVE";
            List<BRIDATOAttributRubriqueBdd> rubriques = new List<BRIDATOAttributRubriqueBdd>();
            HashSet<string> noms = new HashSet<string>();
            for (Type t = typeEnr; t != null && t != typeof(BRIDATOEnr); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!noms.Add(f.Name)) continue;
                    BRIDATOAttributRubriqueBdd r = (BRIDATOAttributRubriqueBdd)GetCustomAttribute(f, typeof(BRIDATOAttributRubriqueBdd));
                    if (r != null)
                    {
                        r.champ = f;
                        rubriques.Add(r);
                    }
                    BRIDATOAttributCleExterneBdd c = (BRIDATOAttributCleExterneBdd)GetCustomAttribute(f, typeof(BRIDATOAttributCleExterneBdd));
                    if (c != null && typeof(BRIDATOEnr).IsAssignableFrom(f.FieldType))
                    {
                        c.champ = f;
                        shema.tabCles.Add(c);
                    }
                }
            }
            shema.tabRubrique = rubriques.ToArray();
            return shema;
        }
    }
}
