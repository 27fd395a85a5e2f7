/*
 * Prepares and submits electronic signature and sealing requests through BRIDATOMetierJSE on the
 * current connection. A caller builds up state over several calls: documents through either
 * ajouteDocument overload, signers through ajouteSignataire, optionally a stamp position through
 * definiPositionTampon; signeDocuments then sends documents with signers, while scelleDocuments
 * sends documents alone. Every public method apart from videDocument first clears errmsg and
 * errmsgComplet through raz, so they describe only the latest call. Failures return false, null,
 * -1 or an empty string instead of throwing, and the BRIDATOMetierJSE instance is recreated on
 * demand whenever it is null.
 */
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ProxyWdl
{
    public class ProxySignJSE : ProxyMetier
    {
        private BRIDATOMetierJSE metierJSE;
        /// <summary>
        /// Created by the first successful ajouteDocument; only videDocument empties it.
        /// </summary>
        private List<BRIDATOFileJSE> jseFiles;
        /// <summary>
        /// Kept unique by email; nothing in this class empties it, so signers stay across
        /// successive signeDocuments calls.
        /// </summary>
        private List<ZalraLinataireJSE> signataires;
        /// <summary>
        /// Null until definiPositionTampon; otherwise signeDocuments sets page -1 and
        /// scelleDocuments page 1, both at BAS_A_DROITE. That default stays in this field, so a
        /// later call of the other method reuses it instead of its own.
        /// </summary>
        private BRIDATOPositionTamponJSE positionTampon;
        public string errmsg = "";
        public string errmsgComplet = "";

        public ProxySignJSE(ProxyCnx proxyCnx) : base(proxyCnx)
        {
            InitProxy();
        }

        public ProxySignJSE(string psUser, string psPass, string psServeur, string psBase)
        {
            // On connection failure metierJSE is not created and the message stays until the next
            // call's raz clears it.
            if (!Connect(psUser, psPass, psServeur, psBase))
            {
                errmsg = "Connexion impossible";
                return;
            }

            InitProxy();
        }

        private void InitProxy()
        {
            raz();

            this.metierJSE = new BRIDATOMetierJSE(this.cnx);
        }

        public bool isDocumentsTailleTotaleConformes()
        {
            raz();

            try
            {
                // An empty list is thrown rather than returned so that the catch below fills both
                // messages, with "Aucun fichier." in errmsgComplet.
                if (this.jseFiles == null || this.jseFiles.Count < 1)
                {
                    throw new Exception("Aucun fichier.");
                }
                // Only an exception counts as failure here: true is returned whenever the check
                // completes.
                BRIDATOMetierJSE.IsDocumentsTailleTotaleConformes(this.jseFiles.Select(x => x.Fichier).ToArray());
                return true;
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors du test de conformité de la taille totale des documents a traiter";
                errmsgComplet = ex.Message;
                return false;
            }
        }

        public BRIDATOCabinetJSE[] recupereListeCabinet()
        {
            raz();

            try
            {
                // The message is recorded but execution continues, so GetListeCabinet is still
                // called with a null collaborator; if it throws, the catch replaces the message.
                if (cnx.collabEnCours == null)
                {
                    errmsg = "Aucun collaborateur en cours";
                }

                if (this.metierJSE == null)
                {
                    this.metierJSE = new BRIDATOMetierJSE(this.cnx);
                }

                return this.metierJSE.GetListeCabinet(this.cnx.collabEnCours);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récupération de la liste des cabinets";
                errmsgComplet = ex.Message;
                return null;
            }
        }

        public bool verifieAuthentification(string officeId)
        {
            raz();

            try
            {
                if (cnx.collabEnCours == null)
                {
                    errmsg = "Aucun collaborateur en cours";
                }

                // raz emptied errmsg on entry, so any text now means a check above failed.
                if(!string.IsNullOrEmpty(errmsg))
                {
                    return false;
                }

                if(this.metierJSE == null)
                {
                    this.metierJSE = new BRIDATOMetierJSE(this.cnx);
                }

                return this.metierJSE.IsAuthApi(officeId, false);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la vérification de l'authentification";
                errmsgComplet = ex.Message;
                return false;
            }
        }

        public string recupereUrlAuthentification()
        {
            raz();

            try
            {
                if (cnx.collabEnCours == null)
                {
                    errmsg = "Aucun collaborateur en cours";
                }

                if (!string.IsNullOrEmpty(errmsg))
                {
                    return "";
                }

                if (this.metierJSE == null)
                {
                    this.metierJSE = new BRIDATOMetierJSE(this.cnx);
                }

                return this.metierJSE.AuthApiJse().AbsoluteUri;
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récupération de l'url de génération des tokens";
                errmsgComplet = ex.Message;
                return string.Empty;
            }
        }

        // Gestion de la position de tampon

        public void definiPositionTampon(int page, int position)
        {
            raz();

            try
            {
                if (this.positionTampon == null)
                {
                    // A C# cast from int to an enum does not validate the value, so an integer
                    // outside BRIDATOEnumPositionJSE is stored as is.
                    this.positionTampon = new BRIDATOPositionTamponJSE(page, (BRIDATOEnumPositionJSE)position);
                }
                else
                {
                    this.positionTampon.page = page;
                    this.positionTampon.position = (BRIDATOEnumPositionJSE)position;
                }
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la definition des paramètres de signature visuel";
                errmsgComplet = ex.Message;
            }
        }

        // Gestion des documents

        public void videDocument()
        {
            // Does not call raz, so messages from the previous call survive.
            if (this.jseFiles != null)
            {
                jseFiles.Clear();
            }
        }

        public bool ajouteDocument(long daaId)
        {
            raz();

            try
            {
                // Retrieving a GED document needs a current address on the connection.
                if (cnx.adresseEnCours == null)
                {
                    errmsg = "Aucune adresse en cours";
                }

                if (!string.IsNullOrEmpty(errmsg))
                {
                    return false;
                }

                BRIDATOMetierGed metierGed = new BRIDATOMetierGed(cnx);
                BRIDATOEnrDoc_arbo_adr proxyDocument = metierGed.RecupererDocument(daaId, new BRIDATOGedFiltre());
                if (proxyDocument == null)
                {
                    errmsg = "Le daaid ne correspond à aucun document";
                    return false;
                }
                // Recup dernière version
                while (proxyDocument.idVersionning != 0)
                {
                    proxyDocument = metierGed.RecupererDocument(proxyDocument.idVersionning, new BRIDATOGedFiltre());
                }

                FileInfo fileDocumentDestination = metierGed.recupereDocument(proxyDocument, false, false, true);
                if (!fileDocumentDestination.Exists)
                {
                    errmsg = "Impossible de récupérer le document dans la ged : " + proxyDocument.oDocument.sNom + "." + proxyDocument.oDocument.sType;
                    return false;
                }
                else if (fileDocumentDestination.Length >= 10485760)
                {
                    errmsg = "Le document dépasse la taille autorisée de 10Mo : " + proxyDocument.oDocument.sNom + "." + proxyDocument.oDocument.sType;
                    return false;
                }
                else if (fileDocumentDestination.Extension.ToUpper() != ".PDF")
                {
                    errmsg = "Le document n'est pas au format PDF : " + proxyDocument.oDocument.sNom + "." + proxyDocument.oDocument.sType;
                    return false;
                }

                try
                {
                    // The FileInfo returned by the repair step replaces the original, so the
                    // checked or repaired file is the one queued.
                    fileDocumentDestination = BRIDATOMetierJSE.VerifieReparePDF(fileDocumentDestination);
                }
                catch (Exception exRepair)
                {
                    // Repair failures put the full exception text in errmsg and leave
                    // errmsgComplet empty.
                    errmsg = exRepair.ToString() + " : " + proxyDocument.oDocument.sNom + "." + proxyDocument.oDocument.sType;
                    return false;
                }

                if (this.jseFiles == null)
                {
                    this.jseFiles = new List<BRIDATOFileJSE>();
                }

                // GED documents are queued with their document id, whereas local files are queued
                // with a destination file.
                this.jseFiles.Add(new BRIDATOFileJSE(fileDocumentDestination, proxyDocument.oDocument.sNom, proxyDocument.idId));
                return true;
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de l'ajout d'un document à signer";
                errmsgComplet = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Unlike the GED overload, no extension test is made here; the file goes straight to the
        /// repair step after the size check.
        /// </summary>
        public bool ajouteDocument(string fileSource, string fileDestination, string nomOriginal)
        {
            raz();

            try
            {
                FileInfo docSource = new FileInfo(fileSource);
                if (!docSource.Exists)
                {
                    errmsg = "Erreur lors de la définition des paramètres de signature le fichier source n'existe pas";
                    return false;
                }
                else if (string.IsNullOrEmpty(fileDestination))
                {
                    errmsg = "Erreur lors de la définition des paramètres de signature le fichier destination n'est pas défini";
                    return false;
                }
                else if (docSource.Length >= 10485760)
                {
                    errmsg = "Le document a une taille égale ou supérieur à 10Mo : " + fileSource;
                    return false;
                }

                string fileSourceName = docSource.FullName;
                try
                {
                    docSource = BRIDATOMetierJSE.VerifieReparePDF(docSource);
                }
                catch (Exception exRepair)
                {
                    errmsg = exRepair.ToString() + " : " + fileSourceName;
                    return false;
                }

                if (this.jseFiles == null)
                {
                    this.jseFiles = new List<BRIDATOFileJSE>();
                }

                // The destination path is only wrapped in a FileInfo and is not checked for
                // existence.
                this.jseFiles.Add(new BRIDATOFileJSE(docSource, nomOriginal, new FileInfo(fileDestination)));
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de l'ajout d'un document à sceller";
                errmsgComplet = ex.Message;
                return false;
            }
            return true;
        }

        // Gestion des signataires

        public bool ajouteSignataire(string prenom, string nom, string email, string mobile)
        {
            raz();

            try
            {
                // Each missing field overwrites errmsg, so only the last one is reported: with nom
                // and mobile empty, errmsg ends as "Le mobile n'est pas défini".
                if (string.IsNullOrEmpty(prenom))
                {
                    errmsg = "Le prénom n'est pas défini";
                }
                if (string.IsNullOrEmpty(nom))
                {
                    errmsg = "Le nom n'est pas défini";
                }
                if (string.IsNullOrEmpty(email))
                {
                    errmsg = "L'email n'est pas défini";
                }
                if (string.IsNullOrEmpty(mobile))
                {
                    errmsg = "Le mobile n'est pas défini";
                }
                if (!string.IsNullOrEmpty(errmsg))
                {
                    return false;
                }

                // Test si un signataire déjà ajouté
                if (this.signataires == null)
                {
                    this.signataires = new List<ZalraLinataireJSE>();
                }
                else
                {
                    // Duplicates are detected by exact, case-sensitive email equality only; the
                    // same person under a different email is accepted.
                    if (this.signataires.Where(T => T.email == email).FirstOrDefault() != null)
                    {
                        errmsg = "Le signataire a déjà été ajouté";
                        return false;
                    }
                }

                this.signataires.Add(new ZalraLinataireJSE(prenom, nom, email, mobile));
                return true;
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de l'ajout d'un signataire";
                errmsgComplet = ex.Message;
                return false;
            }
        }

        // Signature

        public BRIDATORetourSignature[] signeDocuments(bool brouillon, string reference)
        {
            raz();

            try
            {
                // The checks below overwrite each other, so with no collaborator and no signer the
                // reported message is the one about signers.
                if (this.cnx.collabEnCours == null)
                {
                    errmsg = "Aucun collaborateur en cours";
                }

                if (this.jseFiles == null || this.jseFiles.Count < 1)
                {
                    errmsg = "Impossible d'effectuer la collecte de signature, le document sélectionné n'est pas conforme au format PDF.";
                }
                if (this.signataires == null || this.signataires.Count < 1)
                {
                    errmsg = "Aucun signataire n'est défini";
                }
                if (!string.IsNullOrEmpty(errmsg))
                {
                    return null;
                }

                if (this.metierJSE == null)
                {
                    this.metierJSE = new BRIDATOMetierJSE(this.cnx);
                }

                if(this.positionTampon == null)
                {
                    // Page -1 with BAS_A_DROITE is used when no position was defined.
                    this.positionTampon = new BRIDATOPositionTamponJSE(-1, BRIDATOEnumPositionJSE.BAS_A_DROITE);
                }

                return this.metierJSE.SigneDocuments(this.jseFiles.ToArray(), this.signataires.ToArray(), this.positionTampon, brouillon, reference);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la signature des documents";
                errmsgComplet = ex.Message;
                return null;
            }
        }

        public int miseAJourTransactionAttente()
        {
            // Delegates with -1 as daaId; the overload clears the error fields.
            return this.miseAJourTransactionAttente(-1);
        }

        public int miseAJourTransactionAttente(long daaId)
        {
            raz();
            try
            {
                if (cnx.collabEnCours == null)
                {
                    errmsg = "Aucun collaborateur en cours";
                }

                if (!string.IsNullOrEmpty(errmsg))
                {
                    // -1 is the failure value for both overloads.
                    return -1;
                }

                if (this.metierJSE == null)
                {
                    this.metierJSE = new BRIDATOMetierJSE(this.cnx);
                }

                return this.metierJSE.MiseAJourTransactionAttente(daaId);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la mise à jour des status";
                errmsgComplet = ex.Message;
                return -1;
            }
        }

        // Scellement

        public BRIDATORetourSignature[] scelleDocuments(bool brouillon, string reference)
        {
            raz();

            try
            {
                if (this.cnx.collabEnCours == null)
                {
                    errmsg = "Aucun collaborateur en cours";
                }

                // Sealing needs no signer, so only the collaborator and the documents are checked.
                if (this.jseFiles == null || this.jseFiles.Count() < 1)
                {
                    errmsg = "Impossible d'effectuer le scellement, le document sélectionné n'est pas conforme au format PDF.";
                }
                if (!string.IsNullOrEmpty(errmsg))
                {
                    return null;
                }

                if (this.metierJSE == null)
                {
                    this.metierJSE = new BRIDATOMetierJSE(this.cnx);
                }

                if(this.positionTampon == null)
                {
                    // Sealing defaults to page 1 rather than -1 as in signeDocuments.
                    this.positionTampon = new BRIDATOPositionTamponJSE(1, BRIDATOEnumPositionJSE.BAS_A_DROITE);
                }

                return this.metierJSE.ScelleDocuments(this.jseFiles.ToArray(), this.positionTampon, brouillon, reference);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors du scellement des documents";
                errmsgComplet = ex.Message;
                return null;
            }
        }

        public bool reinitialiseTokens()
        {
            raz();
            try
            {
                // Unlike supprimeTokens, no current collaborator is required here.
                if (this.metierJSE == null)
                {
                    this.metierJSE = new BRIDATOMetierJSE(this.cnx);
                }

                this.metierJSE.ReinitialiseTokens();
                return true;
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la réinitialisation des tokens";
                errmsgComplet = ex.Message;
                return false;
            }
        }

        public bool supprimeTokens(string officeId)
        {
            raz();

            try
            {
                if (cnx.collabEnCours == null)
                {
                    errmsg = "Aucun collaborateur en cours";
                }

                if(!string.IsNullOrEmpty(errmsg))
                {
                    return false;
                }

                if(this.metierJSE == null)
                {
                    this.metierJSE = new BRIDATOMetierJSE(this.cnx);
                }

                // Returns the service's own result, so false can also mean the call completed
                // without deleting anything; errmsg is then empty.
                return this.metierJSE.SupprimeTokens(officeId);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la suppression des tokens";
                errmsgComplet = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Both fields are reset together so a message never outlives the call that produced it.
        /// </summary>
        private void raz()
        {
            errmsg = "";
            errmsgComplet = "";
        }
    }
}
