/*
 * Stores, reads, shares and deletes documents in one SharePoint document library through Microsoft
 * Graph, blocking on each asynchronous call. The tenant name and site come from the OAUTH
 * parameters, and from them the site and its default drive are resolved once and cached, so every
 * drive call goes through that drive's id. Documents go under GED/{collaborator}/{record id}/{file
 * name}, built by RecupererArborescence, and uploads, clean-ups and the Office launch link all
 * rely on that layout. Permissions returned by Graph are turned into
 * BRIDATOGedPermissionSharepoint objects by one private converter. VerifierConfiguration runs the
 * same steps against credentials passed in, using its own client.
 */
using Microsoft.Graph;
using Microsoft.Graph.Models;
using Microsoft.Graph.Models.ODataErrors;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BRIDATO.DiaClient.Gestion.OAuth.Modeles;
using BRIDATO.Util;
using System.Net.Http;
using Microsoft.Kiota.Abstractions;
using System.Net;
using Microsoft.Kiota.Abstractions.Serialization;
using BRIDATO.DiaClient.Gestion.GED.Enum;
using Microsoft.Graph.Sites.Item.Drive;
using Microsoft.Graph.Sites.Item;
using Microsoft.Graph.Drives.Item.Items.Item.CreateUploadSession;
using Microsoft.Graph.Drives.Item.Items.Item.CreateLink;
using Microsoft.Graph.Drives.Item.Items.Item.Preview;
using Microsoft.Graph.Drives.Item.Items.Item.Invite;
using Microsoft.Graph.Drives.Item.Items.Item.Content;
using Microsoft.Graph.Drives.Item.Items.Item.Children;
using Microsoft.Graph.Drives.Item.Items.Item;

namespace BRIDATO.DiaClient.Gestion
{
    class BRIDATOMoteurStockageSharepoint : BRIDATOMicrosoftGraph
    {
        
        #region Attributs
        /// <summary>
        /// Root folder of every stored path; SupprimerDossiersGedEnLot spells the same "GED/"
        /// prefix as a literal.
        /// </summary>
        public const string DossierRacine = "GED";

        private Site _site;
        private Drive _drive;

        private string _microsoftTenantSite;
        private string _microsoftTenantName;
        #endregion

        #region Accesseurs
        /// <summary>
        /// Resolves the site by its server-relative address, e.g. tenant "acme" and site "docs"
        /// give "acme.sharepoint.com:/sites/docs", and keeps it for the life of the instance.
        /// </summary>
        private Site Site
        {
            get
            {
                if (_site == null)
                    _site = GraphClient.Sites[MicrosoftTenantName + ".sharepoint.com:/sites/" + MicrosoftTenantSite].GetAsync().Result;

                return _site;
            }
        }

        /// <summary>
        /// Reads Site first, so the first drive access may cost two Graph calls; later accesses
        /// reuse the cached drive.
        /// </summary>
        private Drive Drive
        {
            get
            {
                if (_drive == null)
                    _drive = GraphClient.Sites[Site.Id].Drive.GetAsync().Result;

                return _drive;
            }
        }

        public string MicrosoftTenantSite
        {
            get
            {
                // The value is cached once read; an empty string is kept too and makes every later
                // read throw again.
                _microsoftTenantSite = _microsoftTenantSite ?? cnxDia.parametresWeb.getParam("OAUTH", "MICROSOFT_TENANT_SITE");
                if (string.IsNullOrEmpty(_microsoftTenantSite))
                    throw new BRIDATOException("Problème de configuration Ged Sharepoint, veuillez vérifier le Tenant Site.");
                return _microsoftTenantSite;
            }
        }

        public string MicrosoftTenantName
        {
            get
            {
                _microsoftTenantName = _microsoftTenantName ?? cnxDia.parametresWeb.getParam("OAUTH", "MICROSOFT_TENANT_NAME");
                if (string.IsNullOrEmpty(_microsoftTenantName))
                    throw new BRIDATOException("Problème de configuration Ged Sharepoint, veuillez vérifier le Tenant Name.");
                return _microsoftTenantName;
            }
        }

        #endregion

        #region Constructeurs
        public BRIDATOMoteurStockageSharepoint() { }
        public BRIDATOMoteurStockageSharepoint(IACDConnexionDia cnxDia) : base(cnxDia) { }
        public BRIDATOMoteurStockageSharepoint(IACDConnexionDia cnxDia, BRIDATOIdentifiantsMicrosoft identifiantsMicrosoft) : base(cnxDia, identifiantsMicrosoft) { }
        #endregion

