using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.DiaClient.Metier.BridatoPaie.Securite;
using BRIDATO.SQL;

namespace BRIDATO.PaieExpert.Metier
{
    /// <summary>
    /// Création ou mise à jour du dossier BRIDATO Paie du dossier courant de la session, faite par le constructeur :
    /// bases paie_code et dsn_code créées si absentes et mises à jour d'après leurs modèles (BRIDATOPaie.ini et .sql,
    /// BRIDATOPaieDsn.ini), ligne du dossier et période de paie, export des codes historique (codes d'avancement
    /// de paie de la base de gestion), puis la ligne PP_TBORD d'origine BRIDATO Paie (_ACDPAIE) du dossier.
    /// Le compte de la session doit pouvoir créer des bases.
    /// </summary>
    public class BRIDATOMetierPaieExpert
    {
        public const string ModelePaie = "BRIDATOPaie.ini";
        public const string ScriptPaie = "BRIDATOPaie.sql";
        public const string ModeleDsn = "BRIDATOPaieDsn.ini";

        private readonly BRIDATOBddDiaClientCnx cnx;

        /// <summary>Période de paie du dossier après la mise à jour (AAAAMM)</summary>
        public string Periode { get; private set; }
        public string BasePaie { get; private set; }
        public string BaseDsn { get; private set; }

        /// <param name="periode">période de paie AAAAMM ; vide : celle du dossier, sinon le mois courant</param>
        public BRIDATOMetierPaieExpert(BRIDATOBddDiaClientCnx cnx, string periode)
        {
            this.cnx = cnx ?? throw new ArgumentNullException(nameof(cnx));
            BRIDATOEnrAdresse dossier = cnx.adresseEnCours ?? throw new InvalidOperationException("Un dossier est obligatoire");
            periode = (periode ?? "").Trim();
            if (periode != "" && !DateTime.TryParseExact(periode + "01", "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                throw new ArgumentException("Période de paie invalide (AAAAMM attendu) : " + periode);
            BasePaie = BasesBridatoPaie.FournirNomBasePaie(dossier);
            BaseDsn = BasesBridatoPaie.FournirNomBaseDsn(dossier);

            // les deux bases d'abord : la connexion de paie de la session s'ouvre sur paie_code
            foreach (string sBase in new[] { BasePaie, BaseDsn })
                cnx.execute("CREATE DATABASE IF NOT EXISTS `" + sBase.Replace("`", "``") + "`");
            MettreAJourBase(BaseDsn, Modele(ModeleDsn), null);
            BRIDATOBddMySQLCnx paie = MettreAJourBase(BasePaie, Modele(ModelePaie), Modele(ScriptPaie));
            try
            {
                Periode = EnregistrerDossier(paie, dossier, periode);
                ExporterCodesHistorique(paie);
            }
            finally
            {
                paie.Deconnect();
            }
            EnregistrerTableauDeBord(dossier);
            // profils de sécurité en cache, relus de la base de gestion
            BRIDATOMetierSecurite.ChargerProfils(cnx);
        }

        private static string Modele(string fichier)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "modele", fichier);
        }

        /// <summary>Met la base à jour d'après le modèle, par la connexion de paie de la session (compte de la session)</summary>
        private BRIDATOBddMySQLCnx MettreAJourBase(string sBase, string ini, string sql)
        {
            BRIDATOBddMySQLCnx cnxBase = cnx.GetConnexionPaieAdresseEnCours()
                ?? throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Connexion impossible à la base " + BasePaie);
            if (sBase != cnxBase.database)
                cnxBase.connexion.ChangeDatabase(sBase);
            new BRIDATODescriptionModele(cnxBase).MiseAJourBDD(ini, sql);
            if (sql == null)
            {
                cnxBase.Deconnect();
                return null;
            }
            return cnxBase;
        }

        /// <summary>Ligne du dossier : créée, ou mise à jour (nom, période donnée) ; renvoie la période retenue</summary>
        private static string EnregistrerDossier(BRIDATOBddMySQLCnx paie, BRIDATOEnrAdresse dossier, string periode)
        {
            string actuelle = ACDSQL.enChaine(paie.litValeur("SELECT DOS_AAAAMM_PAIE FROM DOSSIER WHERE DOS_ID = 1"));
            if (periode == "")
                periode = string.IsNullOrEmpty(actuelle) ? DateTime.Now.ToString("yyyyMM", CultureInfo.InvariantCulture) : actuelle;
            paie.execute("INSERT INTO DOSSIER (DOS_ID, ADR_ID, DOS_CODE, DOS_NOM, DOS_AAAAMM_PAIE, DOS_DATE_CREATION, DOS_DATE_MAJ) "
                + "VALUES (1, @adr, @code, @nom, @periode, NOW(), NOW()) ON DUPLICATE KEY UPDATE ADR_ID = @adr, DOS_CODE = @code, "
                + "DOS_NOM = @nom, DOS_AAAAMM_PAIE = @periode, DOS_DATE_MAJ = NOW()",
                new Dictionary<string, object> { { "@adr", dossier.idId }, { "@code", dossier.sCode ?? "" }, { "@nom", dossier.sNom ?? "" }, { "@periode", periode } });
            return periode;
        }

        /// <summary>Codes d'avancement de paie de la base de gestion vers CODE_HISTORIQUE (ajoutés ou mis à jour)</summary>
        private void ExporterCodesHistorique(BRIDATOBddMySQLCnx paie)
        {
            foreach (BRIDATOEnrAvcproduction code in new BRIDATOTableAvcproduction(cnx).recupCodesPaie() ?? new BRIDATOEnrAvcproduction[0])
            {
                paie.execute("INSERT INTO CODE_HISTORIQUE (CH_CODE, CH_LIBELLE, CH_FAMILLE, CH_I_ORDRE) VALUES (@code, @libelle, @famille, @ordre) "
                    + "ON DUPLICATE KEY UPDATE CH_LIBELLE = @libelle, CH_FAMILLE = @famille, CH_I_ORDRE = @ordre",
                    new Dictionary<string, object> { { "@code", code.sCode }, { "@libelle", code.sLibelle ?? "" },
                        { "@famille", code.oAvcproductionfamille?.sCode ?? "" }, { "@ordre", code.iOrdre } });
            }
        }

        /// <summary>Ligne PP_TBORD d'origine BRIDATO Paie du dossier : créée à la période, ou sa période mise à jour</summary>
        private void EnregistrerTableauDeBord(BRIDATOEnrAdresse dossier)
        {
            BRIDATOMetierPptBord tbord = new BRIDATOMetierPptBord(cnx);
            BRIDATOEnrPp_tbord filtre = new BRIDATOEnrPp_tbord { idAdr = dossier.idId, iOrigine = (int)BRIDATOEnumiOriginePp_tbord._ACDPAIE };
            BRIDATOEnrPp_tbord ligne = tbord.recupPp_tbord(new[] { filtre }).FirstOrDefault();
            if (ligne == null)
            {
                ligne = new BRIDATOEnrPp_tbord { idAdr = dossier.idId, iOrigine = (int)BRIDATOEnumiOriginePp_tbord._ACDPAIE,
                    iEtat = (int)BRIDATOEnumEtatPp_tbord._A_VALIDER, sCol = cnx.collabEnCours?.sCode ?? "" };
            }
            ligne.sAaaammPaie = Periode;
            tbord.SauvegardePp_tbord(ligne);
        }
    }
}
