/*
 * Manages web tile records, their three image columns and a per-database cache of them.
 * PreparerTuilesEnCache compares the checksum saved in a local tuiles.xml with the one read from
 * the database. When the two differ or the file cannot be read, it deletes the cached images,
 * downloads each tile's images into the temporary folder and rewrites the XML. It then fills
 * tuilesEnBase keyed by option, and tuileOrdre from the TUILES/ORDRE web parameter.
 * RecupererTuilesPersos reads tuilesEnBase, so PreparerTuilesEnCache must run first on the same
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using BRIDATO.Log;
using BRIDATO.SQL;
using BRIDATO.Util;
using System.Xml.Serialization;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableWeb_tuiles : BRIDATOTable<BRIDATOEnrWeb_tuiles>
    {
        internal const string RubriqueImageTuile = "WTUI_BLOB";
        internal const string RubriqueImageBandeauDroite = "WTUI_BLOB_D_BANDEAU";
        internal const string RubriqueImageBandeauGauche = "WTUI_BLOB_G_BANDEAU";

        /// <summary>
        /// Maps a tile option to its zero-based position in the TUILES/ORDRE parameter; it stays
        /// null when that parameter is blank.
        /// </summary>
        internal Dictionary<int, int> tuileOrdre = null;

        /// <summary>
        /// Null until PreparerTuilesEnCache runs. After that it is never null, even on failure, and
        /// that is what makes later calls skip the reload.
        /// </summary>
        internal Dictionary<int, BRIDATOEnrWeb_tuiles> tuilesEnBase = null;

        internal BRIDATOEnrWeb_tuiles RecupererTuile(int option)
        {
            // The option is an int and is interpolated without quoting; the result is the first
            // loaded record, or null when none matches.
            SQLSelectEnregistrements($"WTUI_I_OPTION={option}");
            return this.PremierEnregistrementOuNull();
        }

        internal BRIDATOEnrWeb_tuiles[] RecupererTuilesPersos()
        {
            // Personal tiles are those whose option is strictly below -2000.
            return tuilesEnBase.Where(T => T.Key < -2000).Select(T => T.Value).ToArray();
        }
        /// <summary>
        /// Récupère une option pour la prochaîne tuile perso
        /// </summary>
        /// <returns></returns>
        internal int CalculerProchaineOption()
        {
            // Takes the lowest option already used below -2000 and goes one step further down. For
            // example, with -2001 and -2003 in base, the minimum is -2003 and the result is -2004.
            var minimum = this.SQLMinimum("WTUI_I_OPTION", "WTUI_I_OPTION < -2000");
            // A zero minimum is treated as no personal tile yet, so numbering starts at -2001, the
            // first value below the threshold.
            if (minimum == 0)
                minimum = -2001;
            else
                minimum = minimum - 1;
            return Convert.ToInt32(minimum);
        }

        internal void SupprimerTuile(int option)
        {
            DeleteEnregistrements($"WTUI_I_OPTION={option}");
        }

        internal void RecupererBlob(BRIDATOEnrWeb_tuiles daa, string snomrubrique, FileInfo fichierResultat)
        {
            getBlobToFile(daa.idId, snomrubrique, fichierResultat);
            // Refresh reloads the FileInfo so that Exists and Length reflect the file just
            // written.
            fichierResultat.Refresh();
        }

        internal void ModifierBlob(BRIDATOEnrWeb_tuiles enrWebTuile, FileInfo fichierResultat, string rubriqueBlob, bool supprimerOriginal = true)
        {
            // The whole file is read into memory and written into the given column; the source
            // file is then deleted unless supprimerOriginal is false.
            byte[] contenufichier = File.ReadAllBytes(fichierResultat.FullName);
            setBlob(enrWebTuile.idId, rubriqueBlob, contenufichier);
            if (supprimerOriginal)
            {
                fichierResultat.Delete();
            }
        }

        internal void SupprimerBlob(BRIDATOEnrWeb_tuiles enrWebTuile, string rubriqueBlob)
        {
            delBlob(enrWebTuile.idId, rubriqueBlob);
        }

        /// <summary>
        /// Récupère la liste des tuiles accessible pour le contexte dia actuel
        /// et les place en cache
        /// </summary>
        internal void PreparerTuilesEnCache()
        {
            // Only the first call on an instance loads anything; the whole body, including the
            // order parsing, is skipped once tuilesEnBase is set.
            if (tuilesEnBase == null)
            {
                // récupération des tuiles
                try
                {
                    // récupération du dossier temporaire local
                    var dossierTuileschemin = BRIDATOFile.RecupererRepertoireTemporaire(cnx.GenererIdentifiantBase(), string.Empty, false)?.FullName;
                    // This local shadows the tuilesEnBase field, which is why the dictionary is
                    // assigned through this. at the end.
                    BRIDATOModeleWebTuilesSwap tuilesEnBase = new BRIDATOModeleWebTuilesSwap();
                    var tc = new BRIDATOTableWeb_tuiles(cnx);
                    var xmlchecksumenbase = tc.getChecksum();
                    // Defaults to true so that a missing or unreadable local file forces a
                    // rebuild; it becomes false only when the deserialized checksum equals the
                    // database one.
                    bool majTuilesFaite = true;
                    var xmlTuilesEnBaseLocal = new FileInfo(Path.Combine(dossierTuileschemin, "tuiles.xml"));
                    // récupérattion du fichier tuiles.xml local
                    if (xmlTuilesEnBaseLocal.Exists)
                    {
                        // A local file that fails to deserialize is ignored, and the cache is
                        // rebuilt from the database.
                        try
                        {
                            XmlSerializer ser = new XmlSerializer(typeof(BRIDATOModeleWebTuilesSwap));
                            using (StreamReader reader = new StreamReader(xmlTuilesEnBaseLocal.FullName))
                            {
                                tuilesEnBase = (BRIDATOModeleWebTuilesSwap)ser.Deserialize(reader);
                            }
                            majTuilesFaite = tuilesEnBase.chechsum != xmlchecksumenbase;
                        }
                        catch
                        {
                        }
                    }
                    if (majTuilesFaite)
                    {
                        // The old XML is deleted first, so if the rebuild stops midway, no file
                        // with a stale checksum remains to skip the next rebuild.
                        if (xmlTuilesEnBaseLocal.Exists) xmlTuilesEnBaseLocal.Delete();
                        // rafraichissement des tuiles j'ai un un fichier tuiles.xml en local
                        // qui ne correspond pas a la base de données
                        var enrWebTuiles = tc.enregistrements;
                        tuilesEnBase = new BRIDATOModeleWebTuilesSwap()
                        {
                            chechsum = xmlchecksumenbase,
                            tuiles = enrWebTuiles
                        };
                        // recupération des images
                        dossierTuileschemin = BRIDATOFile.RecupererRepertoireTemporaire(cnx.GenererIdentifiantBase(), string.Empty, true)?.FullName;
                        DirectoryInfo dossierTuiles = new DirectoryInfo(dossierTuileschemin);
                        // Matches the names built below: an optional minus sign, one to four
                        // digits and a _T, _BG or _BD suffix, such as -2001_BG.png. Other files in
                        // the folder are left alone.
                        Regex regFiltreFichiers = new Regex(@"-?[0-9]{1,4}_(?:T|BG|BD)\.png$");
                        if (dossierTuiles.Exists)
                        {
                            // suppression des images dont le cache n'est plus valide
                            var fichiers = dossierTuiles.GetFiles();
                            foreach (var item in fichiers)
                            {
                                if (regFiltreFichiers.IsMatch(item.Name))
                                {
                                    try
                                    {
                                        item.Delete();
                                    }
                                    catch (Exception e)
                                    {
                                        // A file that cannot be deleted is only logged, and the
                                        // refresh continues.
                                        BRIDATOLog.Log(BRIDATOEnumLogMetier.Log_Info, $"Erreur lors de la suppression du fichier: {item.FullName} ({e.Message})");
                                    }
                                }
                            }
                        }
                        else
                        {
                            dossierTuiles.Create();
                            dossierTuiles.Refresh();
                        }
                        // Each tile gives three files named after its option: _T holds WTUI_BLOB,
                        // _BG the left banner and _BD the right banner.
                        foreach (var enrTuile in tuilesEnBase.tuiles)
                        {
                            var opt = enrTuile.iOption.ToString();
                            var chemincomplet = Path.Combine(dossierTuileschemin, opt);
                            FileInfo fichierResultat = new FileInfo(chemincomplet + "_T.png");
                            tc.RecupererBlob(enrTuile, BRIDATOTableWeb_tuiles.RubriqueImageTuile, fichierResultat);
                            fichierResultat = new FileInfo(chemincomplet + "_BG.png");
                            tc.RecupererBlob(enrTuile, BRIDATOTableWeb_tuiles.RubriqueImageBandeauGauche, fichierResultat);
                            fichierResultat = new FileInfo(chemincomplet + "_BD.png");
                            tc.RecupererBlob(enrTuile, BRIDATOTableWeb_tuiles.RubriqueImageBandeauDroite, fichierResultat);
                        }
                        // The XML with the checksum is written once every image is there, so a failed
                        // download is retried by the next run.
                        XmlSerializer ser = new XmlSerializer(typeof(BRIDATOModeleWebTuilesSwap));
                        using (StreamWriter writer = new StreamWriter(xmlTuilesEnBaseLocal.FullName))
                        {
                            ser.Serialize(writer, tuilesEnBase);
                        }
                    }
                    // ToDictionary throws on a duplicated option; like any other failure in this
                    // block, that leads to the catch below.
                    this.tuilesEnBase = tuilesEnBase.tuiles.ToDictionary(T => T.iOption, T => T);
                }
                catch
                {
                    // On failure the cache becomes an empty dictionary rather than null, so the
                    // tile list is empty and later calls do not retry.
                    this.tuilesEnBase = new Dictionary<int, BRIDATOEnrWeb_tuiles>();
                }

                // This runs outside the try, so the order is built even when loading the tiles
                // failed. The cast throws InvalidCastException if the connection does not
                // implement IACDConnexionDia.
                var ordre = ((IACDConnexionDia)cnx).parametresWeb.getParam("TUILES", "ORDRE", false);
                if (!string.IsNullOrWhiteSpace(ordre))
                {
                    tuileOrdre = new Dictionary<int, int>();
                    // For example, "12;5;12;x;7" gives 12→0, 5→1 and 7→2. A repeated option keeps
                    // its first position, and a non-numeric entry is skipped without using a
                    // position.
                    var ordreImport = ordre.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    int position = 0;
                    foreach (var opstr in ordreImport)
                    {
                        int op;
                        if (int.TryParse(opstr, out op))
                        {
                            if (!tuileOrdre.ContainsKey(op))
                                tuileOrdre.Add(op, position++);
                        }
                    }
                }
            }

        }

        public BRIDATOTableWeb_tuiles(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        internal BRIDATOTableWeb_tuiles(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrWeb_tuiles);
        }
    }
}
