namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Paramètres d'une localisation de stockage GED (délocalisation MySQL, partage UNC ou FTP) tels que les porte
    /// le JSON (noeud DOCUMENT/sJson) de la structure cryptée de LOCALISATION ; seuls ceux du type de la
    /// localisation servent. bModePassif vaut 1 pour le mode passif FTP.
    /// </summary>
    public class BRIDATOParametresDelocalisation
    {
        public string sServeur;
        public string sBase;
        public string sUser;
        public string sPass;
        public string sNomPartage;
        public int iPort;
        public string sRacine;
        public int iTimeOut;
        public int bModePassif;
    }
}
