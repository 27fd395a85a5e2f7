using System;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Saisies de temps (table TEMPS) et leur valorisation
    /// </summary>
    public class BRIDATOMetierTemps
    {
        private readonly BRIDATOBddDiaClientCnx connexion;

        private BRIDATOBddDiaClientCnx cnx => connexion ?? throw new BRIDATOException("La connexion n'est pas ouverte");

        public BRIDATOMetierTemps(BRIDATOBddDiaClientCnx cnx)
        {
            this.connexion = cnx;
        }

        /// <summary>
        /// Valorise un temps et l'enregistre : la base est la durée pour une prestation à l'unité de temps (ou sans
        /// unité quand une durée est saisie), la quantité sinon ; prix de revient du collaborateur (TARIF_PRC le plus
        /// récent à la date du temps) et prix de vente de la grille (TARIF_PVTC en vigueur à la date, dont chaque
        /// critère renseigné, collaborateur, dossier, mission, prestation, exercice, tarif du dossier, est celui du
        /// temps ; le niveau le plus haut, puis la date la plus récente, l'emporte ; un critère de famille de
        /// collaborateurs ou de code de mission n'est pas connu ici et écarte la ligne). Un temps déjà facturé ou
        /// passé en brouillard garde sa valeur. Exception si le temps ou sa prestation n'existe pas.
        /// </summary>
        public BRIDATOEnrTemps Valoriser(long tempsId)
        {
            BRIDATOTableTemps tableTemps = new BRIDATOTableTemps(cnx);
            BRIDATOEnrTemps temps = tableTemps.SelectUnEnregistrement(tempsId)
                ?? throw new BRIDATOException("Le temps n° " + tempsId + " n'existe pas");
            if (temps.idLfact != 0 || temps.idBrou != 0 || temps.idLbrou != 0 || temps.rFacture != 0)
                return temps;
            if (string.IsNullOrEmpty(temps.sPrestCode))
                throw new BRIDATOException("Le temps n° " + tempsId + " n'a pas de prestation");
            BRIDATOEnrPrestation prestation = new BRIDATOTablePrestation(cnx).SelectUnEnregistrement(temps.sPrestCode)
                ?? throw new BRIDATOException("La prestation " + temps.sPrestCode + " n'existe pas");

            BRIDATOEnumPrestationUnite unite = (BRIDATOEnumPrestationUnite)prestation.iUnite;
            decimal baseValeur = unite == BRIDATOEnumPrestationUnite.Temps || (unite == BRIDATOEnumPrestationUnite.Aucune && temps.rDuree != 0)
                ? (decimal)temps.rDuree : temps.rQte;

            string date = temps.dDate ?? "";

            BRIDATOTableTarif_prc tablePrc = new BRIDATOTableTarif_prc(cnx);
            tablePrc.SQLSelectEnregistrements(new[] { new BRIDATOEnrTarif_prc { sCol = temps.sColCode } });
            BRIDATOEnrTarif_prc prc = tablePrc.enregistrements
                .Where(t => t.sCol == temps.sColCode && string.CompareOrdinal(t.dDate ?? "", date) <= 0)
                .OrderByDescending(t => t.dDate ?? "", StringComparer.Ordinal).ThenByDescending(t => t.idId)
                .FirstOrDefault();

            string tarifDossier = temps.idAdr == 0 ? "" : new BRIDATOTableAdresse(cnx).SelectUnEnregistrement(temps.idAdr)?.sTarifCode ?? "";
            BRIDATOTableTarif_pvtc tablePv = new BRIDATOTableTarif_pvtc(cnx);
            tablePv.recupAll();
            BRIDATOEnrTarif_pvtc pv = tablePv.enregistrements
                .Where(t => string.CompareOrdinal(t.dDate ?? "", date) <= 0
                    && string.IsNullOrEmpty(t.sFamcolCode) && string.IsNullOrEmpty(t.sMissCode)
                    && (string.IsNullOrEmpty(t.sColCode) || t.sColCode == temps.sColCode)
                    && (t.idAdr == 0 || t.idAdr == temps.idAdr)
                    && (t.idMiss == 0 || t.idMiss == temps.idMiss)
                    && (string.IsNullOrEmpty(t.sPrestCode) || t.sPrestCode == temps.sPrestCode)
                    && (string.IsNullOrEmpty(t.sExoCode) || t.sExoCode == temps.sExoCode)
                    && (string.IsNullOrEmpty(t.sTarifCode) || t.sTarifCode == tarifDossier))
                .OrderByDescending(t => t.iIniveau).ThenByDescending(t => t.dDate ?? "", StringComparer.Ordinal).ThenByDescending(t => t.idId)
                .FirstOrDefault();

            temps.rPuPrc = prc?.rPrc ?? 0;
            temps.rPrc = Math.Round(baseValeur * temps.rPuPrc, 2, MidpointRounding.AwayFromZero);
            temps.rPuPrv = pv?.rM ?? 0;
            temps.rPrv = Math.Round(baseValeur * temps.rPuPrv, 2, MidpointRounding.AwayFromZero);
            return tableTemps.SauvegardeEnregistrement(temps);
        }
    }
}
