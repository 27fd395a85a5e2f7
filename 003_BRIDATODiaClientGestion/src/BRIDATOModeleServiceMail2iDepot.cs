/*
 * Two plain data holders: one describes a mail service and the other a document-management
 * service. Both report running state, instance, server, IP, version and last-update text, and the
 * second adds feature switches and an acquisition sub-model. They hold no logic; callers set and
 * read the values.
 */
using System;

namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOModeleServiceMail2iDepot
    {
        #region Public Properties

        public bool Demarre { get; set; }
        public string Instance { get; set; }
        public string Serveur { get; set; }
        public string IP { get; set; }
        public string Version { get; set; }
        public string DateMiseAJour { get; set; }
        public string AdresseMail { get; set; }
        /// <summary>
        /// Indique si le service de mail est organisé en module Plus Addressing ou non
        /// </summary>
        public bool PlusAddressing { get; set; }

        #endregion

    }

    public class BRIDATOModeleServiceGED
    {
        #region ModeleIAcquisition

        /// <summary>
        /// Acquisition settings nested in the service model: port, running flag, and last-update
        /// date as text.
        /// </summary>
        public class BRIDATOModeleIAcquisition
        {
            #region Public Properties

            public int Port { get; set; }
            public bool Demarre { get; set; }
            public string DateMiseAJour { get; set; }

            #endregion
        }

        #endregion

        #region Public Properties

        public bool Indexation { get; set; }
        public bool OCRGED { get; set; }
        public bool OCRIdepot { get; set; }
        public bool Normalisation { get; set; }
        public bool ExportPDF { get; set; }
        public bool Demarre { get; set; }
        public string Instance { get; set; }
        public string Serveur { get; set; }
        public string IP { get; set; }
        public string Version { get; set; }
        public string DateMiseAJour { get; set; }
        /// <summary>
        /// Created with the object, so reading IAcquisition.Port on a fresh model gives 0 instead
        /// of throwing, unless a caller sets the property to null.
        /// </summary>
        public BRIDATOModeleServiceGED.BRIDATOModeleIAcquisition IAcquisition { get; set; } = new BRIDATOModeleIAcquisition();

        #endregion
    }
}
