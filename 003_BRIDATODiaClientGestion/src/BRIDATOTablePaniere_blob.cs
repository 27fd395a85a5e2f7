/*
 * Stores, reads, replaces and deletes the files attached to basket documents as blobs, one blob
 * table per dossier named paniere_blob_{dossier id}. Each public …DocumentPaniere method checks
 * the DIVERS/SERVEUR_PBLOB setting: when it is non-empty the work goes to a new
 * BRIDATOMoteurStockagePaniere, otherwise to the matching internal …Blob method that works on the
 * database. The internal methods compress and encrypt on write and decrypt on read unless told not
 * to. Each call points the shared schema at the dossier's table through prepareblob, then sets the
 * table name back to paniere_blob.
 */
using BRIDATO.Log;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.IO;

#nullable disable
namespace BRIDATO.DiaClient.Gestion
{
  internal class BRIDATOTablePaniere_blob : BRIDATOTable<BRIDATOEnrPaniere_blob>
  {
    /// <summary>
    /// The setting is read again on every access. It yields null when the connection is not an
    /// IACDConnexionDia or is a nomadic one, and that sends every caller down the local database
    /// path.
    /// </summary>
    private string ServeurPBlob
    {
      get
      {
        return this.cnx is IACDConnexionDia cnx && !cnx.estUnNomade ? cnx.parametres.getParam("DIVERS", "SERVEUR_PBLOB", false) : (string) null;
      }
    }

    /// <summary>
    /// Overloads that take a BRIDATOEnrPaniere_doc all use its idAdr as the dossier id and its
    /// idPdocblob as the blob id.
    /// </summary>
    internal FileInfo RecupererBlob(
      BRIDATOEnrPaniere_doc documentPaniere,
      FileInfo fichierResultat,
      bool dechiffrer = true)
    {
      return this.RecupererBlob(documentPaniere.idAdr, documentPaniere.idPdocblob, fichierResultat, dechiffrer);
    }

    /// <summary>
    /// Writes blob idBlob of dossier idDossier to fichierResultat and returns that FileInfo,
    /// refreshed so its Length and Exists match the file just written. A missing blob throws a
    /// BRIDATOException in both the decrypting and the raw branch.
    /// </summary>
    internal FileInfo RecupererBlob(
      long idDossier,
      long idBlob,
      FileInfo fichierResultat,
      bool dechiffrer = true)
    {
      // For idDossier 42 the table name handed to prepareblob is paniere_blob_42.
      this.prepareblob(string.Format("paniere_blob_{0}", idDossier));
      try
      {
        if (dechiffrer)
        {
          FileInfo f = null;
          Stream blob = null;
          try
          {
            // The helper is given 16,777,216 bytes (16 MiB) as its limit and returns either a
            // stream or a file through its out parameters. When f is set, that file is removed in
            // the finally below.
            if (!this.getBlobToMemoryOrFile(idBlob, "PDOCBLOB_BLOB", out blob, out f, 16777216))
              throw new BRIDATOException("L'archive ne semble pas exister ou est corrompue.");
            try
            {
              // The stream is rewound before the first decoding attempt, so the read starts at the
              // first byte.
              blob.Seek(0L, SeekOrigin.Begin);
              using (FileStream sortie = fichierResultat.Create())
                BRIDATOCryptographie.BRIDATODecompressDecrypteDocument(blob, sortie);
            }
            catch
            {
              // If the first decoding throws for any reason, the same bytes are decoded again with
              // the other routine. The stream must be rewound because the failed attempt has
              // already consumed part of it, and Create truncates whatever the failed attempt
              // wrote to the output file.
              blob.Seek(0L, SeekOrigin.Begin);
              using (FileStream sortie = fichierResultat.Create())
                BRIDATOCryptographie.BRIDATODecrypteDezipDocumentGed(blob, sortie);
            }
          }
          finally
          {
            // The stream is disposed before the delete, so the file is no longer open when it is
            // removed.
            blob?.Dispose();
            if (f != null)
            {
              f.Refresh();
              if (f.Exists)
                f.Delete();
            }
          }
        }
        else if (!this.getBlobToFile(idBlob, "PDOCBLOB_BLOB", fichierResultat))
          throw new BRIDATOException("L'archive ne semble pas exister ou est corrompue.");
      }
      finally
      {
        // This runs on success and on failure, so the instance never keeps the per-dossier table
        // name after this method.
        this.shema._sNomTable = "paniere_blob";
      }
      // FileInfo caches file state. Without Refresh the caller would see the size and existence
      // from before the write.
      fichierResultat.Refresh();
      return fichierResultat;
    }

