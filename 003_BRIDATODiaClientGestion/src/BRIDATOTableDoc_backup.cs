/*
 * Stores, fetches and purges DOC_BACKUP records whose document content is kept compressed and
 * encrypted in the DOCBACK_BLOB column. ajouteArchive saves the record before writing the blob
 * keyed by docBackup.idId, and deletes the record again if the blob write reports failure.
 * recupArchive reverses the process into a target file. Both directions switch at 16 MiB: storing
 * goes through a temporary file above that size and through memory otherwise, and reading passes
 * the same limit to getBlobToMemoryOrFile. epure removes records older than a configured number of
 * days, at most ten per call.
 */
using BRIDATO.Util;
using System.Collections.Generic;
using System;
using BRIDATO.DiaClient.Gestion.Attribut;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using BRIDATO.SQL;
using System.Data.Common;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    internal class BRIDATOTableDoc_backup : BRIDATOTable<BRIDATOEnrDoc_backup>
    {
        public void epure()
        {
            // The cast to IACDConnexionDia throws InvalidCastException if the connection is of
            // another type.
            string sNb = ((IACDConnexionDia)this.cnx).parametres.getParamSociete("PANIERE", "NB_JOUR_BACKUP", "", false);
            int nb = 0;
            // An empty, non-numeric or negative day count ends the purge here, while 0 is accepted
            // and sets the cutoff at the current time.
            if (string.IsNullOrEmpty(sNb) || !int.TryParse(sNb, out nb) || nb < 0)
                return; // param introuvable ou invalide : pas d'épure

            // Example: with nb = 30, only records stamped before the point 30 days ago are
            // selected. sNb is then reused to hold the quoted cutoff literal.
            DateTime date = DateTime.Now.AddDays(-nb);
            sNb = new BRIDATOChaineSQL(this.cnx).Quote(date.ToString("yyyy-MM-dd HH:mm:ss"));

            using (var sql = new ACDSQL(this.cnx))
            {
                // There is no loop around this query, so one call deletes at most 10 rows, and a
                // larger backlog needs repeated calls.
                string s = "SELECT DOCBACK_ID " +
                        "FROM DOC_BACKUP " +
                        "WHERE DOCBACK_TIMESTP < "+sNb+" " +
                        "LIMIT 0,10 " +
                        ";";
                // découpage par 10 enregistrements pour ne pas saturer la mémoire
                if (sql.Exec(s))
                {
                    List<BRIDATOEnrDoc_backup> listeEnr = new List<BRIDATOEnrDoc_backup>();

                    while (sql.Suivant())
                    {
                        // long.Parse throws on a non-numeric id, and ids of 0 or less are skipped.
                        long id = long.Parse(sql.Col(0));
                        if (id <= 0)
                            continue;

                        // Each record passed to DeleteEnregistrements carries only its id.
                        BRIDATOEnrDoc_backup enr = new BRIDATOEnrDoc_backup();
                        enr.idId = id;
                        listeEnr.Add(enr);
                    }

                    if (listeEnr.Count() > 0)
                        this.DeleteEnregistrements(listeEnr.ToArray());
                }
            }
        }
        /// <summary>
        /// Opens the file read-only and disposes it once the stream overload has returned or
        /// thrown.
        /// </summary>
        public void ajouteArchive(BRIDATOEnrDoc_backup docBackup, FileInfo fichier)
        {
            using (FileStream fs = fichier.OpenRead())
            {
                this.ajouteArchive(docBackup, fs);
            }
        }
        public void ajouteArchive(BRIDATOEnrDoc_backup docBackup, Stream stream)
        {
            // The record is saved before any blob work, and the setBlob calls below use
            // docBackup.idId as their key.
            this.SauvegardeEnregistrement(docBackup);

            // on décide du stockage BLOB / Fichier par rapport à la taille du doc
            if (stream.Length > 16 * 1024 * 1024) // 16M

            {
                // Archive Document -> fichier temporaire compressé et crypté -> injection dans BLOB
                FileInfo fichierArchive = BRIDATOFile.getFichierTemporaire();


                // archivage du document dans le fichier temporaire
                try
                {
                    // Reached only for streams longer than 16 * 1024 * 1024 = 16,777,216 bytes; a
                    // stream of exactly that size stays in memory. Reading stream.Length requires
                    // a seekable stream.
                    using (FileStream fs = fichierArchive.Create())
                    {
                        BRIDATOCryptographie.BRIDATOCompressCrypteDocument(stream, fs);

                        // envoi du fichier en BLOB
                        if (!this.setBlob(docBackup.idId, "DOCBACK_BLOB", fs))
                        {
                            // When the blob write fails, the record saved above is removed before
                            // throwing, so this path does not leave a DOC_BACKUP row without
                            // content.
                            this.DeleteEnregistrement(docBackup);
                            throw new BRIDATOException("Erreur lors de la sauvegarde du document backup");
                        }
                    }
                }
                finally
                {
                    // suppression du fichier temporaire si il existe encore
                    fichierArchive.Refresh();
                    // The Refresh before this check is needed because FileInfo caches Exists; the
                    // delete runs whether or not archiving threw.
                    if (fichierArchive.Exists)
                        fichierArchive.Delete();
                }
            }
            else
            {
                // Documents of 16 MiB or less are compressed and encrypted into memory and sent
                // from there.
                using (MemoryStream ms = new MemoryStream())
                {
                    BRIDATOCryptographie.BRIDATOCompressCrypteDocument(stream, ms);

                    if (!this.setBlob(docBackup.idId, "DOCBACK_BLOB", ms))
                    {
                        this.DeleteEnregistrement(docBackup);
                        throw new BRIDATOException("Erreur lors de la sauvegarde du document backup");
                    }
                }
            }

        }
        public void recupArchive(BRIDATOEnrDoc_backup docBackup, FileInfo fichier)
        {
            FileInfo fichierBlob = null;
            Stream streamBlob = null;
            try
            {

                // Blobs above 16 MiB come back in a temporary file named by fichierBlob, smaller
                // ones in memory; a false return stops with the corrupt-archive message.
                if (!this.getBlobToMemoryOrFile(docBackup.idId, "DOCBACK_BLOB", out streamBlob, out fichierBlob, 16 * 1024 * 1024))
                {
                    throw new BRIDATOException("L'archive ne semble pas exister ou est corrompue.");
                }

                // Rewinds the stream before decrypting, so reading starts at the first byte
                // whatever position the stream was returned at.
                streamBlob.Seek(0, SeekOrigin.Begin);
                // fichier.Create overwrites any existing target file.
                using (FileStream fs = fichier.Create())
                    BRIDATOCryptographie.BRIDATODecompressDecrypteDocument(streamBlob, fs);

                fichier.Refresh();
                // A missing or empty output after decryption is treated as a damaged archive.
                if (!fichier.Exists || fichier.Length == 0)
                    throw new BRIDATOException("L'archive ne semble pas exister ou est corrompue.");
            }
            finally
            {
                // Runs on success and on failure; the stream is disposed before its temporary file
                // is deleted, because an open FileStream would keep the file in use.
                if (streamBlob != null)
                    streamBlob.Dispose();

                // suppression des fichiers temporaires
                if (fichierBlob != null)
                {
                    fichierBlob.Refresh();
                    if (fichierBlob.Exists)
                        fichierBlob.Delete();
                }
            }
        }
        /// <summary>
        /// Never returns null: when SelectUnEnregistrement finds nothing, a BRIDATOException naming
        /// backID is raised.
        /// </summary>
        public BRIDATOEnrDoc_backup recupDocument(long backID)
        {
            BRIDATOEnrDoc_backup enr = this.SelectUnEnregistrement(backID);

            if (enr == null)
                throw new BRIDATOException(string.Format("L'archive {0} n'existe pas ou est inaccessible.", backID));

            return enr;
        }
        public BRIDATOTableDoc_backup(BRIDATOBddCnx bddcnx) :
            base(bddcnx)
        {
        }
        /// <summary>
        /// A one-argument call resolves to the public constructor, because C# prefers the candidate
        /// that needs no default argument; barchive reaches the base only through this constructor.
        /// </summary>
        internal BRIDATOTableDoc_backup(BRIDATOBddCnx bddcnx, bool barchive = false) :
            base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrDoc_backup);
        }

    }
}
