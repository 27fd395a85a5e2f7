using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Construction de morceaux de requêtes SQL (valeurs échappées pour MySQL)
    /// </summary>
    public class BRIDATOChaineSQL
    {
        private readonly BRIDATOBddCnx cnx;

        public BRIDATOChaineSQL(BRIDATOBddCnx cnx)
        {
            this.cnx = cnx;
        }

        /// <summary>
        /// Chaîne SQL entre quotes, '\' et ''' échappés ; null donne ''
        /// </summary>
        public string Quote(string valeur)
        {
            return "'" + (valeur ?? "").Replace("\\", "\\\\").Replace("'", "\\'") + "'";
        }

        public string Quote(object valeur)
        {
            return Quote(Convert.ToString(valeur, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// "col IN (...)" ; une liste vide ne retient rien (1=0)
        /// </summary>
        public string construitConditionIn(IEnumerable<long> valeurs, string rubrique)
        {
            return conditionIn(valeurs.Select(v => v.ToString(CultureInfo.InvariantCulture)), rubrique);
        }

        public string construitConditionIn(long[] valeurs, string rubrique)
        {
            return construitConditionIn((IEnumerable<long>)valeurs, rubrique);
        }

        public string construitConditionIn(IEnumerable<string> valeurs, string rubrique)
        {
            return conditionIn(valeurs.Select(Quote), rubrique);
        }

        public string construitConditionIn(string[] valeurs, string rubrique)
        {
            return construitConditionIn((IEnumerable<string>)valeurs, rubrique);
        }

        /// <summary>
        /// "col IN (liste)" où la liste est donnée telle quelle : valeurs séparées par des virgules ou sous-requête
        /// </summary>
        public string construitConditionIn(string liste, string rubrique)
        {
            return string.IsNullOrWhiteSpace(liste) ? "1=0" : rubrique + " IN (" + liste + ")";
        }

        private static string conditionIn(IEnumerable<string> valeurs, string rubrique)
        {
            string liste = string.Join(",", valeurs);
            return liste.Length == 0 ? "1=0" : rubrique + " IN (" + liste + ")";
        }

        /// <summary>
        /// "col=valeur " (l'espace final permet d'enchaîner "AND ...")
        /// </summary>
        public string construitConditionEgal(string valeur, string rubrique)
        {
            return rubrique + "=" + Quote(valeur) + " ";
        }

        public string construitConditionEgal(long valeur, string rubrique)
        {
            return rubrique + "=" + valeur.ToString(CultureInfo.InvariantCulture) + " ";
        }

        public string construitConditionEgal(int valeur, string rubrique)
        {
            return construitConditionEgal((long)valeur, rubrique);
        }

        public string construitConditionEgal(decimal valeur, string rubrique)
        {
            return rubrique + "=" + valeur.ToString(CultureInfo.InvariantCulture) + " ";
        }

        public string construitConditionEgal(bool valeur, string rubrique)
        {
            return rubrique + "=" + (valeur ? "1" : "0") + " ";
        }

        /// <summary>
        /// "col BETWEEN 'a' AND 'b'", ou "col >= 'a'" / "col <= 'b'" quand une borne manque
        /// </summary>
        public string construitConditionBetween(string debut, string fin, string rubrique)
        {
            bool sansDebut = string.IsNullOrEmpty(debut), sansFin = string.IsNullOrEmpty(fin);
            if (sansDebut && sansFin) return "1=1";
            if (sansFin) return rubrique + " >= " + Quote(debut);
            if (sansDebut) return rubrique + " <= " + Quote(fin);
            return rubrique + " BETWEEN " + Quote(debut) + " AND " + Quote(fin);
        }

        /// <summary>
        /// Ajoute une condition à une condition existante (vide : la condition seule)
        /// </summary>
        public string ajouteCondition(string conditions, string condition, string operateur = "AND")
        {
            if (string.IsNullOrWhiteSpace(conditions)) return condition;
            if (string.IsNullOrWhiteSpace(condition)) return conditions;
            return conditions + " " + operateur + " " + condition;
        }

        /// <summary>
        /// "(c1) AND (c2) ..." sur les conditions non vides
        /// </summary>
        public string OperationEt(params string[] conditions)
        {
            return string.Join(" AND ", conditions.Where(c => !string.IsNullOrWhiteSpace(c)).Select(c => "(" + c + ")"));
        }
    }
}
