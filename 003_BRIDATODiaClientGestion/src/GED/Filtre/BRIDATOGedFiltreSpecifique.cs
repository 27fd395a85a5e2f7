using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion.GED.Filtre
{
    /// <summary>
    /// Filtre GED propre à un traitement : les genres de dossier dont on garde les plans de classement (lus par
    /// BRIDATOTableArboged pour l'arborescence, sans condition SQL) et une liste de documents (DAA_ID) à retenir.
    /// </summary>
    [Serializable]
    public class BRIDATOGedFiltreSpecifique
    {
        /// <summary>
        /// Codes genre des plans de classement à garder ; null ou vide : tous
        /// </summary>
        public string[] CodeGenre;

        /// <summary>
        /// Documents (DAA_ID) retenus ; null : pas de restriction
        /// </summary>
        public long[] DaaIds;

        public BRIDATOGedFiltreSpecifique()
        {
        }

        /// <summary>
        /// Ajoute un document à la liste des documents retenus
        /// </summary>
        public void ajouteDaaId(long daaId)
        {
            List<long> liste = DaaIds == null ? new List<long>() : new List<long>(DaaIds);
            liste.Add(daaId);
            DaaIds = liste.ToArray();
        }

        /// <summary>
        /// " AND ..." à ajouter à une condition sur DOC_ARBO_ADR ; "" sans liste de documents
        /// </summary>
        internal string getConditionSQL(BRIDATOBddCnx cnx)
        {
            if (DaaIds == null)
            {
                return "";
            }
            return " AND " + new BRIDATOChaineSQL(cnx).construitConditionIn(DaaIds, "DOC_ARBO_ADR.DAA_ID");
        }

        /// <summary>
        /// Comme les autres filtres : chaque partie commence par un espace et finit par une virgule
        /// </summary>
        internal string calculLibelle()
        {
            string libelle = "";
            if (CodeGenre != null && CodeGenre.Any(T => !string.IsNullOrEmpty(T)))
            {
                libelle += " Genre=" + string.Join(" ou ", CodeGenre.Where(T => !string.IsNullOrEmpty(T))) + ",";
            }
            if (DaaIds != null)
            {
                libelle += " Document(s)=" + string.Join(", ", DaaIds) + ",";
            }
            return libelle;
        }
    }
}
