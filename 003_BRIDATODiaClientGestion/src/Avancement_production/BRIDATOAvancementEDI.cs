using BRIDATO.SQL;
using BRIDATO.Util;
using System;

namespace BRIDATO.DiaClient.Gestion.Avancement_production
{
    /// <summary>
    /// One production process (EDI) of a dossier, with its planned date and its realization date
    /// when it exists.
    /// </summary>
    public class BRIDATOAvancementEDI
    {
        /// <summary>
        /// Code du process.
        /// </summary>
        public string CodeEDI { get; set; }
        /// <summary>
        /// Libellé du process.
        /// </summary>
        public string Libelle { get; set; }
        /// <summary>
        /// Code du dossier.
        /// </summary>
        public long CodeDossier { get; set; }
        /// <summary>
        /// Identifiant du process.
        /// </summary>
        public int ProdId { get; set; }
        /// <summary>
        /// Identifiant du contrôle défaut du process.
        /// </summary>
        public int ProdAdrId { get; set; }
        /// <summary>
        /// Date prévue de la génération du process.
        /// </summary>
        public DateTime DatePrevue { get; set; }
        /// <summary>
        /// Date de réalisation du process.
        /// </summary>
        public DateTime? DateRealisation { get; set; }
        /// <summary>
        /// Statut du process.
        /// </summary>
        public int Statut { get; set; }
        /// <summary>
        /// Numéro INFENT.
        /// </summary>
        public string NumeroInfent { get; set; }
    }
}
