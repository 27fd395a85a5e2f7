using System;
using System.IO;
using System.Linq;
using BRIDATO.SQL;
using BRIDATO.Log;
using BRIDATO.Util;

namespace ProxyWdl
{
    /// <summary>
    /// Proxy for the SQL tools
    /// </summary>
    public class ProxyOutilsSQL : ProxyBRIDATOLog, IDisposable
    {
        private BRIDATOOutilsMySql oOutilsSQL;
        private string _sbase;
        internal string _errmsg;
        internal string _errmsgcomplet;

        /// <summary>
        /// Class ErreurTable
        /// </summary>
        public class ErreurTable
        {
            /// <summary>
            /// Nom de la table
            /// </summary>
            public string table;

            /// <summary>
            /// Erreur détectée
            /// </summary>
            public string erreur;

            /// <summary>
            /// Constructeur de la classe ErreurTAble
            /// </summary>
            /// <param name="table">Nom de la table</param>
            /// <param name="erreur">Erreur détectée</param>
            public ErreurTable(string table, string erreur)
            {
                this.table = table;
                this.erreur = erreur;
            }
        }

        /// <summary>
        /// Constructeur proxy Outil SQL
        /// </summary>
        /// <param name="psUser">Nom de l'utilisateur</param>
        /// <param name="psPass">Mot de passe</param>
        /// <param name="psServeur">Nom du serveur</param>
        /// <param name="psBase">Nom de la base</param>
        public ProxyOutilsSQL(string psUser, string psPass, string psServeur, string psBase)
        {
            try
            {
                // _errmsg is not set here and stays null until the first method call.
                this._errmsgcomplet = "";
                this._sbase = psBase;
                // The database name is only stored. RestaurationPartielle takes its own base name,
                // and only VerifStructure uses this stored one.
                this.oOutilsSQL = new BRIDATOOutilsMySql(psUser, psPass, psServeur);
            }
            catch (Exception loEx)
            {
                _errmsgcomplet = loEx.ToString();
                _errmsg = "Erreur au constructeur : ProxyOutilsSQL";
                // Construction errors are thrown again with both messages joined, because a
                // half-built proxy has no useful state to report through.
                throw new Exception(_errmsg + "\n" + _errmsgcomplet);
            }
        }

        /// <summary>
        /// Message d'erreurs retournées par les Outil SQL
        /// </summary>
        public string errmsg
        {
            get
            {
                return this._errmsg;
            }
        }

        /// <summary>
        /// Message d'erreurs du proxy
        /// </summary>
        public string errmsgcomplet
        {
            get
            {
                return this._errmsgcomplet;
            }
        }

        /// <summary>
        /// Appelle la méthode RestaurationPartielle de BRIDATOOtilsMySql
        /// </summary>        
        /// <param name="sFichGZ">fichier de sauvegarde à restaurer</param>
        /// <param name="listeTables">liste de table à restaurer</param>
        /// <param name="sBase">nom de la base</param>
        public bool RestaurationPartielle(string sFichGZ, string listeTables, string sBase)
        {
            this._errmsg = "";
            this._errmsgcomplet = "";
            BRIDATOLog.Log("restauration partielle");
            try
            {
                if (!File.Exists(sFichGZ))
                {
                    this._errmsg = "Erreur Lors de la restauration partielle: Fichier inxistant : " + sFichGZ;
                    this._errmsgcomplet = this._errmsg;
                    return false;
                }

                FileInfo loFichier = new FileInfo(sFichGZ);
                // Names are split on commas and trimmed, so "a, b" gives "a" and "b". A null list
                // throws and is reported through the catch.
                string[] tableList = listeTables.Split(',').Select(t => t.Trim()).ToArray();
                oOutilsSQL.RestaurationPartielle(loFichier, tableList, sBase);
            }
            catch (Exception loEx)
            {
                this._errmsgcomplet = loEx.ToString();
                this._errmsg = "Erreur Lors de la restauration partielle: ";
                return false;
            }

            // True only when the restore call returned without throwing. Its result is not
            // checked.
            return true;
        }

        /// <summary>
        /// Appelle la méthode verifStructure de BRIDATOOtilsMySql
        /// </summary>
        /// <param name="sFichierIni">fichier ini.</param>
        public ErreurTable[] VerifStructure(string sFichierIni)
        {
            this._errmsg = "";
            this._errmsgcomplet = "";
            BRIDATOLog.Log("vérification structure");
            try
            {
                if (!File.Exists(sFichierIni))
                {
                    this._errmsg = "Erreur Lors de la vérification de la structure: Fichier inxistant : " + sFichierIni;
                    this._errmsgcomplet = this._errmsg;
                    return null;
                }

                var fichierIni = new BRIDATOFichierIni(sFichierIni);

                // Each result is turned into ErreurTable so the caller gets plain table and error
                // strings. An empty array means no errors were reported.
                return oOutilsSQL.verifStructure(fichierIni, _sbase).Select((T) => new ErreurTable(T.table, T.erreur)).ToArray();
            }
            catch (Exception loEx)
            {
                _errmsgcomplet = loEx.ToString();
                _errmsg = "Erreur Lors de la vérification de la structure : ";
                return null;
            }
        }

        /// <summary>
        /// Appelle la méthode Dispose sur l'objet BRIDATOOtilsMySql après l'avoir instancié, afin de disposer les ressources nécéssaires.
        /// </summary>
        public void Quit()
        {
            if (oOutilsSQL != null)
            {
                // The reference is set to null after Dispose so that a second Quit or Dispose does
                // nothing. After that, methods that use oOutilsSQL fail through their catch.
                oOutilsSQL.Dispose();
                oOutilsSQL = null;
            }
        }

        /// <summary>
        /// Quits this instance.
        /// </summary>
        public void Dispose()
        {
            this.Quit();
        }
    }
}
