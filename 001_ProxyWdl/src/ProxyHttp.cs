using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.Util;
using static BRIDATO.Util.BRIDATOHttp;

namespace ProxyWdl
{
    /// <summary>
    /// Wraps BRIDATOHttp for the caller. A failure returns false with the exception text in
    /// errmsg. Transfer progress and completion are passed on through this object's own events.
    /// </summary>
    public class ProxyHttp : ProxyBRIDATOLog
    {
        /// <summary>
        /// Stays null until the first AjouterValeurFormData. EnvoyerFormData treats null as nothing
        /// to send.
        /// </summary>
        private List<BRIDATOHttpFormData> _formData = null;
        public string errmsg = "";
        /// <summary>
        /// Delegue gérant la progression du téléchargement.
        /// </summary>
        /// <param name="tailleTotale">taille totale du fichier ŕ télécharger.</param>
        /// <param name="tailleEnCours">Taille téléchargée en cours.</param>
        public delegate void ProgressionChangeHandler(long tailleTotale, long tailleEnCours);

        /// <summary>
        /// Délégué gérant la fin d'un téléchargement.
        /// </summary>
        /// <param name="success">indique si le téléchargement est un succes ou un échec.</param>
        /// <param name="message">Message en cas d'échec du téléchargement</param>
        public delegate void FinTransfertHandler(bool success, string message);

        /// <summary>
        /// Event levé pendant la progression du téléchargement.
        /// </summary>
        public event ProgressionChangeHandler EventProgressionChange;

        /// <summary>
        /// Event levé à la fin du téléchargement.
        /// </summary>
        public event FinTransfertHandler EventFinTransfert;

        private readonly BRIDATOHttp _bridatoHttp = new BRIDATOHttp();
        public ProxyHttp()
        {
            // Subscribed once for the life of the proxy, so every transfer reports through
            // EventProgressionChange and EventFinTransfert.
            _bridatoHttp.ProgressionChange += ProgressionChange;
            _bridatoHttp.FinTransfert += FinTransfert;
        }

        /// <summary>
        /// Arrete un téléchargement en cours dans le tableau de téléchargement.
        /// </summary>
        public void StopTransfert()
        {
            _bridatoHttp.StopTransfert();
        }

        /// <summary>
        /// Lance un téléchargement à partir d'une url.
        /// </summary>
        /// <param name="url">Adresse du document à télécharger.</param>
        /// <param name="destination">emplacement d'enregistrement du document.</param>
        /// <returns></returns>
        public bool TelechargerFichier(string url, string destination)
        {
            try
            {
                // true only means the call returned without throwing. The real outcome of the
                // transfer arrives through EventFinTransfert.
                _bridatoHttp.TelechargerFichier(url, destination);
                return true;
            }
            catch (Exception e)
            {
                errmsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Vide les données à envoyer en POST pour l'appel d'un controller web.
        /// </summary>
        public void ViderFormData()
        {
            // Clear keeps the list instance. After a clear, EnvoyerFormData sends an empty array
            // instead of returning "Aucune donnée à envoyer."
            if (_formData != null)
            {
                _formData.Clear();
            }
        }

        /// <summary>
        /// Ajoute des données à envoyer en POST pour l'appel d'un controller web.
        /// </summary>
        /// <param name="nom"></param>
        /// <param name="valeur"></param>
        /// <param name="estFichier"></param>
        public void AjouterValeurFormData(string nom, string valeur, bool estFichier)
        {
            if (_formData == null)
            {
                _formData = new List<BRIDATOHttpFormData>();
            }
            BRIDATOHttpFormData formData = new BRIDATOHttpFormData(nom, valeur);
            formData.EstFichier = estFichier;
            _formData.Add(formData);
        }

        /// <summary>
        /// Envoie les données préalalement inscrites dans le tableau.
        /// </summary>
        /// <param name="url">adresse du controller à qui sont envoyées les données.</param>
        /// <returns></returns>
        public bool EnvoyerFormData(string url)
        {
            if (_formData == null)
            {
                errmsg = "Aucune donnée à envoyer.";
                return false;
            }

            try
            {
                // The fields are kept after sending. Call ViderFormData before building another
                // request, or the earlier fields are sent again.
                _bridatoHttp.EnvoyerFormData(url, _formData.ToArray());
                return true;
            }
            catch (Exception e)
            {
                errmsg = e.Message;
                return false;
            }
        }

        private void ProgressionChange(long tailleTotale, long tailleEnCours)
        {
            // The null-conditional lets transfers run when no handler is subscribed.
            EventProgressionChange?.Invoke(tailleTotale, tailleEnCours);
        }

        private void FinTransfert(bool success, string message)
        {
            EventFinTransfert?.Invoke(success, message);
        }
    }
}
