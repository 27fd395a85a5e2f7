using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using BRIDATO.Log;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Curseur SQL sur la session : Exec lit tout le résultat et libère la connexion aussitôt,
    /// Suivant parcourt les lignes, Col/ColInt/... lisent la ligne courante (NULL donne "" ou 0).
    /// </summary>
    public class ACDSQL : IDisposable
    {
        private readonly BRIDATOBddCnx cnx;
        private List<object[]> lignes = new List<object[]>();
        private string[] colonnes = new string[0];
        private int position = -1;

        public ACDSQL(BRIDATOBddCnx cnx)
        {
            this.cnx = cnx;
        }

        /// <summary>
        /// Exécute la requête et garde ses lignes ; false en erreur (l'erreur est journalisée)
        /// </summary>
        public bool Exec(string sql)
        {
            lignes = new List<object[]>();
            position = -1;
            try
            {
                lignes = cnx.lit(sql, null, out colonnes);
                return true;
            }
            catch (Exception e)
            {
                BRIDATOLog.Log(BRIDATOEnumLogMetier.SQL, BRIDATOEnumLogClasse.General, "Erreur SQL : " + e.Message + " : " + sql);
                return false;
            }
        }

        /// <summary>
        /// Exécute une requête sans résultat ; une erreur lève une BRIDATOMySQLException
        /// </summary>
        public void ExecClose(string sql)
        {
            lignes = new List<object[]>();
            position = -1;
            try
            {
                cnx.execute(sql);
            }
            catch (Exception e)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur SQL : " + e.Message + " : " + sql);
            }
        }

        public bool Suivant()
        {
            if (position + 1 >= lignes.Count)
                return false;
            position++;
            return true;
        }

        public string Col(int index)
        {
            return enChaine(lignes[position][index]);
        }

        /// <summary>Valeur brute de la colonne de la ligne courante (DBNull pour NULL)</summary>
        internal object valeur(int index)
        {
            return lignes[position][index];
        }

        /// <summary>Rang d'une colonne du résultat, -1 si elle n'y est pas</summary>
        public int getIndexColonne(string nom)
        {
            return Array.FindIndex(colonnes, c => string.Equals(c, nom, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Base de données active de la session</summary>
        public string GetNomBaseActive()
        {
            return enChaine(cnx.litValeur("SELECT DATABASE()"));
        }

        /// <summary>Commande MySQL de la session, qui lit aussi la ligne courante de ce curseur</summary>
        public BRIDATOBddMySQL bdd
        {
            get { return new BRIDATOBddMySQL((BRIDATOBddMySQLCnx)cnx, this); }
        }

        public int ColInt(int index)
        {
            object valeur = lignes[position][index];
            return valeur is DBNull ? 0 : Convert.ToInt32(valeur, CultureInfo.InvariantCulture);
        }

        public long ColLong(int index)
        {
            object valeur = lignes[position][index];
            return valeur is DBNull ? 0 : Convert.ToInt64(valeur, CultureInfo.InvariantCulture);
        }

        public decimal ColDecimal(int index)
        {
            object valeur = lignes[position][index];
            return valeur is DBNull ? 0 : Convert.ToDecimal(valeur, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Valeur de la base en texte : NULL donne "", une date "aaaa-MM-jj HH:mm:ss", un nombre sa forme invariante
        /// </summary>
        internal static string enChaine(object valeur)
        {
            if (valeur == null || valeur is DBNull)
                return "";
            if (valeur is DateTime date)
                return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (valeur is byte[] octets)
                return Encoding.UTF8.GetString(octets);
            if (valeur is bool b)
                return b ? "1" : "0";
            return Convert.ToString(valeur, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Exécute une requête d'écriture de blob : les paramètres passent comme paramètres SQL,
        /// un FileInfo (ou un Stream) y est remplacé par le contenu du fichier. false si aucune
        /// ligne n'est touchée ; une erreur SQL lève une BRIDATOMySQLException.
        /// </summary>
        public bool ExecModifierBlob(string sql, Dictionary<string, object> parametres)
        {
            lignes = new List<object[]>();
            position = -1;
            Dictionary<string, object> valeurs = new Dictionary<string, object>();
            if (parametres != null)
            {
                foreach (KeyValuePair<string, object> p in parametres)
                {
                    object valeur = p.Value;
                    if (valeur is System.IO.FileInfo fichier)
                    {
                        if (!fichier.Exists)
                            throw new System.IO.FileNotFoundException("Fichier inexistant", fichier.FullName);
                        valeur = System.IO.File.ReadAllBytes(fichier.FullName);
                    }
                    else if (valeur is System.IO.Stream flux)
                    {
                        using (System.IO.MemoryStream copie = new System.IO.MemoryStream())
                        {
                            flux.CopyTo(copie);
                            valeur = copie.ToArray();
                        }
                    }
                    valeurs[p.Key] = valeur;
                }
            }
            try
            {
                return cnx.execute(sql, valeurs) > 0;
            }
            catch (Exception e)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur SQL : " + e.Message + " : " + sql);
            }
        }

        /// <summary>Taille des morceaux lus par ExecRecupererBlob</summary>
        public const int TailleMorceauBlob = 1024 * 1024;

        /// <summary>
        /// Lit un blob par morceaux et l'écrit dans le flux : la requête porte @begin (position, à
        /// partir de 1) et @size (longueur), fournis ici à chaque tour, en plus des paramètres donnés.
        /// false si aucune ligne ou un blob NULL ; une erreur SQL lève une BRIDATOMySQLException.
        /// </summary>
        public bool ExecRecupererBlob(string sql, Dictionary<string, object> parametres, ref System.IO.Stream flux)
        {
            lignes = new List<object[]>();
            position = -1;
            Dictionary<string, object> valeurs = parametres == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parametres);
            long debut = 1;
            bool trouve = false;
            try
            {
                while (true)
                {
                    valeurs["@begin"] = debut;
                    valeurs["@size"] = TailleMorceauBlob;
                    object valeur = cnx.litValeur(sql, valeurs);
                    if (valeur == null)
                        break;
                    byte[] morceau = valeur as byte[] ?? System.Text.Encoding.UTF8.GetBytes(enChaine(valeur));
                    trouve = true;
                    flux.Write(morceau, 0, morceau.Length);
                    if (morceau.Length < TailleMorceauBlob)
                        break;
                    debut += morceau.Length;
                }
            }
            catch (Exception e)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur SQL : " + e.Message + " : " + sql);
            }
            flux.Flush();
            return trouve;
        }

        public void Dispose()
        {
            lignes = new List<object[]>();
            position = -1;
        }
    }
}
