using Newtonsoft.Json.Linq;
using System.Linq;
using System.Reflection;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Classe de modèle pour les règles de sécurité de la gestion de mot de passe
    /// </summary>
    public class BRIDATOModeleSecuriteGestionMdp
    {
        /// <summary>
        /// Fields are filled by exact name from JSON keys, so renaming a field silently stops it
        /// being loaded.
        /// </summary>
        public bool bOBLIGATOIRE = true;
        /// <summary>
        /// RGL_ACTIVE_DIA
        /// </summary>
        public bool bACTIVE_DIA;
        /// <summary>
        /// Longueur minimum
        /// </summary>
        public bool bLONGUEUR_MIN;
        /// <summary>
        /// RGL_N_MINNI_DIA
        /// </summary>
        public long iLONGUEUR_MIN;
        /// <summary>
        /// Caractères alphaNumériques
        /// </summary>
        public bool bCARACT_ALPHA;
        /// <summary>
        /// Chiffres
        /// </summary>
        public bool bCHIFFRE;
        /// <summary>
        /// Caractères spéciaux
        /// </summary>
        public bool bCARACT_SPE;
        /// <summary>
        /// Demande changement de mot de passe au bout d'un certain délai
        /// </summary>
        public bool bDELAI;
        /// <summary>
        /// RGL_E_NBJOUROBLI_DIA
        /// </summary>
        public long iNB_JOUR_DELAI;
        /// <summary>
        /// Mot de passe identique avec les X précédents
        /// RGL_E_HISTOMOT_DIA
        /// </summary>
        public bool bMOT_IDENTIQUE;
        /// <summary>
        /// RGL_E_MOTIDENTI_DIA
        /// </summary>
        public long iNB_HISTORIQUE;
        /// <summary>
        /// Activation
        /// RGL_E_2FA_DIA
        /// </summary>
        public bool bCONNEXION_2FA;
        /// <summary>
        /// RGL_E_2FA_INTER_DIA
        /// </summary>
        public long iINTERVALLE_2FA;


        public BRIDATOModeleSecuriteGestionMdp() { }
        public BRIDATOModeleSecuriteGestionMdp(JObject reglesMdpJson)
        {
            ParseJsonRecursive(reglesMdpJson);
        }


        /// <summary>
        /// Walks nested objects and sets only leaf values. The key hierarchy is flattened, so the
        /// same key deeper in the tree overwrites an earlier one.
        /// </summary>
        private void ParseJsonRecursive(JToken regles)
        {
            // The value is re-parsed as an object, so an array or another non-object value with
            // children throws here.
            var reglejObj = JObject.Parse(regles.ToString());
            foreach (var item in reglejObj)
            {
                if (item.Value.HasValues)
                   ParseJsonRecursive(item.Value);
                else
                    SetValue(item.Key, item.Value);

            }
        }

        private void SetValue(string cle, JToken valeur)
        {
            // Field names are matched case-sensitively, and unknown keys are ignored.
            FieldInfo field = GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).ToList().Where(T => T.Name == cle).FirstOrDefault();
            if (field != null)
                field.SetValue(this, valeur.ToObject<object>());
        }

    }
}
