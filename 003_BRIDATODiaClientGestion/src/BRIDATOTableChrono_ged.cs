using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table of GED chrono codes; each code points to a numbering mask.
    /// </summary>
    internal class BRIDATOTableChrono_ged : BRIDATOTable<BRIDATOEnrChrono_ged>
    {
        /// <summary>
        /// Libérer le compteur associé au masque.
        /// </summary>
        /// <param name="code">Code compteur Chrono GED</param>
        /// <param name="date">Date du document</param>
        /// <param name="codeCollab">Code collaborateur</param>
        /// <param name="compteur">Valeur du compteur à libérer</param>
        /// <returns>Vrai si le compteur a pu être libéré</returns>
        public bool LibererCompteur(string code, DateTime date, string codeCollab, long compteur)
        {
            // An unknown code leaves the counter untouched and returns false.
            var chrono = SelectUnEnregistrement(code);
            if (chrono is null)
                return false;

            BRIDATOTableMasque tableMasque = new BRIDATOTableMasque(cnx);
            return tableMasque.LibererMasque(chrono.idMsk, date, codeCollab, compteur);
        }

        /// <summary>
        /// Vérifie qu'il est possible d'incrémenter le compteur suivant le masque associé à l'enregistrement correspondant
        /// </summary>
        /// <param name="code">Code du Chrono GED</param>
        /// <param name="date">Date du document</param>
        /// <param name="codeCollab">Code collaborateur</param>
        /// <returns>Renvoi vrai s'il est possible d'incrémenter le compteur</returns>
        public bool IncrementerCompteur(string code, DateTime date, string codeCollab)
        {
            // Returns false for an unknown code or when 1000 successive chrono values are already
            // used.
            var chrono = SelectUnEnregistrement(code);
            if (chrono is null)
                return false;

            string valeur = "";
            int iCpt = 0;
            BRIDATOTableMasque tableMasque = new BRIDATOTableMasque(cnx);
            using (ACDSQL sql = new ACDSQL(cnx))
            {
                // on recalcul le masque en incrémentant le compteur
                // la requete pour trouver un document ne retourne pas les documents temporaires
                // or on utilise le masque pour la mise à jour du chrono et donc on peut trouver un document temporaire avec ce meme num de chrono
                // on incrémente donc le compteur tant qu'on trouve des documents avec ce num de chrono
                while ((valeur = tableMasque.RecupererMasqueSuivant(chrono.idMsk, date, codeCollab)) != "" && iCpt < 1000)
                {
                    // A failed query or no matching document means the current value is free.
                    if (!sql.Exec($"SELECT DOC_CHRONO FROM document WHERE CHRONOGED_CODE={outilSQL.Quote(code)} AND DOC_CHRONO={outilSQL.Quote(valeur)}") || !sql.Suivant())
                        break;
                    // on essaie de lire le chrono suivant
                    if (String.IsNullOrEmpty(sql.Col(0)))
                    {
                        // pas le meme chrono donc on peut l'utiliser
                        break;
                    }
                    // Each pass reserves a new value through RecupererMasqueSuivant, so skipped
                    // values stay consumed. Example: if values 5 and 6 are already used, two
                    // passes move the counter past them.
                    iCpt++;
                }
            }
            // Si le chrono est plus de 1000 c'est qu'il y a un soucis et on ne peut pas utiliser le masque
            if (iCpt == 1000)
                return false;

            return true;
        }
        public BRIDATOTableChrono_ged(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableChrono_ged(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrChrono_ged);
        }
    }
}
