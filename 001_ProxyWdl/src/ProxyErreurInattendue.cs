/*
 * Builds an unexpected-error report from a JSON string, attaches file entries to it, and sends it
 * through a BRIDATOErreurInattendue made from the server URL. CreerErreurInattendue must run
 * first, because the other two methods work on the model it sets. Exceptions while adding files or
 * sending are caught and dropped, so callers get no failure signal.
 */
using System;
using System.Collections.Generic;
using BRIDATO.Util;
using BRIDATO.Util.Chargement;
using Newtonsoft.Json;
using ProxyWdl.Outil;

namespace ProxyWdl
{
    public class ProxyErreurInattendue : ProxyBRIDATOLog
    {
       
        BRIDATOModelErreurInattendue _modelErreurInattendue;
        BRIDATOErreurInattendue _erreurInattendue;
      
        public ProxyErreurInattendue(string urlServeur="")
        {
            _erreurInattendue = new BRIDATOErreurInattendue(urlServeur);
        }

        /// <summary>
        /// Instancie une erreur inattendue à partir d'une chaine JSON créée dans WX
        /// </summary>
        public void CreerErreurInattendue( string json)
        {
            // Replaces any model built by an earlier call, along with the files already attached
            // to it.
            _modelErreurInattendue = WindevJson.DeserialiseJsonDeWindev<BRIDATOModelErreurInattendue>(json);
        }

        public void AjouterFichierErreurInattendue(int type, string nom, string erreur)
        {
            try
            {
                // Creates the list lazily, so a JSON without files can still take attachments.
                if (_modelErreurInattendue.ListeFichiers == null)
                {
                    _modelErreurInattendue.ListeFichiers = new List<BRIDATOModelFichier>();
                }
                // The int is cast straight to TypesFichiers; C# allows values outside the declared
                // members.
                BRIDATOModelFichier fichier = _erreurInattendue.CreerFichierErreur((BRIDATOModelFichier.TypesFichiers)type, nom, erreur);
                _modelErreurInattendue.ListeFichiers.Add(fichier);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Envoie l'erreur inattendue
        /// </summary>
        public void EnvoyerErreurInattendue()
        {
            try
            {
                _erreurInattendue.EnvoyerErreurInattendue(_modelErreurInattendue);
            }
            catch (Exception)
            {
            }
        }

        
    }
}
