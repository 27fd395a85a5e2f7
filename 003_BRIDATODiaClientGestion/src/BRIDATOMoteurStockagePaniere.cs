/*
 * Reads and writes basket documents kept in a separate MySQL database named "PBLOB_" plus the main
 * connection's base name, using the main connection's system user and password. Each public method
 * forwards its arguments unchanged to a private IACDDelocalisation. Its implementation here,
 * DelocMySQL, opens a new connection, builds a BRIDATOTablePaniere_blob on it, performs one
 * operation and disconnects in a finally block. No connection outlives a call, so callers need no
 * open or close step; the cnx field holds the connection only during that call.
 */
using System.IO;

namespace BRIDATO.DiaClient.Gestion
{
    class BRIDATOMoteurStockagePaniere
    {
        readonly IACDDelocalisation _deloc;
        /// <summary>
        /// Base name and credentials are read from cnxDia once, here, so later changes to cnxDia's
        /// properties do not affect this object.
        /// </summary>
        public BRIDATOMoteurStockagePaniere(IACDConnexionDia cnxDia, string hotePortServeurPBlob)
        {
            DelocMySQL deloc = new DelocMySQL()
            {
                serveur = hotePortServeurPBlob,
                nomBase = "PBLOB_" + cnxDia.Base,
                utilisateur = cnxDia.UserSystem,
                motDePasse = cnxDia.PassSystem,
                libelle = "PBLOB"
            };
            _deloc = deloc;
        }

        /// <summary>
        /// The document is written to the given file rather than returned.
        /// </summary>
        public void RecupererDocumentPaniere(long idDossier, long idBlob, FileInfo fichierResultat, bool dechiffrer = true)
        {
            _deloc.RecupererDocumentPaniere(idDossier, idBlob, fichierResultat, dechiffrer);
        }
        public void AjouterDocumentPaniere(long idDossier, long idBlob, Stream stream, bool chiffrer = true)
        {
            _deloc.AjouterDocumentPaniere(idDossier, idBlob, stream, chiffrer);
        }
        public void ModifierDocumentPaniere(long idDossier, long idBlob, Stream stream, bool chiffrer = true)
        {
            _deloc.ModifierDocumentPaniere(idDossier, idBlob, stream, chiffrer);
        }
        public bool SupprimerDocumentPaniere(long idBlob, long idDossier)
        {
            return _deloc.SupprimerDocumentPaniere(idBlob, idDossier);
        }
        internal bool SupprimerTousLesBlobsDuDossier(long idAdr)
        {
            return _deloc.SupprimerTousLesBlobsDuDossier(idAdr);
        }
        /// <summary>
        /// The wrapper always passes the flag explicitly, so these default values matter only to
        /// other callers of the interface.
        /// </summary>
        interface IACDDelocalisation
        {
            void RecupererDocumentPaniere(long idDossier, long idBlob, FileInfo fichierResultat, bool dechiffrer = true);
            void AjouterDocumentPaniere(long idDossier, long idBlob, Stream stream, bool chiffrer = true);
            void ModifierDocumentPaniere(long idDossier, long idBlob, Stream stream, bool chiffrer = true);
            bool SupprimerDocumentPaniere(long idBlob, long idDossier);
            bool SupprimerTousLesBlobsDuDossier(long idAdr);
        }
        class DelocMySQL : IACDDelocalisation
        {
            public string libelle;
            public string serveur;
            public string nomBase;
            public string utilisateur;
            public string motDePasse;
            SQL.BRIDATOBddMySQLCnx cnx;
            /// <summary>
            /// Creates a fresh connection object on every call, replacing any earlier one. A false
            /// return from Connect becomes a BRIDATOException naming libelle, thrown before any try
            /// block, so no Deconnect follows.
            /// </summary>
            void Connect()
            {
                cnx = new SQL.BRIDATOBddMySQLCnx();
                if (!cnx.Connect(
                    utilisateur,
                    motDePasse,
                    serveur,
                    nomBase
                    ))
                {
                    throw new Util.BRIDATOException("Erreur lors de la connection a la delocalisation " + libelle);
                }

            }
            /// <summary>
            /// Does nothing when no connection object exists or it is no longer connected, so it
            /// can run in every finally block.
            /// </summary>
            void Deconnect()
            {
                if (cnx != null && cnx.isConnecte())
                {
                    cnx.Deconnect();
                }
            }
            void IACDDelocalisation.RecupererDocumentPaniere(long idDossier, long idBlob, FileInfo fichierResultat, bool dechiffrer)
            {
                Connect();
                BRIDATOTablePaniere_blob table = new BRIDATOTablePaniere_blob(cnx);
                // The finally block disconnects even if RecupererBlob throws, and the exception
                // still reaches the caller.
                try
                {
                    table.RecupererBlob(idDossier, idBlob, fichierResultat, dechiffrer);
                }
                finally
                {
                    Deconnect();
                }
            }
            void IACDDelocalisation.AjouterDocumentPaniere(long idDossier, long idBlob, Stream stream, bool chiffrer)
            {
                Connect();
                BRIDATOTablePaniere_blob table = new BRIDATOTablePaniere_blob(cnx);
                try
                {
                    table.AjouterBlob(idDossier, idBlob, stream, chiffrer);
                }
                finally
                {
                    Deconnect();
                }
            }
            void IACDDelocalisation.ModifierDocumentPaniere(long idDossier, long idBlob, Stream stream, bool chiffrer)
            {
                Connect();
                BRIDATOTablePaniere_blob table = new BRIDATOTablePaniere_blob(cnx);
                try
                {
                    table.ModifierBlob(idDossier, idBlob, stream, chiffrer);
                }
                finally
                {
                    Deconnect();
                }
            }
            bool IACDDelocalisation.SupprimerDocumentPaniere(long idDossier, long idBlob)
            {
                Connect();
                BRIDATOTablePaniere_blob table = new BRIDATOTablePaniere_blob(cnx);
                try
                {
                    // The result of SupprimerBlob is returned only after the finally block has
                    // disconnected.
                    return table.SupprimerBlob(idDossier, idBlob);
                }
                finally
                {
                    Deconnect();
                }
            }
            /// <summary>
            /// Implemented as public rather than explicitly, but the wrapper still reaches it
            /// through the interface.
            /// </summary>
            public bool SupprimerTousLesBlobsDuDossier(long idAdr)
            {
                Connect();
                BRIDATOTablePaniere_blob table = new BRIDATOTablePaniere_blob(cnx);
                try
                {
                    return table.SupprimerTousLesBlobsDuDossier(idAdr);
                }
                finally
                {
                    Deconnect();
                }
            }
        }
    }

}