        #region Gestion des documents
        public DriveItem EnvoyerDocument(FileInfo document, string arborescence)
        {
            DriveItem driveItem;
            // Files under 4000 bytes go in one PUT to the path; larger ones use an upload session
            // sent in slices.
            if (document.Length < 4000)
            {
                using (FileStream stream = document.OpenRead())
                {
                    // The path is relative to the drive root, e.g. "GED/ABC/42/Contrat.pdf".
                    driveItem = GraphClient.Drives[Drive.Id].Root.ItemWithPath(arborescence).Content.PutAsync(stream).Result;
                }
            }
            else
            {
                using (FileStream stream = document.OpenRead())
                {
                    // Asks Graph to replace an item already at the path rather than fail or
                    // rename.
                    CreateUploadSessionPostRequestBody createUploadSessionPostRequestBody = new CreateUploadSessionPostRequestBody
                    {
                        Item = new DriveItemUploadableProperties
                        {
                            AdditionalData = new Dictionary<string, object>
                            {
                                { "@microsoft.graph.conflictBehavior", "replace" }
                            }
                        }
                    };
                    UploadSession uploadSession = GraphClient.Drives[Drive.Id].Root.ItemWithPath(arborescence).CreateUploadSession.PostAsync(createUploadSessionPostRequestBody).Result;

                    // Slices are 327,680 bytes, a multiple of 320 KiB; a 1,048,576-byte file goes
                    // as three full slices and one of 65,536 bytes.
                    int maxSliceSize = 320 * 1024;
                    var fileUploadTask = new LargeFileUploadTask<DriveItem>(uploadSession, stream, maxSliceSize, GraphClient.RequestAdapter);

                    // The Progress instance has no handler, so upload progress is not observed.
                    IProgress<long> progress = new Progress<long>();
                    UploadResult<DriveItem> uploadResult = fileUploadTask.UploadAsync(progress).Result;
                    // The item returned by the session becomes the method's result, the same as
                    // the small-file PUT result.
                    driveItem = uploadResult.ItemResponse;
                }
            }
            return driveItem;
        }

        public Stream RecupererContenuFichier(string identifiant)
        {
            return GraphClient.Drives[Drive.Id].Items[identifiant].Content.GetAsync().Result;
        }

        /// <summary>
        /// Lists the children of an item found by id; RecupererElementsEnfantDriveParChemin does
        /// the same by a path below the root.
        /// </summary>
        public DriveItemCollectionResponse RecupererElementsEnfantDrive(string identifiant)
        {
            return GraphClient.Drives[Drive.Id].Items[identifiant].Children.GetAsync().Result;
        }

        public DriveItemCollectionResponse RecupererElementsEnfantDriveParChemin(string chemin)
        {
            return GraphClient.Drives[Drive.Id].Root.ItemWithPath(chemin).Children.GetAsync().Result;
        }

        public void SupprimerDriveItem(string identifiant, bool forceSuppression = false)
        {
            RequestInformation requestInformation = RecupererSupprimerDriveItemRequete(identifiant, forceSuppression);
            // The "XXX" key maps any error status to ODataError, so a failed delete is thrown as a
            // Graph error.
            var errorMapping = new Dictionary<string, ParsableFactory<IParsable>> { { "XXX", ODataError.CreateFromDiscriminatorValue } };
            GraphClient.RequestAdapter.SendNoContentAsync(requestInformation, errorMapping).Wait();
        }
        /// <summary>
        /// Only builds the DELETE request without sending it, so the same request can be sent alone
        /// or put in a batch.
        /// </summary>
        public RequestInformation RecupererSupprimerDriveItemRequete(string identifiant, bool forceSuppression = false)
        {
            if (forceSuppression)
            {
                // The Prefer: bypass-shared-lock header lets the delete go through when the file
                // holds a shared lock, such as during co-authoring.
                return GraphClient.Drives[Drive.Id].Items[identifiant].ToDeleteRequestInformation(requestConfiguration =>
                    requestConfiguration.Headers.Add("Prefer", "bypass-shared-lock"));
            }
            return GraphClient.Drives[Drive.Id].Items[identifiant].ToDeleteRequestInformation();
        }

