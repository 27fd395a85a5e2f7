using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using BRIDATO.Sign.Enum;
using BRIDATO.Util;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Net.Pkcs11Interop.HighLevelAPI41;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.X509;
using Pdftools.Pdf;
using Pdftools.PdfSecure;
using static BRIDATO.Util.BRIDATOCryptographie;

/* Classe principale pour la gestion des signatures
 */
namespace BRIDATO.Sign
{
    /// <summary>
    /// Classe d'ordonnanceur des signatures d'bridato.signer et pour les crochets
    /// </summary>
    public class ZalraLin
    {
        public delegate string demandePin();
        /// <summary>
        /// Liste des middleware de l'application
        /// </summary>
        static List<BRIDATOMiddleWare> middleware;
         /// <summary>
        /// Liste des certificats de l'application
        /// </summary>
        static List<BRIDATOCertificate> certificates;
        public static demandePin callbackdemandePin;
        
        /// <summary>
        /// Constructeur
        /// </summary>
        public ZalraLin()
        {
            Secure.SetLicenseKey(BRIDATODecrypte("LICENSE_KEY_PLACEHOLDER", false));
            middleware = new List<BRIDATOMiddleWare>();
            certificates = new List<BRIDATOCertificate>();
        }
        /// <summary>
        /// Ajoute un middleware PKCS#11 dans la liste des middlewares interrogeables
        /// </summary>
        /// <param name="middleWare">Middleware PKCS#11 (fichier *.dll et Windows)</param>
        /// <param name="middleWareDefaut">Indique si c'est le middleware PKCS#11 est le middleware par defaut</param>
        public void addMiddleWare(FileInfo middleWare, bool middleWareDefaut, string nom = "")
        {
            var mw = new BRIDATOMiddleWare(middleWare, middleWareDefaut, nom);
            // valide le middleware
            mw.valideMiddleWare();
            middleware.Add(mw);
        }
        /// <summary>
        /// Vide la liste des middle wares en cours
        /// </summary>
        public void videListeMiddleWare()
        {
            middleware = new List<BRIDATOMiddleWare>();
        }
        /// <summary>
        /// Test si un middleware est valide 
        /// </summary>
        /// <param name="middleWare">Middleware PKCS#11 (fichier *.dll et Windows) à valider</param>
        /// <returns>TRUE si le middleware est valide, false dans les autres cas</returns>
        public static bool verifieMiddleWare(BRIDATOMiddleWare middleWare)
        {
            try
            {
                Pkcs11InteropFactories factories = new Pkcs11InteropFactories();
                using (IPkcs11Library pkcs11Library = factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, middleWare.middleware.FullName, AppType.MultiThreaded, InitType.WithFunctionList))
                {
                    // pas d'exception, le middleware validé un bonne toute
                    return true;

                }
            }
            catch
            {
            }
            // exception -> le middleware n'est pas un token
            return false;
        }
        /// <summary>
        /// Retourne tous les certificats des services linkés BRIDATO.Signer (Software et Hardware)
        /// </summary>
        /// <returns>Une liste de types BRIDATOCertificate</returns>
        public BRIDATOCertificate[] getCertificates()
        {
            try
            {
                // ajout des certificats du magasin
                certificates.Clear();
                List<X509Certificate2> x509List = getCertificatesWindowsStore(BRIDATOEnumCertificateStore.PERSONNEL).ToList();
                foreach (X509Certificate2 storeItem in x509List)
                {
                    BRIDATOSoftwareCertificate cert = new BRIDATOSoftwareCertificate();
                    cert.name = storeItem.GetNameInfo(X509NameType.DnsName, false);
                    cert.erreur = string.Empty;
                    /* tests sur le certificat pour savoir s'il remplit les conditions pour effectuer une signature Adobe.
                     * pas de clé privée
                     * la clé privée est lié à un élément matériel
                     * la clé privée utilise un algorithme de chiffrement non asymétrique
                     * le certificat ne posséde pas de numéro de série (attribut obligatoire pour les signatures adobe
                     */
                    try
                    {
                        if (!storeItem.HasPrivateKey)
                            throw new Exception("Le certificat ne possède pas de clé privée");
                        // récupération de l'algorithme de chiffrement
                        ICspAsymmetricAlgorithm privatekey = null;
                        try
                        {
                            privatekey = storeItem.PrivateKey as ICspAsymmetricAlgorithm;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("La clé privée n'utilise pas un algorythme asymétrique compatible (" + ex.Message.Replace("\r\n", "") + ")");
                        }
                        if (privatekey.CspKeyContainerInfo == null)
                            throw new Exception("Le certificat ne possède pas de numéro de série et d'empreinte");
                        if (privatekey.CspKeyContainerInfo.HardwareDevice)
                            throw new Exception("La clé est liée à un périphérique matériel");
                        // renseigne l'empreinte du certificat
                        cert.thumbprint = storeItem.Thumbprint;
                        // renseigne le serial du certificat
                        cert.serialNumber = storeItem.SerialNumber;
                        // sinon tous les tests sont passés, le certificat valide, on le rajoute à la liste
                        certificates.Add(cert);
                    }
                    catch (Exception ex)
                    {
                        cert.erreur = ex.Message;
                        certificates.Add(cert);
                        // certificat ignoré pour un signature (personnel et Adobe compatible) 
                    }
                }

                if (middleware.Count > 0)
                {
                    List<Certificate> pcertificates = new List<Certificate>();
                    // recupère les certificats Hardware
                    // Set certificate attributes which will be read
                    List<CKA> certAttributes = new List<CKA>();
                    certAttributes.Add(CKA.CKA_ID);
                    certAttributes.Add(CKA.CKA_LABEL);
                    certAttributes.Add(CKA.CKA_VALUE);

                    
                    // Get list of available factories which were not overriden by code
                    
                    Pkcs11InteropFactories factories = new Pkcs11InteropFactories();

                    // Iteration over the middleware list
                    foreach (BRIDATOMiddleWare bridatoMiddleware in middleware)
                    {
                        // Load unmanaged PKCS#11 library
                        using (IPkcs11Library pkcs11Library = factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, bridatoMiddleware.middleware.FullName, AppType.MultiThreaded, InitType.WithFunctionList))
                        {
                            // Iteration over the slot list
                            foreach (ISlot blankSlot in pkcs11Library.GetSlotList(SlotsType.WithTokenPresent))
                            {
                                try
                                {
                                    if (blankSlot.GetTokenInfo() != null)
                                    {
                                            ISlotInfo blankSlotInfo = blankSlot.GetSlotInfo();
                                            if (blankSlotInfo != null && blankSlotInfo.SlotFlags.TokenPresent)
                                            {
                                                pcertificates.AddRange(getPublicCertificatesDongle(blankSlot, certAttributes));
                                            }
                                    }
                                }
                                catch
                                {
                                    // ignore libraire
                                }
                            }
                            pkcs11Library.Dispose();
                        }
                    }
                    // nous avons  une base avec des certificats et une liste Hardware : 
                    foreach (var cerriseCertificate in pcertificates)
                    {
                        foreach (var windowsCertificate in x509List)
                        {
                            if (cerriseCertificate.thumbPrint == windowsCertificate.Thumbprint)
                            {
                                // on rajoute à la liste principale
                                BRIDATODongleCertificate bridatoDongleCertificate = new BRIDATODongleCertificate();
                                bridatoDongleCertificate.thumbprint = windowsCertificate.Thumbprint;
                                bridatoDongleCertificate.name = string.IsNullOrEmpty(windowsCertificate.FriendlyName) ? cerriseCertificate.Label : windowsCertificate.FriendlyName;
                                bridatoDongleCertificate.serialNumber = windowsCertificate.SerialNumber;
                                bridatoDongleCertificate.erreur = string.Empty;
                                certificates.Add(bridatoDongleCertificate);
                            }
                        }
                    }
                }
                return certificates.ToArray();
            }
            catch(Exception ex)
            {
                MessageBox.Show("Erreur sur getCertificates => " + ex.Message);
                return null;
            }
        }

        internal List<Certificate> getPublicCertificatesDongle(ISlot slot, List<CKA> certAttributes)
        {
            List<Certificate> certificates = new List<Certificate>();

            // Open RW session
            ISession session = slot.OpenSession(SessionType.ReadWrite);
            if (session != null)
            {
                // Prepare attribute template of searched objects
                List<IObjectAttribute> objectSearchAttributes = new List<IObjectAttribute>();
                objectSearchAttributes.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE));
                objectSearchAttributes.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_TOKEN, true));
                objectSearchAttributes.Add(session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509));

                // Find all objects matching the template
                foreach (IObjectHandle objectHandle in session.FindAllObjects(objectSearchAttributes))
                {
                    // Get selected attributes of the found object
                    List<IObjectAttribute> foundObjectAttributes = session.GetAttributeValue(objectHandle, certAttributes);

                    string id = ConvertUtils.BytesToHexString(foundObjectAttributes[0].GetValueAsByteArray());
                    string label = foundObjectAttributes[1].GetValueAsString();
                    byte[] value = foundObjectAttributes[2].GetValueAsByteArray();

                    Certificate certificate = new Certificate(id, label, value);

                    certificates.Add(certificate);
                }
            }

            return certificates;
        }
        /// <summary>
        /// Retourne la liste des certificats du formulaire de certificats
        /// </summary>
        /// <param name="typestore">Type de certificat à récuperer</param>
        /// <returns>Les certificats trouvés</returns>
        internal X509Certificate2[] getCertificatesWindowsStore(BRIDATOEnumCertificateStore typestore)
        {
            X509Store store;
            switch(typestore)
            {
                case BRIDATOEnumCertificateStore.PERSONNEL:
                    store = new X509Store("MY");
                    break;
                case BRIDATOEnumCertificateStore.AUTORITE_CERTIFICATION: 
                    store  = new X509Store("CA");
                    break;
                case BRIDATOEnumCertificateStore.AUTORITE_CONFIANCE:
                    store = new X509Store("ROOT");
                    break;
                default:
                    store = new X509Store("MY");
                    break;
            }
            store.Open(OpenFlags.ReadOnly);
            List<X509Certificate2> lX509Cert = new List<X509Certificate2>();
            var it = store.Certificates.GetEnumerator();
            while (it.MoveNext())
            {
                var current = it.Current;
                if (!string.IsNullOrEmpty(current.Thumbprint))
                {
                    lX509Cert.Add(current);
                }
            }
            store.Close();
            return lX509Cert.ToArray();
        }
        /// <summary>
        /// Signe un document avec les parametres type de signature, tampon, image, utilisateur, certificat
        /// obsolete
        /// </summary>
        /// <param name="fileIn">fichier à signer</param>
        /// <param name="fileOut">le fichier de sortie signé</param>
        /// <param name="param">Ensemble de parametres de signature</param>
        [Obsolete("signeDocument is deprecated, please use signeDocuments instead.")]
        public void signeDocument(FileInfo fileIn, FileInfo fileOut, ZalraLinParam param)
        {
            try
            {
                if (fileIn == null || !fileIn.Exists)
                    throw new Exception("Le fichier " + fileIn.FullName + " n'existe pas ou n'est pas definit");
                if (string.IsNullOrEmpty(param.certificate.thumbprint))
                    throw new Exception("Un empreinte de signature est obligatoire pour signer");

                using (Secure pdfSecure = new Secure())
                {
                    if (!pdfSecure.Open(fileIn.FullName, param.owner))
                    {
                        throw new Exception("Error when opening to sign document :" + fileIn.Name + " --> " + pdfSecure.ErrorMessage);
                    }
                    using (Signature pdfSig = new Signature())
                    {
                        if (param.certificate.isNecessaryAuthentification())
                        {
                            if (param.pinParam != null)
                            {
                                if (string.IsNullOrEmpty(param.pinParam.pin))
                                {
                                    // demande de saisi du pin
                                    param.pinParam.pin = lanceDemandePin();
                                    if (string.IsNullOrEmpty(param.pinParam.pin))
                                        throw new Exception("Un code Pin est obligatoire pour éffectuer une signature de document.");
                                }
                            }
                            else
                                throw new Exception("Un code Pin est obligatoire pour éffectuer une signature de document.");
                        }
                        pdfSig.SignerFingerprintStr = param.certificate.thumbprint;
                        if (param.certificate.GetType() == typeof(BRIDATODongleCertificate))
                        {
                            pdfSig.Provider = middleware[0].middleware.FullName + ";;" + param.pinParam.pin;
                            pdfSig.EmbedRevocationInfo = false;
                            pdfSecure.BeginSession(pdfSig.Provider);
                        }
                        if (param.timeSignParam != null)
                        {
                            pdfSig.Date = param.timeSignParam.datetime.ToString("'D:'yyyyMMddHHmmss");
                        }
                        // image à rajouter de la signature ?
                        if (param.stampParam != null)
                        {
                            var docstamp = param.stampParam.getXmlstamp(null);
                            if (docstamp != null)
                            {
                                // on crée un fichier sur le disque pour le récuperer au niveau du logiciel.
                                // on ordonnance la signature
                                FileInfo filestamptmp = BRIDATOFile.getFichierTemporaire();
                                // dépose sur le disque 
                                string filestampxml = System.IO.Path.ChangeExtension(filestamptmp.FullName, ".xml");
                                File.Move(filestamptmp.FullName, filestampxml);
                                if (filestamptmp.Exists)
                                {
                                    FileInfo filestampret = new FileInfo(filestampxml);
                                    if (filestampret.Exists)
                                    {
                                        docstamp.Save(filestampret.FullName);
                                        // Ancienne version l'ajout via le fichier xml est ajouté aprés  la signature, obligation de mettre le stamps directement dans le fichier xml et non via le pdf.
                                        pdfSecure.AddStamps(filestampret.FullName);
                                    }
                                }
                            }
                        }

                        // ajout de la signature à tout le monde dans le cas d'une certification 
                        if (param.type == BRIDATOEnumSignature.CERTIFICATION)
                            pdfSecure.AddDocMDPSignature(pdfSig,Convert.ToInt16(2));
                        else    
                            pdfSecure.AddSignature(pdfSig);

                        if (!pdfSecure.SaveAs(fileOut.FullName, "", param.owner, PDFPermission.ePermNoEncryption, 128, "", ""))
                        {
                            if ((int)pdfSecure.ErrorCode == -1978466046)
                                throw new Exception("Error when trying to sign document :" + fileIn.Name + " --> Le code pin de la clé n'est pas valide ou " + pdfSecure.ErrorMessage);
                            else
                                throw new Exception("Error when trying to sign document :" + fileIn.Name + " --> " + pdfSecure.ErrorMessage);
                        }
                    }
                    pdfSecure.Close();
                    pdfSecure.EndSession();
                    Secure.Terminate();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        
        /// <summary>
        /// Signe une liste de documents avec les parametres type de signature, tampon, image, utilisateur, certificat
        /// </summary>
        /// <param name="files">Tableau de fichiers à signer et de fichiers de sortie</param>
        /// <param name="param">Ensemble de parametres de signature</param>
        public void signeDocuments(BRIDATOFileSign[] files, ZalraLinParam param)
        {
            try
            {
                using (Secure pdfSecure = new Secure())
                {
                    if (param.certificate.isNecessaryAuthentification())
                    {
                        if (param.pinParam != null)
                        {
                            if (string.IsNullOrEmpty(param.pinParam.pin))
                            {
                                // demande de saisi du pin
                                param.pinParam.pin = lanceDemandePin();
                                if (string.IsNullOrEmpty(param.pinParam.pin))
                                    throw new Exception("Un code Pin est obligatoire pour éffectuer une signature de document.");
                            }
                        }
                        else
                            throw new Exception("Un code Pin est obligatoire pour éffectuer une signature de document.");
                    }
                    foreach (var file in files)
                    {
                        if (file.Filein == null || !file.Filein.Exists)
                            throw new Exception("Le fichier " + file.Filein.FullName + " n'existe pas ou n'est pas definit");
                        if (string.IsNullOrEmpty(param.certificate.thumbprint))
                            throw new Exception("Un empreinte de signature est obligatoire pour signer");


                        using (Signature pdfSig = new Signature())
                        {
                            if (!pdfSecure.Open(file.Filein.FullName, param.owner))
                            {
                                throw new Exception($"Erreur lors de l'ouverture du document {file.Filein.FullName}: {pdfSecure.ErrorMessage}");
                            }

                            pdfSig.SignerFingerprintStr = param.certificate.thumbprint;
                            if (param.certificate.GetType() == typeof(BRIDATODongleCertificate))
                            {
                                pdfSig.EmbedRevocationInfo = false;
                            }
                            if (param.timeSignParam != null)
                            {
                                pdfSig.Date = param.timeSignParam.datetime.ToString("'D:'yyyyMMddHHmmss");
                            }

                            // image à rajouter à la signature ?
                            if (param.stampParam != null)
                            {
                                FileInfo filestampret = param.stampParam.getXmlFileStamp(param);
                                if (filestampret != null && filestampret.Exists)
                                {
                                    // Ancienne version l'ajout via le fichier xml est ajouté aprés  la signature, obligation de mettre le stamps directement dans le fichier xml et non via le pdf.
                                    pdfSecure.AddStamps(filestampret.FullName);
                                }
                            }


                            // ajout de la signature à tout le monde dans le cas d'une certification 
                            if (param.type == BRIDATOEnumSignature.CERTIFICATION)
                                pdfSecure.AddDocMDPSignature(pdfSig,Convert.ToInt16(2));
                            else
                                pdfSecure.AddSignature(pdfSig);
                            
                            if (param.certificate.GetType() == typeof(BRIDATODongleCertificate))
                            {
                                pdfSig.Provider = middleware[0].middleware.FullName + ";;" + param.pinParam.pin;
                                pdfSig.EmbedRevocationInfo = false;
                                pdfSecure.BeginSession(pdfSig.Provider);
                            }
                            try
                            {
                                if (!pdfSecure.SaveAs(file.Fileout.FullName, "", "", PDFPermission.ePermNoEncryption, 128, "", ""))
                                {
                                    if ((int)pdfSecure.ErrorCode == -1978466046)
                                        throw new Exception("Error when trying to sign document :" + file.Filein.Name + " --> Le code pin de la clé n'est pas valide ou " + pdfSecure.ErrorMessage);
                                    else
                                        throw new Exception("Error when trying to sign document :" + file.Filein.Name + " --> " + pdfSecure.ErrorMessage);
                                }
                            }
                            catch (Exception ex)
                            {
                                throw ex;
                            }

                            finally
                            {
                                if (param.certificate.GetType() == typeof(BRIDATODongleCertificate))
                                    pdfSecure.EndSession();
                                pdfSecure.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("{0}", ex.Message);
                throw ex;
            }
            finally
            {
                Secure.Terminate();
            }
        }
        public bool typeofSignature(string sNomFic)
        {
            Pdftools.PdfSecure.Secure pdfSecure = new Pdftools.PdfSecure.Secure();
            pdfSecure.Open(sNomFic, "");
            return true;
        }
        /// <summary>
        /// Lance la demande de saisi du pin
        /// </summary>
        /// <returns>et retourn suite à l'exec du callback de la demande de pin</returns>
        public string lanceDemandePin()
        {
            try
            {

                if (callbackdemandePin != null)
                    return callbackdemandePin();
                else
                    return "";
            }
            catch(Exception)
            {
                throw new Exception("Erreur lors de l'appel de demande de code pin\r\n");
            }

        }
    }

}
