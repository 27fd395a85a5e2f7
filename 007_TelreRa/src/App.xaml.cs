using System.Configuration;
using System.Windows;

namespace TelreRa
{
    public partial class App : Application
    {
        /// <summary>
        /// Port du service d'erreurs : clé PortServeurErreurs d'App.config, avant l'ouverture de MainWindow
        /// </summary>
        public App()
        {
            if (int.TryParse(ConfigurationManager.AppSettings["PortServeurErreurs"], out int port))
                BRIDATOErrorServer.Port = port;
        }
    }
}
