/*
 * Exposes document signing through a ZalraLin signer to callers that read error fields instead of
 * catching exceptions. The certificate, parameter and signing methods first clear errmsg and
 * errmsgComplet, then report failures there or through a null result. The expected order is: pick
 * a middleware if needed, list certificates, and call definiParamEmpreinte to build the parameter
 * object from a thumbprint. Next, adjust that object with the other definiParam methods, queue
 * files with ajouteDocument and sign them together with signeDocuments. The parameter object and
 * the file queue are instance state shared by these calls, so one instance carries one signing
 * session.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.Log;
using BRIDATO.Sign;
using BRIDATO.Sign.Enum;
using System.IO;
using static BRIDATO.Sign.ZalraLinParam;

namespace ProxyWdl
{
	/// <summary>
	/// The constructor only creates the signer, so the parameters and the queue both start as null.
	/// </summary>
	public class ProxySign : ProxyWdl.ProxyBRIDATOLog
    {
        /// <summary>
        /// Signer shared by every call; it holds the registered middleware list and supplies the
        /// certificates and the actual signing.
        /// </summary>
        private ZalraLin sign = null;
        /// <summary>
        /// Signing parameters. They stay null until definiParamEmpreinte finds a certificate, and
        /// every other definiParam setter and both signing methods use them as they are.
        /// </summary>
        ZalraLinParam param = null;
        /// <summary>
        /// Files queued by ajouteDocument and signed together by signeDocuments. The list is
        /// emptied once signeDocuments has signed it.
        /// </summary>
        List<BRIDATOFileSign> files = null;

        /// <summary>
        /// Plain holder of a middleware path, name and default flag, which can test itself with
        /// isInterop.
        /// </summary>
        public class BRIDATOProxyMiddleware
        {
            public String nom { get; set; }
            public String path { get; set; }
            public Boolean bDefault { get; set; }

            public BRIDATOProxyMiddleware() { }
            public BRIDATOProxyMiddleware(String path,Boolean bDefault,String nom)
            {
                this.nom = nom;
                this.path = path;
                this.bDefault = bDefault;
            }

            /// <summary>
            /// Any exception is swallowed and reported as false, including one from FileInfo for a
            /// null or malformed path, so false covers both an unusable middleware and an
            /// unreadable path.
            /// </summary>
            public Boolean isInterop()
            {
                try
                {
                   return ZalraLin.verifieMiddleWare(new BRIDATOMiddleWare(new FileInfo(path), false, nom));
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Same check as BRIDATOProxyMiddleware.isInterop, without needing an instance.
        /// </summary>
        public static bool isInterop(String path,String nom)
        {
            try
            {
                return ZalraLin.verifieMiddleWare(new BRIDATOMiddleWare(new FileInfo(path), false, nom));
            }
            catch { }
            return false;
        }

        /// <summary>
        /// errmsg holds a short message for the last call and errmsgComplet holds the caught
        /// exception's message; empty strings mean the last call recorded no error.
        /// </summary>
        public String errmsg = "";
        public String errmsgComplet = "";
		

		public ProxySign():base()
        {
            sign = new ZalraLin();
		}
        
        /// <summary>
        /// Clearing first means only one middleware is registered at a time, so a second call
        /// replaces the first instead of adding to it.
        /// </summary>
        public void utiliseMiddleware(String path,Boolean isDefault,String nom)
        {
            this.sign.videListeMiddleWare();            
            this.sign.addMiddleWare(new FileInfo(path), isDefault, nom);
        }

        public void resetMiddleWare()
        {
            this.sign.videListeMiddleWare();
        }

        /// <summary>
        /// Récupère la liste des certificats de signature / certification
        /// </summary>
        /// <returns></returns>
        public BRIDATOCertificate[] recupereCertificats()
        {
            raz();
            try
            {                
                // On failure this returns null with both error fields set.
                return sign.getCertificates();
            }
            catch(Exception e)
            {
                errmsg = "Erreur lors de la récuperation des certifiats de signature ";
                errmsgComplet = e.Message;
                return null;
            }
        }

        public BRIDATOCertificate[] recupereCertificatsLogiciels()
        {
            raz();
            try
            {
                // Keeps only certificates whose runtime type name matches this exact string, so a
                // subclass of that type is left out. On any exception the result is null and
                // errmsg stays empty.
                return sign.getCertificates().Where(X => X.GetType().ToString() == "BRIDATO.Sign.BRIDATOSoftwareCertificate").ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }


        public BRIDATOCertificate[] recupereCertificatsDongles()
        {
            raz();
            try
            {
                // Same filtering as the software list, for the dongle certificate type.
                return sign.getCertificates().Where(X => X.GetType().ToString() == "BRIDATO.Sign.BRIDATODongleCertificate").ToArray();          
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Défini le type de signature (caractère d'authentification).
        /// 0 : Signature
        /// 1 : Signature et certification
        /// </summary>
        /// <param name="type"></param>
        public void definiParamType(BRIDATOEnumSignature type)
        {
            raz();
            try
            {                           
                // If no certificate has been chosen yet, param is null and this call throws
                // NullReferenceException, which the catch turns into errmsg; the same holds for
                // every setter below.
                param.setParamType(type);
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la definition des paramètres de type de signature (signature, certification)";
                errmsgComplet = e.Message;
            }
        }


        /// <summary>
        /// Défini les paramètres de l'empreinte de certificat
        /// </summary>
        /// <param name="empreinte"></param>
        public void definiParamEmpreinte(String empreinte)
        {
            // definiParamEmpreinte must be called before any other definiParam method, because it
            // replaces param with a new object and drops every setting made before it. A call that
            // finds no certificate leaves no parameters, so nothing is signed with an earlier one.
            raz();            
            param = null;
            try
            {
                // A null or empty thumbprint finds no certificate.
                BRIDATOCertificate certificate = string.IsNullOrEmpty(empreinte) ? null : sign.getCertificates().Where(T => T.thumbprint == empreinte).FirstOrDefault();
                if (certificate != null)
                {
                    param = new ZalraLinParam(certificate);
                }
                else
                {
                    // No exception occurred here, so errmsgComplet stays empty and param stays
                    // null.
                    errmsg = "Erreur lors de la definition du parametre d'empreinte, une empreinte est obligatoire pour éffectuer une signature";
                }
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la definition du certificat de signature";
                errmsgComplet = e.Message;
            }
        }

        /// <summary>
        /// Défini les paramètres du code PIN utilisés pour faire la signature
        /// </summary>
        /// <param name="codepin"></param>
        /// <param name="datevalide"></param>
        public void definiParamPin(String codepin,String datevalide)
        {
            raz();
            try
            {
                // A null or empty validity date is replaced by the fixed far-future string below,
                // written in the same yyyymmdd form.
                if (string.IsNullOrEmpty(datevalide))
                {
                    datevalide = "99991231";
                }
                param.setParamPin(codepin,BRIDATODate.DateChaineVersDateTime(datevalide));//le 2 est le chiffre de BRIDATODate.Format yyyymmdd
                
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la definition des paramètres de signature du code pin";
                errmsgComplet = e.Message;
            }

        }

        public void definiParamTamponVisuelPages(String pathImage,int[] pages,BRIDATOEnumRelativePosition position,float largeur,float hauteur)
        {
            raz();
            try
            {
                FileInfo imageStamp = new FileInfo(pathImage);
                // These checks only record a message, and setStamp is still called afterwards.
                // When both checks fail, the pages message overwrites the image one; a null pages
                // array throws and leaves the generic message instead.
                if (!imageStamp.Exists)
                {
                    errmsg = "Erreur lors de la definition des paramètres de signature l'image n'existe pas " + pathImage;
                }
                if (pages.Count() == 0)
                {

                    errmsg = "Erreur lors de la definition des paramètres de signature aucune pages n'est definie pour l'image " + pathImage;
                }
                param.setStamp(imageStamp, pages, position, largeur, hauteur);
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la definition des paramètres de signature visuel";
                errmsgComplet = e.Message;
            }
        }

        /// <summary>
        /// Works like definiParamTamponVisuelPages, but the pages come from a pagination mode
        /// instead of an explicit list, so only the image's existence is checked.
        /// </summary>
        public void definiParamTamponVisuel(String pathImage, BRIDATOEnumPagination typePagination, BRIDATOEnumRelativePosition position, float largeur, float hauteur)
        {
            raz();
            try
            {
                FileInfo imageStamp = new FileInfo(pathImage);
                if (!imageStamp.Exists)
                {
                    errmsg = "Erreur lors de la definition des paramètres de signature l'image n'existe pas " + pathImage;
                }
                param.setStamp(imageStamp, typePagination, position, largeur, hauteur);
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la definition des paramètres de signature visuel";
                errmsgComplet = e.Message;
            }
        }

        /// <summary>
        /// Défini les paramètres de l'horodatage
        /// </summary>
        /// <param name="dateheure"></param>
        public void definiParamHorodatage(String dateheure)
        {
            raz();
            try
            {
                // dateheure must be 14 digits in the order year, month, day, hour, minute, second,
                // which is the yyyymmdd form followed by hhmmss.
                param.setTimeSign(BRIDATODate.DateChaineVersDateTime(dateheure, BRIDATODate.Format.yyyymmddhhmmss));
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la definition du paramètres d'horodatage";
                errmsgComplet = e.Message;
            }
        }


        /// <summary>
        /// Défini les paramètres de mot de passe du document
        /// </summary>
        /// <param name="motDePasseOwner"></param>
        public void definiParamOwner(String motDePasseOwner)
        {
            raz();
            try
            {
                param.setOwnerPass(motDePasseOwner);
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la definition du paramètres de mot de passe owner";
                errmsgComplet = e.Message;
            }
        }
        public void definiParamUser(String motDePasseUser)
        {
            raz();
            try
            {
                param.setUserPass(motDePasseUser);
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la definition du paramètres de mot de passe user";
                errmsgComplet = e.Message;
            }
        }

        /// <summary>
        /// Signe le document
        /// </summary>
        /// <param name="fileSource"></param>
        /// <param name="fileDestination"></param>
        [Obsolete("signeDocument is deprecated, please use signeDocuments instead.")]
        public void signeDocument(String fileSource,String fileDestination)
        {
            raz();
            try
            {
                FileInfo fi = new FileInfo(fileSource);
                if (!fi.Exists)
                {
                    errmsg = "Erreur lors de la definition des paramètres de signature le fichier source n'existe pas " + fileSource;
                }
                FileInfo fo = new FileInfo(fileDestination);
                // Signs this single file at once with the current param and leaves the queue in
                // files untouched. A missing source still reaches this call after errmsg is set.
                sign.signeDocument(fi, fo, param);
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la definition du paramètres de mot de passe owner";
                errmsgComplet = e.Message;
            }
        }

        /// <summary>
        /// Queues a source/destination pair only when the source exists and the destination is
        /// non-empty; otherwise nothing is queued and errmsg says why. The list is created on first
        /// use and accepts the same pair twice.
        /// </summary>
        public void ajouteDocument(String fileSource, String fileDestination)
        {
            raz();
            FileInfo fi = null;
            FileInfo fo = null;
            try
            {
                fi = new FileInfo(fileSource);
                if (!fi.Exists)
                {
                    errmsg = "Erreur lors de la definition des paramètres de signature le fichier source n'existe pas ";
                }
                else if(string.IsNullOrEmpty(fileDestination))
                {
                    errmsg = "Erreur lors de la definition des paramètres de signature le fichier destination n'est pas définit" + fileDestination;
                }
                else
                {
                    fo = new FileInfo(fileDestination);
                    if (files == null)
                    {
                        files = new List<BRIDATOFileSign>();
                    }
                    files.Add(new BRIDATOFileSign(fi, fo));
                }
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la definition du paramètres de mot de passe owner";
                errmsgComplet = e.Message;
            }
        }

        public void signeDocuments()
        {
            raz();
            try
            {
                // A null or empty queue is reported as an error without calling the signer.
                if (files != null && files.Count() > 0)
                {
                    // All queued files are signed in one call with the same param. The queue is
                    // cleared only after that call returns, so if it throws, the files stay queued
                    // and the next signeDocuments resubmits them.
                    sign.signeDocuments(files.ToArray(), param);
                    files.Clear();
                }
                else
                {
                    errmsg = "Erreur aucun document à signer n'est présent.";
                }
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la signature du document";
                errmsgComplet = e.Message;
            }
        }

        /// <summary>
        /// Resets both error fields so they describe only the call in progress.
        /// </summary>
        private void raz()
        {
            errmsg = "";
            errmsgComplet = "";
        }
    }
}
