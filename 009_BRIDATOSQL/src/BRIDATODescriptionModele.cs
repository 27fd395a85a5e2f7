using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BRIDATO.Log;
using BRIDATO.Util;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Modèle de base de données et mise à jour d'une base d'après lui.
    /// Le modèle est un fichier INI : une section par table, une ligne par rubrique "RUBRIQUE=définition SQL"
    /// (ex. "LOG_ID=BIGINT NOT NULL AUTO_INCREMENT") ; les lignes "PRIMARY KEY=(...)", "UNIQUE nom=(...)" et
    /// "INDEX nom=(...)" sont les clés de la table. Un script SQL (vues, fonctions, lignes) complète la mise à
    /// jour ; "DELIMITER xx" y change le séparateur de requêtes comme dans le client mysql.
    /// </summary>
    public class BRIDATODescriptionModele
    {
        /// <summary>
        /// Ecart entre la base et le modèle
        /// </summary>
        public class ErreurTable
        {
            public string table;
            public string erreur;

            public ErreurTable(string table, string erreur)
            {
                this.table = table;
                this.erreur = erreur;
            }
        }

        public delegate void InitialisationProgressionHandler(int nombreElements);
        public delegate void IncrementerProgressionHandler(int valeurAIncrementer, string libelle);
        public event InitialisationProgressionHandler progressionInitialisation;
        public event IncrementerProgressionHandler progressionIncrementer;

        private readonly BRIDATOBddMySQLCnx cnx;
        private readonly List<string> compteRendu = new List<string>();

        public BRIDATODescriptionModele(BRIDATOBddMySQLCnx cnx)
        {
            this.cnx = cnx;
        }

        /// <summary>
        /// Connexion à la base à mettre à jour, créée si elle n'existe pas encore
        /// </summary>
        public BRIDATODescriptionModele(string user, string pass, string serveur, string sBase)
        {
            cnx = new BRIDATOBddMySQLCnx();
            cnx.Connect(user, pass, serveur, "");
            cnx.execute("CREATE DATABASE IF NOT EXISTS `" + sBase.Replace("`", "``") + "`");
            cnx.connexion.ChangeDatabase(sBase);
        }

        private static bool isCle(string rubrique)
        {
            string r = rubrique.ToUpperInvariant();
            return r == "PRIMARY KEY" || r.StartsWith("UNIQUE ", StringComparison.Ordinal) || r.StartsWith("INDEX ", StringComparison.Ordinal);
        }

        /// <summary>
        /// Rubriques de la table dans la base : nom -> (DATA_TYPE, COLUMN_TYPE)
        /// </summary>
        private Dictionary<string, string[]> rubriquesBase(string sBase, string table)
        {
            Dictionary<string, string[]> rubriques = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            foreach (object[] ligne in cnx.lit("SELECT COLUMN_NAME, DATA_TYPE, COLUMN_TYPE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=@base AND TABLE_NAME=@table",
                new Dictionary<string, object> { { "@base", sBase }, { "@table", table } }, out _))
                rubriques[ACDSQL.enChaine(ligne[0])] = new[] { ACDSQL.enChaine(ligne[1]).ToLowerInvariant(), ACDSQL.enChaine(ligne[2]).ToLowerInvariant() };
            return rubriques;
        }

        /// <summary>
        /// Le type de la base est-il celui de la définition du modèle ? (premier mot de la définition)
        /// </summary>
        private static bool isTypeConforme(string definition, string[] typeBase)
        {
            string type = definition.Trim().Split(' ')[0].ToLowerInvariant();
            int parenthese = type.IndexOf('(');
            string nom = parenthese < 0 ? type : type.Substring(0, parenthese);
            if (nom == "integer") nom = "int";
            if (nom == "bool" || nom == "boolean") nom = "tinyint";
            if (nom != typeBase[0])
                return false;
            return parenthese < 0 || typeBase[1].StartsWith(type, StringComparison.Ordinal);
        }

        /// <summary>
        /// Ecarts entre la base sBase et le modèle : tables et rubriques absentes, types différents
        /// </summary>
        public ErreurTable[] verifStructure(BRIDATOFichierIni oFicIni, string sBase)
        {
            List<ErreurTable> erreurs = new List<ErreurTable>();
            foreach (string table in oFicIni.getSections())
            {
                Dictionary<string, string[]> rubriques = rubriquesBase(sBase, table);
                if (rubriques.Count == 0)
                {
                    erreurs.Add(new ErreurTable(table, "Table absente"));
                    continue;
                }
                foreach (KeyValuePair<string, string> r in oFicIni.getCles(table).Where(r => !isCle(r.Key)))
                {
                    if (!rubriques.TryGetValue(r.Key, out string[] typeBase))
                        erreurs.Add(new ErreurTable(table, "Rubrique " + r.Key + " absente"));
                    else if (!isTypeConforme(r.Value, typeBase))
                        erreurs.Add(new ErreurTable(table, "Rubrique " + r.Key + " : type " + r.Value.Split(' ')[0] + " attendu, " + typeBase[1] + " trouvé"));
                }
            }
            return erreurs.ToArray();
        }

        /// <summary>
        /// Met la base à jour : crée les tables absentes, ajoute les rubriques absentes, corrige les types,
        /// puis exécute le script SQL (s'il est donné). Chaque table puis le script font avancer la progression.
        /// </summary>
        public void MiseAJourBDD(string fichierIni, string fichierSQL)
        {
            compteRendu.Clear();
            BRIDATOFichierIni modele = new BRIDATOFichierIni(fichierIni);
            string sBase = cnx.database;
            string[] tables = modele.getSections();
            bool avecScript = !string.IsNullOrEmpty(fichierSQL);
            progressionInitialisation?.Invoke(tables.Length + (avecScript ? 1 : 0));
            foreach (string table in tables)
            {
                string nomTable = "`" + table.Replace("`", "``") + "`";
                KeyValuePair<string, string>[] lignes = modele.getCles(table);
                Dictionary<string, string[]> rubriques = rubriquesBase(sBase, table);
                if (rubriques.Count == 0)
                {
                    IEnumerable<string> definitions = lignes.Select(r => r.Key + " " + r.Value);
                    executeModele("CREATE TABLE " + nomTable + " (" + string.Join(", ", definitions) + ")");
                    compteRendu.Add("Table " + table + " : créée");
                }
                else
                {
                    foreach (KeyValuePair<string, string> r in lignes.Where(r => !isCle(r.Key)))
                    {
                        if (!rubriques.TryGetValue(r.Key, out string[] typeBase))
                        {
                            executeModele("ALTER TABLE " + nomTable + " ADD COLUMN " + r.Key + " " + r.Value);
                            compteRendu.Add("Table " + table + " : rubrique " + r.Key + " ajoutée");
                        }
                        else if (!isTypeConforme(r.Value, typeBase))
                        {
                            executeModele("ALTER TABLE " + nomTable + " MODIFY COLUMN " + r.Key + " " + r.Value.Replace("AUTO_INCREMENT", ""));
                            compteRendu.Add("Table " + table + " : rubrique " + r.Key + " modifiée");
                        }
                    }
                }
                progressionIncrementer?.Invoke(1, "Table " + table);
            }
            if (avecScript)
            {
                int nb = 0;
                foreach (string requete in requetesScript(File.ReadAllText(fichierSQL, Encoding.UTF8)))
                {
                    executeModele(requete);
                    nb++;
                }
                compteRendu.Add("Script " + Path.GetFileName(fichierSQL) + " : " + nb + " requête(s) exécutée(s)");
                progressionIncrementer?.Invoke(1, "Script " + Path.GetFileName(fichierSQL));
            }
            BRIDATOLog.Log(BRIDATOEnumLogMetier.SQL, BRIDATOEnumLogClasse.General, "Mise à jour de la base " + sBase + " : " + compteRendu.Count + " opération(s)");
        }

        private void executeModele(string sql)
        {
            try
            {
                cnx.execute(sql);
            }
            catch (Exception e)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur de mise à jour de la base : " + e.Message + " : " + sql);
            }
        }

        /// <summary>
        /// Requêtes d'un script : séparées par le délimiteur courant en fin de ligne ; lignes "-- " ignorées
        /// </summary>
        private static IEnumerable<string> requetesScript(string script)
        {
            string delimiteur = ";";
            StringBuilder requete = new StringBuilder();
            foreach (string brute in script.Replace("\r\n", "\n").Split('\n'))
            {
                string ligne = brute.TrimEnd();
                if (requete.Length == 0 && (ligne.Trim().Length == 0 || ligne.TrimStart().StartsWith("--", StringComparison.Ordinal)))
                    continue;
                if (requete.Length == 0 && ligne.TrimStart().StartsWith("DELIMITER ", StringComparison.OrdinalIgnoreCase))
                {
                    delimiteur = ligne.Trim().Substring(10).Trim();
                    continue;
                }
                if (ligne.EndsWith(delimiteur, StringComparison.Ordinal))
                {
                    requete.Append(ligne.Substring(0, ligne.Length - delimiteur.Length));
                    yield return requete.ToString();
                    requete.Clear();
                }
                else
                    requete.Append(ligne).Append('\n');
            }
            if (requete.ToString().Trim().Length > 0)
                yield return requete.ToString();
        }

        /// <summary>
        /// Compte rendu de la dernière mise à jour, une opération par ligne
        /// </summary>
        public string RetournerCompterenduMajBdd()
        {
            return string.Join(Environment.NewLine, compteRendu);
        }
    }
}