    internal void AjouterBlob(
      BRIDATOEnrPaniere_doc documentPaniere,
      FileInfo fichier,
      bool chiffrer = true)
    {
      this.AjouterBlob(documentPaniere.idAdr, documentPaniere.idPdocblob, fichier, chiffrer);
    }

    internal void AjouterBlob(long idDossier, long idBlob, FileInfo fichier, bool chiffrer = true)
    {
      using (FileStream stream = fichier.OpenRead())
        this.AjouterBlob(idDossier, idBlob, stream, chiffrer);
    }

    /// <summary>
    /// The size check uses the length of the stream before it is compressed and encrypted, and it
    /// runs before prepareblob. A stream whose Length is not supported fails at this point, and the
    /// table name has not been touched yet.
    /// </summary>
    internal void AjouterBlob(long idDossier, long idBlob, Stream stream, bool chiffrer = true)
    {
      BRIDATOLog.Log(BRIDATOEnumLogMetier.ACDLOGMETIER_BASEDEDONNEE, BRIDATOEnumLogClasse.ACDLOGCLASS_TECH, string.Format("Ajout blob paniere - Adr_id {0} identifiant {1}", idDossier, idBlob));
      long tailleMaxPaquet = Convert.ToInt64(((BRIDATOBddMySQLCnx) this.cnx).getVariable("max_allowed_packet"));
      // MySQL's max_allowed_packet is checked here. A value of 0 or less skips the check. With
      // 67,108,864 bytes, a 70 MB stream is refused, and the message shows 67108864 / 1024² =
      // 64.00 Mo.
      if (tailleMaxPaquet > 0L && tailleMaxPaquet < stream.Length)
        throw new BRIDATOException(string.Format("La taille du fichier est supérieure à la taille maximale autorisée ({0:0.00} Mo).", tailleMaxPaquet / Math.Pow(1024.0, 2.0)));
      this.prepareblob(string.Format("paniere_blob_{0}", idDossier));
      try
      {
        if (chiffrer)
        {
          // Encrypted output for inputs larger than 16 MiB is staged in a temporary file instead
          // of memory. Inputs up to 16 MiB, and that exact size, go through a MemoryStream.
          if (stream.Length > 16777216L)
          {
            FileInfo fichierTemporaire = BRIDATOFile.getFichierTemporaire();
            try
            {
              using (FileStream fluxChiffre = fichierTemporaire.Create())
              {
                BRIDATOCryptographie.BRIDATOCompressCrypteDocument(stream, fluxChiffre);
                // addBlob runs inside the using block, while the encrypted file is still open. The
                // temporary file is deleted only after it has been closed.
                this.addBlob(idBlob, "PDOCBLOB_BLOB", fluxChiffre);
              }
            }
            finally
            {
              // Refresh makes Exists reflect the disk, so cleanup works even when Create failed
              // and no file was made.
              fichierTemporaire.Refresh();
              if (fichierTemporaire.Exists)
                fichierTemporaire.Delete();
            }
          }
          else
          {
            using (MemoryStream memoryStream = new MemoryStream())
            {
              BRIDATOCryptographie.BRIDATOCompressCrypteDocument(stream, memoryStream);
              this.addBlob(idBlob, "PDOCBLOB_BLOB", memoryStream);
            }
          }
        }
        else
          this.addBlob(idBlob, "PDOCBLOB_BLOB", stream);
      }
      catch (Exception ex)
      {
        // The blob id is logged, and the same exception object is rethrown. The finally still
        // restores the table name.
        BRIDATOLog.Log(BRIDATOEnumLogMetier.ACDLOGMETIER_BASEDEDONNEE, BRIDATOEnumLogClasse.ACDLOGCLASS_TECH, string.Format("Erreur lors de l'ajout du blob {0}", idBlob));
        throw ex;
      }
      finally
      {
        this.shema._sNomTable = "paniere_blob";
      }
    }

