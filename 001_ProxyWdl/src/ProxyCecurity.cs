using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using System;
using System.Collections.Generic;


namespace ProxyWdl
{
    /// <summary>
    /// Archives store documents with the electronic archiving service and fetches them back;
    /// documents to send are queued by ajouteDocumentCecurity and sent together by
    /// archiverDocuments.
    /// </summary>
    public class ProxyCecurity : ProxyMetier
    {
        #region Métier
        private BRIDATOMetierCecurity _metierCecurity;
        #endregion
        /// <summary>
        /// Le message d'erreur standard 
        /// </summary>
        public string errmsg = "";
        /// <summary>
        /// Le message d'erreur complet 
        /// </summary>
        public string errmsgComplet = "";
        /// <summary>
        /// Contient les documents Cecurity qui n'ont pas encore été traités 
        /// </summary>
        private List<BRIDATOMetierCecurity.BRIDATODocCecurity> _documentsCecurity;
        #region Constructeurs
        /// <summary>
        /// Initialise une nouvelle instance de la classe.
        /// </summary>
        /// <param name="proxyCnx">l'objet proxycnx nécessaire à la connexion.</param>
        public ProxyCecurity(ProxyCnx proxyCnx) : base(proxyCnx)
        {
            InitProxy();
        }

        /// <summary>
        /// Initialise une nouvelle instance de la classe.
        /// la connexion sera obtenu à partir des arguments 
        /// </summary>
        /// <param name="psUser">user base de données</param>
        /// <param name="psPass">mot de passe base de données</param>
        /// <param name="psServeur">serveur base de données</param>
        /// <param name="psBase">base de données</param>
        public ProxyCecurity(string psUser, string psPass, string psServeur, string psBase)
        {
            // On connection failure, _metierCecurity stays null and errmsg is set; the account
            // methods create it later if needed.
            if (!Connect(psUser, psPass, psServeur, psBase))
            {
                errmsg = "Connexion impossible";
                return;
            }

            InitProxy();
        }
        #endregion
        #region Fonctions privés
        private void InitProxy()
        {
            _metierCecurity = new BRIDATOMetierCecurity(cnx);
        }
        #endregion
        /// <summary>
        /// Retourne la dernière erreur encapsulé dans la classe métier 
        /// </summary>
        public string getDerniereErreur()
        {
            return _metierCecurity == null ? string.Empty : _metierCecurity.GetDerniereErreur();
        }

        /// <summary>
        /// Supprimer le compte de connexion Cecurity 
        /// </summary>
        /// <param name="soccode">Le code société que l'on va supprimer</param>
        /// <returns></returns>
        public bool supprimeCompteCecurity(string soccode)
        {
            errmsg = "";
            errmsgComplet = "";
            try
            {
                var soc = new BRIDATOMetierCabinet(cnx).RecupererCabinet(soccode);
                if (soc == null)
                {
                    errmsg = "aucun cabinet n'a été trouvé avec le code société";
                    return false;
                }
                if (_metierCecurity == null)
                    _metierCecurity = new BRIDATOMetierCecurity(cnx);

                _metierCecurity.SupprimeLienCecurity(soc);
                return true;
            }
            catch (Exception ex)
            {
                // The exception message comes first, followed by any message already set.
                errmsg = ex.Message + "\r\n" + errmsg;
                return false;
            }
        }

        /// <summary>
        /// Permet d'enregistrer le compte de connexion    
        /// </summary>
        /// <param name="compte">Le compte que l'on va enrgistrer</param>
        /// <param name="pass">Mode de passe associé</param>
        /// <param name="soccode">Le code société que l'on va enregistrer</param>
        /// <returns></returns>
        public bool enregistreCompteCecurity(string compte, string pass, string soccode)
        {
            errmsg = "";
            errmsgComplet = "";
            try
            {
                // Both checks run, so when both are empty the password message is the one kept.
                if (string.IsNullOrEmpty(compte))
                    errmsg = "un compte est obligatoire";
                if (string.IsNullOrEmpty(pass))
                    errmsg = "un mot de passe est obligatoire";
                if (!string.IsNullOrEmpty(errmsg))
                    return false;

                var soc = new BRIDATOMetierCabinet(cnx).RecupererCabinet(soccode);
                if (soc == null)
                {
                    errmsg = "aucun cabinet n'a été trouvé avec le code société";
                    return false;
                }
                if (_metierCecurity == null)
                    _metierCecurity = new BRIDATOMetierCecurity(cnx);

                _metierCecurity.EnregistreLienCecurity(compte, pass, soc);
                return true;
            }
            catch (Exception ex)
            {
                errmsg = ex.Message + "\r\n" + errmsg;
                return false;
            }
        }
        /// <summary>
        /// Permet de vérifié les accès de l'utilisateur pour le cecurity de la société connectée.
        /// </summary>
        /// <param name="soccode">Le code société que l'on va tester</param>
        /// <returns></returns>
        public bool isCompteCecurityAccessible(string soccode)
        {
            errmsg = "";
            errmsgComplet = "";
            try
            {
                var soc = new BRIDATOMetierCabinet(cnx).RecupererCabinet(soccode);
                if (soc == null)
                {
                    errmsg = "aucun cabinet n'a été trouvé avec le code société";
                    return false;
                }
                    
                if (_metierCecurity == null)
                    _metierCecurity = new BRIDATOMetierCecurity(cnx);

                _metierCecurity.VerifieCompte(soc);
                return true;
            }
            catch (Exception ex)
            {
                errmsg = ex.Message + errmsg;
                return false;
            }
        }

