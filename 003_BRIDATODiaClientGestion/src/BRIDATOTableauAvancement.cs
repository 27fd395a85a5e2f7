/*
 * Plain data holders for a progress table: each BRIDATOTableauAvancement pairs a journal name with
 * a list of month/value points. There is no logic; all fields are public and mutable.
 */
using System.Collections.Generic;
using BRIDATO.SQL;
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.DiaClient.Gestion.Planning.Filtre;
using BRIDATO.Secu;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOJournalDetails
    {
        public double mois;
        public double valeur;

        public BRIDATOJournalDetails(double Mois, double Valeur)
        {
            mois = Mois;
            valeur = Valeur;
        }
    }

    public class BRIDATOTableauAvancement
    {
        public string journal;
        /// <summary>
        /// The constructor stores the caller's list itself, not a copy.
        /// </summary>
        public List<BRIDATOJournalDetails> valeurs;

        public BRIDATOTableauAvancement(string Journal, List<BRIDATOJournalDetails> Valeurs)
        {
            journal = Journal;
            valeurs = Valeurs;
        }
    }
}