    internal void ModifierBlob(
      BRIDATOEnrPaniere_doc documentPaniere,
      string cheminFichier,
      bool chiffrer = true)
    {
      this.ModifierBlob(documentPaniere.idAdr, documentPaniere.idPdocblob, cheminFichier, chiffrer);
    }

    internal void ModifierBlob(
      long idDossier,
      long idBlob,
      string cheminFichier,
      bool chiffrer = true)
    {
      FileInfo fileInfo = new FileInfo(cheminFichier);
      using (FileStream stream = fileInfo.OpenRead())
        this.ModifierBlob(idDossier, idBlob, stream, chiffrer);
    }

    /// <summary>
    /// This follows the same steps as AjouterBlob, including the size limit, the 16 MiB staging
    /// threshold and the table-name restore. The difference is that setBlob replaces the existing
    /// blob where addBlob inserts a new one.
    /// </summary>
    internal void ModifierBlob(long idDossier, long idBlob, Stream stream, bool chiffrer = true)
    {
      BRIDATOLog.Log(BRIDATOEnumLogMetier.ACDLOGMETIER_BASEDEDONNEE, BRIDATOEnumLogClasse.ACDLOGCLASS_TECH, string.Format("Mise a jour Blob paniere - Adr_id {0} identifiant {1}", idDossier, idBlob));
      long tailleMaxPaquet = Convert.ToInt64(((BRIDATOBddMySQLCnx) this.cnx).getVariable("max_allowed_packet"));
      if (tailleMaxPaquet > 0L && tailleMaxPaquet < stream.Length)
        throw new BRIDATOException(string.Format("La taille du fichier est supérieure à la taille maximale autorisée ({0:0.00} Mo).", tailleMaxPaquet / Math.Pow(1024.0, 2.0)));
      this.prepareblob(string.Format("paniere_blob_{0}", idDossier));
      try
      {
        if (chiffrer)
        {
          if (stream.Length > 16777216L)
          {
            FileInfo fichierTemporaire = BRIDATOFile.getFichierTemporaire();
            try
            {
              using (FileStream fluxChiffre = fichierTemporaire.Create())
              {
                BRIDATOCryptographie.BRIDATOCompressCrypteDocument(stream, fluxChiffre);
                this.setBlob(idBlob, "PDOCBLOB_BLOB", fluxChiffre);
              }
            }
            finally
            {
              fichierTemporaire.Refresh();
              if (fichierTemporaire.Exists)
                fichierTemporaire.Delete();
            }
          }
          else
          {
            using (MemoryStream memoryStream = new MemoryStream())
            {
              BRIDATOCryptographie.BRIDATOCompressCrypteDocument(stream, memoryStream);
              this.setBlob(idBlob, "PDOCBLOB_BLOB", memoryStream);
            }
          }
        }
        else
          this.setBlob(idBlob, "PDOCBLOB_BLOB", stream);
      }
      catch (Exception ex)
      {
        BRIDATOLog.Log(BRIDATOEnumLogMetier.ACDLOGMETIER_BASEDEDONNEE, BRIDATOEnumLogClasse.ACDLOGCLASS_TECH, string.Format("Erreur lors de la mise a jour du blob {0}", idBlob));
        throw ex;
      }
      finally
      {
        this.shema._sNomTable = "paniere_blob";
      }
    }

