using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.PdfTools;
using BRIDATO.PdfTools.Enum;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Dépôt, remplacement et lecture des documents de la panière (PANIERE_DOC et son blob, stocké sur le serveur
    /// PBLOB quand DIVERS/SERVEUR_PBLOB est renseigné), archives de sauvegarde, normalisation et découpe des PDF,
    /// adresses de dépôt par email
    /// </summary>
    public partial class BRIDATOMetierIDepot
    {
        /// <summary>Section et entrée du paramètre (mémo JSON BRIDATOModeleServiceRecupMail) du service de dépôt par email</summary>
        public const string SECTION_SERVICE_MAIL = "IDEPOT";
        public const string ENTREE_SERVICE_MAIL = "SERVICE_RECUPMAIL";

        /// <summary>Type de dépôt complet d'après son identifiant ; exception s'il n'existe pas ou n'est pas accessible</summary>
        public BRIDATOEnrType_idepot recupTypeiDepot(long idType)
        {
            return new BRIDATOTableType_idepot(cnx).RecupererTypeiDepot(idType)
                ?? throw new BRIDATOException(string.Format("Le type de dépôt {0} n'existe pas ou est inaccessible.", idType));
        }

        /// <summary>Document de la panière ; exception s'il n'existe pas ou est caché par la sécurité</summary>
        public BRIDATOEnrPaniere_doc recupDocument(long pdocId)
        {
            return new BRIDATOTablePaniere_doc(cnx).recupDocument(pdocId);
        }

        /// <summary>
        /// Enregistre le document puis son fichier (contrôles de nom, d'extension et de taille du type, sauvegarde
        /// Doc_backup et Factur-X selon les paramètres) ; le fichier de sauvegarde remplace la source dans l'archive
        /// </summary>
        public BRIDATOEnrPaniere_doc ajouteDocument(BRIDATOEnrPaniere_doc pdoc, string fichier, string fichierBackup = "")
        {
            if (pdoc == null)
                throw new BRIDATOException("Aucun document à ajouter.");
            VerifierFichier(fichier);
            if (!string.IsNullOrEmpty(fichierBackup))
                VerifierFichier(fichierBackup);
            return new BRIDATOTablePaniere_doc(cnx).ajouteDocument(pdoc, fichier, fichierBackup);
        }

        /// <summary>
        /// Remplace le fichier d'un document (taille contrôlée par son type) ; avec ocr, le document repart en
        /// reconnaissance : état OCR et erreurs remis à zéro
        /// </summary>
        public BRIDATOEnrPaniere_doc modifieDocument(long pdocId, string fichier, bool ocr = false)
        {
            VerifierFichier(fichier);
            BRIDATOTablePaniere_doc table = new BRIDATOTablePaniere_doc(cnx);
            BRIDATOEnrPaniere_doc doc = table.recupDocument(pdocId);
            FileInfo fi = new FileInfo(fichier);
            if (doc.oType_idepot != null && doc.oType_idepot.iTailledocmax > 0 && fi.Length > doc.oType_idepot.iTailledocmax)
                throw new BRIDATOException("La taille du document que vous tentez d'ajouter est supérieure à la taille autorisée pour le type " + doc.oType_idepot.sLibelle);

            new BRIDATOTablePaniere_blob(cnx).ModifierDocumentPaniere(doc, fichier, true);

            doc.iTaille = (int)fi.Length;
            if (ocr)
            {
                doc.iOcr = 0;
                doc.dhDateOcr = "";
                foreach (BRIDATOEnrPaniere_doc.EnumErreur e in System.Enum.GetValues(typeof(BRIDATOEnrPaniere_doc.EnumErreur)))
                    if (e != BRIDATOEnrPaniere_doc.EnumErreur.None)
                        doc.delOptionErreur(e);
            }
            return table.SauvegardeDocument(doc);
        }

        /// <summary>Copie déchiffrée du fichier d'un document dans le cache local</summary>
        public FileInfo recupereFichierIDepot(long pdocId)
        {
            return new BRIDATOTablePaniere_blob(cnx).RecupererDocumentPaniere(pdocId);
        }

        /// <summary>Fichier original d'une sauvegarde Doc_backup, restauré dans un répertoire temporaire sous son nom</summary>
        public FileInfo recupArchiveFromBackupId(long backupId)
        {
            BRIDATOTableDoc_backup table = new BRIDATOTableDoc_backup(cnx);
            BRIDATOEnrDoc_backup backup = table.recupDocument(backupId);
            string nom = string.IsNullOrEmpty(backup.sNom) ? backupId + ".bak" : Path.GetFileName(backup.sNom);
            FileInfo fichier = new FileInfo(Path.Combine(RepertoireTemporaire(), nom));
            table.recupArchive(backup, fichier);
            return fichier;
        }

        /// <summary>
        /// Normalise le PDF (analyse et réparation, optimisation selon le profil PANIERE/PROFIL_NORMALISATION,
        /// MOYENNE_QUALITE par défaut, puis PDF/A) dans un répertoire à part ; avec un document, son nombre de pages
        /// est mis à jour. Null si le traitement ne donne pas de fichier.
        /// </summary>
        public FileInfo appliqueNormalisationPdf(FileInfo pdf, long pdocId)
        {
            if (pdf == null || !pdf.Exists)
                throw new BRIDATOException("Le document à normaliser n'existe pas.");
            BRIDATOEnrPaniere_doc doc = pdocId > 0 ? recupDocument(pdocId) : null;

            PribeVia outils = new PribeVia();
            PribeViaParam param = outils.getParamOptimize(ProfilNormalisation());
            FileInfo sortie = new FileInfo(Path.Combine(RepertoireTemporaire(), Path.GetFileNameWithoutExtension(pdf.Name) + "_normalise.pdf"));
            if (!outils.traiteDocument(param, pdf, sortie))
                return null;
            sortie.Refresh();

            if (doc != null)
            {
                doc.iNbPages = outils.getNbPages(sortie);
                new BRIDATOTablePaniere_doc(cnx).SauvegardeDocument(doc);
            }
            return sortie;
        }

        /// <summary>
        /// Découpe par les factures trouvées par MIRF : la reconnaissance de factures (005_MIRF et son OCR) n'est pas
        /// dans cette version, l'appel échoue avec un message qui le dit
        /// </summary>
        public int DecouperEtRemplacerDocumentAvecMIRF(BRIDATOEnrPaniere_doc document)
        {
            if (document == null)
                throw new BRIDATOException("Aucun document à découper.");
            throw new BRIDATOException("La découpe par reconnaissance de factures (MIRF) n'est pas disponible : le moteur MIRF n'est pas intégré à cette version.");
        }

        /// <summary>
        /// Découpe un PDF de plusieurs pages en documents d'une page : la première remplace le fichier du document,
        /// les suivantes deviennent de nouveaux documents du même dossier et du même type (nom_decoupe_N.pdf).
        /// Rend le nombre de documents obtenus (1 pour un document d'une page, laissé tel quel).
        /// </summary>
        public int DecouperDocumentEnUnePage(BRIDATOEnrPaniere_doc document)
        {
            if (document == null)
                throw new BRIDATOException("Aucun document à découper.");
            if (!string.Equals(Path.GetExtension(document.sNomFichier), ".pdf", System.StringComparison.OrdinalIgnoreCase))
                throw new BRIDATOException("Seul un document PDF peut être découpé.");

            string repertoire = RepertoireTemporaire();
            FileInfo source = new FileInfo(Path.Combine(repertoire, Path.GetFileName(document.sNomFichier)));
            BRIDATOTablePaniere_blob blobs = new BRIDATOTablePaniere_blob(cnx);
            blobs.RecupererDocumentPaniere(document, source);

            PribeVia outils = new PribeVia();
            int nbPages = outils.getNbPages(source);
            if (nbPages <= 1)
                return 1;

            FileInfo[] pages = outils.decoupeDocumentUnePage(source)
                ?? throw new BRIDATOException("Erreur lors de la découpe du document " + document.sNomFichier);
            pages = pages.Select(p => new FileInfo(p.FullName)).OrderBy(p => p.Name, System.StringComparer.Ordinal).ToArray();

            BRIDATOTablePaniere_doc table = new BRIDATOTablePaniere_doc(cnx);
            string racine = Path.GetFileNameWithoutExtension(document.sNomFichier);
            for (int i = 1; i < pages.Length; i++)
            {
                BRIDATOEnrPaniere_doc page = new BRIDATOEnrPaniere_doc
                {
                    idAdr = document.idAdr,
                    oType_idepot = document.oType_idepot,
                    dDateDepot = document.dDateDepot,
                    hHeureDepot = document.hHeureDepot,
                    iOrigine = document.iOrigine,
                    idDocback = document.idDocback,
                    sDocbackInfopage = (i + 1) + "/" + pages.Length,
                    sNomFichier = NomPage(racine, i + 1, pages.Length),
                    iDecoupe = 1,
                    iNbPages = 1
                };
                using (FileStream flux = pages[i].OpenRead())
                    table.ajouteDocument(page, flux);
            }

            blobs.ModifierDocumentPaniere(document, pages[0].FullName, true);
            document.iTaille = (int)pages[0].Length;
            document.iNbPages = 1;
            document.iDecoupe = 1;
            document.sDocbackInfopage = "1/" + pages.Length;
            table.SauvegardeDocument(document);
            return pages.Length;
        }

        /// <summary>
        /// Adresses où le dossier peut déposer par email : l'adresse du service de récupération (paramètre
        /// IDEPOT/SERVICE_RECUPMAIL) suffixée du code du dossier en « plus addressing » (local+CODE@domaine),
        /// l'adresse seule sinon ; aucune si le service n'a pas d'adresse
        /// </summary>
        public string[] RecupererEmailsDeDepot(long adrId)
        {
            BRIDATOEnrAdresse dossier = new BRIDATOMetierDossier(cnx).getDossier(adrId)
                ?? throw new BRIDATOException(string.Format("Dossier {0} introuvable ou inaccessible pour l'utilisateur courant.", adrId));

            string memo = cnx.parametres.getParamMemo(SECTION_SERVICE_MAIL, ENTREE_SERVICE_MAIL, "", "");
            if (string.IsNullOrWhiteSpace(memo))
                return new string[0];
            BRIDATOModeleServiceRecupMail service = Newtonsoft.Json.JsonConvert.DeserializeObject<BRIDATOModeleServiceRecupMail>(memo);
            string adresse = service?.AdresseMail?.Trim();
            if (string.IsNullOrEmpty(adresse))
                return new string[0];
            int arobase = adresse.IndexOf('@');
            if (arobase <= 0)
                throw new BRIDATOException("L'adresse du service de dépôt par email n'est pas valide : " + adresse);
            if (!service.PlusAddressing)
                return new[] { adresse };
            return new[] { adresse.Substring(0, arobase) + "+" + dossier.sCode.Trim().ToLowerInvariant() + adresse.Substring(arobase) };
        }

        private BRIDATOEnumProfileOptimize ProfilNormalisation()
        {
            string profil = cnx.parametres.getParam("PANIERE", "PROFIL_NORMALISATION");
            if (!string.IsNullOrEmpty(profil) && System.Enum.TryParse(profil, true, out BRIDATOEnumProfileOptimize p) && p != BRIDATOEnumProfileOptimize.PERSONALISE_QUALITE)
                return p;
            return BRIDATOEnumProfileOptimize.MOYENNE_QUALITE;
        }

        private static string NomPage(string racine, int numero, int total)
        {
            string suffixe = "_decoupe_" + numero.ToString().PadLeft(total.ToString().Length, '0') + ".pdf";
            if (racine.Length + suffixe.Length > 100)
                racine = racine.Substring(0, 100 - suffixe.Length);
            return racine + suffixe;
        }

        private static void VerifierFichier(string fichier)
        {
            if (string.IsNullOrEmpty(fichier) || !File.Exists(fichier))
                throw new BRIDATOException("Le fichier " + fichier + " n'existe pas.");
        }

        private string RepertoireTemporaire()
        {
            return BRIDATOFile.RecupererRepertoireTemporaire(cnx.GenererIdentifiantBase(), Path.Combine("iDepot", System.Guid.NewGuid().ToString("N")), true).FullName;
        }
    }
}
