using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRIDATO.BaseSysteme.Gestion.Parametres.Enum;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier.BaseSysteme.LogSql
{
    /// <summary>
    /// Journal SQL de la base système (LOG_SQL) : délai de rétention et suppression des lignes d'une origine
    /// </summary>
    public class BRIDATOMetierLogSql
    {
        private readonly BRIDATOBaseSystemeCnx cnx;

        public BRIDATOMetierLogSql(BRIDATOBaseSystemeCnx cnx)
        {
            this.cnx = cnx ?? throw new BRIDATOException("Pas de connexion à la base système.");
        }

        /// <summary>
        /// Supprime les lignes du journal SQL de l'origine donnée : toutes sans identifiants, sinon celles des
        /// identifiants donnés (une ligne d'une autre origine n'est pas touchée). Faux pour une liste vide.
        /// </summary>
        public bool DelLog(int[] ids = null, BRIDATOEnumTypeLOG type = BRIDATOEnumTypeLOG.BaseSysteme)
        {
            if (!Enum.IsDefined(typeof(BRIDATOEnumTypeLOG), type))
                throw new BRIDATOException("Type de journal SQL inconnu : " + (int)type);
            Dictionary<string, object> parametres = new Dictionary<string, object> { { "@type", (int)type } };
            string sql = "DELETE FROM LOG_SQL WHERE LOGSQL_I_TYPE = @type";
            if (ids != null)
            {
                int[] distincts = ids.Distinct().ToArray();
                if (distincts.Length == 0)
                    return false;
                for (int i = 0; i < distincts.Length; i++)
                    parametres["@id" + i] = distincts[i];
                sql += " AND LOGSQL_ID IN (" + string.Join(", ", distincts.Select((id, i) => "@id" + i)) + ")";
            }
            cnx.execute(sql, parametres);
            return true;
        }

        /// <summary>
        /// Délai de rétention du journal SQL, en jours (0 : sans limite). Les lignes plus anciennes sont purgées à
        /// l'écriture suivante du journal, dont ce changement même (trigger de PARAM_SYSTEME).
        /// </summary>
        public void ModifierDelaisSupLog(int iDelais)
        {
            if (iDelais < 0)
                throw new BRIDATOException("Le délai de rétention des logs SQL doit être positif ou nul : " + iDelais);
            BRIDATOParametresSysteme.Ecrire(cnx, BRIDATOEnumParametreSysteme.DELAIS_SUP_LOG_SQL, iDelais.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Délai de rétention du journal SQL en jours, en texte ("" s'il n'est pas défini)</summary>
        public string RecupererDelaisSupLog()
        {
            return BRIDATOParametresSysteme.Lire(cnx, BRIDATOEnumParametreSysteme.DELAIS_SUP_LOG_SQL);
        }
    }
}
