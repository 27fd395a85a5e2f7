/*
 * Base for business proxies that reuse another proxy's connection: the ProxyCnx constructor takes
 * over its Cnx and sets nePasDeconnecter, and RecupererCnx hands the connection back out.
 */
namespace ProxyWdl
{
    public abstract class ProxyMetier : ProxyCnx
    {
        public ProxyMetier() : base() { }

        public ProxyMetier(ProxyCnx proxyCnx) : base()
        {
            if (proxyCnx == null)
            {
                errDernierMessageErreur = "La connexion .Net n'a pas été allouée";
                Quit();
                return;
            }

            nePasDeconnecter = true;
            cnx = proxyCnx.Cnx;
        }

        public ProxyCnx RecupererCnx()
        {
            nePasDeconnecter = true;

            return new ProxyCnx(cnx);
        }
    }
}
