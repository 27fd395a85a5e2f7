using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Avancement de production : valeurs des codes de production par dossier et par mois (AVCPRODUCTIONADR),
    /// codes (AVCPRODUCTION) et leurs familles (AVCPRODUCTIONFAMILLE). Les valeurs d'un dossier sont regroupées
    /// par premier regroupement (établissement, sRegroup), puis par code, puis par second regroupement
    /// (journal, sRegroup2).
    /// </summary>
    public class BRIDATOMetierAvcproduction
    {
        /// <summary>Valeurs d'un dossier</summary>
        public class RegroupDossier
        {
            public long idAdr;
            /// <summary>Total de chaque code et de chaque mois, tous regroupements confondus</summary>
            public Total[] totaux;
            /// <summary>Valeurs par premier regroupement (établissement ; "" sans regroupement)</summary>
            public Nic[] tabnic;
        }

        /// <summary>Total des valeurs réalisées d'un code sur un mois</summary>
        public class Total
        {
            public BRIDATOEnrAvcproduction Code;
            public string sAaaamm;
            public decimal rReal;
        }

        /// <summary>Valeurs d'un premier regroupement, par code (ordre des familles puis des codes)</summary>
        public class Nic
        {
            public string sRegroup;
            public CodeValeurs[] tabcode;
        }

        /// <summary>Valeurs d'un code, par second regroupement</summary>
        public class CodeValeurs
        {
            public BRIDATOEnrAvcproduction Code;
            public Journal[] tabjournal;
        }

        /// <summary>Valeurs d'un second regroupement (journal ; "" sans regroupement), par mois</summary>
        public class Journal
        {
            public string sRegroup2;
            public BRIDATOEnrAvcproductionadr[] tabvaleur;
        }

        private readonly BRIDATOBddDiaClientCnx connexion;

        private BRIDATOBddDiaClientCnx cnx => connexion ?? throw new BRIDATOException("La connexion n'est pas ouverte");

        public BRIDATOMetierAvcproduction(BRIDATOBddDiaClientCnx cnx)
        {
            this.connexion = cnx;
        }

        /// <summary>
        /// Valeurs de la comptabilité des dossiers donnés entre deux dates (AAAAMMJJ ou AAAAMM), complétées des lignes
        /// à remplir
        /// </summary>
        public RegroupDossier[] recupValeursPeriodeCompta(string debut, string fin, long[] tabadrid)
        {
            return recupValeursPeriode(Filtre(debut, fin, tabadrid, BRIDATOEnumAvcTypeProduction.COMPTA));
        }

        /// <summary>
        /// Valeurs de la paie des dossiers donnés entre deux dates (AAAAMMJJ ou AAAAMM), avec les lignes annuelles
        /// (mois "00") des années commencées dans la période
        /// </summary>
        public RegroupDossier[] recupValeursPeriodePaie(string debut, string fin, long[] tabadrid)
        {
            return recupValeursPeriode(Filtre(debut, fin, tabadrid, BRIDATOEnumAvcTypeProduction.PAIE));
        }

        /// <summary>
        /// Valeurs du filtre, complétées des lignes vides des codes à afficher (pour chaque dossier et chaque mois),
        /// regroupées par dossier (ordre de filtre.tabadrid, sinon des identifiants)
        /// </summary>
        public RegroupDossier[] recupValeursPeriode(BRIDATOAvcFiltre filtre)
        {
            if (filtre == null)
                throw new BRIDATOException("Aucun filtre de valeurs");
            BRIDATOTableAvcproductionadr table = new BRIDATOTableAvcproductionadr(cnx);
            BRIDATOEnrAvcproductionadr[] lues = table.RecupererValeurs(filtre);
            if (filtre.tabadrid == null)
                filtre.tabadrid = lues.Select(v => v.idAdr).Distinct().OrderBy(id => id).ToArray();
            // les lignes à remplir ajoutées suivent aussi la famille et le code du filtre
            BRIDATOEnrAvcproductionadr[] valeurs = table.CompleteCodeManquants(lues, filtre)
                .Where(v => (string.IsNullOrEmpty(filtre.codeFamille) || v.oAvcproduction.oAvcproductionfamille?.sCode == filtre.codeFamille)
                         && (string.IsNullOrEmpty(filtre.codeProd) || v.oAvcproduction.sCode == filtre.codeProd))
                .ToArray();

            List<RegroupDossier> dossiers = new List<RegroupDossier>();
            foreach (long adrid in filtre.tabadrid.Distinct())
            {
                BRIDATOEnrAvcproductionadr[] duDossier = valeurs.Where(v => v.idAdr == adrid).ToArray();
                RegroupDossier dossier = new RegroupDossier { idAdr = adrid };
                dossier.totaux = duDossier
                    .GroupBy(v => (v.oAvcproduction.sCode, v.sAaaamm))
                    .Select(g => new Total { Code = g.First().oAvcproduction, sAaaamm = g.Key.sAaaamm, rReal = g.Sum(v => v.rReal) })
                    .OrderBy(t => OrdreCode(t.Code)).ThenBy(t => t.Code.sCode).ThenBy(t => t.sAaaamm, StringComparer.Ordinal)
                    .ToArray();
                dossier.tabnic = duDossier
                    .GroupBy(v => v.sRegroup ?? "")
                    .OrderBy(g => g.Key, StringComparer.Ordinal)
                    .Select(nic => new Nic
                    {
                        sRegroup = nic.Key,
                        tabcode = nic.GroupBy(v => v.oAvcproduction.sCode)
                            .OrderBy(c => OrdreCode(c.First().oAvcproduction)).ThenBy(c => c.Key, StringComparer.Ordinal)
                            .Select(c => new CodeValeurs
                            {
                                Code = c.First().oAvcproduction,
                                tabjournal = c.GroupBy(v => v.sRegroup2 ?? "")
                                    .OrderBy(j => j.Key, StringComparer.Ordinal)
                                    .Select(j => new Journal { sRegroup2 = j.Key, tabvaleur = j.OrderBy(v => v.sAaaamm, StringComparer.Ordinal).ToArray() })
                                    .ToArray()
                            }).ToArray()
                    }).ToArray();
                dossiers.Add(dossier);
            }
            return dossiers.ToArray();
        }

        /// <summary>
        /// Tous les codes de production avec leur famille, dans l'ordre des familles puis des codes
        /// </summary>
        public BRIDATOEnrAvcproduction[] recupCodesProd()
        {
            BRIDATOTableAvcproduction table = new BRIDATOTableAvcproduction(cnx);
            table.SQLSelectEnregistrements("", "AVCPRODFAM_I_ORDRE, AVCPROD_I_ORDRE, AVCPROD_CODE");
            return table.recupCodes();
        }

        /// <summary>
        /// Enregistre les valeurs : une valeur déjà en base (même identifiant, ou même dossier, code, mois et
        /// regroupements) est mise à jour, une autre est créée. Le code est désigné par son identifiant ou son code.
        /// Renvoie les valeurs enregistrées ; exception pour un code inconnu
        /// </summary>
        public object sauvegardeValeurs(BRIDATOEnrAvcproductionadr[] valeurs)
        {
            if (valeurs == null)
                throw new BRIDATOException("Aucune valeur à enregistrer");
            BRIDATOTableAvcproductionadr table = new BRIDATOTableAvcproductionadr(cnx);
            BRIDATOEnrAvcproductionadr[] enregistrees = new BRIDATOEnrAvcproductionadr[valeurs.Length];
            for (int i = 0; i < valeurs.Length; i++)
            {
                BRIDATOEnrAvcproductionadr v = valeurs[i];
                v.oAvcproduction = CodeEnBase(v.oAvcproduction);
                if (v.gestionEnr != null && v.gestionEnr.bFromBDD)
                {
                    enregistrees[i] = table.SauvegardeEnregistrement(v);
                    continue;
                }
                BRIDATOEnrAvcproductionadr existante = v.idId > 0 ? table.SelectUnEnregistrement(v.idId) : Existante(table, v);
                if (existante == null)
                {
                    enregistrees[i] = table.SauvegardeEnregistrement(v);
                    continue;
                }
                existante.oAvcproduction = v.oAvcproduction;
                existante.idAdr = v.idAdr;
                existante.sAaaamm = v.sAaaamm;
                existante.sRegroup = v.sRegroup;
                existante.sRegroup2 = v.sRegroup2;
                existante.rReal = v.rReal;
                existante.rRealForce = v.rRealForce;
                existante.dDateRealForce = v.dDateRealForce;
                existante.dDateReal = v.dDateReal;
                existante.dDatePrev = v.dDatePrev;
                existante.sColCodeValid = v.sColCodeValid;
                existante.dDateValid = v.dDateValid;
                existante.dDateSynchro = v.dDateSynchro;
                existante.sColCodeSynchro = v.sColCodeSynchro;
                existante.bForce = v.bForce;
                existante.idBrou = v.idBrou;
                existante.iEtat = v.iEtat;
                existante.idLbrou = v.idLbrou;
                enregistrees[i] = table.SauvegardeEnregistrement(existante);
                v.idId = existante.idId;
            }
            return enregistrees;
        }

        private static BRIDATOAvcFiltre Filtre(string debut, string fin, long[] tabadrid, BRIDATOEnumAvcTypeProduction type)
        {
            BRIDATOAvcFiltre filtre = new BRIDATOAvcFiltre { debut = Date(debut), fin = Date(fin), tabadrid = tabadrid, type = type };
            // paie : l'intervalle des mois laisse de côté les lignes annuelles (mois "00"), que les périodes listent
            if (type == BRIDATOEnumAvcTypeProduction.PAIE)
                filtre.Periodes = filtre.RecupererToutesLesPeriodes();
            return filtre;
        }

        /// <summary>
        /// Date d'une chaîne AAAAMMJJ ou AAAAMM (premier du mois)
        /// </summary>
        private static DateTime Date(string s)
        {
            string chiffres = new string((s ?? "").Where(char.IsDigit).ToArray());
            if (chiffres.Length == 6)
                chiffres += "01";
            if (chiffres.Length != 8 || !DateTime.TryParseExact(chiffres, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                throw new BRIDATOException("Date de période invalide : " + s);
            return new DateTime(date.Year, date.Month, 1);
        }

        private static long OrdreCode(BRIDATOEnrAvcproduction code)
        {
            return (code.oAvcproductionfamille?.iOrdre ?? 0) * 100000L + code.iOrdre;
        }

        /// <summary>
        /// Le code de production en base désigné par l'identifiant ou, à défaut, par le code
        /// </summary>
        private BRIDATOEnrAvcproduction CodeEnBase(BRIDATOEnrAvcproduction code)
        {
            if (code == null)
                throw new BRIDATOException("Valeur sans code de production");
            BRIDATOTableAvcproduction table = new BRIDATOTableAvcproduction(cnx);
            BRIDATOEnrAvcproduction lu = code.idId > 0 ? table.SelectUnEnregistrement(code.idId) : null;
            if (lu == null && !string.IsNullOrEmpty(code.sCode))
            {
                table.SQLSelectEnregistrements(new[] { new BRIDATOEnrAvcproduction { sCode = code.sCode } });
                lu = table.PremierEnregistrementOuNull();
            }
            return lu ?? throw new BRIDATOException("Code de production inconnu : " + (string.IsNullOrEmpty(code.sCode) ? code.idId.ToString() : code.sCode));
        }

        /// <summary>
        /// La valeur en base du même dossier, code, mois et regroupements, ou null
        /// </summary>
        private static BRIDATOEnrAvcproductionadr Existante(BRIDATOTableAvcproductionadr table, BRIDATOEnrAvcproductionadr v)
        {
            table.SQLSelectEnregistrements(new[] { new BRIDATOEnrAvcproductionadr { idAdr = v.idAdr, sAaaamm = v.sAaaamm } });
            return table.enregistrements.FirstOrDefault(e => e.idAdr == v.idAdr && e.sAaaamm == v.sAaaamm
                && e.oAvcproduction != null && e.oAvcproduction.idId == v.oAvcproduction.idId
                && (e.sRegroup ?? "") == (v.sRegroup ?? "") && (e.sRegroup2 ?? "") == (v.sRegroup2 ?? ""));
        }
    }
}
