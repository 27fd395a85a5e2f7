using System.Collections.Generic;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Log;

namespace BRIDATO.DiaClient.Metier
{
    public partial class BRIDATOMetierDossier
    {
        /// <summary>
        /// Le dossier de code donné visible du collaborateur connecté, null s'il n'existe pas ; bTraceAcces :
        /// l'accès est écrit au journal
        /// </summary>
        public BRIDATOEnrAdresse getDossier(string code, bool bTraceAcces = false)
        {
            if (string.IsNullOrWhiteSpace(code))
                return null;
            BRIDATOEnrAdresse dossier = new BRIDATOTableAdresse(cnx).getDossier(code.Trim(), true);
            if (bTraceAcces && dossier != null)
                BRIDATOLog.Log(BRIDATOEnumLogMetier.Log_Info, $"Accès au dossier {dossier.sCode} ({dossier.idId}) par {cnx.collabEnCours?.sCode}");
            return dossier;
        }

        /// <summary>
        /// Le dossier identifié, visible du collaborateur connecté ; null s'il n'existe pas
        /// </summary>
        public BRIDATOEnrAdresse getDossier(long adrid)
        {
            return getDossier(adrid, true);
        }

        /// <summary>
        /// Dossier "à vie" (AVAC) : ADR_I_AVAC = 1, ou 0 (hérité) quand son cabinet (SOC_I_AVAC) l'est
        /// </summary>
        public bool IsDossierAVAC(BRIDATOEnrAdresse adresse)
        {
            if (adresse == null)
                return false;
            Dictionary<long, bool> avac = new BRIDATOTableAdresse(cnx).RecupererDossierAvac(new[] { adresse.idId });
            return avac.TryGetValue(adresse.idId, out bool b) && b;
        }
    }
}
