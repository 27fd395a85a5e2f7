using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.SQL;
using BRIDATO.Util;
using Role = BRIDATO.DiaClient.Gestion.BRIDATOEnrWebuser_adresse.EnumWuserType;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Correspondants (CORRESP) des dossiers (ADR_COR) et leurs rôles sur le portail : l'utilisateur web
    /// (WEBUSER_ISUITE) d'un correspondant est celui de même email, ses rôles sur un dossier sont le masque
    /// WUSER_BTM_TYPE de sa liaison WEBUSER_ADRESSE au dossier.
    /// </summary>
    public class BRIDATOMetierCorresp
    {
        private static readonly Role[] TousLesRoles = { Role.Administrateur, Role.Employe, Role.Salarie, Role.Collaborateur };
        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetierCorresp(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx ?? throw new BRIDATOException("La connexion n'est pas ouverte");
        }

        private static int Masque(BRIDATOEnrWebuser_adresse liaison)
        {
            return TousLesRoles.Where(liaison.isOptionWuserType).Aggregate(0, (m, r) => m | (int)r);
        }

        private long[] Ids(string sql)
        {
            List<long> ids = new List<long>();
            using (ACDSQL db = new ACDSQL(cnx))
            {
                db.Exec(sql);
                while (db.Suivant())
                    ids.Add(db.ColLong(0));
            }
            return ids.Distinct().ToArray();
        }

        private BRIDATOEnrCorresp Correspondant(long corId)
        {
            BRIDATOEnrCorresp cor = new BRIDATOTableCorresp(cnx).RecupererCorrespondant(corId);
            if (cor == null)
                throw new BRIDATOException($"Aucun correspondant n'a l'identifiant {corId}");
            return cor;
        }

        private BRIDATOEnrWebuser_isuite WebuserDe(BRIDATOEnrCorresp cor)
        {
            return string.IsNullOrWhiteSpace(cor.sEmail) ? null : new BRIDATOTableWebuser_isuite(cnx).RecupererUtilisateur(cor.sEmail.Trim());
        }

        private BRIDATOEnrWebuser_adresse Liaison(long wuserId, long adrId)
        {
            BRIDATOTableWebuser_adresse t = new BRIDATOTableWebuser_adresse(cnx);
            t.SQLSelectEnregistrements($"WEBUSER_ADRESSE.WUSER_ID={wuserId} AND WEBUSER_ADRESSE.ADR_ID={adrId}");
            return t.PremierEnregistrementOuNull();
        }

        /// <summary>
        /// Copie de l'utilisateur web portant ses rôles sur le dossier ; null sans liaison au dossier
        /// </summary>
        private BRIDATOEnrWebuser_isuite AvecRoles(BRIDATOEnrWebuser_isuite webuser, long adrId)
        {
            if (webuser == null)
                return null;
            BRIDATOEnrWebuser_adresse liaison = Liaison(webuser.idId, adrId);
            if (liaison == null)
                return null;
            BRIDATOEnrWebuser_isuite copie = (BRIDATOEnrWebuser_isuite)webuser.Clone();
            copie.Roles = Masque(liaison);
            return copie;
        }

        /// <summary>
        /// Dossiers (visibles du collaborateur) dont le correspondant est contact, chacun avec son utilisateur
        /// web et ses rôles sur ce dossier (null s'il n'y a pas d'accès web)
        /// </summary>
        public Dictionary<BRIDATOEnrAdresse, BRIDATOEnrWebuser_isuite> RecupererCorrespondantRolesParDossier(long corId)
        {
            BRIDATOEnrCorresp cor = Correspondant(corId);
            Dictionary<BRIDATOEnrAdresse, BRIDATOEnrWebuser_isuite> res = new Dictionary<BRIDATOEnrAdresse, BRIDATOEnrWebuser_isuite>();
            long[] adrIds = Ids($"SELECT ADR_ID FROM ADR_COR WHERE COR_ID={corId}");
            if (adrIds.Length == 0)
                return res;
            BRIDATOEnrWebuser_isuite webuser = WebuserDe(cor);
            foreach (BRIDATOEnrAdresse adr in new BRIDATOTableAdresse(cnx).getDossiers(adrIds) ?? new BRIDATOEnrAdresse[0])
                res[adr] = AvecRoles(webuser, adr.idId);
            return res;
        }

        /// <summary>
        /// Correspondants du dossier, triés par nom, chacun avec ses rôles web sur le dossier (Webuser null sans accès)
        /// </summary>
        public BRIDATOEnrCorresp[] RecupererCorrespondantsAvecRoles(long adrId)
        {
            long[] corIds = Ids($"SELECT COR_ID FROM ADR_COR WHERE ADR_ID={adrId}");
            if (corIds.Length == 0)
                return new BRIDATOEnrCorresp[0];
            BRIDATOEnrCorresp[] cors = new BRIDATOTableCorresp(cnx).RecupererCorrespondants(new BRIDATOFiltreCorresp { IdsCorrespondants = corIds }) ?? new BRIDATOEnrCorresp[0];
            foreach (BRIDATOEnrCorresp cor in cors)
                cor.Webuser = AvecRoles(WebuserDe(cor), adrId);
            return cors.OrderBy(c => c.sNom).ThenBy(c => c.sPrenom).ToArray();
        }

        /// <summary>
        /// Liaisons des utilisateurs web d'emails donnés aux dossiers donnés, avec l'utilisateur et ses rôles
        /// </summary>
        public BRIDATOEnrWebuser_adresse[] RecupererWebUserRoles(long[] adrIds, string[] emails)
        {
            if (adrIds == null || emails == null)
                throw new BRIDATOException("Les dossiers et les emails sont obligatoires");
            string[] mails = emails.Where(e => !string.IsNullOrWhiteSpace(e)).Select(e => e.Trim()).Distinct().ToArray();
            if (adrIds.Length == 0 || mails.Length == 0)
                return new BRIDATOEnrWebuser_adresse[0];
            Dictionary<long, BRIDATOEnrWebuser_isuite> webusers = (new BRIDATOTableWebuser_isuite(cnx).RecupererUtilisateurs(mails) ?? new BRIDATOEnrWebuser_isuite[0]).ToDictionary(w => w.idId);
            if (webusers.Count == 0)
                return new BRIDATOEnrWebuser_adresse[0];
            BRIDATOChaineSQL outil = new BRIDATOChaineSQL(cnx);
            BRIDATOTableWebuser_adresse t = new BRIDATOTableWebuser_adresse(cnx);
            t.SQLSelectEnregistrements(outil.construitConditionIn(webusers.Keys.ToArray(), "WEBUSER_ADRESSE.WUSER_ID") + " AND " + outil.construitConditionIn(adrIds.Distinct().ToArray(), "WEBUSER_ADRESSE.ADR_ID"));
            List<BRIDATOEnrWebuser_adresse> res = new List<BRIDATOEnrWebuser_adresse>();
            foreach (BRIDATOEnrWebuser_adresse liaison in t.enregistrements)
            {
                long wuserId = LireWuserId(liaison.id);
                if (!webusers.TryGetValue(wuserId, out BRIDATOEnrWebuser_isuite w))
                    continue;
                BRIDATOEnrWebuser_isuite copie = (BRIDATOEnrWebuser_isuite)w.Clone();
                copie.Roles = Masque(liaison);
                liaison.oWebuser_isuite = copie;
                res.Add(liaison);
            }
            return res.ToArray();
        }

        private long LireWuserId(long liaisonId)
        {
            long[] ids = Ids($"SELECT WUSER_ID FROM WEBUSER_ADRESSE WHERE WUSER_ADRESSE_ID={liaisonId}");
            return ids.Length == 0 ? 0 : ids[0];
        }

        /// <summary>
        /// Donne au correspondant le rôle administrateur du dossier sur le portail : son utilisateur web (de
        /// son email, créé s'il n'existe pas) est lié au dossier avec le rôle. Le correspondant doit avoir un email.
        /// </summary>
        public void DeclarerCorrespondantAvecRoleAdministrateur(long corId, long adrId)
        {
            BRIDATOEnrCorresp cor = Correspondant(corId);
            if (string.IsNullOrWhiteSpace(cor.sEmail))
                throw new BRIDATOException($"Le correspondant {cor.sNom} {cor.sPrenom} n'a pas d'email : il ne peut pas se connecter au portail");
            BRIDATOTableWebuser_isuite tw = new BRIDATOTableWebuser_isuite(cnx);
            BRIDATOEnrWebuser_isuite webuser = WebuserDe(cor);
            if (webuser == null)
            {
                webuser = tw.SauvegardeEnregistrement(new BRIDATOEnrWebuser_isuite
                {
                    idAdr = adrId,
                    sEmail = cor.sEmail.Trim(),
                    sNom = cor.sNom,
                    sPrenom = cor.sPrenom,
                    sNomprenom = (cor.sNom + " " + cor.sPrenom).Trim()
                });
            }
            BRIDATOTableWebuser_adresse ta = new BRIDATOTableWebuser_adresse(cnx);
            BRIDATOEnrWebuser_adresse liaison = Liaison(webuser.idId, adrId) ?? new BRIDATOEnrWebuser_adresse { oWebuser_isuite = webuser, idAdr = adrId };
            liaison.addOptionWuserType(Role.Administrateur);
            ta.SauvegardeEnregistrement(liaison);
        }

        /// <summary>
        /// Retire le rôle administrateur du correspondant sur le dossier ; la liaison sans plus aucun rôle est supprimée
        /// </summary>
        public void SupprimerRoleAdministrateurDunCorrespondant(long corId, long adrId)
        {
            BRIDATOEnrWebuser_isuite webuser = WebuserDe(Correspondant(corId));
            if (webuser == null)
                return;
            BRIDATOEnrWebuser_adresse liaison = Liaison(webuser.idId, adrId);
            if (liaison == null)
                return;
            liaison.delOptionWuserType(Role.Administrateur);
            BRIDATOTableWebuser_adresse ta = new BRIDATOTableWebuser_adresse(cnx);
            if (Masque(liaison) == 0)
                ta.DeleteEnregistrement(liaison);
            else
                ta.SauvegardeEnregistrement(liaison);
        }
    }
}
