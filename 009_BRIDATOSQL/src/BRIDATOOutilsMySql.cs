/*
 * Administers a MySQL server over a root or admin connection: it checks, creates, drops and lists
 * databases, and it backs them up or restores them by writing a temporary .bat file that runs
 * mysqldump, mysql and gzip from the assembly's folder. The constructor opens the connection and
 * keeps the password, which the backup and restore commands pass to those tools. Every value
 * placed on a batch line first goes through ArgumentBatch or CheminBatch. Error output from the
 * batch is gathered while it runs and raised as an exception once the process exits.
 * RestaurationPartielle filters a gzip backup into a plain dump and hands it to Restauration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Data;
using System.Reflection;
using System.Diagnostics;
using System.Text;
using BRIDATO.Log;
using BRIDATO.Util;

namespace BRIDATO.SQL
{
    /// <summary>
    ///  Classe contenant les fonctions d'administration directe d'un serveur MySQL
    ///  (bases, sauvegarde et restauration)
    /// </summary>
    ///
    internal class BRIDATOOutilsMySql : BRIDATOOutilBDD
    {
        /// <summary>
        /// The constructor opens this connection on the mysql schema; the database methods share
        /// it, and Dispose closes and clears it.
        /// </summary>
        private BRIDATOBddMySQLCnx _cnx;
        /// <summary>
        /// The password is kept only once the connection succeeds, because the backup and restore
        /// batch lines need it as plain text for --password.
        /// </summary>
        private string _pass;

        /// <summary>
        ///  Constructeur
        /// </summary>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        /// <param name="serveur"></param>
        public BRIDATOOutilsMySql(string user, string pass, string serveur)
        {
            // Any casing of admin or root connects as root. Any other user must be at least five
            // characters long and start with a fixed prefix, checked after lowercasing, or the
            // constructor throws before connecting.
            if ((user.ToLower() == "admin") || (user.ToLower() == "root"))
            {
                user = "root";
            }
            else
            {
                if (user.Length < 5)
                {
                    throw new BRIDATOException("Connexion impossible avec l'utilisateur " + user + ". Une connexion ADMIN est necessaire.");
                }
                else
                {
                    if (!user.ToLower().StartsWith("acdsys", StringComparison.Ordinal))
                    {
                        throw new BRIDATOException("Connexion impossible avec l'utilisateur " + user + ". Une connexion ADMIN est necessaire.");
                    }
                }
            }
                
            _cnx = new BRIDATOBddMySQLCnx();
            // Connecting to the mysql system schema means no application database has to exist
            // yet.
            _cnx.Connect(user, pass, serveur, "mysql", true);
            if (_cnx.isConnecte())
            {
                _pass = pass;
            }
            else
            {
                throw new BRIDATOException(_cnx.err_DernierMsgErreur);
            }
        }

        #region Base de donnée

        /// <summary>
        /// Verification si une BD existe.
        /// </summary>
        /// <param name="sNombase"></param>
        /// <returns></returns>
        public override bool IsBaseExiste(string sNombase)
        {
            try
            {
                using (BRIDATOBddMySQL cmd = new BRIDATOBddMySQL(_cnx))
                {
                    // Backslashes are doubled before quotes are escaped, so the backslash added
                    // for a quote is not doubled again: a'b becomes 'a\'b' inside the literal. A
                    // failed Exec returns false instead of throwing.
                    if (!cmd.Exec("show DATABASES LIKE '" + sNombase.Replace("\\", "\\\\").Replace("'", "\\'") + "'"))
                    {
                        return false;
                  
                    }
                    if (cmd.Suivant())
                    {
                        // The first returned name must equal sNombase lowercased; with no row, or
                        // with a different name, the result is false.
                        if (cmd.Col(0) == sNombase.ToLower())
                        {
                            cmd.dataReader.Close();
                            return true;
                        }
                        else
                        {
                            cmd.dataReader.Close();
                            return false;
                        }
                    }
                    cmd.dataReader.Close();
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur lors de la détection de l'existance d'une base : " + ex.Message);
            }
        }

        /// <summary>
        /// Suppression d'une base de donnée
        /// </summary>
        /// <param name="sNombase"></param>
        /// <returns></returns>
        public override bool SuppressionBase(string sNombase)
        {
            // The overload runs the drop on the connection held by this instance.
            return this.SuppressionBase(sNombase, _cnx);
        }

        /// <summary>
        /// Suppression d'une base de donnée
        /// </summary>
        /// <param name="sNombase"></param>
        /// <returns></returns>
        public bool SuppressionBase(string sNombase, BRIDATOBddMySQLCnx cnx)
        {
            try
            {
                using (BRIDATOBddMySQL cmd = new BRIDATOBddMySQL(cnx))
                {
                    // Backticks in the name are doubled so that it stays a single quoted
                    // identifier, and IF EXISTS makes dropping a missing base succeed.
                    if (!cmd.Exec("DROP DATABASE IF EXISTS `" + sNombase.Replace("`", "``") + "`"))
                        return false;
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur lors de la suppression de la base " + sNombase + " : " + ex.Message);
            }
        }

        /// <summary>
        /// Creation d'une base de donnée.
        /// </summary>
        /// <param name="sNombase"></param>
        /// <returns></returns>
        internal bool CreationBase(string sNombase)
        {
            try
            {
                using (BRIDATOBddMySQL cmd = new BRIDATOBddMySQL(_cnx))
                {
                    // IF NOT EXISTS lets Restauration call this every time, reusing a base that
                    // already exists.
                    if (!cmd.Exec("CREATE DATABASE IF NOT EXISTS `" + sNombase.Replace("`", "``") + "`"))
                        return false;
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur lors de la création de la base " + sNombase + " : " + ex.Message);
            }
        }

        #endregion
    
        #region Sauvegarde/Restauration de base de donnée

        /// <summary>
        /// Fonction pour sauvegarder une base
        /// </summary>
        /// <param name="filtre">
        /// filtre au format BRIDATOOutilsMySqlFiltre 
        /// </param>
        /// <returns></returns>
        public override bool Sauvegarde(BRIDATOOutilsMySqlFiltreSauvegarde filtre)
        {
            try
            {
                // Before any command is built, the base must exist and all three tools must be
                // present next to the assembly; both checks throw.
                if (!IsBaseExiste(filtre.nomBase)) 
                    throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur lors de la sauvegarde : La base " + filtre.nomBase + " n'existe pas sur le serveur : " + _cnx.host);
                ExisteExe_Prerequis();

	            // An empty destination name falls back to the base name, so base compta gives
	            // compta.gz in repertoire.
	            if (string.IsNullOrEmpty(filtre.fichierDestination)) 
                    filtre.fichierDestination = filtre.nomBase;
                string sErreur = "";
                string Quote = "\"";
                string fichier = ""; 
                string dossierExe = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";

                // Construction de la commande
                string cmd = "CHCP 1252 " + Environment.NewLine;
                // Ligne 1 Construction de la commande mysqldump
                cmd = cmd + CheminBatch(dossierExe + @"\mysqldump.exe");
                // chargement des parametres
                cmd = cmd + " --host=" + ArgumentBatch(_cnx.host.ToString());
                cmd = cmd + " --port=" + ArgumentBatch(_cnx.port.ToString());
                cmd = cmd + " --user=" + ArgumentBatch(_cnx.user.ToString());
                // Host, port, user, password and base name all go through ArgumentBatch, so
                // quotes, % and cmd metacharacters in them are escaped for the batch line.
                cmd = cmd + " --password=" + ArgumentBatch(_pass);
                cmd = cmd + " --skip-opt --add-drop-table --add-locks --create-options -K -e -q  ";
                // latin1 is MySQL's name for the Windows-1252 code page selected by CHCP 1252 on
                // the first batch line.
                cmd = cmd + " --default_character_set=latin1  --max_allowed_packet=2000M";
                cmd = cmd + " --routines=true ";
                cmd = cmd + ArgumentBatch(filtre.nomBase);

                // The default enum value is handled like _GZIP: the mysqldump output is piped
                // through gzip -f and redirected to repertoire\destination.gz.
                if ((filtre.mode == default(BRIDATOEnumMode)) || (filtre.mode == BRIDATOEnumMode._GZIP))
                {
                    fichier = filtre.repertoire + @"\" + filtre.fichierDestination + ".gz";
                    // Ligne 2 Construction de la commande gzip (directe)
                    cmd = cmd + " | " + CheminBatch(dossierExe + @"gzip.exe");
                    // chargement des parametres
                    cmd = cmd + " -f >" + CheminBatch(fichier);
                }
                // _DUMP redirects plain SQL to a .sql file. Any other mode adds no redirect and
                // leaves fichier empty, which makes the check before returning throw.
                if (filtre.mode == BRIDATOEnumMode._DUMP)
                {
                    fichier = filtre.repertoire + @"\" + filtre.fichierDestination + ".sql";
                    cmd = cmd + " > " + CheminBatch(fichier);
                }


                // The command runs from a temporary .bat file so that cmd.exe handles the pipe and
                // redirection; the file is deleted once the process exits.
                FileInfo fichierBat = new FileInfo(BRIDATOFile.getFichierTemporaire(".bat").FullName);
                System.IO.File.WriteAllText(fichierBat.FullName, cmd);
                Uri oPath;
                // cmd.exe cannot use a UNC path as its current directory. When the process is in
                // one, the current directory switches to the user's application data folder, and
                // that change lasts for the whole process.
                if ((Uri.TryCreate(System.IO.Directory.GetCurrentDirectory(), UriKind.Absolute, out oPath)) && (oPath.IsUnc))
                {
                    Directory.SetCurrentDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
                }


                Process oProcess;
                // All three streams are redirected and no window is created. Standard output has
                // no handler, so its lines are read and discarded.
                oProcess = new Process
                {
                    StartInfo =
                        {
                            UseShellExecute = false,
                            RedirectStandardError = true,
                            RedirectStandardInput = true,
                            RedirectStandardOutput = true,
                            CreateNoWindow = true,
                            FileName = fichierBat.FullName,
                            WindowStyle = ProcessWindowStyle.Normal
                        }
                };
                oProcess.Start();
                oProcess.BeginOutputReadLine();
                oProcess.BeginErrorReadLine();

                // Each stderr line is logged. Lines not starting with WARNING, in any case, are
                // appended to sErreur; the null that ends the stream is logged but not appended.
                oProcess.ErrorDataReceived += new DataReceivedEventHandler((sender, e) =>
                {
                    if ((e.Data != null) && (!e.Data.ToUpper().StartsWith("WARNING", StringComparison.Ordinal)))
                    {
                        // Ajout des messages d'erreurs possibles
						sErreur += e.Data;
                    }
                    BRIDATOLog.Log(BRIDATOEnumLogMetier.SQL, BRIDATOEnumLogClasse.General, "Sauvegarde : " + e.Data);
					return;
                });
                // WaitForExit has no timeout, so it blocks until the dump and compression finish.
                // Any non-warning stderr text then fails the backup even if the file was written.
                oProcess.WaitForExit();
                fichierBat.Delete();
                if (sErreur != "") throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur lors de la sauvegarde : " + sErreur);
                if (fichier.Length == 0) throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur lors de la sauvegarde : Fichier " + fichier + " anormalement vide.");

                return true;
            }
            catch (Exception ex)
            {
                // Every failure, including those thrown just above inside the try, is rethrown
                // with the backup prefix added.
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur lors de la sauvegarde : " + ex.Message);
            }
        }

         /// <summary>
         /// Fonction pour restaurer une base (gzippée ou non).
         /// </summary>
         /// <param name="filtre">
         /// base, fichier et mode de la restauration
         /// </param>
         /// <returns></returns>
        public override bool Restauration(BRIDATOOutilsMySqlFiltreRestauration filtre)
        {
            try
            {
                // The tool check and CREATE DATABASE IF NOT EXISTS run first so that mysql has a
                // base to target; an existing base is reused, not emptied.
                ExisteExe_Prerequis();
                CreationBase(filtre.nomBase);

                string Quote = "\"";
                string dossierExe = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                string sFichattente = BRIDATOFile.getFichierTemporaire().FullName;
                string sErreur = "";

                // ==================================================
                // decompression de la base
                // mysql -h myserver -p < dump.sql                            -- from a dump file
                // Construction de la commande
                //
                // Exemple de commande type :
                // mysql.exe --host=serveur
                //    --port=3306
                //    --user=admin
                //    --password=...
                //    --default_character_set=latin1
                //    --database=base 
                //    <fichier.sql
                // ==================================================
                Process oProcess;
                string Erreur;

                FileInfo oFichierTraitement = new FileInfo(BRIDATOFile.getFichierTemporaire(".bat").FullName);
                string cmd = "CHCP 1252 " + Environment.NewLine;

                // _GZIP decompresses to stdout with gzip -c -d and pipes the result into mysql;
                // _DUMP instead redirects the .sql file into mysql's standard input.
                if (filtre.mode == BRIDATOEnumMode._GZIP)
                {
                    // Ligne 1 de la commande : decompression du fichier zippe
                    cmd = cmd + CheminBatch(dossierExe + @"gzip.exe");
                    // chargement des parametres
                    cmd = cmd + " -c -d ";
                    cmd = cmd + CheminBatch(filtre.fichier.FullName);
                    cmd = cmd + " | ";
                }
                // Ligne 2 de la commande : importation dans MySQL
                cmd = cmd + CheminBatch(dossierExe + @"mysql.exe");

                cmd = cmd + " --host=" + ArgumentBatch(_cnx.host.ToString());
                cmd = cmd + " --port=" + ArgumentBatch(_cnx.port.ToString());
                cmd = cmd + " --user=" + ArgumentBatch(_cnx.user.ToString());
                cmd = cmd + " --password=" + ArgumentBatch(_pass);
                cmd = cmd + " --default_character_set=latin1";
                // Sauvegarde passes only the base name to mysqldump, so the dump carries no USE
                // statement and --database decides which base receives it.
                cmd = cmd + " --database=" + ArgumentBatch(filtre.nomBase);
                if (filtre.mode == BRIDATOEnumMode._DUMP)
                {
                    cmd = cmd + " <" + CheminBatch(filtre.fichier.FullName);
                }
                System.IO.File.WriteAllText(oFichierTraitement.FullName, cmd);
                oProcess = new Process
                {
                    StartInfo =
                    {
                        UseShellExecute = false,
                        RedirectStandardError = true,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        CreateNoWindow = true,
                        FileName = oFichierTraitement.FullName,
                        WindowStyle = ProcessWindowStyle.Normal
                    }
                };
                oProcess.Start();
                oProcess.BeginOutputReadLine();
                oProcess.BeginErrorReadLine();

                // The stderr handling is the same as in Sauvegarde, only with the restore prefix
                // in the log.
                oProcess.ErrorDataReceived += new DataReceivedEventHandler((sender, e) =>
                {
                    // As for the backup, lines starting with WARNING are logged but not counted as
                    // errors; any other stderr text makes the restore fail after the process exits.
                    if ((e.Data != null) && (!e.Data.ToUpper().StartsWith("WARNING", StringComparison.Ordinal)))
                    {
                        sErreur += e.Data;
                    }
                    BRIDATOLog.Log(BRIDATOEnumLogMetier.SQL, BRIDATOEnumLogClasse.General, "Restauration  : " + e.Data);
					return;
                });
                // This blocks until the import finishes; the batch file is removed before any
                // collected error is raised.
                oProcess.WaitForExit();
                oFichierTraitement.Delete();
                if (sErreur != "") throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur lors de la restauration : " + sErreur);
                oFichierTraitement = new FileInfo(sFichattente);
                oFichierTraitement.Delete();
                if (File.Exists(sFichattente))
                {
                    Erreur = File.ReadAllText(sFichattente).ToString();
                    throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException(string.Format("Erreur lors de la restauration : {0}", Erreur));
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur lors de la restauration : " + ex.Message);
            }
        }

        /// <summary>
        /// Argument de programme pour une ligne de fichier .bat
        /// (guillemets de la ligne de commande Windows, puis echappement cmd)
        /// </summary>
        private static string ArgumentBatch(string valeur)
        {
            // Null becomes an empty argument. Line breaks are refused because they would end the
            // batch line and start another command.
            valeur = valeur ?? "";
            if (valeur.IndexOf('\r') >= 0 || valeur.IndexOf('\n') >= 0)
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Retour à la ligne interdit dans un paramètre de commande.");
            // The first pass applies Windows argument quoting. Backslashes stay as they are unless
            // they precede a quote, where they are doubled plus one more to escape the quote;
            // trailing backslashes are doubled so the closing quote is not escaped.
            StringBuilder arg = new StringBuilder("\"");
            int barres = 0;
            foreach (char c in valeur)
            {
                if (c == '\\') { barres++; continue; }
                if (c == '"') arg.Append('\\', barres * 2 + 1);
                else arg.Append('\\', barres);
                barres = 0;
                arg.Append(c);
            }
            arg.Append('\\', barres * 2);
            arg.Append('"');
            // The second pass escapes for cmd.exe: % is doubled and each of ( ) ! ^ " < > & | gets
            // a caret. Example: a"b\ becomes "a\"b\\" after the first pass and ^"a\^"b\\^" after
            // this one.
            StringBuilder ret = new StringBuilder();
            foreach (char c in arg.ToString())
            {
                if (c == '%') { ret.Append("%%"); continue; }
                if ("()!^\"<>&|".IndexOf(c) >= 0) ret.Append('^');
                ret.Append(c);
            }
            return ret.ToString();
        }

        /// <summary>
        /// Chemin de fichier entre guillemets pour une ligne de fichier .bat
        /// </summary>
        private static string CheminBatch(string chemin)
        {
            // Paths are only wrapped in quotes, so quotes and line breaks are refused rather than
            // escaped. % is doubled so cmd does not expand it: C:\x%y gives "C:\x%%y".
            chemin = chemin ?? "";
            if (chemin.IndexOf('"') >= 0 || chemin.IndexOf('\r') >= 0 || chemin.IndexOf('\n') >= 0)
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Chemin de fichier invalide : " + chemin);
            return "\"" + chemin.Replace("%", "%%") + "\"";
        }

        /// <summary>
        /// This throws on the first missing tool, checked in the order mysql, gzip, mysqldump, and
        /// returns true otherwise.
        /// </summary>
        private bool ExisteExe_Prerequis()
        {
            string dossierExe = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
            if (!File.Exists(dossierExe + "Mysql.exe")) throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Le fichier Mysql.exe n'existe pas dans : " + dossierExe);
            if (!File.Exists(dossierExe + "gzip.exe")) throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Le fichier gzip.exe n'existe pas dans : " + dossierExe);
            if (!File.Exists(dossierExe + "mysqldump.exe")) throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Le fichier mysqldump.exe n'existe pas dans : " + dossierExe);
            return true;
        }

        /// <summary>
        /// GetInfoSauvegarde fills these from the header of a gzip backup; a field stays null when
        /// its header line is absent.
        /// </summary>
        public class BRIDATOInfoSauvegarde
        {
            public string version;
            public string typeBase;
            public string datetSauvegarde;
            public string[] listeTables;
        }

        /// <summary>
        /// Recuperation des informations de sauvegarde
        /// </summary>
        /// <param name="fichierSauvegarde"></param>
        /// <returns></returns>
        public static BRIDATOInfoSauvegarde GetInfoSauvegarde(FileInfo fichierSauvegarde)
        {
            BRIDATOInfoSauvegarde ret = new BRIDATOInfoSauvegarde();
            string erreur = ""; bool versionIncompatible = false;
            try
            {
                // Ouverture fichier GZIP et lecture de l'entête
                FileStream SourceFile = fichierSauvegarde.OpenRead();
                GZipStream cmprDcmp = new GZipStream(SourceFile, CompressionMode.Decompress);
                StreamReader sr = new StreamReader(cmprDcmp, Encoding.Default);

                // unRecord starts empty, so the body runs once before the first read. Reading
                // stops at the first table structure comment, at -- FIN INFO, or at end of file.
                // Each value is the text after the first =, so -- VERSION=5.2 gives 5.2, and the
                // table list is then split on commas.
                string unRecord = "";
                while (unRecord != null)
                {
                    if (unRecord.Contains("-- Table structure for")) break;
                    if (unRecord.Contains("-- FIN INFO")) break;
                    // The marker is only recorded here, so the streams close first and the
                    // resulting exception is raised outside the catch, without being rewrapped.
                    if (unRecord.Contains("-- SAUVEGARDE BRIDATO --")) versionIncompatible = true;
                    if (unRecord.Contains("-- VERSION=")) ret.version = unRecord.Split('=')[1];
                    if (unRecord.Contains("-- TYPE=")) ret.typeBase = unRecord.Split('=')[1];
                    if (unRecord.Contains("-- DATE=")) ret.datetSauvegarde = unRecord.Split('=')[1];
                    if (unRecord.Contains("-- LISTETABLE=")) ret.listeTables = unRecord.Split('=')[1].Split(',');
                    unRecord = sr.ReadLine();
                }
                sr.Close();
                cmprDcmp.Close();
                if (versionIncompatible) erreur = "Le fichier de sauvegarde " + fichierSauvegarde.FullName + " n'est pas dans la bonne version.Veuillez le sauvegarder à nouveau";
            }
            catch (Exception ex)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur sur la récupération des informations sur le fichier de sauvegarde :" + fichierSauvegarde.FullName + "\n" + ex.Message);
            }
            if (erreur != "") throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException(erreur);
            return ret;
        }


        /// <summary>
        /// Restauration partiel d'une base
        /// </summary>
        /// <param name="sFichGZ"></param>
        /// <param name="listeTable_a_Restaurer"></param>
        /// <param name="sbase"></param>
        public bool RestaurationPartielle(FileInfo sFichGZ, string[] listeTable_a_Restaurer, string sbase)
        {
            // Decompression du fichier sauvegarde et ecriture dans un fichier temporaire filtré.
            FileInfo fic = new FileInfo(BRIDATOFile.getFichierTemporaire().FullName);
            // The filtered dump is written with the same system ANSI encoding used to read the
            // backup.
            StreamWriter sw = new StreamWriter(fic.OpenWrite(), Encoding.Default);
            FileStream SourceFile = sFichGZ.OpenRead();

            // Ouverture du fichier temporaire et injection des bonnes instructions
            GZipStream cmprDcmp = new GZipStream(SourceFile, CompressionMode.Decompress);
            StreamReader sr = new StreamReader(cmprDcmp, Encoding.Default);

            String unRecord;
            String sNomtableCourante;
            bool ecriture = false;
            bool bTableTrouvee = false;

            // Lines before the first DROP TABLE IF EXISTS are copied as header, except lines
            // shorter than 20 characters, which are skipped. After that line, only the blocks of
            // requested tables are copied.
            while ((unRecord = sr.ReadLine()) != null)
            {
                if (!ecriture)
                {
                    // TEST pour ecriture debut de fichier
                    if ((unRecord.Length >= 20) && (unRecord.Substring(0, 20).ToUpper() != "DROP TABLE IF EXISTS"))
                    {
                        sw.WriteLine(unRecord);
                    }
                }

                // Test pour ecriture d'une table
                if ((unRecord.Length >= 20) && (unRecord.Substring(0, 20).ToUpper() == "DROP TABLE IF EXISTS"))
                {
                    // The table name is the text between the first and last backtick, so DROP
                    // TABLE IF EXISTS `clients`; gives clients.
                    ecriture = true;
                    // Detection de la table à restaurer
                    sNomtableCourante = unRecord.Substring(unRecord.IndexOf('`', 0) + 1, unRecord.LastIndexOf('`', unRecord.Length - 1) - 1 - unRecord.IndexOf('`', 0));
                    // The match is exact and case-sensitive. A requested table's block is copied
                    // from its DROP line through UNLOCK TABLES;, and the outer loop skips the
                    // lines of every other table.
                    if (listeTable_a_Restaurer.Where(t => t.Equals(sNomtableCourante)).ToArray().Length != 0)
                    {
                        bTableTrouvee = true;
                        sw.WriteLine(unRecord);
                        while (((unRecord = sr.ReadLine()) != null) && (unRecord != "UNLOCK TABLES;"))
                        {
                            sw.WriteLine(unRecord);
                        }
                        // This writes the closing UNLOCK TABLES; line, or an empty line if the
                        // file ends first.
                        sw.WriteLine(unRecord);
                    }
                }
            }
            sr.Close();
            cmprDcmp.Close();
            sw.Close();
            // With no requested table found, nothing is restored and the temporary file is left in
            // place.
            if (!bTableTrouvee) throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Restauration partielle: Aucune tables demandées trouvées. restauration non effectuée.");
            try
            {
                BRIDATOOutilsMySqlFiltreRestauration filtreRestauration = new BRIDATOOutilsMySqlFiltreRestauration();
                filtreRestauration.nomBase = sbase;
                filtreRestauration.fichier = fic;
                // The filtered file is plain SQL, so it is restored into sbase in _DUMP mode; the
                // temporary file is deleted only when the restore succeeds.
                filtreRestauration.mode = BRIDATOEnumMode._DUMP;
                Restauration(filtreRestauration);
                fic.Delete();
            }
            catch (Exception ex)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException(ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Structure checking of sBase against the ini description is handed to
        /// BRIDATODescriptionModele over this instance's connection.
        /// </summary>
        public BRIDATODescriptionModele.ErreurTable[] verifStructure(BRIDATOFichierIni oFicIni, string sBase)
        {
            BRIDATODescriptionModele ci = new BRIDATODescriptionModele(_cnx);
            return ci.verifStructure(oFicIni, sBase);
        }

        /// <summary>
        /// Récupération des bases disponibles
        /// </summary>
        /// <returns></returns>
        public List<string> RecupererBasesServeur()
        {
            List<string> retour = new List<string>();
            // ==================================================
            // Exemple de commande type :
            // SHOW DATABASES
            // ==================================================
            using (BRIDATOBddMySQL cmd = new BRIDATOBddMySQL(_cnx))
            {
                // Every returned row's first column is added, including the server's system
                // schemas.
                cmd.Exec("SHOW DATABASES");
                while (cmd.Suivant())
                {
                    retour.Add(cmd.Col(0));
                }
            }
            return retour;
        }
        #endregion

        #region Destructeur/Nettoyage
        /// <summary>
        /// The finalizer falls back to Dispose, which clears _cnx so that a later call does
        /// nothing.
        /// </summary>
        ~BRIDATOOutilsMySql()
        {
            Dispose();
        }
        /// <summary>
        /// Destructeur
        /// </summary>
        public override void Dispose()
        {
            if (_cnx != null)
            {
                _cnx.Deconnect();
                _cnx = null;
            }
        }
        #endregion


    }

    /// <summary>
    /// These are the fields shared by both filters: the target base name and the mode; Sauvegarde
    /// treats the default mode value like _GZIP.
    /// </summary>
    [System.CLSCompliant(false)]
    public class BRIDATOOutilsMySqlFiltre
    {
        public string nomBase;
        public BRIDATOEnumMode mode;
    }

    [System.CLSCompliant(false)]
    public class BRIDATOOutilsMySqlFiltreSauvegarde : BRIDATOOutilsMySqlFiltre
    {
        /// <summary>
        /// This is the folder that receives the backup; when fichierDestination is empty, the file
        /// is named after the base.
        /// </summary>
        public DirectoryInfo repertoire;
        public string fichierDestination;
    }

    [System.CLSCompliant(false)]
    public class BRIDATOOutilsMySqlFiltreRestauration : BRIDATOOutilsMySqlFiltre
    {
        /// <summary>
        /// This is the backup file to load, read as gzip or plain SQL according to mode.
        /// </summary>
        public FileInfo fichier;
    }

}
