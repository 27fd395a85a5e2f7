using System;
using System.IO;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.Util;
using Newtonsoft.Json;

namespace ProxyWdl
{
    /// <summary>
    /// Deposit-store operations. On failure most methods return 0, an empty string or false and put
    /// the exception message in errDernierMessageErreur.
    /// </summary>
    public class ProxyiDepot : ProxyMetier
    {
        private BRIDATOMetierIDepot _metieriDepot;

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public ProxyiDepot()
        {
            
        }

        /// <summary>
        /// Constructeur par CNX
        /// </summary>
        /// <param name="proxyCnx"></param>
        public ProxyiDepot(ProxyCnx proxyCnx) : base(proxyCnx)
        {
            InitProxy();
        }

        /// <summary>
        /// Constructeur par login
        /// </summary>
        /// <param name="psUser"></param>
        /// <param name="psPass"></param>
        /// <param name="psServeur"></param>
        /// <param name="psBase"></param>
        public ProxyiDepot(string psUser, string psPass, string psServeur, string psBase)
        {

            // When login fails, _metieriDepot stays null. Methods that use it then throw, and the
            // message is caught into errDernierMessageErreur.
            if (!Connect(psUser, psPass, psServeur, psBase))
            {
                return;
            }
            InitProxy();
        }

        private void InitProxy()
        {
            _metieriDepot = new BRIDATOMetierIDepot(cnx);
        }

        /// <summary>
        /// Ajoute un document.
        /// Le document est d'abord enregistré, puis est copié sur le serveur.
        /// Ce système est mis en place pour s'assurer qu'un document est opérationel quelque soit le moyen d'ajout.
        /// </summary>
        /// <param name="pdoc">Descriptif du document à ajouter.</param>
        /// <param name="sFile">Nom du fichier source à transférer où de l'identifiant de la table de transfert.</param>
        /// <param name="FileBackup">Nom du fichier sera utilisé pour sauvegarder le document.
        /// Ce fichier n'est utilisé QUE en cas de transfert d'un fichier local. Dans le cas d'une id de stockage, ce parametre est ignoré.</param>
        /// <returns>Identifiant du document en cas de succés. 0 en cas d'échec. L'origine de l'erreur est écrite dans errDernierMessageErreur.</returns>
        public long ajouteDocument(BRIDATOEnrPaniere_doc pdoc, string sFile, string FileBackup)
        {
            errDernierMessageErreur = "";
            try
            {
                // The caller's type object may carry only its id. It is reloaded from the store so
                // the full type record goes with the document.
                if (pdoc.oType_idepot != null)
                {
                    pdoc.oType_idepot = _metieriDepot.recupTypeiDepot(pdoc.oType_idepot.idId);
                }
                // Only the new id is returned. 0 is kept for failure.
                return _metieriDepot.ajouteDocument(pdoc, sFile, FileBackup).idId;
            }
            catch (Exception exception)
            {
                errDernierMessageErreur = exception.Message;
                return 0;
            }

        }

        /// <summary>
        /// Met a jour un document sur le serveur.
        /// </summary>
        /// <param name="pdocid">Identifiant du document.</param>
        /// <param name="sFile">Nom de la table transfert</param>
        /// <param name="ocr">lance l'ocr sur le document.</param>
        /// <returns>Retourne true en cas de succes. En cas d'erreur retourne false etl'origine de l'erreur est écrite dans errDernierMessageErreur.</returns>
        public bool modifieDocument(long pdocid, string sFile,bool ocr= false)
        {
            errDernierMessageErreur = "";
            try
            {
                _metieriDepot.modifieDocument(pdocid, sFile, ocr);
                return true;
            }
            catch (Exception exception)
            {

                errDernierMessageErreur = exception.Message;
                return false;
            }
        }

