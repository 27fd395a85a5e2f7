using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    // TABLE : 
    // Généré par l'outil BRIDATO_GeneratorClass v13
    // Info colonne : Type(Nb octet : taille prise en compte pour le calcul de la clé primaire), Nom colonne bouléene(si oui prefixe b), Description
    // iInt(4): , iChaine(10) : PROFILFCT_CODE, iChaine(10) : PROFILFCT_CODE_PARENT, iChaine(50) : PROFILFCT_LIBELLE, 
    // Sur Postgre colonne : SERIAL: 

    /// <summary>
    /// Représente la table PROFILFCT_ARBO
    /// </summary>
    /// <remarks>
    /// Cette classe est généré par l'outil de classe de table
    /// Elle ne doit pas être modifié directement
    /// </remarks>
        internal class BRIDATOTableProfilfct_arbo : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrProfilfct_arbo>
    {
        #region Constructeur

        /// <summary>
        ///  Constructeur table
        /// </summary>
        /// <param name="bddcnx">Connexion Base de données</param>
        public BRIDATOTableProfilfct_arbo(BRIDATO.SQL.BRIDATOBddCnx bddcnx) : base(bddcnx)
        {

        }

        internal BRIDATOTableProfilfct_arbo(BRIDATO.SQL.BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {

        }

        /// <summary>
        ///  Constucteur pour l'optimisation dans BRIDATOEnr
        /// </summary>
        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrProfilfct_arbo);
        }
        #endregion
        #region Requete
        /// <summary>
        /// Returns the functional profiles in pre-order: each profile before its children. With a
        /// code, only that subtree is returned. With no data or an unknown code, the result is
        /// empty.
        /// </summary>
        public IEnumerable<BRIDATOEnrProfilfct_arbo> RecupererProfils(string codeProfil = null)
        {
            // The suffix names the starting profile only when one is given.
            BRIDATO.Log.BRIDATOLog.Log("PROFILS : Récupération en BDD des profils fonctionnels "
                + (!string.IsNullOrEmpty(codeProfil) ? "à partir de " + codeProfil : ""));

            // On construit l'arbre pour avoir une liste avec tous les profils dans le bon ordre
            BRIDATOEnrProfilfct_arbo racine = ConstruireArbreProfilsSecurite(codeProfil);

            // On parcourt l'arbre des enregistrements obtenus pour les retourner dans une liste
            return AplatirArbreProfils(racine);
        }

        /// <summary>
        /// Construit un arbre à partir des profils fonctionnels renvoyées par BDD
        /// </summary>
        /// <param name="codeProfil">[Optionnel] Code du profil dont commencer la construction, sinon utilise la racine</param>
        /// <returns>La racine ou profil de départ quand non null</returns>
        private BRIDATOEnrProfilfct_arbo ConstruireArbreProfilsSecurite(string codeProfil = null)
        {

            // Requête 
            SQLSelectEnregistrements();
            // There are no rows, so there is no tree. The caller gets null and flattens it to an
            // empty list.
            if(enregistrements.Length == 0)
            {
                return null;
            }

            // Ajoute tous les profils en dictionnaire pour récupérer le parent en O(1)
            Dictionary<string, BRIDATOEnrProfilfct_arbo> profilsParCode = enregistrements.ToDictionary(p => p.sCode);            

            // Reconstitue les relations en connectant chaque profil à son parent
            BRIDATOEnrProfilfct_arbo racine = null;
            foreach (BRIDATOEnrProfilfct_arbo profil in enregistrements)
            {
                // An empty parent code or "0" marks a root. If several rows qualify, the last one
                // read wins.
                if (string.IsNullOrEmpty(profil.sCodeParent) || profil.sCodeParent == "0")
                {
                    // Profil racine
                    racine = profil;
                }
                else if (profilsParCode.TryGetValue(profil.sCodeParent, out BRIDATOEnrProfilfct_arbo parent))
                {
                    // A profile whose parent code is not among the rows is attached nowhere. It is
                    // then unreachable from the root.
                    parent.ajouteFils(profil);
                }
            }

            // Si pas de codeProfil, on renvoi la racine
            if(string.IsNullOrEmpty(codeProfil))
            {
                // This can still be null when no row qualifies as a root.
                return racine;
            }

            // Sinon on renvoi l'enregistrement correspondant au profil passé en paramètre, on repart d'un sous-arbre
            if(!profilsParCode.TryGetValue(codeProfil, out BRIDATOEnrProfilfct_arbo racAppProfil))
            {
                // An unknown starting code gives null rather than the whole tree.
                return null;
            }

            // The subtree is rebuilt from a full table read, so children keep the links computed
            // above.
            return racAppProfil;
        }

        /// <summary>
        /// Parcourt récursivement un arbre de profils pour l'applatir et le retourner en liste aplatie
        /// </summary>
        /// <param name="racine">Racine de l'arbre à parcourir</param>
        /// <returns>Liste des profils</returns>
        private IEnumerable<BRIDATOEnrProfilfct_arbo> AplatirArbreProfils(BRIDATOEnrProfilfct_arbo racine)
        {
            // Null ends the recursion and also covers the empty or unknown cases from the builder.
            if (racine == null)
            {
                // Returning an empty sequence keeps the Concat below free of null checks.
                return Enumerable.Empty<BRIDATOEnrProfilfct_arbo>();
            }

            // On commence par l'élément lui-même 
            // Puis on parcourt les enfants dans l'ordre en les traitants récursivement pour leurs propres enfants
            return new[] { racine }.Concat(racine.Fils?.SelectMany(AplatirArbreProfils) ?? Enumerable.Empty<BRIDATOEnrProfilfct_arbo>());
        }

        #endregion
    }
}