    internal bool SupprimerBlob(BRIDATOEnrPaniere_doc documentPaniere)
    {
      return this.SupprimerBlob(documentPaniere.idAdr, documentPaniere.idPdocblob);
    }

    /// <summary>
    /// Returns true whenever delBlob returns without throwing. The table name is reset only on that
    /// path.
    /// </summary>
    internal bool SupprimerBlob(long idDossier, long idPaniereBlob)
    {
      this.prepareblob(string.Format("paniere_blob_{0}", idDossier));
      this.delBlob(idPaniereBlob);
      this.shema._sNomTable = "paniere_blob";
      return true;
    }

    public void RecupererDocumentPaniere(
      BRIDATOEnrPaniere_doc documentPaniere,
      FileInfo fichierResultat,
      bool dechiffrer = true)
    {
      this.RecupererDocumentPaniere(documentPaniere.idAdr, documentPaniere.idPdocblob, fichierResultat, dechiffrer);
    }

    public void RecupererDocumentPaniere(
      long idDossier,
      long idBlob,
      FileInfo fichierResultat,
      bool dechiffrer = true)
    {
      // A new storage engine is built for each call when a server is configured, and the same
      // pattern is used by the add, modify and delete routes below.
      if (!string.IsNullOrEmpty(this.ServeurPBlob))
        new BRIDATOMoteurStockagePaniere((IACDConnexionDia) this.cnx, this.ServeurPBlob).RecupererDocumentPaniere(idDossier, idBlob, fichierResultat, dechiffrer);
      else
        this.RecupererBlob(idDossier, idBlob, fichierResultat, dechiffrer);
    }

    public void AjouterDocumentPaniere(
      BRIDATOEnrPaniere_doc documentPaniere,
      FileInfo fichier,
      bool chiffrer = true)
    {
      this.AjouterDocumentPaniere(documentPaniere.idAdr, documentPaniere.idPdocblob, fichier, chiffrer);
    }

    public void AjouterDocumentPaniere(
      BRIDATOEnrPaniere_doc documentPaniere,
      Stream stream,
      bool chiffrer = true)
    {
      this.AjouterDocumentPaniere(documentPaniere.idAdr, documentPaniere.idPdocblob, stream, chiffrer);
    }

    public void AjouterDocumentPaniere(long idDossier, long idBlob, FileInfo fichier, bool chiffrer = true)
    {
      using (FileStream stream = fichier.OpenRead())
        this.AjouterDocumentPaniere(idDossier, idBlob, stream, chiffrer);
    }

    public void AjouterDocumentPaniere(
      long idDossier,
      long idBlob,
      Stream stream,
      bool chiffrer = true)
    {
      if (!string.IsNullOrEmpty(this.ServeurPBlob))
        new BRIDATOMoteurStockagePaniere((IACDConnexionDia) this.cnx, this.ServeurPBlob).AjouterDocumentPaniere(idDossier, idBlob, stream, chiffrer);
      else
        this.AjouterBlob(idDossier, idBlob, stream, chiffrer);
    }

    public void ModifierDocumentPaniere(
      BRIDATOEnrPaniere_doc documentPaniere,
      string cheminFichier,
      bool chiffrer = true)
    {
      this.ModifierDocumentPaniere(documentPaniere.idAdr, documentPaniere.idPdocblob, cheminFichier, chiffrer);
    }

    public void ModifierDocumentPaniere(
      BRIDATOEnrPaniere_doc documentPaniere,
      Stream stream,
      bool chiffrer = true)
    {
      this.ModifierDocumentPaniere(documentPaniere.idAdr, documentPaniere.idPdocblob, stream, chiffrer);
    }