        public bool ajouteDocumentCecurity(long daaId)
        {

            errmsg = "";
            errmsgComplet = "";
            try
            {
                // A current address must be selected on the connection before documents are
                // queued.
                if (cnx.adresseEnCours == null)
                    errmsg = "Aucune adresse en cours";

                if (!string.IsNullOrEmpty(errmsg))
                    return false;

                BRIDATOMetierGed metierGed = new BRIDATOMetierGed(cnx);

                var ged = metierGed.RecupererDocument(daaId, new BRIDATOGedFiltre());
                if (ged == null)
                {
                    errmsg = "Le daaid ne correspond à aucun document";
                    return false;
                }

                // Follows the idVersionning chain until the id is 0, so the latest version is
                // queued even when an older daaId is given.
                while (ged.idVersionning != 0)//recupere la version la plus récente.
                {
                    ged = metierGed.RecupererDocument(ged.idVersionning, new BRIDATOGedFiltre());
                }

                // The file must exist locally before the document is queued; otherwise nothing is
                // added.
                var fichier = metierGed.recupereDocument(ged, false, false, true);
                if (!fichier.Exists)
                {
                    errmsg = "Impossible de récupérer le document dans la ged";
                    return false;
                }

                if (_documentsCecurity == null)
                    _documentsCecurity = new List<BRIDATOMetierCecurity.BRIDATODocCecurity>();

                //On remet l'extention à la fin du nom
                var nom = ged.oDocument.sNom + (string.IsNullOrEmpty( ged.oDocument.sType)? "" : "." + ged.oDocument.sType );

                _documentsCecurity.Add(new BRIDATOMetierCecurity.BRIDATODocCecurity(
                    nom,
                    fichier,
                    ged.idId,
                    ged.idArboged));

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
        /// Permet d'archivé les documents ajouté 
        /// </summary>
        public BRIDATOMetierCecurity.BRIDATORetourArchiveDoc[] archiverDocuments()
        {
            errmsg = "";
            errmsgComplet = "";
            try
            {
                if (cnx.adresseEnCours == null)
                    errmsg = "aucune adresse en cours";
                if (!string.IsNullOrEmpty(errmsg))
                    return null;

                // The queue is cleared only after ArchiveDocuments returns; if it throws, the
                // queued documents stay for another attempt.
                var retour= _metierCecurity.ArchiveDocuments(_documentsCecurity);

                _documentsCecurity.Clear();

                return retour;
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de l'archivage du document";
                errmsgComplet = ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Permet de visualiser une archive 
        /// </summary>
        /// <param name="daaid">Le daaid du document signé</param>
        /// <param name="typeDoc">Le type de document que l'on souhaite visualiser</param>
        /// <returns>Le path complet pour le document téléchargé</returns>
        public string recupereDocument(long daaid, int typeDoc)
        {
            errmsg = "";
            errmsgComplet = "";
            try
            {
                if (cnx.adresseEnCours == null)
                    errmsg = "aucune adresse en cours";

                if (!string.IsNullOrEmpty(errmsg))
                    return "";

                BRIDATOMetierGed metierGed = new BRIDATOMetierGed(cnx);

                var ged = metierGed.RecupererDocument(daaid, new BRIDATOGedFiltre());
                if (ged == null)
                {
                    errmsg = "le daaid ne correspond à aucun document";
                    return "";
                }
                // As when queuing, the latest version of the document is fetched, not necessarily
                // the one named by daaid.
                while (ged.idVersionning != 0)//recupere la version la plus récente.
                {
                    ged = metierGed.RecupererDocument(ged.idVersionning, new BRIDATOGedFiltre());
                }

                if (_metierCecurity == null)
                    _metierCecurity = new BRIDATOMetierCecurity(cnx);

                // typeDoc is cast without a range check to the download type enum.
                return _metierCecurity.RecupereUneArchive(ged, (BRIDATOMetierCecurity.TypeTelechargeDocument)typeDoc).FullName;
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la visualisation du document";
                errmsgComplet = ex.Message;
                return "";
            }
        }

        /// <summary>
        /// Permet de visualiser une archive 
        /// </summary>
        /// <param name="cecurityID">Le cecurityID du document signé</param>
        /// <param name="typeDoc">Le type de document que l'on souhaite visualiser</param>
        /// <returns>Le path complet pour le document téléchargé</returns>
        public string recupereDocument(string cecurityID, int typeDoc)
        {
            errmsg = "";
            errmsgComplet = "";
            try
            {
                if (cnx.adresseEnCours == null)
                    errmsg = "aucune adresse en cours";
                // When both checks fail, the missing-identifier message is the one kept.
                if (string.IsNullOrEmpty(cecurityID))
                    errmsg = "aucun identifiant cecurity";

                if (!string.IsNullOrEmpty(errmsg))
                    return "";

                if (_metierCecurity == null)
                    _metierCecurity = new BRIDATOMetierCecurity(cnx);

                return _metierCecurity.RecupereUneArchive(cecurityID, (BRIDATOMetierCecurity.TypeTelechargeDocument)typeDoc).FullName;
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la visualisation du document";
                errmsgComplet = ex.Message;
                return "";
            }
        }
    }
}
