/*
 * Checks and stores the retention settings of PARAM_SYSTEME. Cle turns a user key into a
 * BRIDATOEnumParametreSysteme. Lire and LireDelais read the stored text by the enum name, and
 * Ecrire inserts or replaces a cleaned number of days.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRIDATO.BaseSysteme.Gestion.Parametres.Enum;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier.BaseSysteme
{
    /// <summary>
    /// Paramètres de la base système (PARAM_SYSTEME) : seules les clés de BRIDATOEnumParametreSysteme sont admises,
    /// et leurs valeurs sont des délais en jours, entiers positifs ou nuls
    /// </summary>
    internal static class BRIDATOParametresSysteme
    {
        internal static BRIDATOEnumParametreSysteme Cle(string cle)
        {
            // Case and surrounding spaces are ignored. The digit test refuses numeric keys: "0"
            // would otherwise map to DELAIS_SUP_LOG_SQL.
            if (!string.IsNullOrWhiteSpace(cle) && Enum.TryParse(cle.Trim(), true, out BRIDATOEnumParametreSysteme parametre) && Enum.IsDefined(typeof(BRIDATOEnumParametreSysteme), parametre)
                && !char.IsDigit(cle.Trim()[0]))
                return parametre;
            throw new BRIDATOException("Paramètre de la base système inconnu : " + cle);
        }

        internal static string Lire(BRIDATOBddCnx cnx, BRIDATOEnumParametreSysteme parametre)
        {
            return ACDSQL.enChaine(cnx.litValeur("SELECT PARSYS_VALEUR FROM PARAM_SYSTEME WHERE PARSYS_CLE = @cle",
                new Dictionary<string, object> { { "@cle", parametre.ToString() } }));
        }

        internal static int LireDelais(BRIDATOBddCnx cnx, BRIDATOEnumParametreSysteme parametre)
        {
            // Anything not above zero counts as no limit. "30" gives 30, while "-5", "abc" or a
            // missing row give 0.
            return int.TryParse(Lire(cnx, parametre), NumberStyles.Integer, CultureInfo.InvariantCulture, out int jours) && jours > 0 ? jours : 0;
        }

        internal static void Ecrire(BRIDATOBddCnx cnx, BRIDATOEnumParametreSysteme parametre, string valeur)
        {
            // NumberStyles.None accepts digits only, so "+5", "-1" and values above int.MaxValue
            // are refused, and "007" is stored as "7".
            if (!int.TryParse((valeur ?? "").Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out int jours))
                throw new BRIDATOException("Valeur invalide pour " + parametre + " : " + valeur + ". Un nombre de jours positif ou nul est attendu.");
            // The value replaces the existing one when PARSYS_CLE already exists as a unique key.
            cnx.execute("INSERT INTO PARAM_SYSTEME (PARSYS_CLE, PARSYS_VALEUR) VALUES (@cle, @valeur) ON DUPLICATE KEY UPDATE PARSYS_VALEUR = VALUES(PARSYS_VALEUR)",
                new Dictionary<string, object> { { "@cle", parametre.ToString() }, { "@valeur", jours.ToString(CultureInfo.InvariantCulture) } });
        }
    }
}
