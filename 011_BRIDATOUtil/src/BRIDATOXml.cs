using System.Xml;

namespace BRIDATO.Util
{
    /// <summary>
    /// Lecture d'un document XML donné en texte (listes du planning, paramètres GED, structures de
    /// délocalisation). Les chemins partent du document : "RACINE/TXT_PERIODE" est l'élément
    /// TXT_PERIODE sous l'élément racine RACINE. XmlException si le texte n'est pas du XML.
    /// </summary>
    public class BRIDATOXml
    {
        private readonly XmlDocument document = new XmlDocument();

        /// <summary>
        /// Document lu depuis son texte
        /// </summary>
        public BRIDATOXml(string xml)
        {
            document.LoadXml(xml);
        }

        /// <summary>
        /// Document lu depuis son texte ; les appelants passent vrai ou faux sans que la lecture en
        /// dépende (le texte est lu de la même façon)
        /// </summary>
        public BRIDATOXml(string xml, bool option) : this(xml)
        {
        }

        /// <summary>
        /// Texte du nœud d'indice <paramref name="indice"/> (à partir de 0) parmi ceux que désigne
        /// le chemin ; chaîne vide si ce nœud n'existe pas
        /// </summary>
        public string getvalue(string chemin, int indice)
        {
            XmlNodeList noeuds = document.SelectNodes(chemin);
            if (noeuds == null || indice < 0 || indice >= noeuds.Count)
                return string.Empty;
            return noeuds[indice].InnerText;
        }

        /// <summary>
        /// Nombre de nœuds que désigne le chemin
        /// </summary>
        public int getCount(string chemin)
        {
            return document.SelectNodes(chemin)?.Count ?? 0;
        }
    }
}
