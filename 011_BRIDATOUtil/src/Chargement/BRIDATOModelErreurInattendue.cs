using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRIDATO.Util.Chargement
{
    /// <summary>
    /// Rapport d'erreur inattendue construit en JSON par WX, et ses fichiers joints
    /// </summary>
    public class BRIDATOModelErreurInattendue
    {
        public List<BRIDATOModelFichier> ListeFichiers { get; set; }

        /// <summary>
        /// Les champs du rapport donnés par WX, gardés tels quels jusqu'au service d'erreurs
        /// </summary>
        [JsonExtensionData]
        public IDictionary<string, JToken> Champs { get; set; } = new Dictionary<string, JToken>();
    }
}
