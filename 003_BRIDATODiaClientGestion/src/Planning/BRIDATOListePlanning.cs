/*
 * Turns a planning filter XML into a SQL condition and a display configuration. chargeListe must
 * run first. It builds the collaborator filter from either a ';'-separated list or a dynamic XML
 * selection, then builds the task filter, reads the confirmed-state choice and fills the
 * configuration. getConditionSQL then appends each non-empty criterion to a base "1" with AND, and
 * getCollabs exposes the resolved collaborator codes. BRIDATOListePlanningCollab resolves the
 * codes: it keeps direct collaborator entries as they are and looks up the other entries in the
 * collaborator table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.XPath;

using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion.Planning
{
    public class BRIDATOListePlanning
    {
        #region ATTRIBUTS
        /// <summary>
        /// filtrecollabs and filtretache are null until chargeListe runs, and getConditionSQL and
        /// getCollabs dereference them without checks.
        /// </summary>
        private BRIDATOListePlanningCollab filtrecollabs;
        private BRIDATOListePlanningTache filtretache;
        public BRIDATOListePlanningConfiguration configuration;
        /// <summary>
        /// Null means no filter on confirmation; chargeListe only assigns it when COMBO_ETAT is
        /// above 1.
        /// </summary>
        private Nullable<bool> btacheconfirme = null;
        private BRIDATOBddCnx cnx;
        #endregion

        #region CONSTRUCTEUR
        public BRIDATOListePlanning(BRIDATOBddCnx cnx)
        {
            this.cnx = cnx;
        }
        #endregion

        #region METHODES
        public void chargeListe(string sxml)
        {
            //on charge les taches depuis le XML
            BRIDATOXml xml = new BRIDATOXml(sxml, false);

            // A non-empty LISTE_COLLAB takes precedence; otherwise LISTE_CODE is handed over as an
            // XML document for dynamic resolution.
            string xmlCollabs = xml.getvalue("RACINE/LISTE_COLLAB", 0); //ancienne version
            if (!string.IsNullOrEmpty(xmlCollabs))
            {
                string[] codes = xmlCollabs.Split(';');
                filtrecollabs = new BRIDATOListePlanningCollab(cnx, codes);
            }
            else //avec le passage  en PREST02 avec les nouveaux critéres dynamique on ne passe pas par la liste ancienne version mais par la nouvelle version xml (choix dynamique)
            {
                xmlCollabs = xml.getvalue("RACINE/LISTE_CODE", 0);
                filtrecollabs = new BRIDATOListePlanningCollab(cnx, xmlCollabs);
            }
            filtretache = new BRIDATOListePlanningTache(cnx, sxml);

            // COMBO_ETAT 0 or 1 leaves btacheconfirme untouched, 2 sets it true, and 3 or more
            // sets it false.
            int itacheconfirme = Convert.ToInt16(xml.getvalue("RACINE/COMBO_ETAT", 0));
            if (itacheconfirme > 1)
            {
                if (itacheconfirme == 2)
                    btacheconfirme = true;
                else
                    btacheconfirme = false;
            }

            configuration = new BRIDATOListePlanningConfiguration();
            configuration.PeriodeaVisualiser = Convert.ToInt16(xml.getvalue("RACINE/TXT_PERIODE", 0));
            configuration.PremierJour = (BRIDATOEnumListePlanning.premierJour)Convert.ToInt16(xml.getvalue("RACINE/SEL_DATE", 0));
            // Start and end hours are read as real numbers and converted with the hour-minute
            // format of BRIDATOHeure.ReelToTimeSpan.
            configuration.HeureDebut = BRIDATOHeure.ReelToTimeSpan(Convert.ToDouble(xml.getvalue("RACINE/TXT_HEURE_DEB", 0)), BRIDATOHeure.FormatDuree._heureminute);
            configuration.HeureFin = BRIDATOHeure.ReelToTimeSpan(Convert.ToDouble(xml.getvalue("RACINE/TXT_HEURE_FIN", 0)), BRIDATOHeure.FormatDuree._heureminute);
        }

        public string getConditionSQL()
        {
            // Starting from "1" lets every criterion be prefixed with " AND " whichever ones are
            // present; with no criteria the result is just "1".
            string sql = "1";

            //gestion des collabs
            string sqlcollabs = filtrecollabs.getConditionSQL();
            if (!string.IsNullOrEmpty(sqlcollabs))
                sql += " AND " + sqlcollabs;

            //gestion des taches
            string sqltaches = filtretache.getConditionSQL();
            if (!string.IsNullOrEmpty(sqltaches))
                sql += " AND " + sqltaches;

            //gestion eventuelle du flag spécifiant si la tache est confirmée
            if (btacheconfirme != null)
                sql += " AND PLANNING.PLA_B_CONFIRME=" + btacheconfirme.Value.ToString();

            return sql;
        }

        public string[] getCollabs()
        {
            // Returns an upper-cased, de-duplicated copy without changing colcodes itself.
            return filtrecollabs.colcodes.Distinct().Select(T => T.ToUpper()).ToArray();
        }
        #endregion

        #region CLASSE IMBRIQUEE
        public class BRIDATOListePlanningConfiguration
        {
            public TimeSpan HeureDebut;
            public TimeSpan HeureFin;
            public BRIDATOEnumListePlanning.premierJour PremierJour;
            public int PeriodeaVisualiser;
        }
        #endregion
    }

    /// <summary>
    /// Holds the collaborator codes the planning is restricted to, either given directly or
    /// resolved from dynamic selection entries.
    /// </summary>
    internal class BRIDATOListePlanningCollab
    {
        #region ATTRIBUTS
        private BRIDATOBddCnx cnx;
        internal List<string> colcodes;
        #endregion

        #region CONSTRUCTEURS
        /// <summary>
        /// Each DOCUMENT/clstCollaborateurSélectionné node must have all eight child elements read
        /// below, because .Value is taken on each SelectSingleNode result.
        /// </summary>
        public BRIDATOListePlanningCollab(BRIDATOBddCnx cnx, string sxml)
        {
            this.cnx = cnx;
            this.colcodes = new List<string>();

            // The string is turned into bytes with Encoding.Default and then parsed, so the XML's
            // own encoding declaration must agree with those bytes.
            XPathDocument xpathxml = new XPathDocument(new System.IO.MemoryStream(System.Text.Encoding.Default.GetBytes(sxml)));
            XPathNodeIterator node = xpathxml.CreateNavigator().Select("DOCUMENT/clstCollaborateurSélectionné");

            List<ListeDynamique> listecollabs = new List<ListeDynamique>();
            while (node.MoveNext())
            {
                ListeDynamique laliste = new ListeDynamique();
                laliste.sCode = node.Current.SelectSingleNode("sCode").Value;
                laliste.sCodeCollaborateur = node.Current.SelectSingleNode("sCodeCollaborateur").Value;
                laliste.sCodeFonction = node.Current.SelectSingleNode("sCodeFonction").Value;
                laliste.sCodeService = node.Current.SelectSingleNode("sCodeService").Value;
                laliste.sCodeSociété = node.Current.SelectSingleNode("sCodeSociété").Value;
                laliste.iType = (BRIDATOEnumListePlanning.type)Convert.ToInt16(node.Current.SelectSingleNode("iType").Value);
                laliste.iTypePrésence = (BRIDATOEnumPresenceCollaborateur)Convert.ToInt16(node.Current.SelectSingleNode("iTypePrésence").Value);
                laliste.sCritèreDeTri = node.Current.SelectSingleNode("sCritèreDeTri").Value;

                // Entries of collaborator type supply their code directly; the other entries are
                // kept and resolved after the loop.
                if (laliste.iType == BRIDATOEnumListePlanning.type._TYPE_COLLABORATEUR)
                    this.colcodes.Add(laliste.sCodeCollaborateur);
                else
                    listecollabs.Add(laliste);
            }

            BRIDATOTableCollab tcollab = new BRIDATOTableCollab(cnx);
            foreach (ListeDynamique liste in listecollabs)
            {
                // Each remaining entry is passed whole to getCollabs, and the codes of the records
                // it returns are added upper-cased.
                BRIDATOEnrCollab[] tabCollab = tcollab.getCollabs(liste);
                if (tabCollab.Length > 0)
                    this.colcodes.AddRange(tabCollab.Select(T => T.sCode.ToUpper()));
            }
        }

        /// <summary>
        /// The codes are copied as given; duplicates and case are only normalized later in
        /// getConditionSQL.
        /// </summary>
        public BRIDATOListePlanningCollab(BRIDATOBddCnx cnx, string[] colcodes)
        {
            this.cnx = cnx;
            this.colcodes = new List<string>();
            this.colcodes.AddRange(colcodes);
        }
        #endregion

        #region METHODES
        public string getConditionSQL()
        {
            BRIDATOTableCollab tcollab = new BRIDATOTableCollab(cnx);
            // The de-duplicated, upper-cased list is stored back into colcodes, so it is
            // normalized for every later use.
            this.colcodes = this.colcodes.Distinct().Select(T => T.ToUpper()).ToList();

            // An empty list returns "", so the caller adds no collaborator criterion at all
            // instead of an empty IN.
            if (this.colcodes.Count == 0)
                return "";

            // construitConditionIn receives the normalized codes and the PLANNING_COLLAB.COL_CODE
            // column and returns the resulting SQL fragment.
            string sql = tcollab.outilSQL.construitConditionIn(this.colcodes.ToArray(), "PLANNING_COLLAB.COL_CODE");
            return sql;
        }
        #endregion

        #region CLASSE INTERNE
        /// <summary>
        /// Holds one selection entry from the dynamic XML; this class itself only reads iType and
        /// sCodeCollaborateur, and the other fields are left for BRIDATOTableCollab.getCollabs.
        /// </summary>
        internal class ListeDynamique
        {
            public string sCode;
            public string sCodeCollaborateur;
            public string sCodeFonction;
            public string sCodeService;
            public string sCodeSociété;
            public BRIDATOEnumListePlanning.type iType;
            public BRIDATOEnumPresenceCollaborateur iTypePrésence;
            public string sCritèreDeTri;
        }
        #endregion
    }
}
