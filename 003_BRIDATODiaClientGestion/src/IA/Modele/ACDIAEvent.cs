/*
 * Event describing one action on an IA message display; kind, text, link and return flag are fixed
 * at construction, while three display flags stay settable.
 */
namespace BRIDATO.DiaClient.Gestion.IA.Modele;

internal class ACDIAEvent
{
    public enum  IAEventType
    {
        AfficherMessage,
        MiseAJourMessage,
        SupprimerAnimation, // Supprimer l'animation GIF
        LienFichier,
    }
    public IAEventType Type { get; }
    public string Texte { get; }
    public string? Lien { get; }
    public bool Retour { get; }
    
    public bool MessageFromBot { get; set; }
    public bool MessageSimule { get; set; }
    public bool EstMarkdown { get; set; }
    
    /// <summary>
    /// Only the kind is required: by default the text is empty, there is no link and retour is
    /// false.
    /// </summary>
    public ACDIAEvent(IAEventType type, string texte = "", string? lien = null, bool retour = false)
    {
        Type   = type;
        Texte  = texte;
        Lien   = lien;
        Retour = retour;
    }
}