        public DriveItem RecupererDriveItem(string identifiant)
        {
            return GraphClient.Drives[Drive.Id].Items[identifiant].GetAsync().Result;
        }

        public BRIDATOGedPermissionSharepoint CreerLienDocument(string identifiant, string type = "view", string scope = "organization", DateTime? dateExpiration = null)
        {
            // Inherited permissions are not kept on the new link; an expiration is set only when a
            // date is given.
            CreateLinkPostRequestBody body = new CreateLinkPostRequestBody
            {
                Type = type,
                Scope = scope,
                RetainInheritedPermissions = false
            };
            if (dateExpiration != null)
            {
                body.ExpirationDateTime = dateExpiration;
            }

            var permission = GraphClient.Drives[Drive.Id].Items[identifiant].CreateLink.PostAsync(body).Result;
            // The Graph permission is converted so callers read the link from LienPartage.
            return PermissionVersBRIDATOGedPermission(permission);
        }

        public string RecupererUrlDocument(string identifiant, BRIDATOEnumSharepointUrlAction action)
        {
            string url = string.Empty;
            // Passer par l'édition ou la vue en ligne
            switch (action)
            {
                case BRIDATOEnumSharepointUrlAction.Edition:
                    // The enum description is passed as the Graph link type, so it must match a
                    // type Graph accepts.
                    url = CreerLienDocument(identifiant, BRIDATOChaine.getEnumDescription(BRIDATOEnumSharepointUrlAction.Edition)).LienPartage;
                    break;
                case BRIDATOEnumSharepointUrlAction.LectureSeule:
                    url = CreerLienDocument(identifiant, BRIDATOChaine.getEnumDescription(BRIDATOEnumSharepointUrlAction.LectureSeule)).LienPartage;
                    break;
                case BRIDATOEnumSharepointUrlAction.VueIntegree:
                    // The embedded view returns a preview URL, not a sharing link; any other
                    // action value leaves the URL empty.
                    url = RecupererUrlApercu(identifiant);
                    break;
            }
            return url;
            
        }

        public string RecupererUrlApercu(string identifiant, string page = "1", double zoom = 1)
        {
            var body = new PreviewPostRequestBody
            {
                Page = page,
                Zoom = zoom
            };

            // Returns the GetUrl field of the preview response for the requested page and zoom.
            return GraphClient.Drives[Drive.Id].Items[identifiant].Preview.PostAsync(body).Result.GetUrl;
        }
        #endregion

        #region Outils
        /// <summary>
        /// Builds the upload path from the collaborator code, the record id and the sanitized file
        /// name. For example, code "ABC", id 42, name "Contrat 1/2" and type "pdf" give
        /// "GED/ABC/42/Contrat 1_2.pdf". Only the file name is sanitized.
        /// </summary>
        public string RecupererArborescence(BRIDATOEnrDoc_arbo_adr daa, string codeCollaborateur)
        {
            StringBuilder sbArbo = new StringBuilder();
            sbArbo.Append(DossierRacine);
            sbArbo.AppendFormat("/{0}", codeCollaborateur);
            sbArbo.AppendFormat("/{0}", daa.idId);
            sbArbo.AppendFormat("/{0}", RecupererNomFichierValide(daa));

            return sbArbo.ToString();
        }

        public string RecupererLienLancementApplication(BRIDATOEnrDoc_arbo_adr daa, string identifiant, bool edition = false)
        {
            StringBuilder sbLien = new StringBuilder();
            // Without an Office protocol for the file type, or without a registered executable for
            // that protocol, the method returns a web sharing link instead.
            string protocole = BRIDATOMicrosoftOffice.RecupererProtocolOffice(daa.oDocument.sType);
            if (string.IsNullOrEmpty(protocole) || string.IsNullOrEmpty(BRIDATOFile.RecupererAssociation(BRIDATOFile.AssocStr.Executable, protocole)))
                return RecupererUrlDocument(identifiant, edition ? BRIDATOEnumSharepointUrlAction.Edition : BRIDATOEnumSharepointUrlAction.LectureSeule);
            sbLien.AppendFormat("{0}:", protocole);
            // Uses the Office URI commands "ofe" to open for editing and "ofv" to open read-only,
            // followed by "|u|" and the document's absolute URL.
            string action = edition ? "ofe" : "ofv";
            sbLien.AppendFormat("{0}|u|", action);
            // The library segment is fixed as "Documents%20partages", so the link points into the
            // library at that URL.
            sbLien.AppendFormat("https://{0}.sharepoint.com/sites/{1}/Documents%20partages", MicrosoftTenantName, MicrosoftTenantSite);
            DriveItem driveItem = RecupererDriveItem(identifiant);
            // Keeps everything after "root:" in the parent path, e.g. "/drive/root:/GED/ABC/42"
            // gives "/GED/ABC/42"; an item at the root gives an empty string.
            Regex regex = new Regex("(?<=root:).*");
            Match match = regex.Match(driveItem.ParentReference.Path);
            if (!match.Success)
                throw new BRIDATOException("Erreur lors de la récupération du chemin du fichier.");
            string chemin = match.Value;
            sbLien.AppendFormat("{0}/{1}", chemin, driveItem.Name);
            return sbLien.ToString();
        }

