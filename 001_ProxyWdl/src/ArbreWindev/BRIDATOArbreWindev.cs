namespace ProxyWdl.ArbreWindev
{
    /// <summary>
    /// Arbre affiché par l'hôte WinDev : ses procédures de dessin sont appelées par les délégués ci-dessous.
    /// </summary>
    public class BRIDATOArbreWindev
    {
        public delegate void AfficheArbre();
        public delegate void ArbreAjouteBranche(BRIDATOBrancheArbre branche);
        public delegate void ArbreModifieBranche(string id, string libelle);
        public delegate void ArbreSelectBranche(string id);
        public delegate void ArbreSupprimeBranche(string id);

        /// <summary>
        /// Branche de l'arbre : identifiant, parent, libellé et objet métier affiché
        /// </summary>
        public class BRIDATOBrancheArbre
        {
            /// <summary>
            /// Identifiant de la branche, rendu par ajouteBranche
            /// </summary>
            public string id;
            /// <summary>
            /// Identifiant de la branche parente ("" pour une racine)
            /// </summary>
            public string idParent;
            public string sLibelle;
            /// <summary>
            /// Objet métier de la branche (plan de classement, document...)
            /// </summary>
            public object data;
            /// <summary>
            /// Type de branche (ProxyGed._TYPE_*)
            /// </summary>
            public int iType;
            /// <summary>
            /// Branche sans fils (document)
            /// </summary>
            public bool bFeuille;
            /// <summary>
            /// Chemin des libellés depuis la racine
            /// </summary>
            public string sCheminBranche;
        }
    }
}
