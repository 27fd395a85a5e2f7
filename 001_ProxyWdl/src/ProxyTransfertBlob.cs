/*
 * Copies files into and out of blob columns of any table, addressed by table, blob column, key
 * column and key value. Table and column names cannot be SQL parameters, so VerifierIdentifiants
 * checks them before they are concatenated into the statement; key values and file contents go
 * through parameters. Each statement qualifies the table with the active database name and fails
 * if no database is selected. Each bool method clears errDernierMessageErreur first, catches
 * exceptions into it and reports success as its result.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.Log;

namespace ProxyWdl
{
	public class ProxyTransfertBlob : ProxyMetier
	{
        public ProxyTransfertBlob(ProxyCnx proxyCnx) : base(proxyCnx)
        {
		}

		/// <summary>
		/// pbSystem selects ConnectSystem instead of Connect. The outcome is not checked here and
		/// only shows up later, for example as AssignerNetTimeoutSession returning false with "Non
		/// connecté".
		/// </summary>
		public ProxyTransfertBlob(string psUser, string psPass, string psServeur, string psBase, bool pbSystem) : base()
        {
			if(pbSystem)
            {
				this.ConnectSystem(psUser, psPass, psServeur, psBase);
            }
			else
            {
				this.Connect(psUser, psPass, psServeur, psBase);
            }
		}
        /// <summary>
        /// Sets the MySQL session variables net_write_timeout and net_read_timeout to duree
        /// seconds; these bound how long the server waits on a stalled write or read.
        /// </summary>
        public bool AssignerNetTimeoutSession(int duree)
        {
            this.errDernierMessageErreur = string.Empty;
            if (this.cnx.isConnecte() == false)
            {
                this.errDernierMessageErreur = "Non connecté";
                return false;
            }
            try
            {
                using (ACDSQL dbBase = new ACDSQL(this.cnx))
                {
                    // duree is an int, so formatting it into the text cannot add SQL; 600 gives
                    // "set net_write_timeout = 600".
                    dbBase.ExecClose(string.Format("set net_write_timeout = {0}", duree));
                    dbBase.ExecClose(string.Format("set net_read_timeout = {0}", duree));
                }
            }
            catch (Exception ex)
            {
                this.errDernierMessageErreur = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts a new row holding only the key and the file contents. A missing file is logged
        /// and reported as "Fichier inexistant!".
        /// </summary>
        public bool AjouterBlob(string nomTable, string nomRubriqueBlob, string nomRubriqueClePrimaire, long clePrimaire, string cheminFichier)
        {
            this.errDernierMessageErreur = string.Empty;
            try
            {
                VerifierIdentifiants(nomTable, nomRubriqueBlob, nomRubriqueClePrimaire);
                FileInfo fileInfo = new FileInfo(cheminFichier);
                if (fileInfo == null || fileInfo.Exists == false)
                {
                    BRIDATOLog.Log((fileInfo == null) ? "Aucun fichier passé" : (fileInfo.FullName + "n'existe pas"));
                    throw new BRIDATOException("Fichier inexistant!");
                }
                Dictionary<string, object> sqlParams = new Dictionary<string, object>
                {
                    {
                        "@id",
                        clePrimaire
                    },
                    {
                        "@file",
                        fileInfo
                    }
                };
                using (ACDSQL dbBase = new ACDSQL(this.cnx))
                {
                    string nomBaseActive = dbBase.GetNomBaseActive();
                    if (string.IsNullOrEmpty(nomBaseActive))
                    {
                        throw new BRIDATOException("Aucune base de données sélectionnée");
                    }
                    // With active base "prod", table "DOC", key "ID" and blob "data", this builds
                    // INSERT INTO prod.DOC (ID, DATA) VALUES (@id, @file); only the blob column
                    // name is upper-cased.
                    string sqlText = string.Concat(new string[]
                    {
                        "INSERT INTO ",
                        nomBaseActive,
                        ".",
                        nomTable,
                        " (",
                        nomRubriqueClePrimaire,
                        ", ",
                        nomRubriqueBlob.ToUpper(),
                        ") VALUES (@id, @file)"
                    });
                    if (dbBase.ExecModifierBlob(sqlText, sqlParams) == false)
                    {
                        throw new BRIDATOException("Impossible d'ajouter le blob dans la base de données");
                    }
                }
            }
            catch (Exception ex)
            {
                this.errDernierMessageErreur = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overwrites the blob of the row with the given key. Unlike AjouterBlob, a missing file or
        /// a false result from ExecModifierBlob returns false with errDernierMessageErreur left
        /// empty.
        /// </summary>
        public bool RemplacerBlob(string nomTable, string nomRubriqueBlob, string nomRubriqueClePrimaire, long clePrimaire, string cheminFichier)
        {
            this.errDernierMessageErreur = string.Empty;
            try
            {
                VerifierIdentifiants(nomTable, nomRubriqueBlob, nomRubriqueClePrimaire);
                FileInfo fileInfo = new FileInfo(cheminFichier);
                if (fileInfo != null && fileInfo.Exists == false)
                {
                    return false;
                }
                Dictionary<string, object> sqlParams = new Dictionary<string, object>
                {
                    {
                        "@file",
                        fileInfo
                    },
                    {
                        "@id",
                        clePrimaire
                    }
                };
                using (ACDSQL dbBase = new ACDSQL(this.cnx))
                {
                    string nomBaseActive = dbBase.GetNomBaseActive();
                    if (string.IsNullOrEmpty(nomBaseActive))
                    {
                        throw new BRIDATOException("Aucune base de données sélectionnée");
                    }
                    // The same example gives UPDATE prod.DOC SET DATA=@file WHERE ID=@id.
                    string sqlText = string.Concat(new string[]
                    {
                        "UPDATE ",
                        nomBaseActive,
                        ".",
                        nomTable,
                        " SET ",
                        nomRubriqueBlob.ToUpper(),
                        "=@file WHERE ",
                        nomRubriqueClePrimaire,
                        "=@id"
                    });
                    if (dbBase.ExecModifierBlob(sqlText, sqlParams) == false)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                this.errDernierMessageErreur = ex.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the blob of the row with the given key to cheminFichier, replacing any existing
        /// file, and returns false when nothing was written.
        /// </summary>
        public bool RecupererBlob(string nomTable, string nomRubriqueBlob, string nomRubriqueClePrimaire, long clePrimaire, string cheminFichier)
        {
            this.errDernierMessageErreur = string.Empty;
            bool result;
            try
            {
                // Il faut ouvrir de suite le fichier en écriture en l'écrasant
                VerifierIdentifiants(nomTable, nomRubriqueBlob, nomRubriqueClePrimaire);
                FileInfo fileInfo = new FileInfo(cheminFichier);
                using (ACDSQL dbBase = new ACDSQL(this.cnx))
                {
                    string nomBaseActive = dbBase.GetNomBaseActive();
                    if (string.IsNullOrEmpty(nomBaseActive))
                    {
                        throw new BRIDATOException("Aucune base de données sélectionnée");
                    }
                    string sqlText = string.Concat(new string[]
                    {
                        "SELECT SUBSTRING(",
                        nomRubriqueBlob,
                        ",@begin,@size) FROM ",
                        nomBaseActive,
                        ".",
                        nomTable,
                        " WHERE ",
                        nomRubriqueClePrimaire,
                        "=@id"
                    });
                    // Only @id is bound here; the query's @begin and @size are left to
                    // ExecRecupererBlob.
                    Dictionary<string, object> sqlParams = new Dictionary<string, object>
                    {
                        {
                            "@id",
                            clePrimaire
                        }
                    };
                    // OpenOrCreate followed by SetLength(0) truncates an existing file. Without
                    // it, an old 10 KB file replaced by a 4 KB blob would keep 6 KB of old bytes
                    // at its end.
                    using (FileStream file_stream = new FileStream(fileInfo.FullName, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        file_stream.SetLength(0);
                        Stream fs = file_stream;
                        result = dbBase.ExecRecupererBlob(sqlText, sqlParams, ref fs);
                    }
                }
                // Refresh is needed because FileInfo caches the file's state from before the
                // write; without it, Exists and Length would be stale. An empty result file is
                // deleted, so a false result leaves no file behind.
                fileInfo.Refresh();
                if (!fileInfo.Exists)
                {
                    result = false;
                }
                else
                {
                    if (fileInfo.Length == 0L)
                    {
                        fileInfo.Delete();
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                this.errDernierMessageErreur = ex.Message;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Accepts only letters, digits, underscore and dollar. "CLIENT_2" passes, while "a.b", "x
        /// y", null or empty throw, and each caller's catch turns that into false.
        /// </summary>
        private static void VerifierIdentifiants(params string[] noms)
        {
            foreach (string nom in noms)
            {
                if (string.IsNullOrEmpty(nom) || !Regex.IsMatch(nom, "^[A-Za-z0-9_$]+$"))
                {
                    throw new BRIDATOException("Nom de table ou de rubrique invalide");
                }
            }
        }
    }
}