        /// <summary>
        /// Empties the folder holding the given item, including the item itself, one DELETE per
        /// child, then deletes the folder.
        /// </summary>
        public void NettoyerDossierSharepoint(string identifiant, bool forceSuppression = false)
        {
            string parent = RecupererDriveItem(identifiant).ParentReference.Id;
            DriveItemCollectionResponse driveItemCollectionResponse = RecupererElementsEnfantDrive(parent);
            if (driveItemCollectionResponse != null)
                foreach (DriveItem element in driveItemCollectionResponse.Value)
                {
                    SupprimerDriveItem(element.Id, forceSuppression);
                }
            SupprimerDriveItem(parent, forceSuppression);
        }

        /// <summary>
        /// Removes a collaborator's whole tree in three passes: all documents in one batch, then
        /// the record folders in a second batch, then the collaborator folder. Batch steps carry no
        /// dependencies, so documents and folders are sent in separate calls to empty each folder
        /// before it is deleted.
        /// </summary>
        public void SupprimerDossiersGedEnLot(string codeCollaborateur)
        {
            List<RequestInformation> requestsDossiers = new List<RequestInformation>();
            List<RequestInformation> requestsDossiersDocuments = new List<RequestInformation>();

            var cheminDossier = "GED/" + codeCollaborateur;
            var dossiersCollaborateur = RecupererElementsEnfantDriveParChemin(cheminDossier);
            if (dossiersCollaborateur == null)
                return;

            var dossiers = dossiersCollaborateur.Value;
            // A collaborator folder without children is left in place, since its id is only known
            // through a child's parent reference.
            if (dossiers.Count < 1)
                return;

            // The collaborator's folder (parent of the children found) is deleted on its own after
            // both batches.
            var driveItemIdentifiantDossierGed = dossiers[0].ParentReference.Id;
            foreach (var dossier in dossiers)
            {
                var cheminDossiers = cheminDossier + "/" + dossier.Name;
                var dossierDocuments = RecupererElementsEnfantDriveParChemin(cheminDossiers);
                // A record folder whose listing comes back null is skipped entirely, both its
                // documents and the folder itself.
                if (dossierDocuments != null)
                {
                    foreach (var documentDossier in dossierDocuments.Value)
                    {
                        // Document deletes are built without the bypass-shared-lock header.
                        var requestDemandeDriveItem = RecupererSupprimerDriveItemRequete(documentDossier.Id);
                        requestsDossiers.Add(requestDemandeDriveItem);
                    }

                    var requestDemandeDriveItemDossier = RecupererSupprimerDriveItemRequete(dossier.Id);
                    requestsDossiersDocuments.Add(requestDemandeDriveItemDossier);
                }
            }

            EnvoyerRequetesEnLot(requestsDossiers, HttpMethod.Delete);
            EnvoyerRequetesEnLot(requestsDossiersDocuments, HttpMethod.Delete);

            SupprimerDriveItem(driveItemIdentifiantDossierGed);
        }

