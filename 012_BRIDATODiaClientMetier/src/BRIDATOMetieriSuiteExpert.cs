using BRIDATO.DiaClient.Gestion;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Adresses du portail iSuiteExpert, lues dans les paramètres web (section URL) : ISUITEEXPERT (le portail),
    /// SUITEEXPERT (la page d'accès, le portail s'il est vide), API (l'API REST, portail + "/api" s'il est vide).
    /// Sans barre finale ; null quand rien n'est paramétré.
    /// </summary>
    public class BRIDATOMetieriSuiteExpert
    {
        public const string Section = "URL";
        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetieriSuiteExpert(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx;
        }

        private string Lire(string cle)
        {
            string url = cnx?.parametresWeb?.getParam(Section, cle, false);
            url = url?.Trim().TrimEnd('/');
            return string.IsNullOrEmpty(url) ? null : url;
        }

        public string RecupererUrliSuiteExpert()
        {
            return Lire("ISUITEEXPERT");
        }

        public string RecupererUrlSuiteExpert()
        {
            return Lire("SUITEEXPERT") ?? RecupererUrliSuiteExpert();
        }

        public string RecupererUrlAPI()
        {
            string api = Lire("API");
            if (api != null)
                return api;
            string portail = RecupererUrliSuiteExpert();
            return portail == null ? null : portail + "/api";
        }
    }
}
