using System;
using System.Collections.Generic;
using System.IO;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier.BaseSysteme
{
    /// <summary>
    /// Compte système ACDSYS tel que la base système le garde (mot de passe déchiffré), pour l'hôte
    /// </summary>
    public class BRIDATOCompteSysteme
    {
        public string sUser;
        public string sPass;
        public DateTime? dDateMiseAJour;
    }

    /// <summary>
    /// Session d'administration sur la base système bridato_systeme. ConnectSystem ouvre une session serveur
    /// (sans base) et crée ou met à jour la base système d'après son modèle livré (modele/BRIDATOSysteme.ini et
    /// .sql, à côté de la DLL) ; Connect ouvre ensuite la base.
    /// </summary>
    public class BRIDATOBaseSystemeCnx : BRIDATOBddMySQLCnx
    {
        public const string NomBaseSysteme = "bridato_systeme";
        public const string ModeleIni = "BRIDATOSysteme.ini";
        public const string ModeleSql = "BRIDATOSysteme.sql";

        /// <summary>Dossier des modèles : "modele" à côté de la DLL</summary>
        public static string RepertoireModele
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(BRIDATOBaseSystemeCnx).Assembly.Location) ?? AppDomain.CurrentDomain.BaseDirectory, "modele"); }
        }

        /// <summary>
        /// Session serveur du compte d'administration, puis création ou mise à jour de la base système d'après son
        /// modèle. Lève une exception si la connexion ou la mise à jour échoue.
        /// </summary>
        public void ConnectSystem(string user, string pass, string serveur)
        {
            string ini = Path.Combine(RepertoireModele, ModeleIni);
            string sql = Path.Combine(RepertoireModele, ModeleSql);
            if (!File.Exists(ini))
                throw new BRIDATOException("Modèle de la base système introuvable : " + ini);
            Connect(user, pass, serveur, "");
            execute("CREATE DATABASE IF NOT EXISTS `" + NomBaseSysteme + "`");
            connexion.ChangeDatabase(NomBaseSysteme);
            new BRIDATODescriptionModele(this).MiseAJourBDD(ini, File.Exists(sql) ? sql : null);
        }

        /// <summary>
        /// Le compte système déclaré dans la base système, null s'il n'y en a pas
        /// </summary>
        public BRIDATOCompteSysteme RecupererCompteSysteme()
        {
            List<object[]> lignes = lit("SELECT CPT_USER, CPT_PASS_CRYPTE, CPT_DATE_MAJ FROM COMPTE_SYSTEME WHERE CPT_ID = 1", null, out _);
            if (lignes.Count == 0 || string.IsNullOrEmpty(ACDSQL.enChaine(lignes[0][0])))
                return null;
            return new BRIDATOCompteSysteme
            {
                sUser = ACDSQL.enChaine(lignes[0][0]),
                sPass = BRIDATOCryptographie.BRIDATODecrypte(ACDSQL.enChaine(lignes[0][1])),
                dDateMiseAJour = lignes[0][2] is DateTime d ? d : (DateTime?)null
            };
        }

        /// <summary>
        /// Déclare (ou remplace) le compte système dans la base système
        /// </summary>
        internal void EnregistrerCompteSysteme(string user, string pass)
        {
            execute("INSERT INTO COMPTE_SYSTEME (CPT_ID, CPT_USER, CPT_PASS_CRYPTE, CPT_DATE_MAJ) VALUES (1, @user, @pass, NOW()) " +
                "ON DUPLICATE KEY UPDATE CPT_USER = VALUES(CPT_USER), CPT_PASS_CRYPTE = VALUES(CPT_PASS_CRYPTE), CPT_DATE_MAJ = VALUES(CPT_DATE_MAJ)",
                new Dictionary<string, object> { { "@user", user }, { "@pass", BRIDATOCryptographie.BRIDATOCrypte(pass) } });
        }
    }
}