        /// <summary>
        /// Copies only the method and URI of each request into a batch step, so headers set on a
        /// RequestInformation are not sent. Step ids are list indexes ("0", "1", ...), so keys of
        /// the returned status dictionary point back to positions in requetes. The returned list
        /// always holds a single dictionary.
        /// </summary>
        public List<Dictionary<string, HttpStatusCode>> EnvoyerRequetesEnLot(List<RequestInformation> requetes, HttpMethod httpMethod)
        {
            BatchRequestContentCollection batchRequestContentCollection = new BatchRequestContentCollection(GraphClient);
            List<Dictionary<string, HttpStatusCode>> reponses = new List<Dictionary<string, HttpStatusCode>>();

            for (int i = 0; i < requetes.Count; ++i)
            {
                var requestId = i.ToString();
                var requestMessage = new HttpRequestMessage(httpMethod, requetes[i].URI);

                // A null dependency list means Graph may run the steps in any order.
                var step = new BatchRequestStep(requestId, requestMessage, null);
                batchRequestContentCollection.AddBatchRequestStep(step);
            }

            var results = GraphClient.Batch.PostAsync(batchRequestContentCollection).Result.GetResponsesStatusCodesAsync().Result;
            reponses.Add(results);

            return reponses;
        }

        /// <summary>
        /// Checks each step with the given credentials and records which steps passed. The step
        /// variable is advanced before each step, so an error is matched to the step that was
        /// running; flags for that step and the later ones stay false. A BRIDATOException message
        /// is returned as is.
        /// </summary>
        public BRIDATOGedConfigurationSharepoint VerifierConfiguration(string idClient, string cleSecrete, string idLocataire, string nomDomaine, string nomSite)
        {
            BRIDATOGedConfigurationSharepoint permissions = new BRIDATOGedConfigurationSharepoint();
            string messageErreur = string.Empty;
            BRIDATOEnumSharepointEtapeConfiguration etape = BRIDATOEnumSharepointEtapeConfiguration.GenerationToken;
            try
            {
                string token = RecupererToken(idClient, cleSecrete, idLocataire);
                permissions.GenerationToken = true;

                etape = BRIDATOEnumSharepointEtapeConfiguration.RecuperationClient;
                GraphServiceClient graphServiceClient = RecupererClient(token);
                permissions.RecuperationClient = true;

                etape = BRIDATOEnumSharepointEtapeConfiguration.VerificationTemplateSite;
                Site siteGed = graphServiceClient.Sites[nomDomaine + ".sharepoint.com:/sites/" + nomSite].GetAsync().Result;
                Drive driveGed = graphServiceClient.Sites[siteGed.Id].Drive.GetAsync().Result;
                permissions.VerificationTemplateSite = true;

                etape = BRIDATOEnumSharepointEtapeConfiguration.CreationDossier;
                DriveItem folderGed = new DriveItem
                {
                    Name = DossierRacine,
                    Folder = new Folder(),
                    AdditionalData = new Dictionary<string, object>
                    {
                        { "@microsoft.graph.conflictBehavior", "replace" }
                    }
                };
                // Creates the GED folder at the drive root and asks Graph to replace an existing
                // folder of that name.
                graphServiceClient.Drives[driveGed.Id].Items["root"].Children.PostAsync(folderGed).Wait();
                permissions.CreationDossier = true;

                etape = BRIDATOEnumSharepointEtapeConfiguration.UploadFichier;
                DirectoryInfo dirTemp = BRIDATOFile.RecupererRepertoireTemporaire();
                string nomFichier = "DocumentDeTestSharepoint.txt";
                // Writes the test file into the local temporary directory with a backslash
                // separator, then uploads it as GED/DocumentDeTestSharepoint.txt.
                string cheminFichier = $"{dirTemp}\\{nomFichier}";
                FileInfo fichier = new FileInfo(cheminFichier);
                File.WriteAllText(cheminFichier, "Ceci est un fichier de test permettant de vérifier la configuration de Sharepoint");
                DriveItem driveItem;
                using (FileStream stream = fichier.OpenRead())
                {
                    driveItem = graphServiceClient.Drives[driveGed.Id].Root.ItemWithPath($"{DossierRacine}/{nomFichier}").Content.PutAsync(stream).Result;
                }
                permissions.UploadFichier = true;
                etape = BRIDATOEnumSharepointEtapeConfiguration.SuppressionFichier;
                // The local copy is deleted before the remote file, and the remote file is deleted
                // with the shared-lock bypass.
                fichier.Delete();
                graphServiceClient.Drives[driveGed.Id].Items[driveItem.Id].DeleteAsync(requestConfiguration =>
                requestConfiguration.Headers.Add("Prefer", "bypass-shared-lock")).Wait();
                permissions.SuppressionFichier = true;
            }
            catch (BRIDATOException e)
            {
                messageErreur = e.Message;
            }
            catch (Exception e)
            {
                // Blocking on the task wraps the Graph error in an AggregateException, hence the
                // check on InnerException. A Graph error during token generation matches no case
                // and leaves the message empty; any other exception gives a generic message.
                if (e.InnerException is ODataError grapheError)
                {
                    switch (etape)
                    {
                        case BRIDATOEnumSharepointEtapeConfiguration.RecuperationClient:
                            messageErreur = $"Erreur lors de la récupération du client Microsoft Graph ({grapheError.Error.Code})";
                            break;
                        case BRIDATOEnumSharepointEtapeConfiguration.VerificationTemplateSite:
                            // The site step reads the Graph error code to tell an unknown site, a
                            // refused access and a bad request apart, and reports any other code
                            // as a wrong site template.
                            if (grapheError.Error.Code == "itemNotFound")
                                messageErreur = $"L'adresse du site d'équipe indiqué n'existe pas. Veuillez vérifier l'adresse du site d'équipe renseigné ({grapheError.Error.Code})";
                            else if (grapheError.Error.Code == "AccessDenied")
                                messageErreur = $"Accès refusé. Veuillez vérifier les permissions accordées à l'application SharePoint ({grapheError.Error.Code})";
                            else if (grapheError.Error.Code == "invalidRequest")
                                messageErreur = $"Erreur lors de la vérification des informations du site. Veuillez vérifier les paramètres renseignés ({grapheError.Error.Code})";
                            else
                                messageErreur = $"Le site d'équipe ne correspond pas au format attendu. Veuillez vérifier le modèle du site d'équipe ({grapheError.Error.Code})";
                            break;
                        case BRIDATOEnumSharepointEtapeConfiguration.CreationDossier:
                            messageErreur = $"Erreur lors de la création du répertoire racine ({grapheError.Error.Code})";
                            break;
                        case BRIDATOEnumSharepointEtapeConfiguration.UploadFichier:
                            messageErreur = $"Erreur lors du téléchargement du fichier de test ({grapheError.Error.Code})";
                            break;
                        case BRIDATOEnumSharepointEtapeConfiguration.SuppressionFichier:
                            messageErreur = $"Erreur lors de la suppression du répertoire racine ({grapheError.Error.Code})";
                            break;
                    }
                }
                else
                    messageErreur = "Erreur non spécifiée";
            }
            permissions.MessageErreur = messageErreur;
            return permissions;
        }

