using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.IA.Enum
{
    /// <summary>
    /// Fournisseurs IA pris en charge par la pipeline d'IA partagée.
    /// </summary>
    public enum BRIDATOEnumMoteurIA
    {
        /// <summary>
        /// Provider historique Mistral.
        /// </summary>
        [Description("Mistral")]
        Mistral,

        /// <summary>
        /// Provider OpenAI Responses API.
        /// </summary>
        [Description("Open AI")]
        OpenAI
    }

    /// <summary>
    /// Liste des types de message possible à retourner
    /// </summary>
    public enum eTypeMessage
    {
        /// <summary>
        /// Le message est un fichier image
        /// </summary>
        [Description("image_file")]
        FichierImage,
        /// <summary>
        /// Le message est un texte
        /// </summary>
        [Description("text")]
        Texte,
        /// <summary>
        /// Le message est un fichier avec un chemin parce qu'il est trop volumineux
        /// </summary>
        [Description("file_path")]
        Fichier,
        /// <summary>
        /// Le message est une citation d'image dans un texte
        /// </summary>
        [Description("file_citation")]
        CitationFichier,
        /// <summary>
        /// Le message est un liens
        /// </summary>
        [Description("lien")]
        Lien
    }
}