        /// <summary>
        /// Récupere un document à partir de son identifiant.
        /// </summary>
        /// <param name="pdocid">Identifiant du document.</param>
        /// <returns>En cas de succés retourne le chemin et le nom du document dans le cache. En cas d'erreur retourne une chaine vide et l'origine de l'erreur est écrite dans errDernierMessageErreur.</returns>
        public  string getDocument(long pdocid)
        {
            errDernierMessageErreur = "";
            try
            {
                // Returns the full path of the copy fetched into the local cache.
                return _metieriDepot.recupereFichierIDepot(pdocid).FullName;
            }
            catch (Exception exception)
            {
                errDernierMessageErreur = exception.Message;
                return "";
            }

        }

        /// <summary>
        /// Normalise et optimise le Pdf
        /// </summary>
        /// <param name="pathFile"></param>
        /// <returns></returns>
        public string appliqueTraitementPdf(string pathFile, long paniereid)
        {
            try
            {
                FileInfo fiPdf = new FileInfo(pathFile);
                if (!fiPdf.Exists)
                {
                    errDernierMessageErreur = "Le document " + pathFile+" n'existe pas.";
                    return "";
                }

                FileInfo pdfNormalise = _metieriDepot.appliqueNormalisationPdf(fiPdf, paniereid);
                // When normalisation gives no file, "" is returned. errDernierMessageErreur is not
                // reset in this method, so it may still hold an older message.
                if (pdfNormalise != null && pdfNormalise.Exists)
                {
                    // Renames the normalised output to the source file's name inside its own
                    // directory, so the caller gets a file named like the original. MoveTo throws
                    // if that name already exists there; the catch below handles it.
                    pdfNormalise.MoveTo(Path.Combine(pdfNormalise.Directory.FullName, fiPdf.Name));
                    // After MoveTo the FileInfo points to the new path, so this checks the renamed
                    // file.
                    if (pdfNormalise.Exists)
                    {
                        return pdfNormalise.FullName;
                    }
                    errDernierMessageErreur = "Le document n'a pas pu être renommé.";
                }
                
            }
            catch (Exception e)
            {
                errDernierMessageErreur = e.Message;
            }
            return "";
        }

        /// <summary>
        /// Retourne le fichier d'archive à partir  du BackupId
        /// </summary>
        /// <param name="backupid"></param>
        /// <returns></returns>
        public string getFichierArchive(long backupid)
        {
            try
            {
                var fi = _metieriDepot.recupArchiveFromBackupId(backupid);
                // A missing archive returns "" and sets no message.
                if(fi == null  || !fi.Exists)
                {
                    return "";
                }
                return fi.FullName;
            }
            catch (Exception e)
            {

                errDernierMessageErreur = e.Message;
            }
            return "";
        }

