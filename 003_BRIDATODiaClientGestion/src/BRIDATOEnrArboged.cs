/*
 * Maps one ARBOGED row onto private fields through column attributes, and also holds an in-memory
 * tree node that is never written to the base. Every public setter compares the new value with the
 * stored one and, only when they differ, assigns it and calls AjouteHistoriqueModification with
 * the private field's name, so assigning an unchanged value records nothing. The tree part is
 * built from outside: ajouteFils and remplaceFils link children back through parent,
 * deplaceFilsInvisible then moves flagged children aside and adds their document counts, and
 * isArboGedIdInclue and sLibelleComplet read the result. razFils resets the child arrays before a
 * rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Plan de classement de la GED (table ARBOGED) : un noeud de l'arborescence des documents.
    /// Les plans communs ont ADR_ID = 0, ceux propres à un dossier portent son ADR_ID ; le parent est ARBOGED_ID_PARENT
    /// (0 = la racine). Hors base, le noeud porte l'état de l'arbre construit par BRIDATOTableArboged : ses fils
    /// (visibles, et invisibles vus du dossier), son parent, ses documents et leur nombre, et ses droits.
    /// </summary>
    [BRIDATOAttributTableBdd("ARBOGED", false, false)]
    public class BRIDATOEnrArboged : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("ARBOGED_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idId;
        /// <summary>
        /// Read together with parent: sLibelleComplet stops climbing at a parent whose idId is 0,
        /// so the root's label never appears in a full label.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ARBOGED_ID_PARENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idParent;
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idAdr;
        /// <summary>
        /// The 100 in the attribute matches the truncation done by the sLibelle setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ARBOGED_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 100)]
        private string private_sLibelle = "";
        [BRIDATOAttributRubriqueBdd("ARBOGED_LIBELLE_CLIENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 100)]
        private string private_sLibelleClient = "";
        [BRIDATOAttributRubriqueBdd("ARBOGED_B_DIFFUSABLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private bool private_bDiffusable;
        [BRIDATOAttributRubriqueBdd("ARBOGED_B_PAYE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private bool private_bPaye;
        [BRIDATOAttributRubriqueBdd("ARBOGED_B_COMPTA", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private bool private_bCompta;
        [BRIDATOAttributRubriqueBdd("ARBOGED_B_AVALIDER", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private bool private_bAvalider;
        /// <summary>
        /// deplaceFilsInvisible moves children with this flag set out of fils into filsInvisible.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ARBOGED_B_INVISIBLEVUDOSSIER", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private bool private_bInvisiblevudossier;
        [BRIDATOAttributRubriqueBdd("ARBOGED_B_VERSIONNING", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private bool private_bVersionning;
        [BRIDATOAttributRubriqueBdd("ARBOGED_I_SYSTEME", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private int private_iSysteme;
        [BRIDATOAttributRubriqueBdd("ARBOGED_I_SELEXERCICE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private int private_iSelexercice;
        /// <summary>
        /// All ten genre codes are capped at 10 characters, both in the attribute and in their
        /// setters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("GENRE_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private string private_sGenreCode = "";
        [BRIDATOAttributRubriqueBdd("GENRE_CODE2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private string private_sGenreCode2 = "";
        [BRIDATOAttributRubriqueBdd("GENRE_CODE3", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private string private_sGenreCode3 = "";
        [BRIDATOAttributRubriqueBdd("GENRE_CODE4", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private string private_sGenreCode4 = "";
        [BRIDATOAttributRubriqueBdd("GENRE_CODE5", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private string private_sGenreCode5 = "";
        [BRIDATOAttributRubriqueBdd("GENRE_CODE6", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private string private_sGenreCode6 = "";
        [BRIDATOAttributRubriqueBdd("GENRE_CODE7", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private string private_sGenreCode7 = "";
        [BRIDATOAttributRubriqueBdd("GENRE_CODE8", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private string private_sGenreCode8 = "";
        [BRIDATOAttributRubriqueBdd("GENRE_CODE9", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private string private_sGenreCode9 = "";
        [BRIDATOAttributRubriqueBdd("GENRE_CODE10", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private string private_sGenreCode10 = "";
        /// <summary>
        /// The oCritarbo setter compares by reference, so assigning a distinct object with the same
        /// content still counts as a change.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("critarbos", "ARBOGED.CRITARBO_CODE", "CRITARBO.CRITARBO_CODE", 0, 1)]
        private BRIDATOEnrCritarbo private_oCritarbo;

        #region Etat de l'arborescence (hors base)
        /// <summary>Fils visibles (null : aucun fils)</summary>
        public BRIDATOEnrArboged[] fils;
        /// <summary>Fils de type invisible vu du dossier, retirés de fils par deplaceFilsInvisible</summary>
        public BRIDATOEnrArboged[] filsInvisible;
        /// <summary>Noeud parent dans l'arborescence construite</summary>
        public BRIDATOEnrArboged parent;
        /// <summary>Documents rattachés au noeud</summary>
        public BRIDATOEnrDoc_arbo_adr[] documents;
        /// <summary>Nombre de documents du noeud (et de ses fils invisibles)</summary>
        public int iNbDoc;
        /// <summary>Visibilité calculée par la sécurité : null tant qu'elle n'est pas décidée</summary>
        public bool? bVisible;
        /// <summary>Plan en lecture seule pour l'utilisateur en cours</summary>
        public bool bLectureSeul;
        /// <summary>Plan contenu dans une branche sécurisée</summary>
        public bool bSecurise;
        /// <summary>Plan explicitement autorisé (liste des plans à garder, droits du web user)</summary>
        public bool Autorise;
        #endregion

        public BRIDATOEnrArboged()
            : base()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableArboged);
        }

        public override string ToString()
        {
            return private_idId.ToString();
        }

        /// <summary>
        /// Numeric and boolean setters compare by value, so only a real change calls
        /// AjouteHistoriqueModification.
        /// </summary>
        public long idId { get { return private_idId; } set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } } }
        public long idParent { get { return private_idParent; } set { if (value != private_idParent) { private_idParent = value; AjouteHistoriqueModification("private_idParent"); } } }
        public long idAdr { get { return private_idAdr; } set { if (value != private_idAdr) { private_idAdr = value; AjouteHistoriqueModification("private_idAdr"); } } }
        /// <summary>
        /// Null or empty input is stored as "". Truncation happens after the comparison, so a
        /// 120-character value whose first 100 characters equal the stored label is still recorded
        /// as a modification, and the first 100 characters are stored.
        /// </summary>
        public string sLibelle { get { return private_sLibelle; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sLibelle) { if (value.Length > 100) value = value.Substring(0, 100); private_sLibelle = value; AjouteHistoriqueModification("private_sLibelle"); } } }
        public string sLibelleClient { get { return private_sLibelleClient; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sLibelleClient) { if (value.Length > 100) value = value.Substring(0, 100); private_sLibelleClient = value; AjouteHistoriqueModification("private_sLibelleClient"); } } }
        public bool bDiffusable { get { return private_bDiffusable; } set { if (value != private_bDiffusable) { private_bDiffusable = value; AjouteHistoriqueModification("private_bDiffusable"); } } }
        public bool bPaye { get { return private_bPaye; } set { if (value != private_bPaye) { private_bPaye = value; AjouteHistoriqueModification("private_bPaye"); } } }
        public bool bCompta { get { return private_bCompta; } set { if (value != private_bCompta) { private_bCompta = value; AjouteHistoriqueModification("private_bCompta"); } } }
        public bool bAvalider { get { return private_bAvalider; } set { if (value != private_bAvalider) { private_bAvalider = value; AjouteHistoriqueModification("private_bAvalider"); } } }
        public bool bInvisiblevudossier { get { return private_bInvisiblevudossier; } set { if (value != private_bInvisiblevudossier) { private_bInvisiblevudossier = value; AjouteHistoriqueModification("private_bInvisiblevudossier"); } } }
        public bool bVersionning { get { return private_bVersionning; } set { if (value != private_bVersionning) { private_bVersionning = value; AjouteHistoriqueModification("private_bVersionning"); } } }
        public int iSysteme { get { return private_iSysteme; } set { if (value != private_iSysteme) { private_iSysteme = value; AjouteHistoriqueModification("private_iSysteme"); } } }
        public int iSelexercice { get { return private_iSelexercice; } set { if (value != private_iSelexercice) { private_iSelexercice = value; AjouteHistoriqueModification("private_iSelexercice"); } } }
        /// <summary>
        /// Same pattern as sLibelle with a 10-character limit: "ABCDEFGHIJKL" is stored as
        /// "ABCDEFGHIJ".
        /// </summary>
        public string sGenreCode { get { return private_sGenreCode; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sGenreCode) { if (value.Length > 10) value = value.Substring(0, 10); private_sGenreCode = value; AjouteHistoriqueModification("private_sGenreCode"); } } }
        public string sGenreCode2 { get { return private_sGenreCode2; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sGenreCode2) { if (value.Length > 10) value = value.Substring(0, 10); private_sGenreCode2 = value; AjouteHistoriqueModification("private_sGenreCode2"); } } }
        public string sGenreCode3 { get { return private_sGenreCode3; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sGenreCode3) { if (value.Length > 10) value = value.Substring(0, 10); private_sGenreCode3 = value; AjouteHistoriqueModification("private_sGenreCode3"); } } }
        public string sGenreCode4 { get { return private_sGenreCode4; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sGenreCode4) { if (value.Length > 10) value = value.Substring(0, 10); private_sGenreCode4 = value; AjouteHistoriqueModification("private_sGenreCode4"); } } }
        public string sGenreCode5 { get { return private_sGenreCode5; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sGenreCode5) { if (value.Length > 10) value = value.Substring(0, 10); private_sGenreCode5 = value; AjouteHistoriqueModification("private_sGenreCode5"); } } }
        public string sGenreCode6 { get { return private_sGenreCode6; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sGenreCode6) { if (value.Length > 10) value = value.Substring(0, 10); private_sGenreCode6 = value; AjouteHistoriqueModification("private_sGenreCode6"); } } }
        public string sGenreCode7 { get { return private_sGenreCode7; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sGenreCode7) { if (value.Length > 10) value = value.Substring(0, 10); private_sGenreCode7 = value; AjouteHistoriqueModification("private_sGenreCode7"); } } }
        public string sGenreCode8 { get { return private_sGenreCode8; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sGenreCode8) { if (value.Length > 10) value = value.Substring(0, 10); private_sGenreCode8 = value; AjouteHistoriqueModification("private_sGenreCode8"); } } }
        public string sGenreCode9 { get { return private_sGenreCode9; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sGenreCode9) { if (value.Length > 10) value = value.Substring(0, 10); private_sGenreCode9 = value; AjouteHistoriqueModification("private_sGenreCode9"); } } }
        public string sGenreCode10 { get { return private_sGenreCode10; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sGenreCode10) { if (value.Length > 10) value = value.Substring(0, 10); private_sGenreCode10 = value; AjouteHistoriqueModification("private_sGenreCode10"); } } }
        /// <summary>
        /// Reference comparison: null to null records nothing, while any other different reference
        /// is recorded.
        /// </summary>
        public BRIDATOEnrCritarbo oCritarbo { get { return private_oCritarbo; } set { if (!ReferenceEquals(value, private_oCritarbo)) { private_oCritarbo = value; AjouteHistoriqueModification("private_oCritarbo"); } } }


        /// <summary>
        /// Libellé complet : les libellés des parents (sans la racine, id 0) puis celui du plan, séparés par "/"
        /// </summary>
        public string sLibelleComplet
        {
            get
            {
                // The chain ends at a missing parent, at the root (id 0) or at a node that is its
                // own parent. Example: root id 0, then "Social", then "Contrats" gives
                // "Social/Contrats", because "Social" returns its label alone.
                if (parent == null || parent.idId == 0 || ReferenceEquals(parent, this))
                    return sLibelle;
                return parent.sLibelleComplet + "/" + sLibelle;
            }
        }

        #region Arborescence
        /// <summary>
        /// Ajoute un fils (le tableau est remplacé par une copie agrandie) et le rattache à ce noeud
        /// </summary>
        public void ajouteFils(BRIDATOEnrArboged nouveauFils)
        {
            // A new list is built from a copy, so an array a caller is iterating stays unchanged.
            // Each call allocates a new array one element longer.
            List<BRIDATOEnrArboged> liste = fils == null ? new List<BRIDATOEnrArboged>() : new List<BRIDATOEnrArboged>(fils);
            liste.Add(nouveauFils);
            // The child is not removed from its previous parent's fils. If it is added under two
            // nodes, it stays in both arrays but parent points only to the last one.
            nouveauFils.parent = this;
            fils = liste.ToArray();
        }

        /// <summary>
        /// Retire un fils direct (le tableau est remplacé, celui qu'on parcourt éventuellement reste intact)
        /// </summary>
        public void supprimeFils(BRIDATOEnrArboged ancienFils)
        {
            // Every reference to ancienFils is removed. Its parent field and filsInvisible are
            // left untouched.
            if (fils != null)
                fils = fils.Where(T => !ReferenceEquals(T, ancienFils)).ToArray();
        }

        /// <summary>
        /// Remplace les fils (null : plus de fils) et les rattache à ce noeud
        /// </summary>
        public void remplaceFils(BRIDATOEnrArboged[] nouveauxFils)
        {
            // The given array is stored as is, not copied, so later changes the caller makes to it
            // show in fils. A null element would throw when its parent is set.
            fils = nouveauxFils;
            if (fils != null)
            {
                foreach (BRIDATOEnrArboged f in fils)
                    f.parent = this;
            }
        }

        /// <summary>
        /// Vide les fils (visibles et invisibles) avant de reconstruire l'arborescence
        /// </summary>
        public void razFils()
        {
            // Only the child arrays are reset; documents, iNbDoc, parent and the rights fields
            // keep their values.
            fils = null;
            filsInvisible = null;
        }

        /// <summary>
        /// Déplace les fils invisibles vus du dossier (bInvisiblevudossier) dans filsInvisible et ajoute leurs
        /// documents au nombre de ce noeud
        /// </summary>
        public void deplaceFilsInvisible()
        {
            // When fils is null, nothing changes and filsInvisible keeps its previous value.
            if (fils != null)
            {
                // filsInvisible is replaced, not merged. A second call finds no flagged child left
                // in fils, sets filsInvisible to an empty array and adds nothing to iNbDoc.
                filsInvisible = fils.Where(T => T.bInvisiblevudossier).ToArray();
                fils = fils.Where(T => !T.bInvisiblevudossier).ToArray();
                // Example: a node with 3 documents, an invisible child with 2 and a visible child
                // with 5 ends with iNbDoc 5 and only the visible child in fils. The children's
                // counts must be final before this call, so nested invisible nodes have to be
                // merged bottom-up first.
                iNbDoc += filsInvisible.Sum(T => T.iNbDoc);
            }
        }

        /// <summary>
        /// Vrai pour l'id de ce noeud ou celui d'un de ses fils invisibles (fusionnés dans ce noeud)
        /// </summary>
        public bool isArboGedIdInclue(long iIdArboged)
        {
            // Recursion through filsInvisible also accepts ids of invisible grandchildren merged
            // into an invisible child. For example, if node 10 holds invisible 11, which holds
            // invisible 12, the call on 10 returns true for 12.
            if (iIdArboged == idId)
                return true;
            return filsInvisible != null && filsInvisible.Any(T => T.isArboGedIdInclue(iIdArboged));
        }
        #endregion
    }
}
