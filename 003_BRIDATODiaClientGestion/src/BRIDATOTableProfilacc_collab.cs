using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    // TABLE : 
    // Généré par l'outil BRIDATO_GeneratorClass v13
    // Info colonne : Type(Nb octet : taille prise en compte pour le calcul de la clé primaire), Nom colonne bouléene(si oui prefixe b), Description
    // iInt(4): , iChaine(10) : PROFILACC_CODE, iChaine(10) : COL_CODE, 
    // Sur Postgre colonne : SERIAL: 

    /// <summary>
    /// Représente la table PROFILACC_COLLAB
    /// </summary>
    /// <remarks>
    /// Cette classe est généré par l'outil de classe de table
    /// Elle ne doit pas être modifié directement
    /// </remarks>
        internal class BRIDATOTableProfilacc_collab : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrProfilacc_collab>
    {
        #region Constructeur

        /// <summary>
        ///  Constructeur table
        /// </summary>
        /// <param name="bddcnx">Connexion Base de données</param>
        public BRIDATOTableProfilacc_collab(BRIDATO.SQL.BRIDATOBddCnx bddcnx) : base(bddcnx)
        {

        }

        internal BRIDATOTableProfilacc_collab(BRIDATO.SQL.BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {

        }

        /// <summary>
        ///  Constucteur pour l'optimisation dans BRIDATOEnr
        /// </summary>
        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrProfilacc_collab);
        }
        #endregion
        #region Requete
        /// <summary>
        /// Resolves the access profiles of one staff member plus every profile they depend on. The
        /// dictionary maps a profile code to the profiles it depends on. When it is not passed in,
        /// it is loaded once from the profile table.
        /// </summary>
        public BRIDATOEnrProfilacc_arbo[] RecupererProfilsAccesCollaborateur(string codeCollaborateur, Dictionary<string, HashSet<BRIDATOEnrProfilacc_arbo>> profilsSecurite = null)
        {
            // Récupération du dictionnaire des profils de sécurité au plat si pas passé en paramètre
            if (profilsSecurite is null)
            {
                // Built on the same connection as this table, so the lookup reads from the same
                // database.
                BRIDATOTableProfilacc_arbo tableProfils = new BRIDATOTableProfilacc_arbo(cnx);
                profilsSecurite = tableProfils.RecupererProfilsSecuriteAPlat();
            }

            // The loader may still give back null. In that case the result is an empty array, not
            // an exception.
            if (profilsSecurite is null)
            {
                return new BRIDATOEnrProfilacc_arbo[0];
            }

            // The code is quoted before it goes into the condition. After this call,
            // enregistrements holds only this staff member's rows.
            SQLSelectEnregistrements("COL_CODE=" + outilSQL.Quote(codeCollaborateur));

            // On récupère les profils directement attribués au collaborateur quand le profil de sécurité existe
            List<BRIDATOEnrProfilacc_arbo> profilsCollab = profilsSecurite.SelectMany(x => x.Value).ToList();

            // Profils de sécurité dont on va essayer de récupérer les dépendances
            Stack<BRIDATOEnrProfilacc_arbo> dependanceAAtteindre = new Stack<BRIDATOEnrProfilacc_arbo>();
            // Rows whose profile code has no match in the flattened profiles are skipped silently.
            // FirstOrDefault keeps only the first match when a code appears more than once.
            foreach (BRIDATOEnrProfilacc_collab profilCollab in enregistrements)
            {
                BRIDATOEnrProfilacc_arbo profilSecuriteCollab = profilsCollab.Where(x => x.sCode == profilCollab.sProfilaccCode).FirstOrDefault();
                if (profilSecuriteCollab != null)
                {
                    dependanceAAtteindre.Push(profilSecuriteCollab);
                }
            }

            // Liste finale 
            List<BRIDATOEnrProfilacc_arbo> profilsAAttribuer = new List<BRIDATOEnrProfilacc_arbo>();
            HashSet<string> codesVus = new HashSet<string>();

            // Récupérations des profils dépendants
            while (dependanceAAtteindre.Count > 0)
            {
                // Récupération du profil actuel
                BRIDATOEnrProfilacc_arbo profil = dependanceAAtteindre.Pop();
                if (!codesVus.Add(profil.sCode))
                {
                    continue;
                }

                // Ajout à la liste finale
                profilsAAttribuer.Add(profil);

                // Appel récursif sur chaque profils dont il dépend
                if (profilsSecurite.ContainsKey(profil.sCode))
                {
                    // Every dependency is pushed. A profile whose code was already reached is
                    // skipped when popped, so it is added once and a cycle ends.
                    foreach (BRIDATOEnrProfilacc_arbo profilEnfant in profilsSecurite[profil.sCode])
                    {
                        dependanceAAtteindre.Push(profilEnfant);
                    }
                }
            }

            // The order is depth-first from the last pushed profile, so it is not sorted by code.
            return profilsAAttribuer.ToArray();
        }
        #endregion
    }
}