        /// <summary>
        /// Décrypte un blob
        /// </summary>
        /// <param name="fichierCrypt"></param>
        /// <param name="fichierResultat"></param>
        /// <returns></returns>
        public static string DecrypterBlob(string fichierCrypt, string fichierResultat)
        {
            // Static, so no connection is needed. Returns "" on success and the exception message
            // otherwise; an empty result means success.
            try
            {
                BRIDATOCryptographie.BRIDATODecompressDecrypteDocument(new FileInfo(fichierCrypt), new FileInfo(fichierResultat));
            }
            catch (Exception e)
            {
                return e.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Crypte un blob
        /// </summary>
        /// <param name="fichierCrypt"></param>
        /// <param name="fichierResultat"></param>
        /// <returns></returns>
        public static string CrypterBlob(string fichierCrypt, string fichierResultat)
        {
            // Same contract as DecrypterBlob: "" on success, the exception message on failure.
            try
            {
                BRIDATOCryptographie.BRIDATOCompressCrypteDocument(new FileInfo(fichierCrypt), new FileInfo(fichierResultat));
            }
            catch (Exception e)
            {
                return e.Message;
            }

            return string.Empty;
        }

        public static string getErreurOcr(int valeur)
        {
            try
            {
                // Maps the numeric OCR error to its enum description. Any failure gives "".
                return BRIDATOChaine.getEnumDescriptions(typeof(BRIDATOEnrPaniere_doc.EnumErreur), valeur);
            }
            catch (Exception)
            {
                return "";
            }

        }


        /// <summary>
        /// Retourne le nombre de factures saisies par le client
        /// </summary>
        /// <returns></returns>
        public int getNbFactureSaiseClient(long adrid)
        {
            try
            {
                // Builds a local business object from cnx that hides the field of the same name.
                BRIDATOMetierIDepot _metieriDepot = new BRIDATOMetierIDepot(cnx);
                BRIDATOFiltrePaniere_doc filtrePdoc = new BRIDATOFiltrePaniere_doc();
                filtrePdoc.bFactureSaisieClient = true;
                filtrePdoc.adrId = adrid;
                var data = _metieriDepot.recupNbDocdandDossierParType(filtrePdoc);
                if (data != null)
                {
                    // The counts of every deposit type are added up.
                    return data.Values.Sum();
                }
                return 0;
            }
            catch (Exception)
            {
                // A fixed message replaces the exception text.
                errDernierMessageErreur = "Impossible de recuperer le nombre de facture saisies par le client";
                return 0;
            }
        }



        /// <summary>
        /// Permet de savoir si ce dossier a l'AVAC
        /// </summary>
        /// <param name="adrid"></param>
        /// <returns></returns>
        public bool isDossierAVAC(long adrid)
        {
            try
            {
                BRIDATOMetierDossier metierDossier = new BRIDATOMetierDossier(cnx);
                BRIDATOEnrAdresse dossier = metierDossier.getDossier(adrid);
                return metierDossier.IsDossierAVAC(dossier);

            }
            catch (Exception e)
            {

                errDernierMessageErreur = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Découpe le document et remplace les pages du document par les pages du MIRF trouvées dedans
        /// </summary>
        /// <param name="pdocId"></param>
        /// <returns></returns>
        public int DecouperEtRemplacerDocumentAvecMIRF(long pdocId)
        {
            try
            {
                BRIDATOMetierIDepot _metieriDepot = new BRIDATOMetierIDepot(cnx);
                // The document is reloaded by id so the split works on the stored record. 0 is
                // returned on failure.
                BRIDATOEnrPaniere_doc docAnalyser = _metieriDepot.recupDocument(pdocId);

                return _metieriDepot.DecouperEtRemplacerDocumentAvecMIRF(docAnalyser);

            }
            catch (Exception e)
            {

                errDernierMessageErreur = e.Message;
                return 0;
            }
        }
        /// <summary>
        /// Découpe le document en documents d'une page
        /// </summary>
        /// <param name="pdocId"></param>
        /// <returns></returns>
        public int DecouperDocumentEnUnePage(long pdocId)
        {
            try
            {
                BRIDATOMetierIDepot metierDepot = new BRIDATOMetierIDepot(cnx);
                BRIDATOEnrPaniere_doc docAAnalyser = metierDepot.recupDocument(pdocId);


                return metierDepot.DecouperDocumentEnUnePage(docAAnalyser);

            }
            catch (Exception e)
            {
                errDernierMessageErreur = e.Message;
                return 0;
            }
        }

        /// <summary>
        /// Recupère les emails de dépot pour un adrid
        /// </summary>
        /// <param name="adrId"></param>
        /// <returns></returns>
        public string RecupererEmailsDeDepot(long adrId)
        {
            try
            {
                BRIDATOMetierIDepot metierIdepot = new BRIDATOMetierIDepot(cnx);
                // Serialised to JSON so the caller receives a plain string. "" is returned on
                // failure.
                return JsonConvert.SerializeObject(metierIdepot.RecupererEmailsDeDepot(adrId));
            }
            catch (Exception e)
            {
                errDernierMessageErreur = e.Message;
                return string.Empty;
            }
        }
    }
}
