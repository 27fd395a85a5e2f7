/*
 * Manages the table of deposited basket documents: it reads them through a secured select, stores
 * new uploads, reserves, releases, moves and deletes them, and counts pending ones. An upload is
 * checked for its name, its folder, its extension and its size. The file is stored through the
 * blob table before the record is saved, and an optional backup and Factur-X extraction follow;
 * errors in these last two steps are only logged. Reservation and release stamp or clear the
 * connection and processing fields and then save the record. The counting methods build SQL text
 * directly and treat a document as pending when COL_CODE_TRAITEMENT is empty. Almost every method
 * casts the inherited connection `cnx` to IACDConnexionDia, and the read methods rely on
 * `enregistrements` being filled by the select just before.
 */
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.DiaClient.Gestion.iDepot.Modele;
using BRIDATO.Log;
using BRIDATO.PdfTools;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    [BRIDATOAttributSecuriteTypeiDepot]
    internal class BRIDATOTablePaniere_doc : BRIDATOTable<BRIDATOEnrPaniere_doc>
    {
        #region methodes

        /// <summary>
        /// Selects by PDOC_ID with the security filter applied. A document that is missing and one
        /// that the current user may not see both end in the same exception, so callers never get
        /// null from here.
        /// </summary>
        public BRIDATOEnrPaniere_doc recupDocument(long pDocId)
        {
            SQLSelectEnregistrementsAvecSecurite(outilSQL.construitConditionEgal(pDocId, "PDOC_ID"));

            if (premierEnregistrementExist())
            {
                // Every loaded record is passed through affecteTraitement and only the first is
                // returned, so its `traitement` text is already filled in.
                return enregistrements.Select(T => affecteTraitement(T)).ToArray()[0];
            }
            else
            {
                throw new BRIDATOException(string.Format("Le document {0} n'existe pas ou est inaccessible.", pDocId));
            }
        }

        /// <summary>
        /// Results come newest deposit date first, then newest hour, then by file name. Each record
        /// gets its `traitement` text, and an empty selection gives an empty array.
        /// </summary>
        public BRIDATOEnrPaniere_doc[] recupDocuments(BRIDATOFiltrePaniere_doc filtre)
        {
            SQLSelectEnregistrementsAvecSecurite(filtre.getConditionSQL(cnx), "PDOC_DATE_DEPOT DESC, PDOC_HEURE_DEPOT DESC, PDOC_NOM_FICHIER");
            return enregistrements.Select(T => affecteTraitement(T)).ToArray();
        }

        /// <summary>
        /// Path-based entry point. It opens the file read-only and hands the streams to the stream
        /// overload. Both streams stay open for the whole call and are disposed when it returns or
        /// throws.
        /// </summary>
        public BRIDATOEnrPaniere_doc ajouteDocument(BRIDATOEnrPaniere_doc pdoc, string fichier, string fichierBackup = "")
        {
            //Gestion fichier
            FileInfo fichierInfo = new FileInfo(fichier);

            using (FileStream stream = fichierInfo.OpenRead())
            {
                // Only an empty name is filled from the path, so a caller-supplied name wins even
                // when its extension differs from the file's.
                if (string.IsNullOrEmpty(pdoc.sNomFichier))
                {
                    pdoc.sNomFichier = Path.GetFileName(fichier);
                }

                if (string.IsNullOrEmpty(fichierBackup))
                {
                    return ajouteDocument(pdoc, stream);
                }
                else
                {
                    // The backup keeps its own file name, which the stream overload stores in
                    // place of the document name.
                    string backupNomFichier = Path.GetFileName(fichierBackup);
                    using (FileStream streamBackup = new FileStream(fichierBackup, FileMode.Open, FileAccess.Read))
                    {
                        return ajouteDocument(pdoc, stream, streamBackup, backupNomFichier);
                    }
                }
            }
        }

        /// <summary>
        /// Main deposit routine. The order matters: validate name, folder, type and size, reserve
        /// ids, detect Factur-X, optionally convert an image to PDF, store the blob and then the
        /// record, and only after that do the backup and the Factur-X save. The first group of
        /// steps throws and aborts the deposit; the backup and Factur-X steps only log their
        /// errors. The same `pdoc` instance is completed and returned.
        /// </summary>
        public BRIDATOEnrPaniere_doc ajouteDocument(BRIDATOEnrPaniere_doc pdoc, System.IO.Stream stream, System.IO.Stream? streamBackup = null, string nomFichierBackup = "")
        {
            //Contrôle nom de fichier
            string nomFichier = BRIDATOFile.valideNomFichier(pdoc.sNomFichier, 100);
            // Rejects an empty name or one whose result from valideNomFichier (limit 100) has a
            // different length; only lengths are compared, not content.
            if (String.IsNullOrEmpty(pdoc.sNomFichier) || nomFichier.Length != pdoc.sNomFichier.Length)
            {
                throw new BRIDATOException("Le nom de votre fichier n'est pas valide, il ne doit pas être vide ou contenir de caractères spéciaux ( \\ / : * ? \"\" < > | )");
            }

            BRIDATOLog.Log(BRIDATOEnumLogMetier.DIAPANEL_DOC, BRIDATOEnumLogClasse.TRC, "Stockage du fichier " + pdoc.sNomFichier);

            //Contrôle de l'adresse
            if (pdoc.idAdr == 0)
            {
                throw new BRIDATOException("Un dossier (adr_id) est obligatoire.");
            }

            // A folder that getDossier cannot return counts as missing. The loaded address is kept
            // because the backup step needs its société code and folder code.
            BRIDATOEnrAdresse adresse = new BRIDATOTableAdresse(cnx).getDossier(pdoc.idAdr, true) ?? throw new BRIDATOException(string.Format("Dossier {0} introuvable ou inaccessible pour l'utilisateur courant.", pdoc.idAdr));

            string extension = Path.GetExtension(pdoc.sNomFichier).ToLower();
            // `streamSauvegarde` is the stream actually stored and may be replaced by a converted
            // PDF below. `stream` keeps pointing at the caller's original.
            Stream streamSauvegarde = stream;

            if (streamBackup == null)
            {
                // Without a separate backup stream, the backup archives the original upload, not a
                // converted PDF.
                streamBackup = stream;
            }

            //Gestion type d'extension
            if (pdoc.oType_idepot == null)
            {
                BRIDATOTableType_idepot tableTypeIdepot = new BRIDATOTableType_idepot(cnx);
                pdoc.oType_idepot = tableTypeIdepot.RecupererTypeiDepotParDefaut();
            }

            // sExtensions holds ';'-separated patterns compared in lower case. For example,
            // "Scan.PDF" gives ".pdf", then "*.pdf", which is looked up in the list. An empty list
            // means no restriction. Because RemoveEmptyEntries leaves no empty entry, a file with
            // no extension is always refused when the list is non-empty.
            string[] aExtension = pdoc.oType_idepot.sExtensions.Split([";"], StringSplitOptions.RemoveEmptyEntries);
            if (aExtension.Length > 0)
            {
                string extensionCorrigee = extension.Length < 1 ? "" : "*" + extension;

                aExtension = aExtension.Select(T => T.ToLower()).ToArray();
                if (!aExtension.Contains(extensionCorrigee))
                {
                    throw new BRIDATOException("Le format d'extension du document que vous tentez d'ajouter n'est pas autorisé pour le type " + pdoc.oType_idepot.sLibelle);
                }
            }

            // Size is read from the stream length before any image conversion, so it reflects the
            // uploaded bytes. An iTailledocmax of zero or less disables the limit.
            pdoc.iTaille = (int)streamSauvegarde.Length;
            if (pdoc.oType_idepot.iTailledocmax > 0 && pdoc.iTaille > pdoc.oType_idepot.iTailledocmax)
            {
                throw new BRIDATOException("La taille du document que vous tentez d'ajouter est supérieure à la taille autorisée pour le type " + pdoc.oType_idepot.sLibelle);
            }

            //Prise PDOC
            if (pdoc.idId == 0)
            {
                // Existing ids are kept and only zero ids are reserved. getAzUUID returning 0 is
                // treated as a reservation failure.
                pdoc.idId = getAzUUID("PANIERE_DOC");
                if (pdoc.idId == 0)
                {
                    throw new BRIDATOException("Erreur lors de la reservation du compteur PANIERE_DOC");
                }
            }

            if (pdoc.idPdocblob == 0)
            {
                // The blob counter is per folder, e.g. folder 42 uses the counter
                // "PANIERE_BLOB_42". The same key format is used when moving documents.
                pdoc.idPdocblob = getAzUUID(string.Format("PANIERE_BLOB_{0}", pdoc.idAdr));
                if (pdoc.idPdocblob == 0)
                {
                    throw new BRIDATOException("Erreur lors de la reservation du compteur PANIERE_BLOB");
                }
            }

            //Gestion date dépot et heure dépot
            if (string.IsNullOrEmpty(pdoc.dDateDepot))
            {
                // Missing deposit date and hour are taken from the current time; the hour uses
                // "HHmm", so 14:05 gives "1405".
                pdoc.dDateDepot = BRIDATODate.DateTimeVersDateChaine(DateTime.Now);
            }

            if (string.IsNullOrEmpty(pdoc.hHeureDepot))
            {
                pdoc.hHeureDepot = DateTime.Now.ToString("HHmm");
            }

            PribeVia? pdftools = null;

            // Only a lower-case ".pdf" extension is examined, which holds because `extension` was
            // lowered above. EstFactureX reads the stream, so it is rewound before the next step
            // reads it.
            if (extension.Equals(".pdf"))
            {
                pdftools = new PribeVia();
                pdoc.iFacturex = pdftools.EstFactureX(streamSauvegarde) ? 1 : 0;
                streamSauvegarde.Seek(0, System.IO.SeekOrigin.Begin);
            }
            else
            {
                pdoc.iFacturex = 0;
            }

            // The cast throws InvalidCastException when the connection is not an IACDConnexionDia.
            IACDConnexionDia cnxdia = (IACDConnexionDia)cnx;

            FileInfo? fichierTemporaire = null;
            Stream? memoryStream = null;

            try
            {
                // Conversion is tried only for documents that are not Factur-X and when parameter
                // PANIERE/CONVERT_IMAGE is on (off by default). A Factur-X PDF therefore always
                // keeps its original stream, which the Factur-X step relies on later.
                if (pdoc.iFacturex == 0 && cnxdia.parametres.getParamBool("PANIERE", "CONVERT_IMAGE", false))
                {
                    if (BRIDATOFile.EstImage(streamSauvegarde))
                    {
                        // The PribeVia instance may already exist from the PDF check and is
                        // created only when it does not.
                        pdftools ??= new PribeVia();
                        streamSauvegarde.Seek(0, SeekOrigin.Begin);

                        // Above 16 MiB (16,777,216 bytes), the converted PDF is written to a
                        // temporary file instead of memory. When conversion succeeds, the output
                        // is rewound and becomes the stream to store.
                        if (streamSauvegarde.Length > 16 * 1024 * 1024)
                        {
                            fichierTemporaire = BRIDATOFile.getFichierTemporaire();
                            memoryStream = fichierTemporaire.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                            if (pdftools.ConvertirImageEnPdf(streamSauvegarde, memoryStream))
                            {
                                memoryStream.Seek(0, SeekOrigin.Begin);
                                streamSauvegarde = memoryStream;
                            }
                        }
                        else
                        {
                            memoryStream = new MemoryStream();
                            if (pdftools.ConvertirImageEnPdf(streamSauvegarde, memoryStream))
                            {
                                memoryStream.Seek(0, SeekOrigin.Begin);
                                streamSauvegarde = memoryStream;
                            }
                        }

                        // The stored name takes a ".pdf" extension, e.g. "photo.jpg" becomes
                        // "photo.pdf".
                        pdoc.sNomFichier = Path.GetFileNameWithoutExtension(pdoc.sNomFichier) + ".pdf";
                    }
                    // Rewinds because EstImage read the stream, whether or not it was an image.
                    streamSauvegarde.Seek(0, System.IO.SeekOrigin.Begin);
                }

                //sauvegarde du document
                BRIDATOTablePaniere_blob pblob = new BRIDATOTablePaniere_blob(cnx);
                try
                {
                    // The blob is written before the record is saved; any exception from either,
                    // including the zero-id check, is rethrown as a single BRIDATOException.
                    pblob.AjouterDocumentPaniere(pdoc, streamSauvegarde, true);
                    
                    //sauvegarde de l'enregistrement, s'il y a une erreur après avoir déplacer le fichier
                    SauvegardeEnregistrement(pdoc);

                    // A zero id after the save is taken as a failed save.
                    if (pdoc.idId == 0)
                    {
                        throw new BRIDATOException("Erreur lors de la sauvegarde de l'enregistrement Paniere_Doc");
                    }
                }
                catch(Exception ex)
                {
                    // Every failure from the blob store or the record save is rethrown as a
                    // BRIDATOException that carries only the inner message.
                    throw new BRIDATOException("Erreur lors de la création du document.\r\n" + ex.Message);
                }
            }
            finally
            {
                // Runs on success and on failure. It disposes the conversion output, and for a
                // large image also deletes the temporary file; Refresh makes Exists reflect the
                // disk after the stream is closed.
                if (memoryStream != null)
                {
                    memoryStream.Dispose();

                    if (fichierTemporaire != null)
                    {
                        fichierTemporaire.Refresh();
                        if (fichierTemporaire.Exists)
                        {
                            fichierTemporaire.Delete();
                        }
                    }
                }
            }

            //backup si pour le dossier avec la configuration
            if (cnxdia.parametres.getParamSocieteBool("PANIERE", "BACKUP", adresse.oSociete.sCode, false) && (pdoc.idDocback == 0) && !cnxdia.estUnNomade)
            {
                // Backup runs only when parameter PANIERE/BACKUP is on for the folder's société,
                // the document has no backup id yet and the connection is not nomad. Any error
                // here is only logged, so the deposit has already succeeded and still returns
                // normally.
                try
                {
                    BRIDATOTableDoc_backup docbackTable = new BRIDATOTableDoc_backup(cnx);
                    docbackTable.epure();

                    BRIDATOEnrDoc_backup enrBackup = new BRIDATOEnrDoc_backup
                    {
                        idAdr = pdoc.idAdr,
                        sAdrCode = adresse.sCode,
                        sNom = string.IsNullOrEmpty(nomFichierBackup) ? pdoc.sNomFichier : nomFichierBackup,
                        idTepot = pdoc.oType_idepot.idId,
                        dDateDepot = pdoc.dDateDepot // le backup est realisé le même jour
                    };
                    
                    // Each later assignment overrides the earlier one, so the depositor label
                    // comes from the web user first, then the address, then the collaborator.
                    if (cnxdia.collabEnCours != null)
                    {
                        enrBackup.sDepositaire = cnxdia.collabEnCours.getLibelle(true);
                    }

                    if (cnxdia.adresseEnCours != null)
                    {
                        enrBackup.sDepositaire = cnxdia.adresseEnCours.getLibelle();
                    }

                    if (cnxdia.webuserEnCours != null)
                    {
                        enrBackup.sDepositaire = cnxdia.webuserEnCours.GetLibelle();
                    }

                    // Rewinds because the backup stream may be the same object that the blob store
                    // has just read.
                    streamBackup.Seek(0, SeekOrigin.Begin);
                    docbackTable.ajouteArchive(enrBackup, streamBackup);
                    pdoc.idDocback = enrBackup.idId;
                    // A second save writes the backup id that is now known into the document
                    // record.
                    SauvegardeEnregistrement(pdoc);
                    BRIDATOLog.Log(BRIDATOEnumLogMetier.DIAPANEL_DOC, BRIDATOEnumLogClasse.TRC, string.Format("Backup du fichier {0} réussi. Id : {1}", enrBackup.sNom, enrBackup.idId));
                }
                catch (Exception ex)
                {
                    BRIDATOLog.Log(BRIDATOEnumLogMetier.DIAPANEL_DOC, BRIDATOEnumLogClasse.TRC, "Erreur backup (non bloquante): " + ex.Message);
                }
            }

            //sauvegarde facture X
            if(pdoc.iFacturex == 1)
            {
                // `pdftools` is set here because iFacturex is 1 only after the PDF branch created
                // it. The stream is the original PDF because conversion is skipped for Factur-X.
                // It is rewound before and after the extraction, and errors are only logged.
                try
                {
                    streamSauvegarde.Seek(0, SeekOrigin.Begin);
                    BRIDATOEnrPaniere_facturex enrFacturex = new BRIDATOEnrPaniere_facturex
                    {
                        idPdoc = pdoc.idId,
                        s = pdftools.RecupererFactureX(streamSauvegarde)
                    };
                    streamSauvegarde.Seek(0, SeekOrigin.Begin);
                    new BRIDATOTablePaniere_facturex(cnx).SauvegardeEnregistrement(enrFacturex);
                }
                catch (Exception ex)
                {
                    BRIDATOLog.Log(BRIDATOEnumLogMetier.DIAPANEL_DOC, BRIDATOEnumLogClasse.TRC, "Erreur factur-x (non bloquante): " + ex.Message);
                }
            }

            // On return, `pdoc` carries its reserved ids, its deposit date and hour, and possibly
            // a ".pdf" name or a backup id.
            BRIDATOLog.Log(BRIDATOEnumLogMetier.DIAPANEL_DOC, BRIDATOEnumLogClasse.TRC, string.Format("Stockage du fichier {0} réussi. Id : {1}", pdoc.sNomFichier, pdoc.idId));
            return pdoc;
        }

        /// <summary>
        /// Save avec contrôle du nom du fichier
        /// </summary>
        /// <param name="pdoc"></param>
        /// <returns></returns>
        public BRIDATOEnrPaniere_doc SauvegardeDocument(BRIDATOEnrPaniere_doc pdoc)
        {
            //NOMFICHIER
            string nomFichier = BRIDATOFile.valideNomFichier(pdoc.sNomFichier, 100);
            // Same length check as on upload but without the explicit empty-name test; on success
            // the record is saved as is.
            if (nomFichier.Length != pdoc.sNomFichier.Length)
            {
                throw new BRIDATOException("Le nom de votre fichier n'est pas valide, il ne doit pas contenir de caractères spéciaux ( \\ / : * ? \"\" < > | )");
            }

            return SauvegardeEnregistrement(pdoc);
        }

        public bool supprimeDocument(long pDocId)
        {
            // recupDocument throws when the document is missing or inaccessible, so that case
            // surfaces as an exception to the caller.
            BRIDATOEnrPaniere_doc doc = recupDocument(pDocId);
            if (doc != null)
            {
                // SUPPRIMER dansa le blob
                BRIDATOTablePaniere_blob tablepaniereblob = new BRIDATOTablePaniere_blob(cnx);
                // Related data is removed first (blob, mirf data, Factur-X rows) and the document
                // row last; the result of the row deletion is returned.
                tablepaniereblob.SupprimerDocumentPaniere(doc);

                BRIDATOTablePaniere_mirf tablemirf = new BRIDATOTablePaniere_mirf(cnx);
                tablemirf.delBlob(doc);

                BRIDATOTablePaniere_facturex tablefactx = new BRIDATOTablePaniere_facturex(cnx);
                // The Factur-X rows are removed through a condition built from the document id.
                tablefactx.DeleteEnregistrements("PDOC_ID=" + doc.idId.ToString());

                // SUPPRIMER dans la table Paniere_doc
                return this.DeleteEnregistrement(doc);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A document counts as reserved when it has either a processing date or a connection
        /// timestamp, and reserving it again throws. It returns true or throws; it never returns
        /// false.
        /// </summary>
        public bool reserveDocument(BRIDATOEnrPaniere_doc pdoc, bool bAvecPriseEnCompte = false)
        {
            if (!String.IsNullOrEmpty(pdoc.dDateTraitement) || !String.IsNullOrEmpty(pdoc.dhDateHeureCnx))
            {
                throw new BRIDATOException("Le document est déja réservé");
            }

            IACDConnexionDia cnxdia = (IACDConnexionDia)cnx;

            // The connection timestamp is the date string followed directly by the short hour
            // string from BRIDATOHeure.
            pdoc.dhDateHeureCnx = BRIDATODate.DateTimeVersDateChaine(DateTime.Now) + BRIDATOHeure.DateTimeToHeure(DateTime.Now, BRIDATOHeure.Format.COURT);

            // Reads adresseEnCours without a null check, so the connection must have a current
            // address. The web user id is recorded only when one is connected.
            pdoc.idAdrCnx = cnxdia.adresseEnCours.idId;
            if (cnxdia.webuserEnCours != null)
            {
                pdoc.idWuserCnx = cnxdia.webuserEnCours.idId;
            }

            // `&` evaluates both operands, but the result matches `&&`. Processing is stamped only
            // for a collaborator who asked for it, and it uses the collaborator code with the
            // current date and hour.
            if (cnxdia.estUnCollaborateur & bAvecPriseEnCompte)
            {
                pdoc.sColTraitement = cnxdia.collabEnCours.sCode;
                pdoc.dDateTraitement = BRIDATODate.DateTimeVersDateChaine(DateTime.Now);
                pdoc.hHeureTraitement = BRIDATOHeure.DateTimeToHeure(DateTime.Now, BRIDATOHeure.Format.COURT);
            }

            SauvegardeEnregistrement(pdoc);

            return true;
        }

        public bool libereDocument(long pDocId)
        {
            // The document is reloaded by id and any exception from recupDocument propagates. The
            // release always ends with a save and returns true.
            BRIDATOEnrPaniere_doc doc = this.recupDocument(pDocId);
            IACDConnexionDia cnxdia = (IACDConnexionDia)cnx;

            // A collaborator may release a document that is only reserved or that is already
            // processed, and clears both sets of fields.
            if (cnxdia.estUnCollaborateur)
            {
                if (string.IsNullOrEmpty(doc.dDateTraitement) && String.IsNullOrEmpty(doc.dhDateHeureCnx))
                {
                    throw new BRIDATOException("Le document n'est pas réservé");
                }

                doc.dhDateHeureCnx = "";
                doc.sColCnx = "";
                doc.idAdrCnx = 0;
                doc.idWuserCnx = 0;

                doc.dDateTraitement = "";
                doc.hHeureTraitement = "";
                doc.sColTraitement = "";
            }
            else
            {
                // Anyone else can clear only the connection reservation, and only when no
                // processing date is set.
                if (!String.IsNullOrEmpty(doc.dDateTraitement))
                {
                    throw new BRIDATOException("Il est impossible de liberer ce document.");
                }

                if (String.IsNullOrEmpty(doc.dhDateHeureCnx))
                {
                    throw new BRIDATOException("Le document n'est pas réservé");
                }

                doc.dhDateHeureCnx = "";
                doc.sColCnx = "";
                doc.idAdrCnx = 0;
                doc.idWuserCnx = 0;
            }

            SauvegardeEnregistrement(doc);

            return true;
        }
        /// <summary>
        /// Depose les documents dans le dossier passée en parametre
        /// Backup également le document si le dossier d'origine et le dossier de destination le permettent
        /// </summary>
        /// <param name="documents"></param>
        /// <param name="adresse"></param>
        /// <returns></returns>
        public BRIDATOEnrPaniere_doc[] DeplacerDocumentsVersDossier(BRIDATOEnrPaniere_doc[] documents, BRIDATOEnrAdresse adresse)
        {
            foreach (BRIDATOEnrPaniere_doc doc in documents)
            {
                BRIDATOTablePaniere_blob blobTable = new BRIDATOTablePaniere_blob(cnx);
                FileInfo fichierOrigine = blobTable.RecupererDocumentPaniere(doc);

                //Reservation d'un nouveau compteur
                long pdocbloboriginel = doc.idPdocblob;
                // The original folder and blob ids are kept because the record is changed before
                // the old blob is deleted.
                long adridoriginel = doc.idAdr;

                doc.idPdocblob = getAzUUID("PANIERE_BLOB_" + adresse.idId.ToString());
                if (doc.idPdocblob == 0)
                {
                    throw new BRIDATOException("Erreur lors de la reservation du compteur PANIERE_BLOB");
                }

                doc.idAdr = adresse.idId;

                //sauvegarde du document
                blobTable.AjouterDocumentPaniere(doc, fichierOrigine, true);
                SauvegardeDocument(doc);

                //suppression du blob
                blobTable.SupprimerDocumentPaniere(adridoriginel, pdocbloboriginel);

                //si backup, déposer un doc backup
                IACDConnexionDia cnxdia = (IACDConnexionDia)cnx;

                // An existing backup is only moved to the new folder and none is created; errors
                // are logged without stopping the move.
                if (cnxdia.parametres.getParamSocieteBool("PANIERE", "BACKUP", adresse.oSociete.sCode, false) && (doc.idDocback > 0) && !cnxdia.estUnNomade)
                {
                    try
                    {
                        //ajout backup
                        BRIDATOTableDoc_backup backupTable = new BRIDATOTableDoc_backup(cnx);
                        BRIDATOEnrDoc_backup enrBackup = backupTable.recupDocument(doc.idDocback);

                        enrBackup.idAdr = adresse.idId;
                        enrBackup.sAdrCode = adresse.sCode;
                        backupTable.SauvegardeEnregistrement(enrBackup);
                        BRIDATOLog.Log(BRIDATOEnumLogMetier.DIAPANEL_DOC, BRIDATOEnumLogClasse.TRC, "Changement de dossier pour le Backup du fichier " + enrBackup.sNom + " réussi. Id : " + doc.idId.ToString());
                    }
                    catch (Exception ex)
                    {
                        BRIDATOLog.Log(BRIDATOEnumLogMetier.DIAPANEL_DOC, BRIDATOEnumLogClasse.TRC, "Erreur backup lors du déplacement (non bloquante): " + ex.Message);
                    }
                }
            }

            return documents;
        }

        /// <summary>
        /// Builds the display text only when the processing date and hour are valid and a
        /// collaborator code is present; otherwise `traitement` is left as it was. The date, the
        /// hour and "00" for seconds are joined into one DATETIME string. Only collaborator
        /// connections see who did the processing.
        /// </summary>
        public BRIDATOEnrPaniere_doc affecteTraitement(BRIDATOEnrPaniere_doc document)
        {
            if (BRIDATODate.DateValide(document.dDateTraitement) && BRIDATOHeure.HeureValide(document.hHeureTraitement) && document.sColTraitement != "")
            {
                DateTime dt = BRIDATODate.DateChaineVersDateTime(document.dDateTraitement + document.hHeureTraitement + "00", BRIDATODate.Format.DATETIME);
                document.traitement = "Pris en compte le " + dt.ToShortDateString() + " à " + dt.ToShortTimeString();

                if (((IACDConnexionDia)cnx).estUnCollaborateur)
                {
                    document.traitement += " par " + document.sColTraitement;
                }
            }
            return document;
        }

        /// <summary>
        /// Counts the folder's rows through SQLCompte with a plain ADR_ID condition built from the
        /// id.
        /// </summary>
        public int countDoc(long adrid)
        {
            return this.SQLCompte("ADR_ID=" + adrid.ToString());
        }

        /// <summary>
        /// Reuses recupDocuments, so the same security filter and ordering apply. Documents with no
        /// type are not counted, and a type with no document has no entry.
        /// </summary>
        public Dictionary<BRIDATOEnrType_idepot, int> recupNbDocuments(BRIDATOFiltrePaniere_doc filtre)
        {
            return recupDocuments(filtre)
                   // On groupe les documents par type d'idépot
                   // On restraigne aux seuls où le type n'est pas void
                   .Where(T => T.oType_idepot != null)
                   // (chaque document porte sa propre instance du type : le regroupement se fait sur son identifiant)
                   .GroupBy(T => T.oType_idepot.idId)
                   // On renvoie dans un dictionnaire lisible par item <TypeIdepot, NbreDoc>
                   .ToDictionary(T => T.First().oType_idepot, T => T.Count());
        }

        /// <summary>
        /// Returns two totals of pending documents for the given folders. The warning total counts
        /// deposits after dateCritique and up to dateAvertissement, and the critical total counts
        /// deposits up to dateCritique, so dateCritique is expected to be the earlier date. Dates
        /// are compared as strings from DateTimeVersDateChaine. A null or empty folder list returns
        /// (0, 0) without a query.
        /// </summary>
        public (int qtjr1_avert, int qtjr1_crit) CompterNombreDocumentsEnAttente(long[] adrIds, DateTime dateAvertissement, DateTime dateCritique)
        {
            if (adrIds == null || adrIds.Length == 0)
                return (0, 0);

            StringBuilder query = new StringBuilder();
            string fAdrIdIn = outilSQL.construitConditionIn(adrIds, "ADR_ID");
            string dateAvertissementString = BRIDATODate.DateTimeVersDateChaine(dateAvertissement);
            string dateCritiqueString = BRIDATODate.DateTimeVersDateChaine(dateCritique);

            query.AppendLine("SELECT 'Avertissement',");
            query.AppendLine("COUNT(*) AS Valeur");
            query.AppendLine("FROM paniere_doc");
            query.AppendLine("WHERE COL_CODE_TRAITEMENT = ''");
            query.AppendLine("AND " + fAdrIdIn);
            query.AppendLine("AND PDOC_DATE_DEPOT <= '" + dateAvertissementString + "'");
            query.AppendLine("AND PDOC_DATE_DEPOT > '" + dateCritiqueString + "'");
            query.AppendLine("UNION ALL");
            query.AppendLine("SELECT 'Critique',");
            query.AppendLine("COUNT(*) AS Valeur");
            query.AppendLine("FROM paniere_doc");
            query.AppendLine("WHERE COL_CODE_TRAITEMENT = ''");
            query.AppendLine("AND " + fAdrIdIn);
            query.AppendLine("AND PDOC_DATE_DEPOT <= '" + dateCritiqueString + "'");

            using (ACDSQL commande = new ACDSQL(cnx))
            {
                // A failed query throws with the SQL text attached.
                if (!commande.Exec(query.ToString()))
                    throw new BRIDATOException("Erreur lors du comptage du total de documents en attente.", query.ToString());

                (int qt1j_avert, int qt1j_crit) compte = (0, 0);
                while (commande.Suivant())
                {
                    // Rows are matched by their label, so a total whose row is not read stays at
                    // 0.
                    string criticite = commande.Col(0);
                    switch (criticite)
                    {
                        case "Critique":
                            compte.qt1j_crit = commande.ColInt(1);
                            break;
                        case "Avertissement":
                            compte.qt1j_avert = commande.ColInt(1);
                            break;
                    }
                }

                return compte;
            }
        }

        /// <summary>
        /// Counts pending documents per folder, optionally only those deposited strictly before
        /// dateDepotLimite. An empty folder list adds no folder condition and so counts every
        /// folder. A null limit or DateTime.MinValue disables the date condition. Folders with no
        /// pending document get no entry.
        /// </summary>
        public Dictionary<long, int> RecupererNombreDocumentsEnAttenteParDossier(long[] adrIds, DateTime? dateDepotLimite)
        {
            StringBuilder requeteBase = new StringBuilder();
            requeteBase.AppendLine("SELECT ADR_ID, COUNT(PDOC_ID)");
            requeteBase.AppendLine("FROM PANIERE_DOC");
            string requete = requeteBase.ToString();

            BRIDATOChaineSQL chainesql = new BRIDATOChaineSQL(cnx);
            string requetecorps = "WHERE COL_CODE_TRAITEMENT = '' ";

            if (adrIds.Length > 0)
            {
                requetecorps = chainesql.ajouteCondition(requetecorps, chainesql.construitConditionIn(adrIds, "ADR_ID"), "AND");
            }

            if (dateDepotLimite.HasValue && dateDepotLimite != DateTime.MinValue)
            {
                requetecorps = chainesql.ajouteCondition(requetecorps, "PDOC_DATE_DEPOT < " + chainesql.Quote(BRIDATODate.DateTimeVersDateChaine(dateDepotLimite.Value)), "AND");
            }

            string requeteFinale = requete + requetecorps + " GROUP BY ADR_ID";

            Dictionary<long, int> r = new Dictionary<long, int>();

            using (ACDSQL commande = new ACDSQL(cnx))
            {
                commande.Exec(requeteFinale);

                while (commande.Suivant())
                {
                    long adrid = commande.ColInt(0);
                    int nb = commande.ColInt(1);

                    // GROUP BY ADR_ID yields one row per folder, so Add does not meet the same key
                    // twice.
                    r.Add(adrid, nb);
                }

                return r;
            }
        }

        /// <summary>
        /// Same thresholds as CompterNombreDocumentsEnAttente, but counted per folder. One row per
        /// document is classified by the CASE expression and tallied here. A null or empty folder
        /// list returns (null, null) rather than empty dictionaries. A folder with no document in a
        /// class is absent from that dictionary.
        /// </summary>
        public (Dictionary<long, int>Avertissement, Dictionary<long, int>Critique) RecupererNombreDocumentsEnAttenteParDossier(long[] adrIds, DateTime dateAvertissement, DateTime dateCritique)
        {
            if (adrIds == null || adrIds.Length == 0)
                return (null, null);

            string dateAvertissementString = BRIDATODate.DateTimeVersDateChaine(dateAvertissement);
            string dateCritiqueString = BRIDATODate.DateTimeVersDateChaine(dateCritique);

            StringBuilder requeteBase = new StringBuilder();
            requeteBase.AppendLine("SELECT ADR_ID, CASE");
            requeteBase.AppendLine("WHEN PDOC_DATE_DEPOT <= " + dateAvertissementString + " AND PDOC_DATE_DEPOT > " + dateCritiqueString + " THEN 'Avertissement'");
            requeteBase.AppendLine("WHEN PDOC_DATE_DEPOT <= " + dateCritiqueString + " THEN 'Critique' END");
            requeteBase.AppendLine("FROM PANIERE_DOC");
            requeteBase.AppendLine("WHERE COL_CODE_TRAITEMENT = ''");
            requeteBase.AppendLine("AND " + outilSQL.construitConditionIn(adrIds, "ADR_ID"));
            requeteBase.AppendLine("AND PDOC_DATE_DEPOT <= " + dateAvertissementString + ";");

            string requete = requeteBase.ToString();

            (Dictionary<long, int> avertissement, Dictionary<long, int> critique) r = new(new Dictionary<long, int>(), new Dictionary<long, int>());

            using (ACDSQL commande = new ACDSQL(cnx))
            {
                commande.Exec(requete);

                while (commande.Suivant())
                {
                    long adrid = commande.ColInt(0);
                    string criticite = commande.Col(1);

                    if (criticite == "Critique")
                    {
                        if (!r.critique.ContainsKey(adrid))
                            r.critique[adrid] = 0;
                        r.critique[adrid]++;
                    }
                    else if (criticite == "Avertissement")
                    {
                        if (!r.avertissement.ContainsKey(adrid))
                            r.avertissement[adrid] = 0;
                        r.avertissement[adrid]++;
                    }
                }
            }

            return r;
        }


        /// <summary>
        /// Pending documents with a deposit date are grouped per folder and deposit type,
        /// restricted to types 1 and 2, so a folder can return up to two rows merged into one
        /// entry. Type 1 rows fill Achat and DateDepotAchat, and type 2 rows fill Vente and
        /// DateDepotVente. The date is the earliest deposit, parsed as "yyyyMMdd". An empty folder
        /// list adds no folder condition.
        /// </summary>
        public Dictionary<long, BRIDATOAchatVente> RecupererNombreDocumentsEnAttenteAchatEtVenteParDossier(long[] adrIds)
        {
            StringBuilder requeteBase = new StringBuilder();
            requeteBase.AppendLine("SELECT ADR_ID, COUNT(PDOC_ID), TIDEPOT_ID, MIN(PDOC_DATE_DEPOT) ");
            requeteBase.AppendLine(" FROM PANIERE_DOC ");
            requeteBase.AppendLine(" WHERE PDOC_DATE_DEPOT != ''");
            string requete = requeteBase.ToString();
            BRIDATOChaineSQL chainesql = new BRIDATOChaineSQL(cnx);
            string requetecorps = " AND COL_CODE_TRAITEMENT = '' ";
            if (adrIds.Length > 0)
            {
                requetecorps = chainesql.ajouteCondition(requetecorps, chainesql.construitConditionIn(adrIds, "ADR_ID"), "AND");
            }

            requetecorps = chainesql.ajouteCondition(requetecorps, chainesql.construitConditionIn([1, 2], "TIDEPOT_ID"), "AND");

            string requeteFinale = requete + requetecorps + " GROUP BY ADR_ID, TIDEPOT_ID";

            Dictionary<long, BRIDATOAchatVente> r = new Dictionary<long, BRIDATOAchatVente>();

            using (ACDSQL commande = new ACDSQL(cnx))
            {
                commande.Exec(requeteFinale);

                while (commande.Suivant())
                {
                    long adrid = commande.ColInt(0);
                    int nb = commande.ColInt(1);
                    string date = commande.Col(3);
                    // The entry is created on a folder's first row with zero counts and the
                    // current time for both dates, and is looked up again for each later row of
                    // that folder. A type with no row keeps these defaults.
                    BRIDATOAchatVente achatvente = new BRIDATOAchatVente(0, 0, DateTime.Now, DateTime.Now);
                    if (!r.ContainsKey(adrid)) { r.Add(adrid, achatvente); }
                    r.TryGetValue(adrid, out achatvente);


                    if (commande.ColInt(2) == 1)
                    {
                        achatvente.Achat = nb;
                        if (date.Length > 0)
                        {
                            achatvente.DateDepotAchat = DateTime.ParseExact(date, "yyyyMMdd", null);
                        }
                    }

                    if (commande.ColInt(2) == 2)
                    {
                        achatvente.Vente = nb;
                        if (date.Length > 0)
                        {
                            achatvente.DateDepotVente = DateTime.ParseExact(date, "yyyyMMdd", null);
                        }
                    }
                }

                return r;
            }
        }

        /// <summary>
        /// Returns SQLMaximum of the given column under the filter's condition.
        /// </summary>
        public decimal RecupererMaxSelonFiltre(string rubrique, BRIDATOFiltrePaniere_doc filtre)
        {
            return this.SQLMaximum(rubrique, filtre.getConditionSQL(cnx));
        }

        #endregion methodes

        #region constructeurs
        /// <summary>
        /// Opens the table in non-archive mode. A one-argument call resolves to this overload
        /// because C# prefers the candidate that omits no optional parameter.
        /// </summary>
        public BRIDATOTablePaniere_doc(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }
        #endregion constructeurs

        #region surcharges

        /// <summary>
        /// Lets callers in the same assembly choose archive mode explicitly.
        /// </summary>
        internal BRIDATOTablePaniere_doc(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        /// <summary>
        /// Tells the base table which record type to build for each row.
        /// </summary>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrPaniere_doc);
        }
        #endregion surcharges

        #region reserves proprietes

        public BRIDATOEnrType_idepot[] type_idepots
        {
            get
            {

                // Returns the deposit types linked under "type_idepots", cast to
                // BRIDATOEnrType_idepot; an element of any other type would make Cast throw.
                return getArrayTableLie("type_idepots").Cast<BRIDATOEnrType_idepot>().ToArray();
            }
        }

        #endregion reserves proprietes
    }
}
