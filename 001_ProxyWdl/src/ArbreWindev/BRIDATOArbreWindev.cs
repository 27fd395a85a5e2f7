using System;
using System.Collections.Generic;
using System.Linq;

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
        /// Procédures de l'hôte : tout l'arbre est à redessiner (après razArbre ou un tri)
        /// </summary>
        public event AfficheArbre evtAfficheArbre;
        /// <summary>
        /// Une branche est ajoutée (son parent est déjà affiché)
        /// </summary>
        public event ArbreAjouteBranche evtAjouteBranche;
        /// <summary>
        /// Le libellé d'une branche change
        /// </summary>
        public event ArbreModifieBranche evtModifieBranche;
        /// <summary>
        /// Une branche est à sélectionner
        /// </summary>
        public event ArbreSelectBranche evtSelectBranche;
        /// <summary>
        /// Une branche est retirée avec toute sa descendance
        /// </summary>
        public event ArbreSupprimeBranche evtSupprimeBranche;

        private readonly List<BRIDATOBrancheArbre> listeBranches = new List<BRIDATOBrancheArbre>();
        private long dernierId;

        /// <summary>
        /// Toutes les branches, dans l'ordre d'affichage (un parent avant ses fils)
        /// </summary>
        public BRIDATOBrancheArbre[] branches => listeBranches.ToArray();

        /// <summary>
        /// Vide l'arbre : les identifiants repartent de "1" (la racine)
        /// </summary>
        public void razArbre()
        {
            listeBranches.Clear();
            dernierId = 0;
            evtAfficheArbre?.Invoke();
        }

        /// <summary>
        /// Ajoute une branche sous idParent ("" pour une racine) et rend son identifiant ; "" si le parent n'existe pas
        /// </summary>
        public string ajouteBranche(string idParent, string libelle, object data, int iType, bool bFeuille)
        {
            idParent = idParent ?? "";
            BRIDATOBrancheArbre parent = null;
            if (idParent != "")
            {
                parent = trouveBranche(idParent);
                if (parent == null)
                    return "";
            }
            dernierId++;
            BRIDATOBrancheArbre branche = new BRIDATOBrancheArbre
            {
                id = dernierId.ToString(),
                idParent = idParent,
                sLibelle = libelle,
                data = data,
                iType = iType,
                bFeuille = bFeuille,
                sCheminBranche = parent == null ? libelle : parent.sCheminBranche + "\\" + libelle
            };
            // Inserted after the parent's last descendant so that the list stays in display order
            int position = listeBranches.Count;
            if (parent != null)
            {
                position = listeBranches.IndexOf(parent) + 1 + descendants(parent).Count;
            }
            listeBranches.Insert(position, branche);
            evtAjouteBranche?.Invoke(branche);
            return branche.id;
        }

        public BRIDATOBrancheArbre trouveBranche(string id)
        {
            if (string.IsNullOrEmpty(id))
                return null;
            return listeBranches.FirstOrDefault(b => b.id == id);
        }

        /// <summary>
        /// Branches qui affichent cet objet (un même objet peut être affiché sous plusieurs branches)
        /// </summary>
        public BRIDATOBrancheArbre[] trouveBranches(object data)
        {
            if (data == null)
                return new BRIDATOBrancheArbre[0];
            return listeBranches.Where(b => ReferenceEquals(b.data, data)).ToArray();
        }

        /// <summary>
        /// Fils directs d'une branche ; null si la branche n'existe pas
        /// </summary>
        public BRIDATOBrancheArbre[] trouveBranchesFils(string idParent)
        {
            if (trouveBranche(idParent) == null)
                return null;
            return listeBranches.Where(b => b.idParent == idParent).ToArray();
        }

        public BRIDATOBrancheArbre trouvePremiereBranche(object data)
        {
            return trouveBranches(data).FirstOrDefault();
        }

        /// <summary>
        /// Première branche de cet objet dans la branche idParent (elle comprise) ou sa descendance ; null sinon
        /// </summary>
        public BRIDATOBrancheArbre trouvePremiereBranche(string idParent, object data)
        {
            BRIDATOBrancheArbre parent = trouveBranche(idParent);
            if (parent == null || data == null)
                return null;
            if (ReferenceEquals(parent.data, data))
                return parent;
            return descendants(parent).FirstOrDefault(b => ReferenceEquals(b.data, data));
        }

        public bool possedeFils(BRIDATOBrancheArbre branche)
        {
            return branche != null && listeBranches.Any(b => b.idParent == branche.id);
        }

        /// <summary>
        /// Objet de la branche parente ; null pour une racine
        /// </summary>
        public object GetObjetParent(string id)
        {
            BRIDATOBrancheArbre branche = trouveBranche(id);
            if (branche == null)
                return null;
            return trouveBranche(branche.idParent)?.data;
        }

        public void Selectbranche(BRIDATOBrancheArbre branche)
        {
            if (branche == null)
                return;
            evtSelectBranche?.Invoke(branche.id);
        }

        /// <summary>
        /// Retire la branche et sa descendance
        /// </summary>
        public void SupprimeBranche(BRIDATOBrancheArbre branche)
        {
            if (branche == null || !listeBranches.Contains(branche))
                return;
            foreach (BRIDATOBrancheArbre fils in descendants(branche))
                listeBranches.Remove(fils);
            listeBranches.Remove(branche);
            evtSupprimeBranche?.Invoke(branche.id);
        }

        /// <summary>
        /// Retire toutes les branches qui affichent cet objet
        /// </summary>
        public void SupprimeBranche(object data)
        {
            if (data is BRIDATOBrancheArbre branche)
            {
                SupprimeBranche(branche);
                return;
            }
            foreach (BRIDATOBrancheArbre b in trouveBranches(data))
                SupprimeBranche(b);
        }

        /// <summary>
        /// Change le libellé de toutes les branches qui affichent cet objet
        /// </summary>
        public void ModifieLibelleBranche(object data, string libelle)
        {
            foreach (BRIDATOBrancheArbre b in trouveBranches(data))
                modifieLibelle(b, libelle);
        }

        /// <summary>
        /// Les branches qui affichaient ancien affichent nouveau, sous ce libellé
        /// </summary>
        public void ChangeobjetBranche(object ancien, object nouveau, string libelle)
        {
            foreach (BRIDATOBrancheArbre b in trouveBranches(ancien))
            {
                b.data = nouveau;
                modifieLibelle(b, libelle);
            }
        }

        /// <summary>
        /// Trie, sous chaque parent, les branches de ce type selon la clé (ordre ordinal croissant) ; les autres
        /// branches gardent leur place. L'hôte redessine l'arbre.
        /// </summary>
        public void triBrancheDeType(int iType, Func<BRIDATOBrancheArbre, string> cle)
        {
            List<BRIDATOBrancheArbre> resultat = new List<BRIDATOBrancheArbre>();
            ajouteTrie("", iType, cle, resultat);
            listeBranches.Clear();
            listeBranches.AddRange(resultat);
            evtAfficheArbre?.Invoke();
        }

        private void ajouteTrie(string idParent, int iType, Func<BRIDATOBrancheArbre, string> cle, List<BRIDATOBrancheArbre> resultat)
        {
            List<BRIDATOBrancheArbre> fils = listeBranches.Where(b => (b.idParent ?? "") == idParent).ToList();
            Queue<BRIDATOBrancheArbre> tries = new Queue<BRIDATOBrancheArbre>(fils.Where(b => b.iType == iType).OrderBy(cle, StringComparer.Ordinal));
            foreach (BRIDATOBrancheArbre b in fils)
            {
                BRIDATOBrancheArbre place = b.iType == iType ? tries.Dequeue() : b;
                resultat.Add(place);
                ajouteTrie(place.id, iType, cle, resultat);
            }
        }

        private void modifieLibelle(BRIDATOBrancheArbre branche, string libelle)
        {
            branche.sLibelle = libelle;
            BRIDATOBrancheArbre parent = trouveBranche(branche.idParent);
            branche.sCheminBranche = parent == null ? libelle : parent.sCheminBranche + "\\" + libelle;
            evtModifieBranche?.Invoke(branche.id, libelle);
        }

        private List<BRIDATOBrancheArbre> descendants(BRIDATOBrancheArbre branche)
        {
            List<BRIDATOBrancheArbre> resultat = new List<BRIDATOBrancheArbre>();
            foreach (BRIDATOBrancheArbre fils in listeBranches.Where(b => b.idParent == branche.id).ToList())
            {
                resultat.Add(fils);
                resultat.AddRange(descendants(fils));
            }
            return resultat;
        }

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
