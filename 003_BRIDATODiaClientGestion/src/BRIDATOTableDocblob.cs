using System;
using System.Collections.Generic;
using System.IO;
using BRIDATO.Log;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Stores each file's documents in its own table named docblob_{idAdr}; a DOCBLOB_BLOB value
    /// holds either the content or, when the document is stored elsewhere, the code of that
    /// location.
    /// </summary>
    internal class BRIDATOTableDocblob : BRIDATOTable<BRIDATOEnrDocblob>
    {
        /// <summary>
        /// Valeur permettant de savoir si les rubriques de contrôle ont étés ajoutées. Pour éviter les problèmes de migration
        /// </summary>
        private bool? _rubriquesControleExiste = null;

        /// <summary>
        /// Création d'une table Adresse_Document (Gestion documentaire) avec les paramètres passés en paramétre 
        /// </summary>
        /// <param name="bddcnx">Adresse de la base de données</param>
        public BRIDATOTableDocblob(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        /// <summary>
        /// Création d'une table Adresse_Document (Gestion documentaire) avec les paramètres passés en paramétre 
        /// </summary>
        /// <param name="bddcnx">Adresse de la base de données</param>
        /// <param name="barchive">true = c’est la table archive</param>
        internal BRIDATOTableDocblob(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        /// <summary>
        /// Retourne le type enregistrement
        /// </summary>
        /// <returns></returns>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrDocblob);
        }

        /// <summary>
        /// Recupère la valeur indiquant si l'on est sur la base principale de Diadème
        /// </summary>
        public bool EstBasePrincipale
        {
            get
            {
                // The main database is the one reached neither through the remote blob server nor
                // for a location in progress; every routing decision below depends on this.
                return !EstServeurDBlob && string.IsNullOrEmpty(CodeDelocEnCours);
            }
        }

        /// <summary>
        /// Recupère ou définie si le serveur d'accès aux Blobs sur lequel la connexion est ouverte est le serveur distant
        /// </summary>
        public bool EstServeurDBlob { get; set; } = false;

        /// <summary>
        /// Récupère ou définie la localisation des blob pour l'adresse sur laquelle sont effectuées les actions
        /// </summary>
        public string CodeDelocEnCours { get; set; }

        /// <summary>
        /// Récupère la valeur indiquant si les rubriques de contrôle existent.
        /// </summary>
        public bool RubriquesControleExiste
        {
            get
            {
                // Checked once and cached for the life of the instance, so the four columns must
                // all exist for the control updates to run; a migration adding them later is seen
                // only by a new instance.
                if (!this._rubriquesControleExiste.HasValue)
                {
                    var tblDoc = new BRIDATOTableDoc_arbo_adr(cnx);
                    var tblEmail = new BRIDATOTableEmail_log(cnx);
                    this._rubriquesControleExiste = tblDoc.isRubriqueExiste("DAA_CONTROLE") 
                        && tblDoc.isRubriqueExiste("DAA_CONTROLE_LOCALISATION")
                        && tblEmail.isRubriqueExiste("EML_CONTROLE")
                        && tblEmail.isRubriqueExiste("EML_CONTROLE_LOCALISATION");
                }
                return this._rubriquesControleExiste.Value;
            }
        }

        /// <summary>
        /// Récupère le serveur distant ou est stocké le blop des document
        /// </summary>
        private string ServeurDBlob
        {
            get
            {
                IACDConnexionDia _connexion = this.cnx as IACDConnexionDia;
                // Mobile connections never use the remote blob server, even when the parameter is
                // set.
                if (_connexion != null && !_connexion.estUnNomade)
                {
                    // Récupérer la localisation du serveur distant
                    string delocalisation = _connexion.parametres.getParam("DIVERS", "SERVEUR_DBLOB", false);
                    if (!string.IsNullOrEmpty(delocalisation))
                        return delocalisation;
                }

                // Null means no remote blob server, and all operations then work on the local
                // docblob tables.
                return null;
            }
        }

        #region Méthodes pour gérer les blobs

        private struct StrDelocMysql
        {
            private string sServeur;
            private string sBase;
            private string sUser;
            private string sPass;
        }

        /// <summary>
        /// Récupère un blop "classique" d'intégration GED à partir de la table des blobs
        /// </summary>
        /// <param name="daa">Enregistrement du fichier</param>
        /// <param name="fichierResultat">Fichier ou sera enregistré le blob</param>
        /// <param name="dechiffrer">Indique si le blob doit être déchiffré</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        /// <returns>Chemin du fichier récupéré</returns>
        internal FileInfo RecupererBlob(BRIDATOEnrDoc_arbo_adr daa, FileInfo fichierResultat, bool dechiffrer = true)
        {
            return this.RecupererBlob(daa.idAdr, daa.idDocblob, fichierResultat, dechiffrer);
        }

        /// <summary>
        /// Récupère un blob "classique" d'intégration GED à partir de la table des blobs
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocblob">Identifiant du blob</param>
        /// <param name="fichierResultat">Fichier ou sera enregistré le blob</param>
        /// <param name="dechiffrer">Indique si le blob doit être déchiffré</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        /// <returns>Chemin du fichier récupéré</returns>
        internal FileInfo RecupererBlob(long idAdr, long idDocblob, FileInfo fichierResultat, bool dechiffrer = true)
        {
            // prepareblob points the schema at the file's own table; the name is put back to
            // "docblob" afterwards so later calls on this instance do not act on the wrong file.
            this.prepareblob(string.Format("docblob_{0}", idAdr));
            if (dechiffrer)
            {
                this.getBlobToFileDecrypDezip(idDocblob, "DOCBLOB_BLOB", fichierResultat);
            }
            else
            {
                this.getBlobToFile(idDocblob, "DOCBLOB_BLOB", fichierResultat);
            }
            // Not reached if the read throws, so the table name can stay on docblob_{idAdr} after
            // a failure.
            this.shema._sNomTable = "docblob";
            return fichierResultat;

        }

        /// <summary>
        /// Ajout d'un blob dans la table "classique" des BLOBS
        /// </summary>
        /// <param name="daa">Fichier pour lequel ajouter le blob</param>
        /// <param name="fichierSource">Emplacement du fichier à enregistrer</param>
        /// <param name="chiffrer">Valeur indiquant si le document doit être crypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        internal void AjouterBlob(BRIDATOEnrDoc_arbo_adr daa, FileInfo fichierSource, bool chiffrer = true)
        {
            this.AjouterBlob(daa.idAdr, daa.idDocblob, fichierSource, chiffrer);
        }

        /// <summary>
        /// Ajout d'un blob dans la table "classique" des BLOBS
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocblob">Identifiant du fichier ou seront ajouté le blob</param>
        /// <param name="fichierSource">Emplacement du fichier à enregistrer</param>
        /// <param name="chiffrer">Valeur indiquant si le document doit être crypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        internal void AjouterBlob(long idAdr, long idDocblob, FileInfo fichierSource, bool chiffrer = true)
        {
            using (FileStream streamFichier = fichierSource.OpenRead())
            {
                this.AjouterBlob(idAdr, idDocblob, streamFichier, chiffrer);
            }
        }

        /// <summary>
        /// Ajout d'un blob dans la table "classique" des BLOBS
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocblob">Identifiant du fichier ou seront ajouté le blob</param>
        /// <param name="stream">Flux du contenu du document</param>
        /// <param name="chiffrer">Valeur indiquant si le document doit être crypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        internal void AjouterBlob(long idAdr, long idDocblob, Stream stream, bool chiffrer = true)
        {
            BRIDATOLog.Log(BRIDATOEnumLogMetier.Information, BRIDATOEnumLogClasse.WebServiceDossier, string.Format("Ajout du blob GED - Adr_id {0} identifiant {1}", idAdr, idDocblob));

            // Refuses content larger than the MySQL max_allowed_packet, which a single insert
            // cannot exceed; for example 16777216 bytes is shown as 16.00 Mo. A value of 0
            // disables the check.
            long tommax = Convert.ToInt64(((BRIDATOBddMySQLCnx)this.cnx).getVariable("max_allowed_packet"));
            if (tommax > 0 && tommax < stream.Length)
                throw new BRIDATOException(string.Format("La taille du fichier est supérieure à la taille maximale autorisée ({0:0.00} Mo).", (tommax / Math.Pow(1024, 2))));

            this.prepareblob(string.Format("docblob_{0}", idAdr));
            if (chiffrer)
            {
                this.addFilecrypziptoblob(idDocblob, "DOCBLOB_BLOB", stream);
            }
            else
            {
                this.addBlob(idDocblob, "DOCBLOB_BLOB", stream);
            }
            this.shema._sNomTable = "docblob";
        }

        /// <summary>
        /// Modifie un blob dans la table "classique" des BLOBS
        /// </summary>
        /// <param name="daa">Fichier ou le blob doit être modifié</param>
        /// <param name="fichierSource">Emplacement du fichier à enregistrer</param>
        /// <param name="chiffrer">Valeur indiquant si le document doit être crypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        internal void ModifierBlob(BRIDATOEnrDoc_arbo_adr daa, FileInfo fichierSource, bool chiffrer = true)
        {
            this.ModifierBlob(daa.idAdr, daa.idDocblob, fichierSource, chiffrer);
        }

        /// <summary>
        /// Modifie un blob dans la table "classique" des BLOBS
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocblob">Identifiant du fichier ou sera modifié le blob</param>
        /// <param name="fichierSource">Emplacement du fichier à enregistrer</param>
        /// <param name="chiffrer">Valeur indiquant si le document doit être crypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        internal void ModifierBlob(long idAdr, long idDocblob, FileInfo fichierSource, bool chiffrer = true)
        {
            using (FileStream streamFichier = fichierSource.OpenRead())
            {
                this.ModifierBlob(idAdr, idDocblob, streamFichier, chiffrer);
            }
        }

        /// <summary>
        /// Modifie un blob dans la table "classique" des BLOBS
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocblob">Identifiant du fichier ou sera modifié le blob</param>
        /// <param name="stream">Flux du contenu du document</param>
        /// <param name="chiffrer">Valeur indiquant si le document doit être crypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        internal void ModifierBlob(long idAdr, long idDocblob, Stream stream, bool chiffrer = true)
        {
            BRIDATOLog.Log(BRIDATOEnumLogMetier.Information, BRIDATOEnumLogClasse.WebServiceDossier, string.Format("Mis à jour du blob GED - Adr_id {0} identifiant {1}", idAdr, idDocblob));

            // Same packet size limit as for an insert, since the whole content is sent in one
            // statement.
            long tommax = Convert.ToInt64(((BRIDATOBddMySQLCnx)this.cnx).getVariable("max_allowed_packet"));
            if (tommax > 0 && tommax < stream.Length)
                throw new BRIDATOException(string.Format("La taille du fichier est supérieure à la taille maximale autorisée ({0:0.00} Mo).", (tommax / Math.Pow(1024, 2))));

            this.prepareblob(string.Format("docblob_{0}", idAdr));
            if (chiffrer)
            {
                this.setFilecrypziptoblob(idDocblob, "DOCBLOB_BLOB", stream);
            }
            else
            {
                this.setBlob(idDocblob, "DOCBLOB_BLOB", stream);
            }
            this.shema._sNomTable = "docblob";
        }

        /// <summary>
        /// Supprime le blob de la table de GED classique
        /// </summary>
        /// <param name="daa">Enregistrement ayant le blob à supprimer</param>
        /// <returns>Valeur indiquant si la suppression à réussi</returns>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        internal bool SupprimerBlob(BRIDATOEnrDoc_arbo_adr daa)
        {
            return this.SupprimerBlob(daa.idDocblob, daa.idAdr);
        }

        /// <summary>
        /// Supprime le blob de la table de GED classique
        /// </summary>
        /// <param name="idDocblob">Identifiant du blob</param>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <returns>Valeur indiquant si la suppression à réussi</returns>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        internal bool SupprimerBlob(long idDocblob, long idAdr)
        {
            BRIDATOLog.Log(BRIDATOEnumLogMetier.Information, BRIDATOEnumLogClasse.WebServiceDossier, string.Format("Suppression du Blob Adr_id{0} identifiant {1}", idAdr, idDocblob));
            this.prepareblob(string.Format("docblob_{0}", idAdr));
            // Always returns true; a failure shows up only as an exception.
            this.delBlob(idDocblob);
            this.shema._sNomTable = "docblob";
            return true;
        }

        #endregion

        #region Méthodes pour gérer la bascule

        /// <summary>
        /// Récupération d'un Document scanné ou Document Office+PDF à partir de la base de données via les blobs. Le document est sauvegardé à l'emplacement indiqué en paramètre.
        /// </summary>
        /// <param name="daa">Enregistrement du fichier</param>
        /// <param name="fichierResultat">Fichier ou sera enregistré le blob</param>
        /// <param name="decrypte">Valeur indiquant si le fichier doit être décrypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        /// <returns>Chemin du fichier récupéré</returns>
        public FileInfo RecupererDocumentGed(BRIDATOEnrDoc_arbo_adr daa, FileInfo fichierResultat, bool decrypte = true)
        {
            return this.RecupererDocumentGed(daa.idAdr, daa.idDocblob, fichierResultat, decrypte);
        }

        /// <summary>
        /// Récupération d'un Document scanné ou Document Office+PDF à partir de la base de données via les blobs. Le document est sauvegardé à l'emplacement indiqué en paramètre.
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocblob">Identifiant du blob</param>
        /// <param name="fichierResultat">Fichier ou sera enregistré le blob</param>
        /// <param name="decrypte">Valeur indiquant si le fichier doit être décrypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        /// <returns>Chemin du fichier récupéré</returns>
        public FileInfo RecupererDocumentGed(long idAdr, long idDocblob, FileInfo fichierResultat, bool decrypte = true)
        {
            string strCodeDeloc = string.Empty;
            try
            {
                // On the main database with a remote blob server, that server both returns the
                // content and tells which external location, if any, holds it.
                if (EstBasePrincipale && !string.IsNullOrEmpty(ServeurDBlob))
                {
                    BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed((IACDConnexionDia)this.cnx, ServeurDBlob);
                    moteurGed.RecupererDocumentGed(idAdr, idDocblob, fichierResultat, decrypte);
                    strCodeDeloc = moteurGed.CodeDeloc;
                }
                else
                {
                    // Vérifier si le blob peut être "externe"
                    this.prepareblob(string.Format("docblob_{0}", idAdr));
                    // An empty code means the content is in the blob column itself; a non-empty
                    // code means the column only names the external location.
                    strCodeDeloc = this.getCodeDeloc(idDocblob, "DOCBLOB_BLOB");
                    if (string.IsNullOrEmpty(strCodeDeloc))
                    {
                        this.RecupererBlob(idAdr, idDocblob, fichierResultat, decrypte);
                    }
                    // Away from the main database, only the location code is recorded for the
                    // caller, which must then fetch the content from that location itself.
                    if (!this.EstBasePrincipale)
                    {
                        this.CodeDelocEnCours = strCodeDeloc;
                        return fichierResultat;
                    }
                }
                if (!string.IsNullOrEmpty(strCodeDeloc))
                {
                    BRIDATOTableLocalisation tblLocalisations = new BRIDATOTableLocalisation(this.cnx);
                    // An unknown location code is an error rather than an empty result.
                    BRIDATOEnrLocalisation delocalisation = tblLocalisations.RecupererLocalisation(strCodeDeloc) ?? throw new BRIDATOException("La localisation " + strCodeDeloc + " n'existe pas");
                    if (delocalisation != null)
                    {
                        BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed(delocalisation);
                        fichierResultat = moteurGed.RecupererDocumentGed(idAdr, idDocblob, fichierResultat, decrypte);
                    }
                }

                // Mettre à jour la table si elle existe
                if (this.RubriquesControleExiste)
                {
                    fichierResultat.Refresh();
                    // The control date records when the file was last read successfully; a missing
                    // file gets the fixed far-future value used as the failure marker.
                    string controle = fichierResultat.Exists ? BRIDATODate.DateTimeVersDateChaine(DateTime.Now, BRIDATODate.Format.DateHeure) : "209931122359";
                    using (ACDSQL sql = new ACDSQL(this.cnx))
                    {
                        // Setting DAA_TIMESTP_PSYNC to itself keeps the column from taking the
                        // current time automatically on update, so a read does not count as a
                        // change to synchronise.
                        sql.ExecClose(string.Format("UPDATE DOC_ARBO_ADR SET DAA_TIMESTP_PSYNC=DAA_TIMESTP_PSYNC,DAA_CONTROLE={0},DAA_CONTROLE_LOCALISATION={1} WHERE ADR_ID={2} AND DOCBLOB_ID={3}", 
                            outilSQL.Quote(controle), outilSQL.Quote(strCodeDeloc), idAdr, idDocblob));
                        sql.ExecClose(string.Format("UPDATE EMAIL_LOG SET EML_TIMESTP_PSYNC=EML_TIMESTP_PSYNC,EML_CONTROLE={0},EML_CONTROLE_LOCALISATION={1} WHERE ADR_ID={2} AND DOCBLOB_ID={3}",
                            outilSQL.Quote(controle), outilSQL.Quote(strCodeDeloc), idAdr, idDocblob));
                    }
                }
            }
            catch (Exception)
            {
                // On failure the failure marker is written on a best-effort basis; any error while
                // writing it is ignored and the original exception is rethrown.
                try 
                {
                    // Mettre à jour la table si elle existe
                    if (this.RubriquesControleExiste)
                    {
                        string controle = "209931122359";
                        using (ACDSQL sql = new ACDSQL(this.cnx))
                        {
                            sql.ExecClose(string.Format("UPDATE DOC_ARBO_ADR SET DAA_TIMESTP_PSYNC=DAA_TIMESTP_PSYNC,DAA_CONTROLE={0},DAA_CONTROLE_LOCALISATION={1} WHERE ADR_ID={2} AND DOCBLOB_ID={3}", 
                                outilSQL.Quote(controle), outilSQL.Quote(strCodeDeloc), idAdr, idDocblob));
                            sql.ExecClose(string.Format("UPDATE EMAIL_LOG SET EML_TIMESTP_PSYNC=EML_TIMESTP_PSYNC,EML_CONTROLE={0},EML_CONTROLE_LOCALISATION={1} WHERE ADR_ID={2} AND DOCBLOB_ID={3}", 
                                outilSQL.Quote(controle), outilSQL.Quote(strCodeDeloc), idAdr, idDocblob));
                        }
                    }
                }
                catch { }; throw;
            }
            return fichierResultat;
        }

        /// <summary>
        /// Récupération d'un email retrouvé à partir de l'identifiant de l'adresse et de l'identifiant du blob
        /// </summary>
        /// <param name="idAdresse">Identifiant de l'adresse</param>
        /// <param name="idEmailBlob">Identifiant du blob de l'email</param>
        /// <param name="fichierResultat">File info du fichier où il faut sauvegarder les données</param>
        /// <param name="decrypte">Valeur indiquant si le fichier doit être décrypté</param>
        /// <returns>File info du résultat</returns>
        public FileInfo RecupererBlobEmail(long idAdresse, long idEmailBlob, FileInfo fichierResultat, bool decrypte = true)
        {
            // Emails are stored in the same docblob tables and are read the same way as documents.
            return this.RecupererDocumentGed(idAdresse, idEmailBlob, fichierResultat, decrypte);
        }

        /// <summary>
        /// Enregistre un document scanné ou un document "office + PDF" dans la base de données en tant que blob.
        /// </summary>
        /// <param name="daa">Enregistrement du fichier à ajouter</param>
        /// <param name="file">Fichier à ajouter</param>
        /// <param name="codeDeloc">Code de la localisation externe dans laquelle le document est stocké (vide si en Blob)</param>
        /// <param name="crypte">Valeur indiquant si le document doit être crypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        public void AjouterDocumentGed(BRIDATOEnrDoc_arbo_adr daa, FileInfo file, string codeDeloc = "", bool crypte = true)
        {
            this.AjouterDocumentGed(daa.idAdr, daa.idDocblob, file, codeDeloc, crypte);
        }

        /// <summary>
        /// Enregistre un document scanné ou un document "office + PDF" dans la base de données en tant que blob.
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocblob">Identifiant du fichier ou seront ajouté le blob</param>
        /// <param name="file">Fichier à ajouter</param>
        /// <param name="codeDeloc">Code de la localisation externe dans laquelle le document est stocké (vide si en Blob)</param>
        /// <param name="crypte">Valeur indiquant si le document doit être crypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        public void AjouterDocumentGed(long idAdr, long idDocblob, FileInfo file, string codeDeloc = "", bool crypte = true)
        {
            using (FileStream streamFichier = file.OpenRead())
            {
                this.AjouterDocumentGed(idAdr, idDocblob, streamFichier, codeDeloc, crypte);
            }
        }
        /// <summary>
        /// Enregistre un document scanné ou un document "office + PDF" dans la base de données en tant que blob.
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocblob">Identifiant du fichier ou seront ajouté le blob</param>
        /// <param name="stream">Flux du contenu du document</param>
        /// <param name="codeDeloc">Code de la localisation externe dans laquelle le document est stocké (vide si en Blob)</param>
        /// <param name="crypte">Valeur indiquant si le document doit être crypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        public void AjouterDocumentGed(long idAdr, long idDocblob, Stream stream, string codeDeloc = "", bool crypte = true)
        {
            // The content goes first to the external location, then the remote server records the
            // location code; on the main database with a remote server, nothing is written to the
            // local table.
            if (this.EstBasePrincipale)
            {
                if (!string.IsNullOrEmpty(codeDeloc))
                {
                    BRIDATOTableLocalisation tblLocalisations = new BRIDATOTableLocalisation(this.cnx);
                    BRIDATOEnrLocalisation delocalisation = tblLocalisations.RecupererLocalisation(codeDeloc) ?? throw new BRIDATOException("La localisation " + codeDeloc + " n'existe pas");
                    if (delocalisation != null)
                    {
                        BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed(delocalisation);
                        moteurGed.AjouterDocumentGed(idAdr, idDocblob, stream, crypte);
                        codeDeloc = delocalisation.sCode;
                    }
                }

                // Utilisation du serveur distant
                if (!string.IsNullOrEmpty(ServeurDBlob))
                {
                    BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed((IACDConnexionDia)this.cnx, ServeurDBlob);
                    moteurGed.CodeDeloc = codeDeloc;
                    moteurGed.AjouterDocumentGed(idAdr, idDocblob, stream, crypte);
                    return;
                }
            }
            else
            {
                // Si le serveur de Blob distant actif et que nous somme sur l'accès Blob distant alors utiliser la délocalisation en cours
                if (EstServeurDBlob)
                {
                    // On the remote blob server side, the location chosen by the main database
                    // replaces the one passed in.
                    codeDeloc = this.CodeDelocEnCours;
                }
            }

            if (string.IsNullOrEmpty(codeDeloc))
            {
                this.AjouterBlob(idAdr, idDocblob, stream, crypte);
            }
            else
            {
                // Mettre en place l'enregistrement
                BRIDATOEnrDocblob enreg = new BRIDATOEnrDocblob() { idId = idDocblob, sCodeDeloc = codeDeloc };
                this.prepareblob(string.Format("docblob_{0}", idAdr));
                base.SauvegardeEnregistrement(enreg);
                this.shema._sNomTable = "docblob";
            }
        }


        /// <summary>
        /// Modifie un document scanné ou un document "office + PDF" à partir de la base de données
        /// </summary>
        /// <param name="daa">Enregistrement du fichier à modifier</param>
        /// <param name="file">Fichier avec les données à enregistrer</param>
        /// <param name="crypte">Valeur indiquant si le document doit être crypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        public void ModifierDocumentGed(BRIDATOEnrDoc_arbo_adr daa, FileInfo file, bool crypte = true)
        {
            this.ModifierDocumentGed(daa.idAdr, daa.idDocblob, file, crypte);
        }

        /// <summary>
        /// Modifie un document scanné ou un document "office + PDF" à partir de la base de données
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocblob">Identifiant du fichier ou sera modifié le blob</param>
        /// <param name="file">Fichier avec les données à enregistrer</param>
        /// <param name="crypte">Valeur indiquant si le document doit être crypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        public void ModifierDocumentGed(long idAdr, long idDocblob, FileInfo file, bool crypte = true)
        {
            using (FileStream streamFichier = file.OpenRead())
            {
                this.ModifierDocumentGed(idAdr, idDocblob, streamFichier, crypte);
            }
        }

        /// <summary>
        /// Modifie un document scanné ou un document "office + PDF" à partir de la base de données
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocblob">Identifiant du fichier ou sera modifié le blob</param>
        /// <param name="stream">Flux du contenu du document</param>
        /// <param name="crypte">Valeur indiquant si le document doit être crypté</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        public void ModifierDocumentGed(long idAdr, long idDocblob, Stream stream, bool crypte = true)
        {
            string strCodeDeloc;
            // The location code comes from the same place as on reading: the remote server or the
            // file's own table.
            if (this.EstBasePrincipale && !string.IsNullOrEmpty(ServeurDBlob))
            {
                BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed((IACDConnexionDia)this.cnx, ServeurDBlob);
                moteurGed.ModifierDocumentGed(idAdr, idDocblob, stream, crypte);
                strCodeDeloc = moteurGed.CodeDeloc;
            }
            else
            {
                // Rechercher l'emplacement des blobs de la fiche (valeur par défaut).
                this.prepareblob(string.Format("docblob_{0}", idAdr));
                strCodeDeloc = this.getCodeDeloc(idDocblob, "DOCBLOB_BLOB");
                if (string.IsNullOrEmpty(strCodeDeloc))
                {
                    this.ModifierBlob(idAdr, idDocblob, stream, crypte);
                }
                // Away from the main database only the location code is returned, and the
                // timestamps below are left untouched.
                if (!EstBasePrincipale)
                {
                    this.CodeDelocEnCours = strCodeDeloc;
                    return;
                }
            }
            if (!string.IsNullOrEmpty(strCodeDeloc))
            {
                BRIDATOTableLocalisation tblLocalisations = new BRIDATOTableLocalisation(this.cnx);
                BRIDATOEnrLocalisation delocalisation = tblLocalisations.RecupererLocalisation(strCodeDeloc) ?? throw new BRIDATOException("La localisation " + strCodeDeloc + " n'existe pas");

                BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed(delocalisation);
                moteurGed.ModifierDocumentGed(idAdr, idDocblob, stream, crypte);
            }

            // Mettre à jour les timestamps et enlever l'état du contrôle
            using (ACDSQL sql = new ACDSQL(this.cnx))
            {
                // A modification sets the sync timestamp to now, unlike a read, and clears the
                // control date so the document is checked again.
                sql.ExecClose(string.Format("UPDATE DOC_ARBO_ADR SET DAA_TIMESTP_PSYNC=now() WHERE ADR_ID={0} AND DOCBLOB_ID={1}", idAdr, idDocblob));
                if (this.RubriquesControleExiste)
                {
                    sql.ExecClose(string.Format("UPDATE DOC_ARBO_ADR SET DAA_CONTROLE='' WHERE ADR_ID={0} AND DOCBLOB_ID={1}", idAdr, idDocblob));
                    sql.ExecClose(string.Format("UPDATE EMAIL_LOG SET EML_CONTROLE='' WHERE ADR_ID={0} AND DOCBLOB_ID={1}", idAdr, idDocblob));
                }
            }
        }

        /// <summary>
        /// Supprimer un document scanné ou un document "office + PDF" à partir de la base de données
        /// </summary>
        /// <param name="daa">Enregistrement du fichier à supprimer</param>
        /// <returns>Valeur indiquant si la suppression à réussi</returns>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        public bool SupprimerDocumentGed(BRIDATOEnrDoc_arbo_adr daa)
        {
            return this.SupprimerDocumentGed(daa.idAdr, daa.idDocblob);
        }

        /// <summary>
        /// Supprimer un document scanné ou un document "office + PDF" à partir de la base de données
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocblob">Identifiant du fichier à supprimer</param>
        /// <returns>Valeur indiquant si la suppression à réussi</returns>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        public bool SupprimerDocumentGed(long idAdr, long idDocblob)
        {
            string strCodeDeloc;
            BRIDATOMoteurStockageGed moteurGed = null;
            if (this.EstBasePrincipale && !string.IsNullOrEmpty(ServeurDBlob))
            {
                moteurGed = new BRIDATOMoteurStockageGed((IACDConnexionDia)this.cnx, ServeurDBlob);
                // If the remote server refuses, nothing external is touched and false is returned.
                if (!moteurGed.SupprimerDocumentGed(idAdr, idDocblob))
                    return false;
                strCodeDeloc = moteurGed.CodeDeloc;
            }
            else
            {
                // Rechercher l'emplacement des blobs de la fiche (valeur par défaut).
                this.prepareblob(string.Format("docblob_{0}", idAdr));
                strCodeDeloc = this.getCodeDeloc(idDocblob, "DOCBLOB_BLOB");
                if (string.IsNullOrEmpty(strCodeDeloc))
                {
                    // Content held in the table itself: deleting the row is all there is to do.
                    return this.SupprimerBlob(idDocblob, idAdr);
                }
                if (!EstBasePrincipale)
                {
                    this.CodeDelocEnCours = strCodeDeloc;
                    return true;
                }
            }
            if (!string.IsNullOrEmpty(strCodeDeloc))
            {
                BRIDATOTableLocalisation tblLocalisations = new BRIDATOTableLocalisation(this.cnx);
                BRIDATOEnrLocalisation delocalisation = tblLocalisations.RecupererLocalisation(strCodeDeloc) ?? throw new BRIDATOException("La localisation " + strCodeDeloc + " n'existe pas");

                BRIDATOMoteurStockageGed moteurGed2 = new BRIDATOMoteurStockageGed(delocalisation);
                bool resultat = moteurGed2.SupprimerDocumentGed(idAdr, idDocblob);
                // The row holding the location code is deleted only after the external copy has
                // been removed, so a failed external deletion leaves the reference in place.
                if (resultat)
                {
                    // Supprimer l'enregistrement du Blob
                    if (moteurGed == null)
                        resultat = this.SupprimerBlob(idDocblob, idAdr);
                    else
                        resultat = moteurGed.SupprimerBlobGed(idAdr, idDocblob);
                }
                return resultat;
            }
            return true;
        }

        /// <summary>
        /// Méthode permettant de changer la délocalisation des blobs d'un document GED
        /// </summary>
        /// <param name="daa">Enregistrement du fichier à supprimer</param>
        /// <param name="codeNouvelleDeloc">Code de la nouvelle délocalisation</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        public void ChangerDelocalisation(BRIDATOEnrDoc_arbo_adr daa, string codeNouvelleDeloc)
        {
            this.ChangerDelocalisation(daa.idAdr, daa.idDocblob, codeNouvelleDeloc);
        }

        /// <summary>
        /// Méthode permettant de changer la délocalisation des blobs d'un document GED
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocblob">Identifiant du fichier à modifier</param>
        /// <param name="codeNouvelleDeloc">Code de la nouvelle délocalisation</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        public void ChangerDelocalisation(long idAdr, long idDocblob, string codeNouvelleDeloc)
        {
            // Null and empty both mean moving the content back into the blob column.
            if (codeNouvelleDeloc == null)
            {
                codeNouvelleDeloc = string.Empty;
            }

            string strCodeDeloc = this.CodeDelocEnCours;
            FileInfo fichierTemp = null;
            BRIDATOEnrLocalisation delocAncienne = null;
            BRIDATOEnrLocalisation delocNouvelle = null;
            try
            {
                if (this.EstBasePrincipale)
                {
                    strCodeDeloc = this.RecupererCodeDelocalisation(idAdr, idDocblob);
                    // Codes are compared without regard to case, and codes are saved in upper
                    // case, so "abc" and "ABC" count as the same location.
                    if (string.Equals(strCodeDeloc, codeNouvelleDeloc, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return;
                    }

                    // Récupérer le moteur de stockage
                    BRIDATOTableLocalisation tblLocalisations = new BRIDATOTableLocalisation(this.cnx);
                    if (!string.IsNullOrEmpty(strCodeDeloc))
                    {
                        delocAncienne = tblLocalisations.RecupererLocalisation(strCodeDeloc) ?? throw new BRIDATOException("La localisation " + strCodeDeloc + " n'existe pas");
                    }
                    if (!string.IsNullOrEmpty(codeNouvelleDeloc))
                    {
                        delocNouvelle = tblLocalisations.RecupererLocalisation(codeNouvelleDeloc) ?? throw new BRIDATOException("La localisation " + codeNouvelleDeloc + " n'existe pas");
                    }

                    // Récupérer le fichier
                    fichierTemp = BRIDATOFile.getFichierTemporaire();
                    // The content is read without decryption and rewritten without encryption, so
                    // it keeps its stored form through the move.
                    this.RecupererDocumentGed(idAdr, idDocblob, fichierTemp, false);
                    if (!fichierTemp.Exists)
                    {
                        throw new BRIDATOException("Le document n'a pas été trouvé.");
                    }

                    // Ajouter le blob à l'extérieure
                    if (delocNouvelle != null)
                    {
                        BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed(delocNouvelle);
                        using (FileStream stream = fichierTemp.OpenRead())
                        {
                            // The new location receives a copy before the reference changes, so a
                            // failure here leaves the document readable from its old place.
                            moteurGed.AjouterDocumentGed(idAdr, idDocblob, stream, false);
                        }
                    }
                }

                // Mettre à jour la table
                if (this.EstBasePrincipale && !string.IsNullOrEmpty(ServeurDBlob))
                {
                    BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed((IACDConnexionDia)this.cnx, ServeurDBlob);
                    moteurGed.CodeDeloc = strCodeDeloc;
                    moteurGed.ChangerDelocalisation(idAdr, idDocblob, codeNouvelleDeloc);
                }
                else
                {
                    // The blob column is overwritten with the new code; an empty code makes the
                    // row an in-table blob again, which ModifierDocumentGed then fills.
                    this.ExecuteCommandSQL(string.Format("UPDATE DOCBLOB_{0} SET DOCBLOB_BLOB={1} WHERE DOCBLOB_ID={2}", idAdr, outilSQL.Quote(codeNouvelleDeloc.ToUpper()), idDocblob));
                }

                // Mettre à jour le document en question
                if (this.EstBasePrincipale)
                {
                    if (delocNouvelle == null)
                    {
                        // Moving back into the database: the content is written once the column
                        // has been reset to an empty code.
                        this.ModifierDocumentGed(idAdr, idDocblob, fichierTemp, false);
                    }

                    if (delocAncienne != null)
                    {
                        BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed(delocAncienne);
                        // The old copy is removed last, once the new location and the reference
                        // are both in place.
                        moteurGed.SupprimerBlobGed(idAdr, idDocblob);
                    }
                }
            }
            finally
            {
                // The temporary copy is deleted whether the move succeeded or not.
                if (fichierTemp != null && fichierTemp.Exists)
                {
                    fichierTemp.Delete();
                }
            }
        }

        /// <summary>
        /// Méthode permettant de récupérer le code de la délocalisation enregistrer pour un même pour un document GED
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocBlob">Identifiant du document</param>
        /// <returns>Code de la localisation</returns>
        public string RecupererCodeDelocalisation(long idAdr, long idDocBlob)
        {
            // Every access except one made from the remote server itself is sent on to that server
            // when it is configured.
            if (!this.EstServeurDBlob && !string.IsNullOrEmpty(ServeurDBlob))
            {
                BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed((IACDConnexionDia)this.cnx, ServeurDBlob);
                return moteurGed.RecupererCodeDelocalisation(idAdr, idDocBlob);
            }

            this.prepareblob(string.Format("docblob_{0}", idAdr));
            return this.getCodeDeloc(idDocBlob, "DOCBLOB_BLOB");
        }

        /// <summary>
        /// Méthode permettant de sauvegarder le code de la localisation ou se trouve le Blob préparé
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocBlob">Identifiant du document</param>
        /// <param name="codeDeloc">Code de la délocalisation où sauvegarder les données</param>
        public void SauvegarderBlobDelocalisation(long idAdr, long idDocBlob, string codeDeloc)
        {
            if (codeDeloc == null)
            {
                codeDeloc = string.Empty;
            }

            if (!this.EstServeurDBlob && !string.IsNullOrEmpty(ServeurDBlob))
            {
                BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed((IACDConnexionDia)this.cnx, ServeurDBlob);
                moteurGed.SauvegarderBlobDelocalisation(idAdr, idDocBlob, codeDeloc);
                return;
            }

            this.prepareblob(string.Format("docblob_{0}", idAdr));
            // The existing row is deleted and recreated holding only the location code, which
            // drops any content stored in it.
            this.delBlob(idDocBlob);
            // Relies on the table having exactly two columns, identifier then blob, in that order.
            this.ExecuteCommandSQL(string.Format("INSERT INTO {0} VALUES ({1}, {2})", this.shema._sNomTable, idDocBlob, outilSQL.Quote(codeDeloc.ToUpper())));
            this.shema._sNomTable = "docblob";
        }

        /// <summary>
        /// Méthode permettant de récupérer l'identifiant d'un fichier partagé sur le Sharepoint
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <param name="idDocBlob">Identifiant du document</param>
        /// <param name="estBinaire">Retourne si le fichier est en binaire.</param>
        /// <returns>Identifiant du fichier de sharepoint</returns>
        public string RecupererIdentifiantPartageSharepoint(long idAdr, long idDocBlob, out bool estBinaire)
        {
            string strCodeDeloc = null;
            string strPartage = null;
            estBinaire = false;
            if (this.EstBasePrincipale && !string.IsNullOrEmpty(ServeurDBlob))
            {
                BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed((IACDConnexionDia)this.cnx, ServeurDBlob);
                strPartage = moteurGed.RecupererIdentifiantPartageSharepoint(idAdr, idDocBlob, out estBinaire);
                strCodeDeloc = moteurGed.CodeDeloc;
            }
            else
            {
                this.prepareblob(string.Format("docblob_{0}", idAdr));
                strCodeDeloc = this.getCodeDeloc(idDocBlob, "DOCBLOB_BLOB");
                if (string.IsNullOrEmpty(strCodeDeloc))
                {
                    BRIDATOTableDocblob tblDocBlob = new BRIDATOTableDocblob(this.cnx);
                    tblDocBlob.shema._sNomTable = string.Format("docblob_{0}", idAdr);
                    strPartage = System.Text.Encoding.UTF8.GetString(tblDocBlob.getBlob(idDocBlob, "DOCBLOB_BLOB") ?? new byte[0]);
                    this.shema._sNomTable = "docblob";
                    // An empty value means the row has no share identifier and is treated as
                    // corrupt.
                    if (strPartage == string.Empty) { throw new BRIDATOException("L'identifiant du document est corrompu."); }
                    // A value with the prefix counts as a share identifier; any other non-empty
                    // value counts as binary content.
                    if (strPartage.StartsWith("[SHAREPOINT]_", StringComparison.InvariantCultureIgnoreCase))
                        estBinaire = false;
                    else
                        estBinaire = strPartage.Length > 0;
                    // Removes the prefix, e.g. "[SHAREPOINT]_abc" gives "abc".
                    return estBinaire ? strPartage : strPartage.Substring("[SHAREPOINT]_".Length, strPartage.Length - "[SHAREPOINT]_".Length);
                }
                if (!EstBasePrincipale)
                {
                    this.CodeDelocEnCours = strCodeDeloc;
                    return strPartage;
                }
            }
            if (!string.IsNullOrEmpty(strCodeDeloc))
            {
                BRIDATOTableLocalisation tblLocalisations = new BRIDATOTableLocalisation(this.cnx);
                BRIDATOEnrLocalisation delocalisation = tblLocalisations.RecupererLocalisation(strCodeDeloc);
                if (delocalisation == null) { throw new BRIDATOException("La localisation " + strCodeDeloc + " n'existe pas"); }

                BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed(delocalisation);
                return moteurGed.RecupererIdentifiantPartageSharepoint(idAdr, idDocBlob, out estBinaire);
            }
            return strPartage;
        }

        /// <summary>
        /// Récupère tout les blob délocalisé à l'emplacement demandé.
        /// </summary>
        /// <param name="codeDeloc">Code de la localisation</param>
        /// <returns>Liste des identifiant d'adresse et nombre d'enregistrement</returns>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        public Dictionary<long, int> NombreBlobDelocaliseParAdresse(string codeDeloc)
        {
            if (string.IsNullOrEmpty(codeDeloc))
            {
                throw new BRIDATOException("La recherche doit concerner une localisation");
            }
            if (!EstServeurDBlob && !string.IsNullOrEmpty(ServeurDBlob))
            {
                BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed((IACDConnexionDia)this.cnx, ServeurDBlob);
                moteurGed.CodeDeloc = codeDeloc;
                return moteurGed.NombreBlobDelocaliseParAdresse(codeDeloc);
            }
            List<string> listTables = new List<string>();

            // Récupère la liste des Docblob
            using (ACDSQL sql = new ACDSQL(this.cnx))
            {
                // Each file has its own docblob table, so every one of them is scanned and
                // counted.
                sql.Exec("SHOW TABLES LIKE 'DOCBLOB_%'");
                // No docblob table at all gives an empty dictionary.
                if (!sql.Suivant()) { return new Dictionary<long, int>(); }
                do
                {
                    listTables.Add(sql.Col(0));
                }
                while (sql.Suivant());
            }

            // Recupère les relevés
            Dictionary<long, int> listeTableEnregistrementBlob = new Dictionary<long, int>();
            foreach (string str in listTables)
            {
                this.shema._sNomTable = str;
                // The part after the first underscore is the address identifier; tables whose
                // suffix is not a number are skipped.
                if (long.TryParse(str.Split('_')[1], out long idAdr))
                {
                    int nbDocBlob = this.SQLCompte("DOCBLOB_BLOB=" + outilSQL.Quote(codeDeloc));
                    // Files with no blob in this location are left out of the result.
                    if (nbDocBlob > 0) listeTableEnregistrementBlob.Add(idAdr, nbDocBlob);
                }
                this.shema._sNomTable = "docblob";
            }
            return listeTableEnregistrementBlob;
        }

        /// <summary>
        /// Supprime la table de gestion des blobs pour un dossier
        /// </summary>
        /// <param name="idAdr">Identifiant de l'adresse</param>
        /// <exception cref="BRIDATOException">En cas d'erreur</exception>
        /// <returns>Valeur indiquant si la suppression à réussi</returns>
        public bool SupprimerTousLesBlobsDuDossier(long idAdr)
        {
            if (this.EstBasePrincipale && !string.IsNullOrEmpty(ServeurDBlob))
            {
                BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed((IACDConnexionDia)this.cnx, ServeurDBlob);
                // The local table is kept if the remote server refuses the deletion.
                if (!moteurGed.SupprimerTousLesBlobsDuDossier(idAdr))
                    return false;
            }

            using (ACDSQL sql = new ACDSQL(this.cnx))
            {
                // IF EXISTS makes this succeed for a file that never had a table.
                sql.ExecClose(string.Format("DROP TABLE IF EXISTS DOCBLOB_{0}", idAdr));
            }
            return true;
        }

        #endregion
    }
}
