using System;
using System.IO;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;

namespace BRIDATO.Sign
{
    /// <summary>
    /// MiddlewWare PKCS#11 pour la gestion des certificats HArdware
    /// </summary>
    public class BRIDATOMiddleWare
    {
        public string nom { get; set; }
        /// <summary>
        /// Fichier middleware
        /// </summary>
        public FileInfo middleware { get; set; }
        /// <summary>
        /// TRUE si c'est le middleware par defaut dans le cas de plusieurs middlewares
        /// </summary>
        public bool bDefault { get; set; }

        public BRIDATOMiddleWare(FileInfo file, bool middleDefaut,string nom)
        {
            this.nom = nom;
            middleware = file;
            bDefault = middleDefaut;
        }

        /// <summary>
        /// test la validité d'un middleware PKCS#11
        /// </summary>
        internal void valideMiddleWare()
        {
            try
            {
                Pkcs11InteropFactories factories = new Pkcs11InteropFactories();
                using (IPkcs11Library pkcs11Library = factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, middleware.FullName, AppType.MultiThreaded, InitType.WithFunctionList))
                {
                    // pas d'exception, le middleware validé un bonne toute
                    pkcs11Library.Dispose();
                }
            }
            catch
            {
                throw new Exception("Impossible de charger : \"" + middleware.Name + "\". Le fichier n'existe pas ou n'est pas un middleware valide");
            }
        }
    }
}