        public string RecupererNomFichierValide(BRIDATOEnrDoc_arbo_adr daa)
        {
            // Builds a character class of the platform's invalid file-name characters, each
            // replaced with "_".
            string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            string invalidRegStr = string.Format(@"([{0}])", invalidChars);

            return Regex.Replace(daa.oDocument.sNom + "." + daa.oDocument.sType, invalidRegStr, "_");
        }
        #endregion

        #region Permission
        public BRIDATOGedPermissionSharepoint[] RecupererPermissions(string identifiant)
        {
            // Reads the item's permissions and converts them through the list overload.
            PermissionCollectionResponse permissionCollectionResponse = GraphClient.Drives[Drive.Id].Items[identifiant].Permissions.GetAsync().Result;
            return PermissionVersBRIDATOGedPermission(permissionCollectionResponse.Value);
        }

        /// <summary>
        /// A null permission gives an empty object. Names and mails come from GrantedToIdentitiesV2
        /// or else GrantedToIdentities, then one more entry from GrantedToV2 or else GrantedTo, so
        /// both arrays stay the same length and line up by index.
        /// </summary>
        private BRIDATOGedPermissionSharepoint PermissionVersBRIDATOGedPermission(Permission permission)
        {
            if (permission == null)
                return new BRIDATOGedPermissionSharepoint();

            List<string> noms = new List<string>();
            List<string> mails = new List<string>();
            if (permission.GrantedToIdentitiesV2 != null)
            {
                foreach (SharePointIdentitySet identity in permission.GrantedToIdentitiesV2)
                {
                    noms.Add(identity.User.DisplayName);
                    mails.Add(identity.User.AdditionalData["email"].ToString());
                }
            }
            else if (permission.GrantedToIdentities != null)
            {
                foreach (IdentitySet identity in permission.GrantedToIdentities)
                {
                    noms.Add(identity.User.DisplayName);
                    mails.Add(identity.User.AdditionalData["email"].ToString());
                }
            }

            if (permission.GrantedToV2 != null)
            {
                // A site group takes precedence over a site user for the name, but the mail comes
                // only from the site user, so a group adds a null mail.
                var auteurPartage = permission.GrantedToV2.SiteGroup ?? permission.GrantedToV2.SiteUser;
                noms.Add(auteurPartage.DisplayName);
                mails.Add(permission.GrantedToV2.SiteUser?.AdditionalData["email"].ToString());
            }
            else if (permission.GrantedTo != null)
            {
                noms.Add(permission.GrantedTo.User.DisplayName);
                mails.Add(permission.GrantedTo?.User?.AdditionalData["email"]?.ToString());
            }

            // Scope and roles are converted by matching the Graph strings against enum
            // descriptions; a permission without a link passes a null scope.
            var scope = BRIDATOChaine.GetEnumValueFromDescription<BRIDATOEnumSharepointScope>(permission.Link?.Scope);

            BRIDATOGedPermissionSharepoint bridatoPermission = new BRIDATOGedPermissionSharepoint
            {
                Identifiant = permission.Id,
                Roles = permission.Roles.Select(x => BRIDATOChaine.GetEnumValueFromDescription<BRIDATOEnumSharepointRole>(x)).ToArray(),
                Utilisateur = noms.ToArray(),
                Mail = mails.ToArray(),
                LienPartage = permission.Link?.WebUrl,
                Scope = scope
            };
            return bridatoPermission;
        }