    public void ModifierDocumentPaniere(
      long idDossier,
      long idBlob,
      string cheminFichier,
      bool chiffrer = true)
    {
      FileInfo fileInfo = new FileInfo(cheminFichier);
      using (FileStream stream = fileInfo.OpenRead())
        this.ModifierDocumentPaniere(idDossier, idBlob, stream, chiffrer);
    }

    public void ModifierDocumentPaniere(long idDossier, long idBlob, Stream stream, bool chiffrer = true)
    {
      if (!string.IsNullOrEmpty(this.ServeurPBlob))
        new BRIDATOMoteurStockagePaniere((IACDConnexionDia) this.cnx, this.ServeurPBlob).ModifierDocumentPaniere(idDossier, idBlob, stream, chiffrer);
      else
        this.ModifierBlob(idDossier, idBlob, stream, chiffrer);
    }

    public bool SupprimerDocumentPaniere(BRIDATOEnrPaniere_doc documentPaniere)
    {
      return this.SupprimerDocumentPaniere(documentPaniere.idAdr, documentPaniere.idPdocblob);
    }

    public bool SupprimerDocumentPaniere(long idDossier, long idBlob)
    {
      // With a server configured, the result is whatever the storage engine reports. Locally, it
      // is SupprimerBlob's result.
      return !string.IsNullOrEmpty(this.ServeurPBlob) ? new BRIDATOMoteurStockagePaniere((IACDConnexionDia) this.cnx, this.ServeurPBlob).SupprimerDocumentPaniere(idDossier, idBlob) : this.SupprimerBlob(idDossier, idBlob);
    }

    public FileInfo RecupererDocumentPaniere(long idDocumentPaniere)
    {
      // The document record is loaded by its id through a BRIDATOTablePaniere_doc on the same
      // connection, and the record is passed to the overload below.
      return this.RecupererDocumentPaniere(new BRIDATOTablePaniere_doc(this.cnx).recupDocument(idDocumentPaniere));
    }

    public FileInfo RecupererDocumentPaniere(BRIDATOEnrPaniere_doc documentPaniere)
    {
      // When documentPaniere is null, nothing is fetched and this FileInfo is returned as it is.
      FileInfo fichierResultat = new FileInfo("@\\");
      if (documentPaniere != null)
      {
        // The target name comes from the document's file name, the base identifier and the web
        // session id. The file is then fetched with decryption on, which is the default.
        fichierResultat = BRIDATOFile.getNomFichierGed(documentPaniere.sNomFichier, this.cnx.GenererIdentifiantBase(), this.cnx.getIdentifiantSessionWeb());
        this.RecupererDocumentPaniere(documentPaniere, fichierResultat);
      }
      return fichierResultat;
    }

    public bool SupprimerTousLesBlobsDuDossier(long idAdr)
    {
      // The remote purge runs first. If it reports failure, the method returns false and the local
      // table is kept. On success, or when no server is set, the dossier's whole table is dropped,
      // for example PANIERE_BLOB_42 for idAdr 42.
      if (!string.IsNullOrEmpty(this.ServeurPBlob) && !new BRIDATOMoteurStockagePaniere((IACDConnexionDia) this.cnx, this.ServeurPBlob).SupprimerTousLesBlobsDuDossier(idAdr))
        return false;
      using (BRIDATO.SQL.ACDSQL acdsql = new BRIDATO.SQL.ACDSQL(this.cnx))
        acdsql.ExecClose(string.Format("DROP TABLE IF EXISTS `PANIERE_BLOB_{0}`", idAdr));
      return true;
    }

    /// <summary>
    /// The public constructor always passes false for barchive. The internal one lets callers
    /// inside the assembly choose it.
    /// </summary>
    public BRIDATOTablePaniere_blob(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
    {
    }

    internal BRIDATOTablePaniere_blob(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
    {
    }

    /// <summary>
    /// Tells the generic table base which record type backs each row.
    /// </summary>
    protected override Type getTypeEnregistrement()
    {
      return typeof (BRIDATOEnrPaniere_blob);
    }
  }
}
