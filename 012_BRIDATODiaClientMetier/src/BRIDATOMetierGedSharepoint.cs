using System;
using System.IO;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.GED.Enum;
using BRIDATO.Util;
using Microsoft.Graph.Models;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Édition et partage en ligne des documents GED sur SharePoint (Microsoft Graph, BRIDATOMoteurStockageSharepoint).
    /// Un document envoyé est rangé sous GED/{collaborateur}/{daa}/{nom.type} de la bibliothèque du site
    /// OAUTH/MICROSOFT_TENANT_NAME + OAUTH/MICROSOFT_TENANT_SITE, et réservé au collaborateur (DOC_COL_CODE_CNX) tant
    /// qu'il n'est pas rapatrié ou libéré. Identifiants de l'application : OAUTH/MICROSOFT_CLIENT_ID,
    /// OAUTH/MICROSOFT_CLIENT_SECRET, OAUTH/MICROSOFT_TENANT_ID (jeton MSAL).
    /// </summary>
    public class BRIDATOMetierGedSharepoint
    {
        private readonly BRIDATOBddDiaClientCnx cnx;
        private BRIDATOMoteurStockageSharepoint moteur;

        public BRIDATOMetierGedSharepoint(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx;
        }

        private BRIDATOMoteurStockageSharepoint Moteur
        {
            get
            {
                if (moteur == null)
                {
                    if (cnx == null) throw new BRIDATOException("La connexion n'est pas ouverte");
                    moteur = new BRIDATOMoteurStockageSharepoint(cnx, BRIDATOMicrosoftGraphTeams.Identifiants(cnx));
                }
                return moteur;
            }
        }

        private string CodeCollab => cnx.collabEnCours?.sCode ?? "";

        /// <summary>
        /// Codes d'erreur Graph portés par l'exception (vide si ce n'est pas une erreur Graph)
        /// </summary>
        public string[] RecupererCodesErreurGraph(Exception e)
        {
            return new BRIDATOMoteurStockageSharepoint().RecupererCodesErreurGraph(e) ?? new string[0];
        }

        public BRIDATOGedConfigurationSharepoint VerifierConfiguration(string idClient, string cleSecrete, string idLocataire, string nomDomaine, string nomSite)
        {
            return new BRIDATOMoteurStockageSharepoint(cnx).VerifierConfiguration(idClient, cleSecrete, idLocataire, nomDomaine, nomSite);
        }

        private BRIDATOEnrDoc_arbo_adr Document(long daaId)
        {
            return new BRIDATOTableDoc_arbo_adr(cnx).recupDocument(daaId, null) ?? throw new BRIDATOException("Le document " + daaId + " n'existe pas");
        }

        /// <summary>Élément SharePoint du document envoyé par le collaborateur, null s'il n'y est pas</summary>
        private DriveItem Element(BRIDATOEnrDoc_arbo_adr daa)
        {
            string chemin = Moteur.RecupererArborescence(daa, CodeCollab);
            int k = chemin.LastIndexOf('/');
            DriveItemCollectionResponse enfants;
            try { enfants = Moteur.RecupererElementsEnfantDriveParChemin(chemin.Substring(0, k)); }
            catch (AggregateException e) when (Moteur.RecupererCodesErreurGraph(e).Contains("itemNotFound")) { return null; }
            return enfants?.Value?.FirstOrDefault(i => i.Name == chemin.Substring(k + 1));
        }

        private void Reserver(BRIDATOEnrDoc_arbo_adr daa, bool reserver)
        {
            DateTime maintenant = DateTime.Now;
            daa.oDocument.sColCodeCnx = reserver ? CodeCollab : "";
            daa.oDocument.dDateCnx = reserver ? maintenant.ToString("yyyyMMdd") : "";
            daa.oDocument.hHeureCnx = reserver ? maintenant.ToString("HHmm") : "";
            new BRIDATOTableDocument(cnx).SauvegardeEnregistrement(daa.oDocument);
        }

        private void VerifierReservation(BRIDATOEnrDoc_arbo_adr daa)
        {
            string par = daa.oDocument.sColCodeCnx;
            if (!string.IsNullOrEmpty(par) && par != CodeCollab)
                throw new BRIDATOException(string.Format("Le document est reservé par {0} depuis le {1:dd/MM/yyyy}", par, BRIDATODate.DateChaineVersDateTime(daa.oDocument.dDateCnx)));
        }

        /// <summary>G10 : envoie le document (décrypté) sur SharePoint et le réserve au collaborateur</summary>
        public BRIDATOEnrDoc_arbo_adr EnvoyerDocument(long daaId)
        {
            BRIDATOEnrDoc_arbo_adr daa = Document(daaId);
            VerifierReservation(daa);
            FileInfo fichier = new BRIDATOTableDoc_arbo_adr(cnx).getDocument(daa, true);
            try
            {
                Moteur.EnvoyerDocument(fichier, Moteur.RecupererArborescence(daa, CodeCollab));
            }
            finally
            {
                try { fichier.Delete(); } catch { }
            }
            Reserver(daa, true);
            return daa;
        }

        /// <summary>
        /// G10 : rapatrie la version SharePoint dans la GED, libère le document et nettoie son dossier SharePoint ;
        /// force passe outre une réservation d'un autre collaborateur et un verrou de co-édition
        /// </summary>
        public void RecupererDocumentDepuisSharepoint(long daaId, bool force)
        {
            BRIDATOEnrDoc_arbo_adr daa = Document(daaId);
            if (!force) VerifierReservation(daa);
            DriveItem element = Element(daa) ?? throw new BRIDATOException("Le document n'est pas partagé en ligne");
            DirectoryInfo dossier = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bridato_sharepoint_" + Guid.NewGuid().ToString("N")));
            FileInfo fichier = new FileInfo(Path.Combine(dossier.FullName, Moteur.RecupererNomFichierValide(daa)));
            try
            {
                using (Stream contenu = Moteur.RecupererContenuFichier(element.Id))
                using (FileStream sortie = fichier.Create())
                    contenu.CopyTo(sortie);
                fichier.Refresh();
                if (force) daa.oDocument.sColCodeCnx = "";
                new BRIDATOTableDoc_arbo_adr(cnx).SauvegarderDocument(daa, fichier, true);
            }
            finally
            {
                try { dossier.Delete(true); } catch { }
            }
            Moteur.NettoyerDossierSharepoint(element.Id, force);
        }

        /// <summary>G10 : abandonne l'édition en ligne (la GED garde sa version) et nettoie le dossier SharePoint</summary>
        public bool libereDocument(long daaId)
        {
            BRIDATOEnrDoc_arbo_adr daa = Document(daaId);
            VerifierReservation(daa);
            DriveItem element = Element(daa);
            if (element != null)
                Moteur.NettoyerDossierSharepoint(element.Id, true);
            Reserver(daa, false);
            return true;
        }

        /// <summary>G10 : supprime (en lot) le dossier SharePoint GED/{collaborateur}</summary>
        public void SupprimerDossier()
        {
            Moteur.SupprimerDossiersGedEnLot(CodeCollab);
        }

        private string IdentifiantEnLigne(long daaId, out bool estUnBlob)
        {
            DriveItem element = Element(Document(daaId));
            estUnBlob = element == null;
            if (element == null) throw new BRIDATOException("Le document n'est pas partagé en ligne");
            return element.Id;
        }

        /// <summary>G11 : lien (édition, lecture seule ou aperçu intégré) ; estUnBlob si le document n'est que dans la GED</summary>
        public string RecupererLienDocumentEnLigne(long daaId, BRIDATOEnumSharepointUrlAction action, out bool estUnBlob)
        {
            return Moteur.RecupererUrlDocument(IdentifiantEnLigne(daaId, out estUnBlob), action);
        }

        /// <summary>G11 : lien ms-word:ofe|u|... si l'application Office est installée, sinon lien web d'édition</summary>
        public string RecupererLienLancementApplication(long daaId, out bool estUnBlob)
        {
            string id = IdentifiantEnLigne(daaId, out estUnBlob);
            return Moteur.RecupererLienLancementApplication(Document(daaId), id, true);
        }

        public BRIDATOGedPermissionSharepoint[] RecupererPermissions(long daaId)
        {
            return Moteur.RecupererPermissions(IdentifiantEnLigne(daaId, out _));
        }

        public BRIDATOGedPermissionSharepoint[] AjouterPermissions(long daaId, string[] mails, BRIDATOEnumSharepointRole role, bool envoiMail, string message)
        {
            if (mails == null || mails.Length == 0) throw new BRIDATOException("Aucun destinataire");
            return Moteur.AjouterPermissions(IdentifiantEnLigne(daaId, out _), mails, new[] { role }, envoiMail, message);
        }

        public void SupprimerPermissions(long daaId, string permissionId)
        {
            Moteur.SupprimerPermissions(IdentifiantEnLigne(daaId, out _), permissionId);
        }

        public BRIDATOGedPermissionSharepoint CreerLienPartage(long daaId, BRIDATOEnumSharepointUrlAction action, BRIDATOEnumSharepointScope scope, DateTime? dateExpiration)
        {
            return Moteur.CreerLienDocument(IdentifiantEnLigne(daaId, out _), BRIDATOChaine.getEnumDescription(action), BRIDATOChaine.getEnumDescription(scope), dateExpiration);
        }
    }
}