        /// <summary>
        /// A null list gives an empty array; otherwise there is one converted entry per permission,
        /// in Graph's order.
        /// </summary>
        private BRIDATOGedPermissionSharepoint[] PermissionVersBRIDATOGedPermission(List<Permission> permissions)
        {
            List<BRIDATOGedPermissionSharepoint> bridatoPermissions = new List<BRIDATOGedPermissionSharepoint>();
            if (permissions == null)
                return bridatoPermissions.ToArray();

            foreach (Permission permission in permissions)
            {
                bridatoPermissions.Add(PermissionVersBRIDATOGedPermission(permission));
            }
            return bridatoPermissions.ToArray();
        }

        public BRIDATOGedPermissionSharepoint[] AjouterPermissions(string identifiant, string[] mails, BRIDATOEnumSharepointRole[] roles, bool envoiMail = false, string message = null)
        {
            // Invites each mail with sign-in required; the enum descriptions become the Graph role
            // names, and a mail is sent only when envoiMail is true.
            var body = new InvitePostRequestBody()
            {
                Recipients = mails.Select(T => new DriveRecipient() { Email = T}).ToList(),
                RequireSignIn = true,
                Roles = roles.Select(T => BRIDATOChaine.getEnumDescription(T)).ToList(),
                SendInvitation = envoiMail
            };
            if (message != null)
                body.Message = message;

            var permission = GraphClient.Drives[Drive.Id].Items[identifiant].Invite.PostAsInvitePostResponseAsync(body).Result;
            return PermissionVersBRIDATOGedPermission(permission.Value);
        }

        public void SupprimerPermissions(string identifiant)
        {
            BRIDATOGedPermissionSharepoint[] permissions = RecupererPermissions(identifiant);
            SupprimerPermissions(identifiant, permissions);
        }

        /// <summary>
        /// Deletes only the permission whose id matches; an unknown id deletes nothing.
        /// </summary>
        public void SupprimerPermissions(string identifiantRessource, string identifiantPermission)
        {
            IEnumerable<BRIDATOGedPermissionSharepoint> permissions = RecupererPermissions(identifiantRessource).Where(T => T.Identifiant == identifiantPermission);
            SupprimerPermissions(identifiantRessource, permissions);
        }

        /// <summary>
        /// Deletes permissions one at a time, each with its own Graph call.
        /// </summary>
        private void SupprimerPermissions(string identifiant, IEnumerable<BRIDATOGedPermissionSharepoint> permissions)
        {
            if (permissions == null)
                return;

            foreach (BRIDATOGedPermissionSharepoint permission in permissions)
            {
                GraphClient.Drives[Drive.Id].Items[identifiant].Permissions[permission.Identifiant].DeleteAsync().Wait();
            }
        }
        #endregion
    }
}
