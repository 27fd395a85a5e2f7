using BRIDATO.DiaClient.Gestion.Consommation.Enum;

namespace BRIDATO.DiaClient.Gestion.Consommation.Filtre
{
    /// <summary>
    /// Permet de restreindre les consommations par divers critères.
    /// </summary>
    public class BRIDATOConsommationFiltre
    {
        /// <summary>
        /// Modules/types des consommations à restreindre.
        /// </summary>
        public BRIDATOEnumTypeConsommation[] Modules { get; set; }

        /// <summary>
        /// Collaborateurs concernés par la consommation.
        /// </summary>
        public string[] Collabs { get; set; }

        /// <summary>
        /// Année à laquelle commencer la restriction.
        /// </summary>
        public int? AnneeDebut { get; set; }

        /// <summary>
        /// Mois à partir duquel commencer la restriction.
        /// </summary>
        public int? MoisDebut { get; set; }

        /// <summary>
        /// Année à laquelle finir la restriction.
        /// </summary>
        public int? AnneeFin { get; set; }

        /// <summary>
        /// Mois auquel finir la restriction.
        /// </summary>
        public int? MoisFin { get; set; }
    }
}
