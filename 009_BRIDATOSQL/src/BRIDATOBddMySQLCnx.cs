using System;
using MySqlConnector;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Connexion à un serveur MySQL / MariaDB
    /// </summary>
    public class BRIDATOBddMySQLCnx : BRIDATOBddCnx
    {
        /// <summary>
        /// Erreur MySQL, avec le code d'erreur du serveur (0 quand l'erreur ne vient pas du serveur)
        /// </summary>
        public class BRIDATOMySQLException : Exception
        {
            public int CodeErreurSQL;

            public BRIDATOMySQLException(string message) : base(message)
            {
            }

            public BRIDATOMySQLException(string message, int codeErreurSQL) : base(message)
            {
                CodeErreurSQL = codeErreurSQL;
            }
        }

        public string host;
        public int port = 3306;
        public string user;
        public string err_DernierMsgErreur = "";

        public BRIDATOBddMySQLCnx()
        {
        }

        /// <summary>
        /// Ouvre la session. Le serveur peut porter son port ("hote:3307").
        /// En échec, le message reste dans err_DernierMsgErreur ; sans bSansException, une BRIDATOMySQLException
        /// portant le code d'erreur du serveur est levée, sinon false est renvoyé.
        /// </summary>
        public virtual bool Connect(string user, string pass, string serveur, string database, bool bSansException = false)
        {
            err_DernierMsgErreur = "";
            Deconnect();
            this.user = user;
            this.host = serveur;
            int separateur = serveur == null ? -1 : serveur.LastIndexOf(':');
            if (separateur > 0 && int.TryParse(serveur.Substring(separateur + 1), out int portServeur))
            {
                this.host = serveur.Substring(0, separateur);
                this.port = portServeur;
            }
            MySqlConnectionStringBuilder chaine = new MySqlConnectionStringBuilder
            {
                Server = host,
                Port = (uint)port,
                UserID = user,
                Password = pass,
                Database = database ?? "",
                AllowUserVariables = true,
                AllowZeroDateTime = false,
                ConvertZeroDateTime = true,
                CharacterSet = "utf8mb4",
                DefaultCommandTimeout = 0
            };
            MySqlConnection mysql = new MySqlConnection(chaine.ConnectionString);
            try
            {
                mysql.Open();
                connexion = mysql;
                return true;
            }
            catch (Exception e)
            {
                mysql.Dispose();
                err_DernierMsgErreur = e.Message;
                if (bSansException)
                    return false;
                throw new BRIDATOMySQLException(e.Message, (e as MySqlException)?.Number ?? 0);
            }
        }

        public virtual void Deconnect()
        {
            if (connexion != null)
            {
                connexion.Dispose();
                connexion = null;
            }
        }
    }
}
