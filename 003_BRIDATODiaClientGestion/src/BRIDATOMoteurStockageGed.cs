/*
 * Stores, reads and deletes GED document blobs through one of three storage engines (MySQL, a UNC
 * share or an FTP server), chosen once by a constructor and kept in the readonly _deloc field.
 * Each public method on the outer class only forwards to that engine, so every call goes from the
 * caller to BRIDATOMoteurStockageGed and then to the IACDDelocalisation implementation. The
 * engine's settings come from one of two sources: a DBLOB server name plus the Dia connection, or
 * a location record whose parameters are decrypted from a legacy binary structure, a JSON document
 * or XML nodes. A blob is addressed by a folder id idAdr and a blob id idDocblob; on UNC and FTP
 * it is the file root/idAdr/idDocblob, passed through BRIDATOZipCrypteDocumentGed on write and
 * DecrypteDezip on read unless the caller turns that off. The engine's CodeDeloc is exposed
 * through the outer CodeDeloc property, and the MySQL engine refreshes it after most of its calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using BRIDATO.Secu.Windev;
using Newtonsoft.Json;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Class pour le stockage GED avec la gestion des différents moteurs de stockage
    /// </summary>
    //--------------------------------------------------------------------------------------------------------
    class BRIDATOMoteurStockageGed
    {
        /// <summary>
        /// Les types de delocalisation
        /// </summary>
        //-------------------------------------------------------
        private enum DelocalisationType
        {
            /// <summary>
            /// The numbers match the location record's iType. The constructor casts iType straight
            /// to this enum, so any other number matches no switch case.
            /// </summary>
            _TYPE_MYSQL = 1,
            _TYPE_UNC = 2,
            _TYPE_FTP = 3
        }

        /// <summary>
        /// Interface pour les classes de delocalisation
        /// </summary>
        //---------------------------------------------------------
        internal interface IACDDelocalisation
        {
            /// <summary>
            /// Each engine implements this contract. The outer class holds one instance in _deloc
            /// and forwards each public call to it, and CodeDeloc is read and written through the
            /// outer CodeDeloc property.
            /// </summary>
            string CodeDeloc { get; set; }

            /// <summary>
            /// On the UNC and FTP engines, bcrypte true runs the stream through
            /// BRIDATOZipCrypteDocumentGed before storing it, and false stores the bytes as given.
            /// </summary>
            void AjouterDocumentGed(long idAdr, long idDocblob, Stream stream, bool bcrypte = true);
            void ModifierDocumentGed(long idAdr, long idDocblob, Stream stream, bool bcrypte = true);
            bool SupprimerDocumentGed(long idAdr, long idDocblob);
            bool SupprimerBlobGed(long idAdr, long idDocblob);
            string RecupererIdentifiantPartageSharepoint(long idAdr, long idDocBlob, out bool estBinaire);
            long[] RecupererListeDossiers();
            long[] RecupererListeBlobs(long adrid);
            /// <summary>
            /// Returns the FileInfo it was given once the blob's content has been written to that
            /// path; decrypte reverses the write-time encryption, so it must match the bcrypte used
            /// when the blob was stored.
            /// </summary>
            FileInfo RecupererDocumentGed(long idAdr, long idDocblob, FileInfo fichierResultat, bool decrypte);
            void AssignerLibelle(string slibelle);
            string RecupererCodeDelocalisation(long idAdr, long idDocBlob);
            void ChangerDelocalisation(long idAdr, long idDocBlob, string codeNouvelleDeloc);
            void SauvegarderBlobDelocalisation(long idAdr, long idDocBlob, string codeNouvelleDeloc);
            Dictionary<long, int> NombreBlobDelocaliseParAdresse(string codeDeloc);
            bool SupprimerTousLesBlobsDuDossier(long idAdr);
        }

        #region ==================================================================================================== DelocMySQL
        /// <summary>
        /// Une classe pour la delocalisation MySQL
        /// </summary>
        //----------------------------------------------------------------- 
        private class DelocMySQL : IACDDelocalisation
        {
            /// <summary>
            /// Set only by the DBLOB constructor, and copied into every BRIDATOTableDocblob this
            /// engine creates.
            /// </summary>
            public bool EstServeurDBlob
            {
                get; set;
            }

            /// <summary>
            /// Connection settings and label. The four-argument constructor fills them, or, for the
            /// DBLOB server, an object initializer does; libelle appears only in the connection
            /// error message.
            /// </summary>
            public string libelle;
            public string serveur;
            public string nomBase;
            public string utilisateur;
            public string motDePasse;
            public string CodeDeloc { get; set; }

            /// <summary>
            /// Replaced by a new connection on each Connect call. Each public method opens it
            /// before its work and closes it in a finally block, so no connection is kept between
            /// calls.
            /// </summary>
            private SQL.BRIDATOBddMySQLCnx cnx;

            public DelocMySQL() { }

            /// <summary>
            /// Constructeur de la classe
            /// </summary>
            public DelocMySQL(string serveur, string nomBase, string utilisateur, string motDePasse)
            {
                this.serveur = serveur;
                this.nomBase = nomBase;
                this.utilisateur = utilisateur;
                this.motDePasse = motDePasse;
            }

            /// <summary>
            /// Methode pour la connection
            /// </summary>
            //------------------------------
            private void Connect()
            {
                // A fresh connection object is built every time, and a false return from Connect
                // becomes a BRIDATOException that names the label.
                cnx = new SQL.BRIDATOBddMySQLCnx();

                if (!cnx.Connect(utilisateur, motDePasse, serveur, nomBase))
                    throw new Util.BRIDATOException("Erreur lors de la connection a la delocalisation " + libelle);
            }

            /// <summary>
            /// Methode pour la deconnection
            /// </summary>
            //------------------------------    
            private void Deconnect()
            {
                if (cnx != null & cnx.isConnecte())
                    cnx.Deconnect();
            }

            /// <summary>
            /// Methode pour ajouter un document dans la GED
            /// </summary>
            //------------------------------------------------------------------------------------------------------------
            public void AjouterDocumentGed(long idAdr, long idDocblob, Stream stream, bool crypte = true)
            {
                // Connect runs before the try, so if it throws nothing has been opened and the
                // finally that disconnects is not reached.
                Connect();

                // Each call builds a new table helper on the open connection and gives it the
                // engine's DBLOB flag and current CodeDeloc, so the helper works against the same
                // storage this engine is set to.
                var bridatoDocblob = new BRIDATOTableDocblob(cnx) { EstServeurDBlob = this.EstServeurDBlob, CodeDelocEnCours = this.CodeDeloc };

                try
                {
                    // Unlike most calls here, CodeDeloc is not read back afterwards, so the engine
                    // keeps the code it had before the add.
                    bridatoDocblob.AjouterDocumentGed(idAdr, idDocblob, stream, "", crypte);
                }
                finally
                {
                    Deconnect();
                }

            }

            /// <summary>
            /// Methode pour modifier un document dans la GED
            /// </summary>
            //---------------------------------------------------------------------------------------------------------------
            public void ModifierDocumentGed(long idAdr, long idDocblob, Stream stream, bool crypte = true)
            {
                Connect();

                var bridatoDocblob = new BRIDATOTableDocblob(cnx) { EstServeurDBlob = this.EstServeurDBlob, CodeDelocEnCours = this.CodeDeloc };

                try
                {
                    bridatoDocblob.ModifierDocumentGed(idAdr, idDocblob, stream, crypte);
                    // Copies back the code the helper ended with, so a code changed by the helper
                    // becomes this engine's code for later calls and for the outer CodeDeloc
                    // property.
                    this.CodeDeloc = bridatoDocblob.CodeDelocEnCours;
                }
                finally
                {
                    Deconnect();
                }
            }

            /// <summary>
            /// Methode pour supprimer un document dans la GED
            /// </summary>
            //--------------------------------------------------------------
            public bool SupprimerDocumentGed(long idAdr, long idDocblob)
            {
                Connect();

                var bridatoDocblob = new BRIDATOTableDocblob(cnx) { EstServeurDBlob = this.EstServeurDBlob, CodeDelocEnCours = this.CodeDeloc };

                try
                {
                    var resultat = bridatoDocblob.SupprimerDocumentGed(idAdr, idDocblob);
                    // The result and the refreshed code are both taken before returning; Deconnect
                    // still runs in the finally.
                    this.CodeDeloc = bridatoDocblob.CodeDelocEnCours;

                    return resultat;
                }
                finally
                {
                    Deconnect();
                }
            }

            /// <summary>
            /// Methode pour supprimer un document dans la GED
            /// </summary>
            //--------------------------------------------------------------
            public bool SupprimerBlobGed(long idAdr, long idDocblob)
            {
                Connect();

                var bridatoDocblob = new BRIDATOTableDocblob(cnx) { EstServeurDBlob = this.EstServeurDBlob, CodeDelocEnCours = this.CodeDeloc };
                try
                {
                    // Unlike SupprimerDocumentGed, this call does not copy CodeDelocEnCours back
                    // into the engine.
                    return bridatoDocblob.SupprimerBlob(idDocblob, idAdr);
                }
                finally
                {
                    Deconnect();
                }
            }

            /// <summary>
            /// Methode pour récuperer un document de la GED
            /// </summary>
            //------------------------------------------------------------------
            public FileInfo RecupererDocumentGed(long idAdr, long idDocblob, FileInfo fichierResultat, bool decrypte = true)
            {
                Connect();

                var bridatoDocblob = new BRIDATOTableDocblob(cnx) { EstServeurDBlob = this.EstServeurDBlob, CodeDelocEnCours = this.CodeDeloc };

                try
                {
                    // The helper writes into fichierResultat, and the same FileInfo is returned
                    // once the connection is closed; if the helper or Deconnect throws, nothing is
                    // returned.
                    bridatoDocblob.RecupererDocumentGed(idAdr, idDocblob, fichierResultat, decrypte);
                    this.CodeDeloc = bridatoDocblob.CodeDelocEnCours;
                }
                finally
                {
                    Deconnect();
                }

                return fichierResultat;
            }

            public void AssignerLibelle(string slibelle)
            {
                libelle = slibelle;
            }

            public long[] RecupererListeDossiers()
            {
                throw new NotImplementedException();
            }

            public long[] RecupererListeBlobs(long adrid)
            {
                throw new NotImplementedException();

            }

            /// <summary>
            /// Methode pour récuperer l'identifiant du partage Sharepoint
            /// </summary>
            //---------------------------------------------------------------------
            public string RecupererIdentifiantPartageSharepoint(long idAdr, long idDocBlob, out bool estBinaire)
            {
                Connect();

                var bridatoDocblob = new BRIDATOTableDocblob(cnx) { EstServeurDBlob = this.EstServeurDBlob, CodeDelocEnCours = this.CodeDeloc };

                try
                {
                    // estBinaire is set by the helper and flows straight out to the caller
                    // together with the share id.
                    var IdPartage = bridatoDocblob.RecupererIdentifiantPartageSharepoint(idAdr, idDocBlob, out estBinaire);
                    this.CodeDeloc = bridatoDocblob.CodeDelocEnCours;

                    return IdPartage;
                }
                finally
                {
                    Deconnect();
                }
            }

            /// <summary>
            /// Methode pour récuperer le code de la délocalisation
            /// </summary>
            //--------------------------------------------------------
            public string RecupererCodeDelocalisation(long idAdr, long idDocBlob)
            {
                Connect();

                var bridatoDocblob = new BRIDATOTableDocblob(cnx) { EstServeurDBlob = this.EstServeurDBlob, CodeDelocEnCours = this.CodeDeloc };

                try
                {
                    // The helper's answer is returned, and its CodeDelocEnCours also replaces this
                    // engine's code.
                    var deloc = bridatoDocblob.RecupererCodeDelocalisation(idAdr, idDocBlob);
                    this.CodeDeloc = bridatoDocblob.CodeDelocEnCours;
                    return deloc;
                }
                finally
                {
                    Deconnect();
                }
            }

            /// <summary>
            /// Methode pour changer la délocalisation
            /// </summary>
            //--------------------------------------------------------------
            public void ChangerDelocalisation(long idAdr, long idDocBlob, string codeNouvelleDeloc)
            {
                Connect();

                var bridatoDocblob = new BRIDATOTableDocblob(cnx) { EstServeurDBlob = this.EstServeurDBlob, CodeDelocEnCours = this.CodeDeloc };

                try
                {
                    // The request goes to the helper with the target code, and whatever code the
                    // helper then holds becomes this engine's CodeDeloc.
                    bridatoDocblob.ChangerDelocalisation(idAdr, idDocBlob, codeNouvelleDeloc);
                    this.CodeDeloc = bridatoDocblob.CodeDelocEnCours;
                }
                finally
                {
                    Deconnect();
                }
            }

            /// <summary>
            /// Methode pour sauvegarder la délocalisation
            /// </summary>
            //---------------------------------------------------------------------
            public void SauvegarderBlobDelocalisation(long idAdr, long idDocBlob, string codeNouvelleDeloc)
            {
                Connect();

                var bridatoDocblob = new BRIDATOTableDocblob(cnx) { EstServeurDBlob = this.EstServeurDBlob, CodeDelocEnCours = this.CodeDeloc };

                try
                {
                    bridatoDocblob.SauvegarderBlobDelocalisation(idAdr, idDocBlob, codeNouvelleDeloc);
                    this.CodeDeloc = bridatoDocblob.CodeDelocEnCours;
                }
                finally
                {
                    Deconnect();
                }
            }

            /// <summary>
            /// Methode pour révcupérer le nombre de blob délocaliser par adresse
            /// </summary>
            //-----------------------------------------------------------------------
            public Dictionary<long, int> NombreBlobDelocaliseParAdresse(string codeDeloc)
            {
                Connect();

                var bridatoDocblob = new BRIDATOTableDocblob(cnx) { EstServeurDBlob = this.EstServeurDBlob, CodeDelocEnCours = this.CodeDeloc };

                try
                {
                    // codeDeloc is the value to count for, passed as given; this engine's own code
                    // reaches the helper separately through CodeDelocEnCours.
                    var dicReponse = bridatoDocblob.NombreBlobDelocaliseParAdresse(codeDeloc);
                    this.CodeDeloc = bridatoDocblob.CodeDelocEnCours;
                    return dicReponse;
                }
                finally
                {
                    Deconnect();
                }
            }

            /// <summary>
            /// Methode pour supprimer tout les blobs du dossier
            /// </summary>
            //---------------------------------------------
            public bool SupprimerTousLesBlobsDuDossier(long idAdr)
            {
                Connect();

                var bridatoDocblob = new BRIDATOTableDocblob(cnx) { EstServeurDBlob = this.EstServeurDBlob, CodeDelocEnCours = this.CodeDeloc };

                try
                {
                    // The folder-wide delete is left to the helper; the engine only wraps it in a
                    // connection and refreshes the code.
                    var resultat = bridatoDocblob.SupprimerTousLesBlobsDuDossier(idAdr);
                    this.CodeDeloc = bridatoDocblob.CodeDelocEnCours;
                    return resultat;
                }
                finally
                {
                    Deconnect();
                }
            }
        }
        #endregion

        #region ==================================================================================================== DelocFTP
        /// <summary>
        /// Une classe pour la delocalisation FTP
        /// </summary>
        //----------------------------------------------------------------- 
        private class DelocFTP : IACDDelocalisation
        {
            /// <summary>
            /// Connection settings filled by the seven-argument constructor. sRacine is placed
            /// between the port and the folder id in every URL, so it must be empty or start with a
            /// slash and have no trailing slash. For example, root /ged with folder 12 and blob 34
            /// gives the path /ged/12/34 after host and port.
            /// </summary>
            public string sLibelle;
            public string sServeur;
            public string sUser;
            public string sPass;
            public int iPort;
            public string sRacine;
            public int iTimeOut;
            /// <summary>
            /// Copied into UsePassive on every request this engine makes.
            /// </summary>
            public bool bModePassif;

            /// <summary>
            /// Stored only for the outer CodeDeloc property; no FTP method reads it.
            /// </summary>
            public string CodeDeloc { get; set; }

            public DelocFTP() { }

            /// <summary>
            /// Constructeur de la classe
            /// </summary>
            public DelocFTP(string sServeur, string sUser, string sPass, int iPort, string sRacine, int iTimeOut, Boolean bModePassif)
            {
                this.sServeur = sServeur;
                this.sUser = sUser;
                this.sPass = sPass;
                this.iPort = iPort;
                this.sRacine = sRacine;
                this.iTimeOut = iTimeOut;
                this.bModePassif = bModePassif;
            }

            /// <summary>
            /// Methode pour créer le dossier si nécessaire
            /// </summary>
            //----------------------------------------------
            private void CreateDirectoryIfNecessaire(string adrid)
            {
                // rep stays null when GetResponse throws, so the close at the end runs only after
                // an MKD that returned normally.
                FtpWebResponse rep = null;

                try
                {
                    // Issues MKD for root/adrid with the engine's credentials and passive setting.
                    // Only the folder for adrid is requested, so the root folder itself is not
                    // created here.
                    FtpWebRequest req = (FtpWebRequest)WebRequest.Create("ftp://" + this.sServeur + ":" + this.iPort.ToString() + this.sRacine + "/" + adrid);
                    req.UsePassive = this.bModePassif;
                    req.Credentials = new NetworkCredential(this.sUser, this.sPass);
                    req.Method = "MKD";

                    rep = (FtpWebResponse)req.GetResponse();
                    // A reply that returns normally but with a status other than CommandOK or
                    // PathnameCreated becomes a BRIDATOException; that is not a WebException, so
                    // it passes through the catch below unchanged.
                    if (rep.StatusCode != FtpStatusCode.CommandOK && rep.StatusCode != FtpStatusCode.PathnameCreated)
                        throw new Util.BRIDATOException("Erreur de la création du repertoire " + adrid + " sur la delocalisation " + this.sLibelle + ".\r\n" + rep.StatusDescription);

                }
                catch (WebException ex)
                {
                    // Server refusals arrive as a WebException. A status of
                    // ActionNotTakenFileUnavailable is swallowed so the upload goes on, which lets
                    // a folder that already exists pass on servers that answer that way; any other
                    // failure, or one with no FTP response, is rethrown with the label and either
                    // the server text or the exception message.
                    var repErreur = ex.Response as FtpWebResponse;
                    if (repErreur == null || repErreur.StatusCode != FtpStatusCode.ActionNotTakenFileUnavailable)
                        throw new Util.BRIDATOException("Erreur de la création du repertoire " + adrid + " sur la delocalisation " + this.sLibelle + ".\r\n" + (repErreur != null ? repErreur.StatusDescription : ex.Message));
                };

                if (rep != null)
                    rep.Close();
            }

            /// <summary>
            /// Methode pour ajouter un document dans la GED
            /// </summary>
            //------------------------------------------------------------------------------------------------------------
            public void AjouterDocumentGed(long idAdr, long idDocblob, Stream stream, bool bcrypte = true)
            {
                try
                {
                    // The folder name is the decimal idAdr, for example 12 gives "12". The folder
                    // is requested before the STOR because the file path includes it.
                    string srep = idAdr.ToString();
                    this.CreateDirectoryIfNecessaire(srep);

                    // The target file is named after the blob id alone, with no extension, inside
                    // the idAdr folder.
                    FtpWebRequest req = (FtpWebRequest)WebRequest.Create("ftp://" + this.sServeur + ":" + this.iPort.ToString() + this.sRacine + "/" + srep + "/" + idDocblob.ToString());
                    req.UsePassive = this.bModePassif;
                    // STOR in binary mode, so the encrypted bytes reach the server without
                    // line-ending translation.
                    req.Method = "STOR";
                    req.UseBinary = true;
                    req.Credentials = new NetworkCredential(this.sUser, this.sPass);

                    /* CRYPTAGE del'INPUT DATA SAUF si on passe par le multi delocs ou il faut preserver les datas pour le changement de deloc */

                    Stream streamtraite = null;

                    try
                    {
                        if (bcrypte)
                        {
                            // The encrypted content goes to a temporary file first, so its full
                            // length is known for ContentLength; the seek rewinds that file before
                            // the upload reads it.
                            streamtraite = Util.BRIDATOFile.getFichierTemporaire().Create();
                            Util.BRIDATOCryptographie.BRIDATOZipCrypteDocumentGed(stream, streamtraite);    // version.zip.crypt
                            streamtraite.Seek(0, SeekOrigin.Begin);
                        }
                        else
                        {
                            // Without encryption, the caller's stream is sent as is and must
                            // support Length. It is also disposed in the finally below, so the
                            // caller cannot use it after this call.
                            streamtraite = stream;
                        }

                        req.ContentLength = streamtraite.Length;
                        using (Stream streamreq = req.GetRequestStream())
                        {
                            // Copies 1024 bytes at a time, and a Read of 0 ends the loop, so an
                            // empty source sends no data but still completes the request.
                            byte[] buffer = new byte[1024];
                            int iRead = 0;
                            do
                            {
                                iRead = streamtraite.Read(buffer, 0, buffer.Length);
                                if (iRead == 0)
                                    break;

                                streamreq.Write(buffer, 0, iRead);
                            } while (iRead != 0);
                        }
                    }
                    finally
                    {
                        // Disposes either the temporary file stream or, without encryption, the
                        // caller's stream.
                        if (streamtraite != null)
                            streamtraite.Dispose();
                    }

                    // The response is asked for only after the using block has closed the request
                    // stream, which ends the data transfer.
                    var rep = (FtpWebResponse)req.GetResponse();

                    rep.Close();

                    // ClosingData is the only status accepted for a finished STOR.
                    if (rep.StatusCode != FtpStatusCode.ClosingData)
                        throw new Util.BRIDATOException("Erreur de l'envoie du fichier sur la delocalisation " + this.sLibelle + ".\r\n" + rep.StatusDescription);

                }
                catch (Exception e)
                {
                    // Every failure in the method is wrapped once more, including the
                    // BRIDATOException from the status check and from folder creation, so its text
                    // ends up inside this message.
                    throw new Util.BRIDATOException("Erreur de l'envoie du fichier sur la delocalisation " + this.sLibelle + ".\r\n" + e.Message);
                }

            }

            /// <summary>
            /// Methode pour modifier un document dans la GED
            /// </summary>
            //---------------------------------------------------------------------------------------------------------------
            public void ModifierDocumentGed(long idAdr, long idDocblob, Stream stream, bool bcrypte = true)
            {
                // A modify is a delete followed by an add. On FTP, a missing file makes the DELE
                // throw a WebException, so the add never runs and nothing is written.
                SupprimerDocumentGed(idAdr, idDocblob);
                AjouterDocumentGed(idAdr, idDocblob, stream, bcrypte);
            }

            /// <summary>
            /// Methode pour récuperer un document de la GED
            /// </summary>
            //------------------------------------------------------------------
            public FileInfo RecupererDocumentGed(long idAdr, long idDocblob, FileInfo fichierResultat, bool decrypte = true)
            {

                // Downloads root/idAdr/idDocblob with RETR. A missing file makes GetResponse throw
                // a WebException, which is not wrapped here.
                FtpWebRequest req = (FtpWebRequest)WebRequest.Create("ftp://" + this.sServeur + ":" + this.iPort.ToString() + this.sRacine + "/" + idAdr.ToString() + "/" + idDocblob.ToString());
                req.UsePassive = this.bModePassif;
                req.Method = "RETR";
                req.Credentials = new NetworkCredential(this.sUser, this.sPass);

                var rep = (FtpWebResponse)req.GetResponse();

                Stream reader = rep.GetResponseStream();
                // An existing result file is replaced.
                FileStream strResult = new FileStream(fichierResultat.FullName, FileMode.Create);

                // The body is copied 1024 bytes at a time until Read returns 0, and then the file
                // is closed so it can be renamed below.
                byte[] buffer = new byte[1024];
                while (true)
                {
                    int bytesRead = reader.Read(buffer, 0, buffer.Length);
                    if (bytesRead == 0)
                        break;
                    strResult.Write(buffer, 0, bytesRead);
                }

                strResult.Close();

                // Refresh makes the FileInfo report the new file's existence and length to the
                // caller.
                fichierResultat.Refresh();

                if (decrypte)
                {
                    // fichier résultat en version.zip.zip et on decrypte
                    var fzip = new FileInfo(fichierResultat.FullName + ".crypt");
                    // The downloaded file is still encrypted, so it is renamed with a .crypt
                    // suffix and DecrypteDezip writes the clear result back under the original
                    // name. For example, doc.pdf is moved to doc.pdf.crypt, decrypted into
                    // doc.pdf, and doc.pdf.crypt is then deleted; File.Move throws if
                    // doc.pdf.crypt already exists.
                    File.Move(fichierResultat.FullName, fzip.FullName);
                    Util.BRIDATOFile.DecrypteDezip(fzip, fichierResultat);
                    fzip.Delete();
                }

                // The FTP response is closed only after the download and the decryption have
                // finished.
                rep.Close();

                return fichierResultat;
            }

            /// <summary>
            /// Methode pour supprimer un document dans la GED
            /// </summary>
            //--------------------------------------------------------------
            public bool SupprimerDocumentGed(long idAdr, long idDocblob)
            {
                // DELE on the blob path. Server refusals usually surface as a WebException from
                // GetResponse and are not wrapped here.
                FtpWebRequest req = (FtpWebRequest)WebRequest.Create("ftp://" + this.sServeur + ":" + this.iPort.ToString() + this.sRacine + "/" + idAdr.ToString() + "/" + idDocblob.ToString());
                req.UsePassive = this.bModePassif;
                req.Method = "DELE";
                req.Credentials = new NetworkCredential(this.sUser, this.sPass);

                var rep = (FtpWebResponse)req.GetResponse();
                rep.Close();

                // Both CommandOK and FileActionOK count as success; any other status from a reply
                // that returned normally becomes a BRIDATOException.
                if (rep.StatusCode != FtpStatusCode.CommandOK && rep.StatusCode != FtpStatusCode.FileActionOK)
                    throw new Util.BRIDATOException("Erreur de la supression du fichier " + idDocblob.ToString() + " sur la delocalisation " + this.sLibelle + ".\r\n" + rep.StatusDescription);

                // The method never returns false: it either returns true or throws.
                return true;
            }

            /// <summary>
            /// Methode pour supprimer un document dans la GED
            /// </summary>
            //--------------------------------------------------------------
            public bool SupprimerBlobGed(long idAdr, long idDocblob)
            {
                // On FTP, a blob and a document are the same file, so this is the same DELE.
                return SupprimerDocumentGed(idAdr, idDocblob);
            }

            public void AssignerLibelle(string slibelle)
            {
                this.sLibelle = slibelle;
            }

            public long[] RecupererListeDossiers()
            {
                throw new NotImplementedException();
            }

            public long[] RecupererListeBlobs(long adrid)
            {
                throw new NotImplementedException();
            }

            public string RecupererIdentifiantPartageSharepoint(long idAdr, long idDocBlob, out bool estBinaire)
            {
                throw new NotImplementedException();
            }

            /// <summary>
            /// Methode pour récuperer le code de la délocalisation
            /// </summary>
            //--------------------------------------------------------
            public string RecupererCodeDelocalisation(long idAdr, long idDocblob)
            {
                // Opens the blob with RETR but reads only its start; a missing file throws a
                // WebException from GetResponse.
                FtpWebRequest req = (FtpWebRequest)WebRequest.Create("ftp://" + this.sServeur + ":" + this.iPort.ToString() + this.sRacine + "/" + idAdr.ToString() + "/" + idDocblob.ToString());
                req.UsePassive = this.bModePassif;
                req.Method = "RETR";
                req.Credentials = new NetworkCredential(this.sUser, this.sPass);

                var rep = (FtpWebResponse)req.GetResponse();

                Stream reader = rep.GetResponseStream();

                byte[] buffer = new byte[20];
                var bytesRead = reader.Read(buffer, 0, buffer.Length);

                rep.Close();

                // Up to 20 bytes come from a single Read. Content of 10 bytes or fewer is decoded
                // as UTF-8 and returned as the code, and anything longer gives an empty string.
                // For example, a 6-byte file holding ABC123 returns "ABC123", a 500-byte file
                // reads 20 bytes and returns "", and an empty file returns "".
                if (bytesRead > 10)
                    return string.Empty;
                else
                    return System.Text.Encoding.UTF8.GetString(buffer, 0, bytesRead);
            }

            public void ChangerDelocalisation(long idAdr, long idDocBlob, string codeNouvelleDeloc)
            {
                throw new NotImplementedException();
            }

            public void SauvegarderBlobDelocalisation(long idAdr, long idDocBlob, string codeNouvelleDeloc)
            {
                throw new NotImplementedException();
            }

            public Dictionary<long, int> NombreBlobDelocaliseParAdresse(string codeDeloc)
            {
                throw new NotImplementedException();
            }

            /// <summary>
            /// Methode pour supprimer tout les blobs du dossier
            /// </summary>
            //---------------------------------------------
            public bool SupprimerTousLesBlobsDuDossier(long idAdr)
            {
                throw new NotImplementedException();
            }
        }
        #endregion

        #region ==================================================================================================== DelocUNC
        /// <summary>
        /// Une classe pour la delocalisation UNC
        /// </summary>
        //----------------------------------------------------------------- 
        private class DelocUNC : IACDDelocalisation
        {
            /// <summary>
            /// sNomPartage is the share root. A blob is the file root\idAdr\idDocblob, so folder 12
            /// and blob 34 give root\12\34.
            /// </summary>
            public string sLibelle;
            public string sNomPartage;
            public string sUser;
            public string sPass;

            /// <summary>
            /// Stored only for the outer CodeDeloc property; no UNC method reads it.
            /// </summary>
            public string CodeDeloc { get; set; }

            public DelocUNC() { }

            /// <summary>
            /// Constructeur de la classe
            /// </summary>
            public DelocUNC(string sNomPartage, string sUser, string sPass)
            {
                this.sNomPartage = sNomPartage;
                this.sUser = sUser;
                this.sPass = sPass;
            }

            /// <summary>
            /// Methode pour ajouter un document dans la GED
            /// </summary>
            //------------------------------------------------------------------------------------------------------------
            public void AjouterDocumentGed(long idAdr, long idDocblob, Stream stream, bool bcrypte = true)
            {
                SQL.BRIDATOUnc unc = null;

                // The disposable object from BRIDATOUnc.Access, built from the share name and
                // stored credentials, is held for the whole operation and disposed when it ends,
                // even on error.
                using (unc = SQL.BRIDATOUnc.Access(this.sNomPartage, this.sUser, this.sPass))
                {
                    // The folder for idAdr is created on first use. Refresh after Create makes
                    // Exists reflect the disk, a folder still missing becomes a BRIDATOException,
                    // and any exception during creation is rewrapped with the path.
                    DirectoryInfo df = new DirectoryInfo(this.sNomPartage + "\\" + idAdr.ToString());
                    if (!df.Exists)
                    {
                        try
                        {
                            df.Create();
                            df.Refresh();
                            if (!df.Exists)
                                throw new Util.BRIDATOException("Erreur lors de la création du repertoire" + this.sNomPartage + "\\" + idAdr.ToString());
                        }
                        catch (Exception ex)
                        {
                            throw new Util.BRIDATOException("Erreur lors de la création du repertoire" + this.sNomPartage + "\\" + idAdr.ToString() + ".\r\n" + ex.Message);
                        }
                    }

                    // The content is staged in a temporary file, encrypted or copied as is, and
                    // then copied to the share with a single File.Copy.
                    var ft = Util.BRIDATOFile.getFichierTemporaire();

                    try
                    {
                        if (bcrypte)
                        {
                            using (var fs = ft.Create())
                            {
                                Util.BRIDATOCryptographie.BRIDATOZipCrypteDocumentGed(stream, fs);    // version.zip.crypt

                            }
                        }
                        else
                        {
                            using (var fs = ft.Create())
                            {
                                // Copies from the stream's current position. Unlike the FTP
                                // engine, the caller's stream is not disposed here.
                                stream.CopyTo(fs);
                            }
                        }

                        // File.Copy without overwrite throws if the blob file already exists, so
                        // an add over an existing blob fails; ModifierDocumentGed deletes first
                        // and then adds.
                        File.Copy(ft.FullName, this.sNomPartage + "\\" + idAdr.ToString() + "\\" + idDocblob.ToString());

                    }
                    finally
                    {
                        // The temporary file is removed whether or not the copy succeeded. Refresh
                        // is needed because the FileInfo was created before the file existed.
                        ft.Refresh();
                        if (ft.Exists)
                            ft.Delete();
                    }
                }
            }

            /// <summary>
            /// Methode pour modifier un document dans la GED
            /// </summary>
            //---------------------------------------------------------------------------------------------------------------
            public void ModifierDocumentGed(long idAdr, long idDocblob, Stream stream, bool bcrypte = true)
            {
                // Delete then add. File.Delete does not fail on a missing file whose folder
                // exists, so on UNC a modify of an absent blob in an existing folder simply
                // creates it.
                SupprimerDocumentGed(idAdr, idDocblob);
                AjouterDocumentGed(idAdr, idDocblob, stream, bcrypte);
            }

            /// <summary>
            /// Methode pour supprimer un document dans la GED
            /// </summary>
            //--------------------------------------------------------------
            public bool SupprimerDocumentGed(long idAdr, long idDocblob)
            {
                using (var stream = SQL.BRIDATOUnc.Access(this.sNomPartage, this.sUser, this.sPass))
                {
                    // Returns true as soon as File.Delete returns, so a missing file in an
                    // existing folder is not reported.
                    File.Delete(this.sNomPartage + "\\" + idAdr.ToString() + "\\" + idDocblob.ToString());
                    return true;
                }
            }

            /// <summary>
            /// Methode pour supprimer un document dans la GED
            /// </summary>
            //--------------------------------------------------------------
            public bool SupprimerBlobGed(long idAdr, long idDocblob)
            {
                return SupprimerDocumentGed(idAdr, idDocblob);
            }

            /// <summary>
            /// Methode pour récuperer un document de la GED
            /// </summary>
            //------------------------------------------------------------------
            public FileInfo RecupererDocumentGed(long idAdr, long idDocblob, FileInfo fichierResultat, bool decrypte = true)
            {
                using (var stream = SQL.BRIDATOUnc.Access(this.sNomPartage, this.sUser, this.sPass))
                {
                    // File.Copy without overwrite, so fichierResultat must not exist yet; the FTP
                    // engine instead replaces an existing file.
                    File.Copy(this.sNomPartage + "\\" + idAdr.ToString() + "\\" + idDocblob.ToString(), fichierResultat.FullName);
                }

                if (decrypte)
                {
                    // fichier résultat en version.zip.zip et on decrypte
                    var fzip = new FileInfo(fichierResultat.FullName + ".crypt");
                    // The same rename, decrypt and delete steps as the FTP engine, so the clear
                    // content ends up under the requested name.
                    File.Move(fichierResultat.FullName, fzip.FullName);
                    Util.BRIDATOFile.DecrypteDezip(fzip, fichierResultat);
                    fzip.Delete();
                }

                // The existence check covers both branches; a missing result becomes a
                // BRIDATOException carrying the folder and blob ids and the label.
                fichierResultat.Refresh();
                if (fichierResultat.Exists)
                    return fichierResultat;
                else
                    throw new Util.BRIDATOException("Erreur lors de la recuperation du document " + idAdr.ToString() + "/" + idDocblob.ToString() + " sur la delocalisation " + this.sLibelle);
            }

            public void AssignerLibelle(string slibelle)
            {
                this.sLibelle = slibelle;
            }

            public long[] RecupererListeDossiers()
            {
                using (var stream = SQL.BRIDATOUnc.Access(this.sNomPartage, this.sUser, this.sPass))
                {
                    String nomrep = this.sNomPartage + "\\";
                    // Lists the share's subfolders and keeps those whose name parses as a long,
                    // while a name that fails to parse maps to -1 and is dropped. For example,
                    // folders 12, 47 and archives give [12, 47], and a folder named -1 is dropped
                    // as well.
                    return Directory.GetDirectories(nomrep).Select(T => { T = Path.GetFileName(T); try { return Convert.ToInt64(T); } catch { return -1; } }).Where(T => T != -1).ToArray();
                }
            }

            public long[] RecupererListeBlobs(long adrid)
            {
                using (var stream = SQL.BRIDATOUnc.Access(this.sNomPartage, this.sUser, this.sPass))
                {
                    String nomrep = this.sNomPartage + "\\" + adrid.ToString() + "\\";
                    // The same approach for the files of one folder, except that a failed parse
                    // maps to 0, so a file named 0 is also dropped. For example, files 34, 35 and
                    // 34.tmp give [34, 35]; a missing folder makes Directory.GetFiles throw.
                    return Directory.GetFiles(nomrep).Select(T => { T = Path.GetFileName(T); try { return Convert.ToInt64(T); } catch { return 0L; } }).Where(T => T != 0).ToArray();
                }

            }

            public string RecupererIdentifiantPartageSharepoint(long idAdr, long idDocBlob, out bool estBinaire)
            {
                throw new NotImplementedException();
            }

            /// <summary>
            /// Methode pour récuperer le code de la délocalisation
            /// </summary>
            //--------------------------------------------------------
            public string RecupererCodeDelocalisation(long idAdr, long idDocblob)
            {
                // Room for 20 bytes from the start of the blob file, which is opened read-only
                // inside the share access.
                byte[] buffer = new byte[20];
                int bytesRead;

                using (var stream = SQL.BRIDATOUnc.Access(this.sNomPartage, this.sUser, this.sPass))
                {
                    using (FileStream strResult = new FileStream(this.sNomPartage + "\\" + idAdr.ToString() + "\\" + idDocblob.ToString(), FileMode.Open, FileAccess.Read))
                    {
                        bytesRead = strResult.Read(buffer, 0, buffer.Length);
                    }
                }

                // The same 10-byte rule as the FTP engine: content of 10 bytes or fewer is
                // returned as UTF-8 text, and longer content gives an empty string.
                if (bytesRead > 10)
                    return string.Empty;
                else
                    return System.Text.Encoding.UTF8.GetString(buffer, 0, bytesRead);
            }

            public void ChangerDelocalisation(long idAdr, long idDocBlob, string codeNouvelleDeloc)
            {
                throw new NotImplementedException();
            }

            public void SauvegarderBlobDelocalisation(long idAdr, long idDocBlob, string codeNouvelleDeloc)
            {
                throw new NotImplementedException();
            }

            public Dictionary<long, int> NombreBlobDelocaliseParAdresse(string codeDeloc)
            {
                throw new NotImplementedException();
            }

            /// <summary>
            /// Methode pour supprimer tout les blobs du dossier
            /// </summary>
            //---------------------------------------------
            public bool SupprimerTousLesBlobsDuDossier(long idAdr)
            {
                throw new NotImplementedException();
            }
        }
        #endregion

        //-------------------------------------
        public string CodeDeloc
        {
            // Passes through to the engine. The null checks only matter while _deloc is unset,
            // because a constructor that completes always leaves it assigned.
            get
            {
                if (_deloc != null)
                    return _deloc.CodeDeloc;

                return null;
            }
            set
            {
                if (_deloc != null)
                    _deloc.CodeDeloc = value;

                return;
            }
        }

        /// <summary>
        /// Set once by a constructor and never replaced; every public method forwards to it.
        /// </summary>
        private readonly IACDDelocalisation _deloc;

        /// <summary>
        /// Constructeur de la classe pour le server DBlob
        /// </summary>
        //------------------------------------------------------------------------
        public BRIDATOMoteurStockageGed(IACDConnexionDia cnxDia, string serveurDBlob)
        {
            // The DBLOB engine is always MySQL. The database is DBLOB_ followed by the Dia base
            // name, so base X gives DBLOB_X, and the Dia system user and password are used.
            // CodeDeloc is not set here, so it stays null until something assigns it.
            var acddeloc = new DelocMySQL()
            {
                serveur = serveurDBlob,
                nomBase = $"DBLOB_{cnxDia.Base}",
                utilisateur = cnxDia.UserSystem,
                motDePasse = cnxDia.PassSystem,
                libelle = "DBLOB",
                EstServeurDBlob = true
            };

            _deloc = acddeloc;
        }

        /// <summary>
        /// Constructeur de la classe
        /// </summary>
        //------------------------------------------------------------------------
        public BRIDATOMoteurStockageGed(BRIDATOEnrLocalisation myloc)
        {
            /* les parametres de localisation sont cryptés, d'abord on recupere la chaine de cryptage */

            var sstruct = myloc.sStructCrypte;

            // An empty sStructCrypte selects the legacy format stored in sStruct.
            if (string.IsNullOrEmpty(sstruct))
            {
                /* compatibilité cryptage dia->windev */

                sstruct = myloc.sStruct;

                try
                {
                    // <RC> markers in the stored text are turned back into CRLF before decryption,
                    // and the resulting bytes are binary-deserialised into the engine class that
                    // matches iType.
                    var bytes = BRIDATOWdCrypt.DecryptToBytes(sstruct.Replace("<RC>", "\r\n"), "CLE_CRYPTAGE_A_DEFINIR", BRIDATOWdCrypt.TypeCryptage.Latin1_General_CI_AS_KS_WS_CI);

                    switch ((DelocalisationType)myloc.iType)
                    {
                        case DelocalisationType._TYPE_MYSQL:

                            _deloc = BRIDATOWdUtils.BinaryDeserialise<DelocMySQL>(bytes);

                            break;

                        case DelocalisationType._TYPE_UNC:

                            _deloc = BRIDATOWdUtils.BinaryDeserialise<DelocUNC>(bytes);

                            break;

                        case DelocalisationType._TYPE_FTP:

                            _deloc = BRIDATOWdUtils.BinaryDeserialise<DelocFTP>(bytes);

                            break;
                    }
                    // The label and code come from the location record once the engine exists. If
                    // iType matched no case, _deloc is still null here and this call throws, which
                    // the catch turns into the unsupported-type error.
                    _deloc.AssignerLibelle(myloc.sLibelle);
                    _deloc.CodeDeloc = myloc.sCode;
                }
                catch (Exception ex)
                {
                    // Every failure in this branch, including decryption and deserialisation
                    // errors, is reported with the same unsupported-type message, and the original
                    // exception is not attached.
                    throw new Util.BRIDATOException(string.Format("La delocalisation de type {0} n'est pas gérée.", myloc.iType));
                }
            }

            else
            {
                // The newer format decrypts sStructCrypte to XML text. This runs outside the try,
                // so a failure here propagates as is rather than as the unsupported-type error.
                var bridaToXml = new Util.BRIDATOXml(Util.BRIDATOCryptographie.BRIDATODecrypte(sstruct));

                try
                {
                    /* La version JSON et avec cryptage d'encor plus securité */
                    var jsonParamsDeloc = bridaToXml.getvalue("DOCUMENT/sJson", 0);

                    var paramsDeloc = new BRIDATOParametresDelocalisation();
                    // When DOCUMENT/sJson holds text, all parameters come from that JSON and
                    // replace the empty BRIDATOParametresDelocalisation created above; otherwise
                    // they are read from the per-type XML nodes.
                    if (jsonParamsDeloc != string.Empty)
                    {
                        paramsDeloc = JsonConvert.DeserializeObject<BRIDATOParametresDelocalisation>(jsonParamsDeloc);

                        switch ((DelocalisationType)myloc.iType)
                        {
                            case DelocalisationType._TYPE_MYSQL:

                                _deloc = new DelocMySQL(paramsDeloc.sServeur, paramsDeloc.sBase, paramsDeloc.sUser, paramsDeloc.sPass);

                                break;

                            case DelocalisationType._TYPE_UNC:

                                _deloc = new DelocUNC(paramsDeloc.sNomPartage, paramsDeloc.sUser, paramsDeloc.sPass);

                                break;

                            case DelocalisationType._TYPE_FTP:

                                // bModePassif is an integer in the JSON, and only the value 1
                                // turns passive mode on.
                                _deloc = new DelocFTP(paramsDeloc.sServeur, paramsDeloc.sUser, paramsDeloc.sPass, paramsDeloc.iPort, paramsDeloc.sRacine, paramsDeloc.iTimeOut, (paramsDeloc.bModePassif == 1));
                                break;
                        }
                    }
                    else
                    {
                        switch ((DelocalisationType)myloc.iType)
                        {
                            case DelocalisationType._TYPE_MYSQL:

                                _deloc = new DelocMySQL(bridaToXml.getvalue("DOCUMENT/strLocMySQL/sServeur", 0), bridaToXml.getvalue("DOCUMENT/strLocMySQL/sBase", 0), bridaToXml.getvalue("DOCUMENT/strLocMySQL/sUser", 0), bridaToXml.getvalue("DOCUMENT/strLocMySQL/sPass", 0));

                                break;

                            case DelocalisationType._TYPE_UNC:

                                _deloc = new DelocUNC(bridaToXml.getvalue("DOCUMENT/strLocUNC/sNomPartage", 0), bridaToXml.getvalue("DOCUMENT/strLocUNC/sUser", 0), bridaToXml.getvalue("DOCUMENT/strLocUNC/sPass", 0));

                                break;

                            case DelocalisationType._TYPE_FTP:

                                // Port and timeout are parsed with Convert.ToInt32, so a
                                // non-numeric value throws and is reported as the unsupported-type
                                // error; passive mode is on only for the text "1".
                                _deloc = new DelocFTP(bridaToXml.getvalue("DOCUMENT/strLocFTP/sServeur", 0), bridaToXml.getvalue("DOCUMENT/strLocFTP/sUser", 0), bridaToXml.getvalue("DOCUMENT/strLocFTP/sPass", 0), Convert.ToInt32(bridaToXml.getvalue("DOCUMENT/strLocFTP/iPort", 0)), bridaToXml.getvalue("DOCUMENT/strLocFTP/sRacine", 0), Convert.ToInt32(bridaToXml.getvalue("DOCUMENT/strLocFTP/iTimeOut", 0)), bridaToXml.getvalue("DOCUMENT/strLocFTP/bModePassif", 0) == "1");
                                break;
                        }
                    }

                    // Both newer variants end here, and as in the legacy branch, a null _deloc
                    // makes this call throw into the catch.
                    _deloc.AssignerLibelle(myloc.sLibelle);
                    _deloc.CodeDeloc = myloc.sCode;
                }
                catch (Exception ex)
                {
                    throw new Util.BRIDATOException(string.Format("La delocalisation de type {0} n'est pas gérée.", myloc.iType));
                }
            }
        }

        /// <summary>
        /// Methode pour ajouter un document dans la GED
        /// </summary>
        //----------------------------------------------------------------------------------------------------------------
        public void AjouterDocumentGed(BRIDATOEnrDoc_arbo_adr daa, Stream stream, bool bcrypte = true)
        {
            // The record overloads only unpack idAdr and idDocblob from BRIDATOEnrDoc_arbo_adr and
            // call the same engine method as the id overloads.
            _deloc.AjouterDocumentGed(daa.idAdr, daa.idDocblob, stream, bcrypte);
        }

        public void AjouterDocumentGed(long idAdr, long idDocblob, Stream stream, bool bcrypte = true)
        {
            _deloc.AjouterDocumentGed(idAdr, idDocblob, stream, bcrypte);
        }

        /// <summary>
        /// Methode pour modifier un document dans la GED
        /// </summary>
        //------------------------------------------------------------------------------------------------------------------
        public void ModifierDocumentGed(BRIDATOEnrDoc_arbo_adr daa, Stream stream, bool bcrypte = true)
        {
            _deloc.ModifierDocumentGed(daa.idAdr, daa.idDocblob, stream, bcrypte);
        }

        public void ModifierDocumentGed(long idAdr, long idDocblob, Stream stream, bool bcrypte = true)
        {
            _deloc.ModifierDocumentGed(idAdr, idDocblob, stream, bcrypte);
        }

        /// <summary>
        /// Methode pour supprimer un document dans la GED
        /// </summary>
        //--------------------------------------------------------------------------------------------
        public bool SupprimerDocumentGed(BRIDATOEnrDoc_arbo_adr daa)
        {
            return _deloc.SupprimerDocumentGed(daa.idAdr, daa.idDocblob);
        }

        public bool SupprimerDocumentGed(long idAdr, long idDocblob)
        {
            return _deloc.SupprimerDocumentGed(idAdr, idDocblob);
        }

        /// <summary>
        /// Methode pour supprimer un document dans la GED
        /// </summary>
        //--------------------------------------------------------------------------------------------
        public bool SupprimerBlobGed(long idAdr, long idDocblob)
        {
            return _deloc.SupprimerBlobGed(idAdr, idDocblob);
        }


        /// <summary>
        /// Methode pour récuperer un document de la GED
        /// </summary>
        //------------------------------------------------------------------------------------------------
        public FileInfo RecupererDocumentGed(BRIDATOEnrDoc_arbo_adr daa, FileInfo fichierResultat, bool decrypte = true)
        {
            // Goes through the id overload rather than straight to the engine, which gives the
            // same result.
            return RecupererDocumentGed(daa.idAdr, daa.idDocblob, fichierResultat, decrypte);
        }

        public FileInfo RecupererDocumentGed(long idAdr, long idDocblob, FileInfo fichierResultat, bool decrypte = true)
        {
            return _deloc.RecupererDocumentGed(idAdr, idDocblob, fichierResultat, decrypte);
        }

        public long[] RecupererListeDossiers()
        {
            return _deloc.RecupererListeDossiers();
        }

        public long[] RecupererListeBlobs(long adrid)
        {
            return _deloc.RecupererListeBlobs(adrid);
        }

        /// <summary>
        /// Methode pour récuperer l'identifiant du partage Sharepoint
        /// </summary>
        //-------------------------------------------------------------------
        public string RecupererIdentifiantPartageSharepoint(long idAdr, long idDocBlob, out bool estBinaire)
        {
            return _deloc.RecupererIdentifiantPartageSharepoint(idAdr, idDocBlob, out estBinaire);
        }

        /// <summary>
        /// Methode pour récuperer le code de la délocalisation
        /// </summary>
        //---------------------------------------------------------
        public string RecupererCodeDelocalisation(long idAdr, long idDocBlob)
        {
            // On UNC and FTP, the answer comes from the first bytes of the stored blob file; on
            // MySQL, it comes from the table helper.
            return _deloc.RecupererCodeDelocalisation(idAdr, idDocBlob);
        }

        /// <summary>
        /// Methode pour changer la délocalisation
        /// </summary>
        //---------------------------------------------------------------
        public void ChangerDelocalisation(long idAdr, long idDocBlob, string codeNouvelleDeloc)
        {
            _deloc.ChangerDelocalisation(idAdr, idDocBlob, codeNouvelleDeloc);
        }

        /// <summary>
        /// Methode pour sauvegarder la délocalisation
        /// </summary>
        //----------------------------------------------------------------------
        public void SauvegarderBlobDelocalisation(long idAdr, long idDocBlob, string codeNouvelleDeloc)
        {
            _deloc.SauvegarderBlobDelocalisation(idAdr, idDocBlob, codeNouvelleDeloc);
        }

        /// <summary>
        /// Methode pour révcupérer le nombre de blob délocaliser par adresse
        /// </summary>
        //------------------------------------------------------------------------
        public Dictionary<long, int> NombreBlobDelocaliseParAdresse(string codeDeloc)
        {
            // codeDeloc is the code to count for and is passed on unchanged; it need not match
            // this instance's CodeDeloc.
            return _deloc.NombreBlobDelocaliseParAdresse(codeDeloc);
        }

        /// <summary>
        /// Methode pour supprimer tout les blobs du dossier
        /// </summary>
        //----------------------------------------------
        public bool SupprimerTousLesBlobsDuDossier(long idAdr)
        {
            return _deloc.SupprimerTousLesBlobsDuDossier(idAdr);
        }
    }
}
