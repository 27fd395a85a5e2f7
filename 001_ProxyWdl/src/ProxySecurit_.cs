/*
 * Reads and writes the web security rules kept under the SECURITE section of cnx.parametresWeb,
 * exchanging them as a BRIDATOReglesSecurite. It also has the connection's security layer create
 * views for one collaborator or rebuild them for all. Each method resets errmsg, catches every
 * exception and leaves its text in errmsg, reporting failure through null, false or, for
 * CreerVuesSecurite, errmsg alone.
 */
using System;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Log;
using BRIDATO.SQL;

namespace ProxyWdl
{
    public class ProxySecurite : ProxyMetier
    {
        public string errmsg = "";
        public string errmsgComplet = "";

        public ProxySecurite(ProxyCnx proxyCnx) : base(proxyCnx)
        {
        }

        public ProxySecurite(string psUser, string psPass, string psServeur, string psBase)
        {
            // Connect's boolean result is not checked, so construction succeeds even when the
            // login fails.
            Connect(psUser, psPass, psServeur, psBase);
        }

        /// <summary>
        /// EXTENSION_ACCES_DISTANT is read as an integer, and empty or non-numeric text gives 0,
        /// e.g. "3" gives 3 and "x" gives 0.
        /// </summary>
        public BRIDATOReglesSecurite RecupereReglesSecuIsuite()
        {
            errmsg = "";
            try
            {
                // Sans valeur, le contrôle d'IP s'applique (BRIDATOTableWeb_identity)
                return new BRIDATOReglesSecurite
                {
                    bControleIp = string.IsNullOrEmpty(cnx.parametresWeb.getParam("SECURITE", "CONTROLIP")) || cnx.parametresWeb.getParamBool("SECURITE", "CONTROLIP"),
                    sIpAutorisees = cnx.parametresWeb.getParam("SECURITE", "IP_AUTORISE"),
                    iExtensionAccesDistant = int.TryParse(cnx.parametresWeb.getParam("SECURITE", "EXTENSION_ACCES_DISTANT"), out int nb) ? nb : 0
                };
            }
            catch (Exception excep)
            {
                // errmsg was just reset to "", so it now holds the exception text alone.
                errmsg = excep.Message + errmsg;
                return null;
            }
        }

        public bool SauvegardeReglesSecuIsuite(BRIDATOReglesSecurite regles)
        {
            errmsg = "";
            try
            {
                if (regles == null)
                {
                    errmsg = "Aucune regles de securité a enregistrer";
                    return false;
                }

                // The three settings are written one by one; if a later write throws, the earlier
                // ones stay saved.
                cnx.parametresWeb.setParamBool("SECURITE", "CONTROLIP", regles.bControleIp);
                cnx.parametresWeb.setParam("SECURITE", "IP_AUTORISE", regles.sIpAutorisees);
                // Saved as decimal text so that RecupereReglesSecuIsuite can parse it back.
                cnx.parametresWeb.setParam("SECURITE", "EXTENSION_ACCES_DISTANT", regles.iExtensionAccesDistant.ToString());
                return true;
            }
            catch (Exception excep)
            {
                errmsg = excep.Message + errmsg;
                return false;
            }
        }

        public void CreerVuesSecurite(string codeCollaborateur)
        {
            errmsg = "";
            try
            {
                // An empty code goes to the catch like any other error; since the method returns
                // nothing, errmsg is the only sign of failure.
                if (string.IsNullOrEmpty(codeCollaborateur)) throw new Exception("Le code collaborateur n'est pas valide");
                cnx.Securite.CreerVuesSecurite(codeCollaborateur, true, null);
            }
            catch (Exception excep)
            {
                errmsg = excep.Message + errmsg;
            }
        }

        public bool RecreerVuesSecurite()
        {
            errmsg = "";
            try
            {
                // A set of (code, exit date) pairs, so identical rows from collab are passed only
                // once.
                var r = new
                    System.Collections.Generic.HashSet<(string CodeCollaborateur, string DateSortie)>();
                // The connection must be a BRIDATOBddMySQLCnx, otherwise the cast throws and the
                // method returns false; the request is disposed before the views are rebuilt.
                using (var Request = new ACDSQL((BRIDATOBddMySQLCnx)cnx))
                {
                    if (!Request.Exec("SELECT COL_CODE,COL_DATE_SORTIE FROM collab"))
                        throw new Exception("Erreur lors de la récupération des codes collaborateurs");
                    while (Request.Suivant())
                        r.Add((Request.Col(0), Request.Col(1)));
                }

                cnx.Securite.RecreerVuesSecurite(r.ToArray());
                return true;
            }
            catch (Exception excep)
            {
                errmsg = excep.Message + errmsg;
                return false;
            }
        }
    }

    /// <summary>
    /// Plain holder for the three security settings exchanged by RecupereReglesSecuIsuite and
    /// SauvegardeReglesSecuIsuite.
    /// </summary>
    public class BRIDATOReglesSecurite
    {
        public BRIDATOReglesSecurite()
        {
            
        }

        /// <summary>Contrôle de l'adresse IP des sessions web (SECURITE/CONTROLIP)</summary>
        public bool bControleIp { get; set; }

        /// <summary>Adresses IP autorisées, séparées par des ';' (SECURITE/IP_AUTORISE)</summary>
        public string sIpAutorisees { get; set; }

        /// <summary>Mois d'accès distant ajoutés après la sortie (SECURITE/EXTENSION_ACCES_DISTANT)</summary>
        public int iExtensionAccesDistant { get; set; }


    }
}
