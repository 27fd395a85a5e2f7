/*
 * Builds the list of portal tiles. Catalogue reads the standard tiles from the attributes on the
 * public static fields of BRIDATOEnumTuile, filtered by licence options, and Personnalisees loads
 * the firm's custom tiles from WEB_TUILES. Ordonner sorts the combined list by the TUILES/ORDRE
 * web parameter. Both public methods rebuild the catalogue on each call, and they return nothing,
 * custom tiles included, when the licence lacks the iSuiteExpert option. The authorised variant
 * also drops standard tiles that the connected collaborator's function or button security blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using BRIDATO.DiaClient.Gestion.Securite;
using BRIDATO.DiaClient.Gestion.Tuiles.Attribut;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Une tuile (module) du portail iSuiteExpert : une tuile standard (BRIDATOEnumTuile) ou une tuile
    /// personnalisée du cabinet (WEB_TUILES, option inférieure à -2000)
    /// </summary>
    public class BRIDATOTuile
    {
        public int iOption { get; set; }
        public string sCode { get; set; } = "";
        public string sLibelle { get; set; } = "";
        public string sDescription { get; set; } = "";
        public string sGroupe { get; set; } = "";
        public string sUrl { get; set; } = "";
        public bool bPersonnalisee { get; set; }
        public bool bDossier { get; set; }
    }

    /// <summary>
    /// Tuiles du portail ouvertes par la licence du cabinet (option iSuiteExpert, et GED / i-Dépôt pour leurs
    /// tuiles), dans l'ordre du paramètre web TUILES/ORDRE puis de BRIDATOEnumTuile
    /// </summary>
    public class BRIDATOMetierTuiles
    {
        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetierTuiles(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx;
        }

        /// <summary>
        /// Keeps each standard tile with its attribute, so the security filter can still read the
        /// function and button codes after the tile is built.
        /// </summary>
        private sealed class Standard
        {
            public BRIDATOTuile tuile;
            public BRIDATOAttributTuile attribut;
        }

        private List<Standard> Catalogue()
        {
            List<Standard> liste = new List<Standard>();
            // Uses the licence already held by the connection, or else reads one for this
            // connection.
            BRIDATOLicenceDia licence = cnx.Licence ?? new BRIDATOLicenceDia(cnx);
            if (!licence.isOptionDisponible(BRIDATOEnumOption._OPTION_SUITEEXPERT))
                return liste;
            // Every public static field of the enum is a candidate. Fields without
            // BRIDATOAttributTuile are skipped, and i-Dépôt and GED tiles also need their own
            // licence option.
            foreach (FieldInfo champ in typeof(BRIDATOEnumTuile).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                BRIDATOAttributTuile attribut = champ.GetCustomAttribute<BRIDATOAttributTuile>();
                if (attribut == null)
                    continue;
                if (attribut.EnumOption == BRIDATOEnumOptionWeb._OPTION_IDEPOT && !licence.isOptionDisponible(BRIDATOEnumOption._Option_PANIERE))
                    continue;
                if (attribut.EnumOption == BRIDATOEnumOptionWeb._OPTION_IGED && !licence.isOptionDisponible(BRIDATOEnumOption._Option_GED))
                    continue;
                // Code and label are both the field name; iOption holds the attribute's web
                // option, which Ordonner matches against the order parameter.
                liste.Add(new Standard
                {
                    attribut = attribut,
                    tuile = new BRIDATOTuile
                    {
                        iOption = (int)attribut.EnumOption,
                        sCode = champ.Name,
                        sLibelle = champ.Name,
                        sDescription = attribut.Description,
                        sGroupe = attribut.TuileGroupe.ToString()
                    }
                });
            }
            return liste;
        }

        private BRIDATOTuile[] Personnalisees()
        {
            BRIDATOTableWeb_tuiles table = new BRIDATOTableWeb_tuiles(cnx);
            // Only options below -2000 are custom tiles, and they are read in descending option
            // order.
            table.SQLSelectEnregistrements("WTUI_I_OPTION < -2000", "WTUI_I_OPTION DESC");
            // The code comes from the option: -2005 gives _OPTION_TUILEPERSO_5. Every custom tile
            // goes to the AutresAcces group.
            return table.enregistrements.Select(t => new BRIDATOTuile
            {
                iOption = t.iOption,
                sCode = "_OPTION_TUILEPERSO_" + Math.Abs(t.iOption + 2000),
                sLibelle = t.sNom,
                sDescription = t.sDesc,
                sUrl = t.sUrl,
                bDossier = t.bDossier,
                bPersonnalisee = true,
                sGroupe = "AutresAcces"
            }).ToArray();
        }

        private BRIDATOTuile[] Ordonner(IEnumerable<BRIDATOTuile> tuiles)
        {
            // ORDRE is a ;-separated list of option numbers, and each number's position is the
            // order of its first appearance. Non-numbers and repeats are ignored: "12;5;12" puts
            // 12 at position 0 and 5 at position 1.
            Dictionary<int, int> ordre = new Dictionary<int, int>();
            string param = cnx.parametresWeb.getParam("TUILES", "ORDRE", false) ?? "";
            foreach (string s in param.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                if (int.TryParse(s.Trim(), out int op) && !ordre.ContainsKey(op))
                    ordre.Add(op, ordre.Count);
            // Tiles missing from the parameter sort after all listed ones. The original index
            // breaks ties, so they keep their input order, with standard tiles before custom ones.
            return tuiles.Select((t, i) => new { t, i })
                .OrderBy(x => ordre.TryGetValue(x.t.iOption, out int p) ? p : int.MaxValue)
                .ThenBy(x => x.i)
                .Select(x => x.t).ToArray();
        }

        /// <summary>
        /// Toutes les tuiles que la licence ouvre, plus les tuiles personnalisées
        /// </summary>
        public BRIDATOTuile[] RecupererTuiles()
        {
            List<Standard> catalogue = Catalogue();
            // An empty catalogue, from a missing iSuiteExpert option or no attributed field, also
            // hides the custom tiles.
            if (catalogue.Count == 0)
                return new BRIDATOTuile[0];
            return Ordonner(catalogue.Select(s => s.tuile).Concat(Personnalisees()));
        }

        /// <summary>
        /// Les tuiles de RecupererTuiles dont la fonction et le bouton de sécurité ne sont pas interdits au
        /// collaborateur connecté (les tuiles personnalisées n'ont pas de sécurité)
        /// </summary>
        public BRIDATOTuile[] RecupererTuilesAutoriseesDuCollaborateur()
        {
            List<Standard> catalogue = Catalogue();
            if (catalogue.Count == 0)
                return new BRIDATOTuile[0];
            BRIDATOSecurite securite = cnx.Securite;
            // A standard tile passes when each of its function and button codes is AUCUN or is not
            // secured for the collaborator. Custom tiles are appended without any check.
            IEnumerable<BRIDATOTuile> autorisees = catalogue
                .Where(s => s.attribut.SecuriteFonction == (int)BRIDATOEnumSecuriteFct.AUCUN || !securite.isSecurise((BRIDATOEnumSecuriteFct)s.attribut.SecuriteFonction))
                .Where(s => s.attribut.SecuriteBouton == (int)BRIDATOEnumSecuriteBtn.AUCUN || !securite.isSecurise((BRIDATOEnumSecuriteBtn)s.attribut.SecuriteBouton))
                .Select(s => s.tuile);
            return Ordonner(autorisees.Concat(Personnalisees()));
        }
    }
}
