using BRIDATO.DiaClient.Gestion;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Metier.BridatoPaie
{
    /// <summary>
    /// Supervision de la paie des dossiers : l'avancement de paie d'un dossier, ce sont ses valeurs
    /// d'avancement de production (AVCPRODUCTIONADR) sur les codes des familles de type paie
    /// (BRIDATOEnumAvcTypeProduction.PAIE), et leur suivi (AVCPRODUCTIONSUIVI, AVCPRODUCTIONSUIVILOG)
    /// </summary>
    public class BRIDATOMetierPaieSuperviseur
    {
        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetierPaieSuperviseur(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx;
        }

        /// <summary>
        /// Efface l'avancement de paie du dossier ; l'avancement comptable reste. Renvoie le nombre de valeurs effacées.
        /// </summary>
        public int EffacerAvancementDossier(long adrid)
        {
            var p = new System.Collections.Generic.Dictionary<string, object> { { "@adr", adrid }, { "@type", (int)BRIDATOEnumAvcTypeProduction.PAIE } };
            const string valeursPaie = "SELECT a.AVCPRODADR_ID FROM AVCPRODUCTIONADR a JOIN AVCPRODUCTION c ON c.AVCPROD_ID = a.AVCPROD_ID "
                + "JOIN AVCPRODUCTIONFAMILLE f ON f.AVCPRODFAM_CODE = c.AVCPRODFAM_CODE WHERE a.ADR_ID = @adr AND f.AVCPRODFAM_I_TYPE = @type";
            cnx.execute("DELETE l FROM AVCPRODUCTIONSUIVILOG l JOIN AVCPRODUCTIONSUIVI s ON s.AVCPRODSUIVI_ID = l.AVCPRODSUIVI_ID "
                + "WHERE s.AVCPRODADR_ID IN (SELECT * FROM (" + valeursPaie + ") v)", p);
            cnx.execute("DELETE FROM AVCPRODUCTIONSUIVI WHERE AVCPRODADR_ID IN (SELECT * FROM (" + valeursPaie + ") v)", p);
            return cnx.execute("DELETE FROM AVCPRODUCTIONADR WHERE AVCPRODADR_ID IN (SELECT * FROM (" + valeursPaie + ") v)", p);
        }
    }
}
