/*
 * Exposes values per folder and per code from a BRIDATOMetierAvcproduction object, read for an
 * accounting period, a payroll period or a filter, for one folder or several. All queries go
 * through one business object built on the inherited connection. If that object was never built,
 * the queries return null and saving returns false. Each query result passes through
 * nettoieTableaudeZero, which turns empty nested arrays into null and adds a sorted list of code
 * families, each holding its distinct codes.
 */
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ProxyWdl
{
    #region Class ProxyAVC
    public class ProxyAVC : ProxyMetier
    {
        #region Variables
        /// <summary>
        /// Stays null when the credential constructor fails to connect, and every public method
        /// checks it before doing anything.
        /// </summary>
        private BRIDATOMetierAvcproduction _metierAvc;
        #endregion

        #region constructeur
        public ProxyAVC(ProxyCnx proxyCnx) : base(proxyCnx)
        {
            InitProxy();
        }

        /// <summary>
        /// If Connect fails, the method returns before InitProxy and _metierAvc stays null, so the
        /// instance answers queries with null instead of throwing.
        /// </summary>
        public ProxyAVC(string psUser, string psPass, string psServeur, string psBase)
        {
            if (!Connect(psUser, psPass, psServeur, psBase))
                return;
            InitProxy();
        }
        #endregion

        #region functions private
        private void InitProxy()
        {
            _metierAvc = new BRIDATOMetierAvcproduction(cnx);
        }
        #endregion

        /// <summary>
        /// The date bounds are passed on unchanged as strings. Any exception from the query or the
        /// reshaping reaches the caller, unlike in the single-folder variants.
        /// </summary>
        public AvcRetour recupValeursPeriodeCompta(String debut, String fin, long[] tabadrid)
        {
            if (_metierAvc == null)
                return null;

            return nettoieTableaudeZero(_metierAvc.recupValeursPeriodeCompta(debut, fin, tabadrid));
        }

        public AvcRetour recupValeursPeriode(BRIDATOAvcFiltre filtre)
        {
            if (_metierAvc == null)
                return null;

            return nettoieTableaudeZero(_metierAvc.recupValeursPeriode(filtre));
        }

        public AvcRetour recupValeursPeriodePaie(String debut, String fin, long[] tabadrid)
        {
            if (_metierAvc == null)
                return null;

            return nettoieTableaudeZero(_metierAvc.recupValeursPeriodePaie(debut, fin, tabadrid));
        }

        /// <summary>
        /// Wraps the one folder id in a one-element array so it can reuse the multi-folder payroll
        /// query. Any failure, including one during reshaping, is shown in a message box with the
        /// full exception text and then reported as null.
        /// </summary>
        public AvcRetour recupValeursPeriodePaie1Dossier(String debut, String fin, long adrid)
        {
            if (_metierAvc == null)
                return null;

            long[] tabadrid = new long[] { adrid };

            try
            {
                return nettoieTableaudeZero(_metierAvc.recupValeursPeriodePaie(debut, fin, tabadrid));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return null;
            }
        }

        public AvcRetour recupValeursPeriodeCompta1Dossier(String debut, String fin, long adrid)
        {
            if (_metierAvc == null)
                return null;

            long[] tabadrid = new long[] { adrid };

            try
            {
                return nettoieTableaudeZero(_metierAvc.recupValeursPeriodeCompta(debut, fin, tabadrid));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Works in two passes. First it walks folders, nic entries, codes and journals, and
        /// replaces each empty array it meets with null in place. Because Regroupement refers to
        /// the same array and objects, the caller sees the cleaned data. During this walk it
        /// collects every code record, duplicates included. Second, it groups those records by
        /// family code, keeps one record per code and sorts both levels.
        /// </summary>
        private AvcRetour nettoieTableaudeZero(BRIDATOMetierAvcproduction.RegroupDossier[] tabdossier)
        {
            AvcRetour ret = new AvcRetour() { Regroupement = tabdossier };

            List<BRIDATOEnrAvcproduction> lstallcode = new List<BRIDATOEnrAvcproduction>();
            foreach (var unregroup in tabdossier)
            {
                if (unregroup.totaux != null && unregroup.totaux.Length == 0)
                    unregroup.totaux = null;
                if (unregroup.tabnic == null)
                    continue;

                if (unregroup.tabnic.Length == 0 )
                {
                    unregroup.tabnic = null;
                    continue;
                }

                // Entries whose tabcode is already null are skipped. An empty tabcode is set to
                // null and contributes no codes.
                foreach (var tabnic in unregroup.tabnic.Where(x => x.tabcode != null))
                {
                    if (tabnic.tabcode.Length == 0)
                    {
                        tabnic.tabcode = null;
                        continue;
                    }

                    foreach (var tabcode in tabnic.tabcode)
                    {
                        lstallcode.Add(tabcode.Code);

                        if (tabcode.tabjournal == null)
                            continue;

                        if (tabcode.tabjournal.Length == 0)
                        {
                            tabcode.tabjournal = null;
                            continue;
                        }

                        foreach (var tabjournal in tabcode.tabjournal.Where( x => x.tabvaleur != null))
                        {
                            if (tabjournal.tabvaleur.Length == 0)
                                tabjournal.tabvaleur = null;
                        }
                    }
                }
            }

            // Example: collected codes A2 and A1 of family F1, then B1 of family F2, then A2 again
            // give F1 with [A1, A2] and F2 with [B1]. The second A2 is dropped because its code is
            // already present.
            Dictionary<string, Avcfamille> dicFamille= new Dictionary<string, Avcfamille>();
            foreach (var unCode in lstallcode)
            {
                Avcfamille unegestionfamille;
                if (!dicFamille.ContainsKey(unCode.oAvcproductionfamille.sCode))
                {
                    unegestionfamille = new Avcfamille();
                    unegestionfamille.famille = unCode.oAvcproductionfamille;
                    dicFamille.Add(unCode.oAvcproductionfamille.sCode, unegestionfamille);
                }
                else
                {
                    unegestionfamille = dicFamille[unCode.oAvcproductionfamille.sCode];
                }

                Dictionary<string, BRIDATOEnrAvcproduction> dicCodes = new Dictionary<string, BRIDATOEnrAvcproduction>();
                if (unegestionfamille.codes == null)
                {
                    unegestionfamille.codes = new BRIDATOEnrAvcproduction[] { };
                }                

                // The dictionary is rebuilt from the codes array for each record. Its keys stay
                // unique because a code is only added when absent, so ToDictionary never meets a
                // duplicate key.
                dicCodes = unegestionfamille.codes.ToDictionary(T => T.sCode);
                if (!dicCodes.ContainsKey(unCode.sCode))
                {
                    dicCodes.Add(unCode.sCode, unCode); 
                }

                //Trie par ordre des codes;
                unegestionfamille.codes = dicCodes.Values.OrderBy(T => T.sCode).ToArray(); 
            }

            ret.tabfamilles = dicFamille.Values.OrderBy(T => T.famille.sCode).ToArray();
            // When no code was collected at all, for example because no folder has a non-empty
            // tabnic, the result holds null rather than an empty array.
            if (ret.tabfamilles.Length == 0)
                ret.tabfamilles = null;

            return ret;
        }

        public BRIDATOEnrAvcproduction[] recupCodesComplet()
        {
            if (_metierAvc == null)
                return null;
            return _metierAvc.recupCodesProd();
        }

        public bool SauvegardeEnregistrements(BRIDATOEnrAvcproductionadr[] tabvaleurs)
        {
            if (_metierAvc == null)
                return false;

            // Success means only that the business call returned a non-null value. What that value
            // contains is not checked.
            return _metierAvc.sauvegardeValeurs(tabvaleurs) != null ? true : false;
        }


        /// <summary>
        /// One family record, with the distinct code records found under it in a result, sorted by
        /// code.
        /// </summary>
        public class Avcfamille
        {            
            public BRIDATOEnrAvcproductionfamille famille;
            public BRIDATOEnrAvcproduction[] codes;

        }
        public class AvcRetour
        {
            public BRIDATOMetierAvcproduction.RegroupDossier[] Regroupement;
            public Avcfamille[] tabfamilles;

        }
    }


    #endregion
}
