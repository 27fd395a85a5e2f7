namespace BRIDATO.Util.Parametres
{
    /// <summary>
    /// Paramètre applicatif (section, entrée, valeur ou mémo), propre à un collaborateur, à une société ou au système
    /// </summary>
    public interface IACDEnrParametre
    {
        string sSection { get; set; }
        string sEntree { get; set; }
        string sValeur { get; set; }
        string sMemo { get; set; }
        string sColCode { get; set; }
        string sSocCode { get; set; }
    }

    /// <summary>
    /// Table des paramètres : lecture par niveau (système, collaborateur, société), sauvegarde et suppression
    /// </summary>
    public interface IACDTableParametres
    {
        IACDEnrParametre RecupererParametre(string section, string cle, string codeCollab = null, string codeSociete = null);
        IACDEnrParametre[] RecupererParametres(string section, string cle, string codeCollab = null, string codeSociete = null);
        IACDEnrParametre[] RecupererParametresSysteme();
        IACDEnrParametre[] RecupererParametresCollaborateur(string codeCollaborateur);
        IACDEnrParametre[] RecupererParametresSociete(string codeSociete);
        IACDEnrParametre SauvegarderParametre(IACDEnrParametre enrParametre);
        string RecupererParametreMemo(string section, string cle, string codeCollab = "", string codeSociete = "");
        IACDEnrParametre SauvegarderParametreMemo(string section, string cle, string memo, string codeCollab = "", string codeSociete = "");
        void SupprimerParametreSysteme(string section, string cle);
        void SupprimerParametreCollab(string section, string cle, string codeCollaborateur);
        void SupprimerParametreSociete(string section, string cle, string codeSociete);
    }

    /// <summary>
    /// Table des valeurs par défaut (modèle) des paramètres
    /// </summary>
    public interface IACDTableParametresModele
    {
        IACDEnrParametre RecupererParametreModele(string section, string cle);
        IACDEnrParametre[] RecupererParametresModele();
    }
}
