using System;
using System.Collections.Generic;
using System.Globalization;
using BRIDATO.BaseSysteme.Gestion.Log.Enum;
using BRIDATO.BaseSysteme.Gestion.Parametres.Enum;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier.BaseSysteme.LogAdminMySQL
{
    /// <summary>
    /// Journal des actions d'administration MySQL (LOG_ADMIN_MYSQL) et paramètres de rétention de la base système
    /// </summary>
    public class BRIDATOMetierLogAdminMySQL
    {
        private static readonly string[] FormatsDateSession = { "yyyyMMddHHmmssfff", "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyyMMdd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss" };

        private readonly BRIDATOBaseSystemeCnx cnx;

        public BRIDATOMetierLogAdminMySQL(BRIDATOBaseSystemeCnx cnx)
        {
            this.cnx = cnx ?? throw new BRIDATOException("Pas de connexion à la base système.");
        }

        /// <summary>
        /// Date et heure de session WinDev ("AAAAMMJJHHMMSS", avec ou sans millièmes, ou une date seule)
        /// </summary>
        internal static DateTime DateSession(string dhDateSession)
        {
            string valeur = (dhDateSession ?? "").Trim();
            // les millièmes WinDev sur 2 chiffres (centièmes) : AAAAMMJJHHMMSSCC
            if (valeur.Length == 16 && long.TryParse(valeur, out _))
                valeur += "0";
            if (DateTime.TryParseExact(valeur, FormatsDateSession, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                return date;
            throw new BRIDATOException("Date de session invalide : " + dhDateSession);
        }

        private static int Valeur<TEnum>(int valeur, string libelle)
        {
            if (!Enum.IsDefined(typeof(TEnum), valeur))
                throw new BRIDATOException(libelle + " inconnu : " + valeur);
            return valeur;
        }

        /// <summary>
        /// Ecrit une entrée du journal d'administration (date d'écriture et compte MySQL en plus), puis purge les
        /// entrées plus anciennes que DELAIS_SUP_LOG_ADMIN jours. Les types inconnus sont refusés.
        /// </summary>
        public bool EcrireLog(string dhDateSession, BRIDATOEnumTypeBase typeBase, string sBase, string sTable, int iTypeAction, int iTypeLog, int iTypeInfo, string sValeur)
        {
            DateTime session = DateSession(dhDateSession);
            Valeur<BRIDATOEnumTypeBase>((int)typeBase, "Type de base");
            cnx.execute("INSERT INTO LOG_ADMIN_MYSQL (LOGADM_DATE, LOGADM_DATE_SESSION, LOGADM_I_TYPEBASE, LOGADM_BASE, LOGADM_TABLE, LOGADM_I_ACTION, LOGADM_I_TYPELOG, LOGADM_I_INFO, LOGADM_VALEUR, LOGADM_USER) " +
                "VALUES (NOW(), @session, @typeBase, @base, @table, @action, @typeLog, @info, @valeur, LEFT(USER(), 100))",
                new Dictionary<string, object>
                {
                    { "@session", session },
                    { "@typeBase", (int)typeBase },
                    { "@base", sBase ?? "" },
                    { "@table", sTable ?? "" },
                    { "@action", Valeur<BRIDATOEnumTypeActionAdminMySQL>(iTypeAction, "Type d'action") },
                    { "@typeLog", Valeur<BRIDATOEnumTypeLogAdminMySQL>(iTypeLog, "Type de log") },
                    { "@info", Valeur<BRIDATOEnumTypeInfoAdminMySQL>(iTypeInfo, "Type d'information") },
                    { "@valeur", sValeur ?? "" }
                });
            int delais = BRIDATOParametresSysteme.LireDelais(cnx, BRIDATOEnumParametreSysteme.DELAIS_SUP_LOG_ADMIN);
            if (delais > 0)
                cnx.execute("DELETE FROM LOG_ADMIN_MYSQL WHERE LOGADM_DATE < NOW() - INTERVAL @jours DAY", new Dictionary<string, object> { { "@jours", delais } });
            return true;
        }

        /// <summary>
        /// Change un paramètre de rétention (nom de BRIDATOEnumParametreSysteme, nombre de jours positif ou nul)
        /// </summary>
        public void ModifierParametre(string sCle, string sValeur)
        {
            BRIDATOParametresSysteme.Ecrire(cnx, BRIDATOParametresSysteme.Cle(sCle), sValeur);
        }

        /// <summary>Valeur d'un paramètre de rétention ("" s'il n'est pas défini)</summary>
        public string RecupererParametre(string sCle)
        {
            return BRIDATOParametresSysteme.Lire(cnx, BRIDATOParametresSysteme.Cle(sCle));
        }
    }
}
