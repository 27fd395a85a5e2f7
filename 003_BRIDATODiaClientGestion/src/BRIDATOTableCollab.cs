using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.DiaClient.Gestion.Securite;
using BRIDATO.DiaClient.Gestion.Attribut;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Acc?s ? la table COLLAB
    /// </summary>
    [BRIDATO.DiaClient.Gestion.Attribut.BRIDATOAttributSecuriteDiaClient(Attribut.BRIDATOSecuriteDiaClient.Collaborateur, "COL_CODE")]
    internal class BRIDATOTableCollab : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrCollab>, IACDAutorisationsISuiteExpert
    {
        #region Constructeurs
        /// <summary>
        /// Initialise un objet de classe BRIDATOTableCollab sans archive
        /// </summary>
        /// <param name="bdd">la base de donn?es utilis?e par la table</param>
        public BRIDATOTableCollab(BRIDATO.SQL.BRIDATOBddCnx bddcnx) : base(bddcnx, false) { }
        /// <summary>
        /// Initialise un objet de classe BRIDATOTableCollab
        /// </summary>
        /// <param name="bdd">la base de donn?es utilis?e par la table</param>
        /// <param name="barchive">true si on travaille sur la table archive, sinon false</param>
        internal BRIDATOTableCollab(BRIDATO.SQL.BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }

        /// <summary>
        /// Retourne le type des enregistrements ? acc?der
        /// </summary>
        /// <returns>Type des enregistrements g?r?s par cette table</returns>
        protected override Type getTypeEnregistrement() { return typeof(BRIDATOEnrCollab); }
        #endregion

        #region Accesseurs

        #endregion
        #region Fonctions public

        /// <summary>
        /// Retourne les enregistrements de la table li?s ? cet enregistrement
        /// </summary>
        /// <returns>Un tableau d'enregistrements</returns>
        public BRIDATOEnrTitre[] titres { get { return getArrayTableLie("titres").Cast<BRIDATOEnrTitre>().ToArray(); } }
        /// <summary>
        /// Retourne les enregistrements de la table li?s ? cet enregistrement
        /// </summary>
        /// <returns>Un tableau d'enregistrements</returns>
        public BRIDATOEnrFonction[] fonctions { get { return getArrayTableLie("fonctions").Cast<BRIDATOEnrFonction>().ToArray(); } }
        /// <summary>
        /// Retourne les enregistrements de la table li?s ? cet enregistrement
        /// </summary>
        /// <returns>Un tableau d'enregistrements</returns>
        public BRIDATOEnrSociete[] societes { get { return getArrayTableLie("societes").Cast<BRIDATOEnrSociete>().ToArray(); } }
        /// <summary>
        /// Retourne le nombre des collaborateurs ? partir des filtres
        /// </summary>
        /// <returns>Un nombre d'enregistrements</returns>
        public int RecupererNombreCollaborateurs(BRIDATOFiltreCollaborateur filtreCollaborateur)
        {
            return SQLCompte(filtreCollaborateur.ToSqlQuery(cnx));
        }
        /// <summary>
        /// R?cup?re tous les collaborateurs
        /// </summary>
        /// <returns>La liste des collaborateurs</returns>
        public BRIDATOEnrCollab[] RecupererCollaborateurs()
        {
            // With no condition, the security filter alone limits which rows come back. Rows are
            // ordered by COL_NOM.
            this.SQLSelectEnregistrementsAvecSecurite(String.Empty, "COL_NOM");
            return this.enregistrements;
        }
        /// <summary>
        /// R?cup?re les collaborateurs correspondants aux codes pass?s en param?tres
        /// </summary>
        /// <param name="codes">Codes correspondants aux collaborateurs ? r?cup?rer</param>
        /// <returns>Liste des collaborateurs</returns>
        public BRIDATOEnrCollab[] RecupererCollaborateurs(string[] codes)
        {
            // A null or empty list returns null, not an empty array, so callers must test for
            // null.
            if (codes == null || codes.Length == 0) 
                return null;
            // "root" is matched case-insensitively and replaced by "ADMIN" before the query, so a
            // caller passing "Root" gets the ADMIN row. Other codes keep their original case.
            codes = codes.Select(T => T.ToLower() != "root" ? T : "ADMIN").ToArray();
            this.SQLSelectEnregistrementsAvecSecurite(outilSQL.construitConditionIn(codes, "COLLAB.COL_CODE"), "COL_NOM");
            return this.enregistrements;
        }
        /// <summary>
        /// Retourne les collaborateurs associ?s au filtre
        /// Si le filtre est null on retourne tous les collaborateurs
        /// </summary>
        /// <param name="filtre">param?tre de filtre</param>
        /// <returns>Liste des collaborateurs filtr?s</returns>
        public BRIDATOEnrCollab[] RecupererCollaborateurs(BRIDATOFiltreCollaborateur filtre)
        {
            string requete = filtre != null ? filtre.ToSqlQuery(cnx) : String.Empty;
            // A null filter gives an empty condition, so all rows allowed by security are
            // returned, ordered by COL_CODE. This differs from the unfiltered overload, which
            // orders by name.
            this.SQLSelectEnregistrementsAvecSecurite(requete, "COL_CODE");
            return this.enregistrements;
        }

        /// <summary>
        /// Collaborateurs d'une sélection dynamique d'une liste planning (XML) : son service, sa
        /// fonction, sa société et sa présence, chacun quand il est renseigné
        /// </summary>
        public BRIDATOEnrCollab[] getCollabs(Planning.BRIDATOListePlanningCollab.ListeDynamique liste)
        {
            return RecupererCollaborateurs(new BRIDATOFiltreCollaborateur()
            {
                CodeService = liste.sCodeService,
                CodeFonction = liste.sCodeFonction,
                CodeSociete = liste.sCodeSociété,
                Presence = liste.iTypePrésence
            });
        }

        /// <summary>
        /// Retourne le collaborateur associe au code
        /// </summary>
        /// <param name="scolCode"></param>
        /// <returns></returns>
        public BRIDATOEnrCollab RecupererCollaborateur(string scolCode, bool bavecSecurite = true)
        {
            // A null or empty code returns null without querying. A code of "root" in any case is
            // looked up as "ADMIN".
            if (string.IsNullOrEmpty(scolCode)) return null;
            if (scolCode.ToLower() == "root")
                scolCode = "ADMIN";
            SelectUnEnregistrement(scolCode, bavecSecurite);
            // Only the first row is returned, even if several are selected.
            if (enregistrements.Count() > 0)
                return enregistrements[0];
            return null;
        }

        /// <summary>
        /// Retourne le collab ayant son d?partement de multiproduction niveau N sp?cifique
        /// </summary>
        /// <param name="niveau">entre 1 et 15</param>
        /// <param name="codeProductionGI"></param>
        /// <returns></returns>
        public BRIDATOEnrCollab[] RecupererCollabsAvecNiveauCodeProdGI(int niveau, string codeProductionGI)
        {
            var dia = cnx as IACDConnexionDia;
            int nbMaxNiveauCollab;
            // The highest level comes from the ADRESSE/NIVEAU_COLLAB parameter. If the connection
            // is not a Dia connection, or the value does not parse as an integer, the limit falls
            // back to 15.
            if (dia == null || !int.TryParse(dia.parametres.getParam("ADRESSE","NIVEAU_COLLAB", false), out nbMaxNiveauCollab))
                nbMaxNiveauCollab = 15;
            // Checking the range also protects the column name built below. For example, niveau 3
            // selects COL_CODE_N3, and values outside 1..max never reach the SQL text.
            if (niveau < 1 || niveau > nbMaxNiveauCollab || String.IsNullOrEmpty(codeProductionGI))
                return new BRIDATOEnrCollab[0];
            List<String> codes = new List<string>();
            using (ACDSQL req = new ACDSQL(this.cnx))
            {
                // The level number is put straight into the column name, while the production code
                // is quoted. One code is read per address row, so the same collaborator can appear
                // several times before the IN list is built.
                req.Exec($"SELECT COL_CODE_N{niveau} FROM adresse JOIN societe USING(SOC_CODE) WHERE SOC_PREFIXE_GI = {this.outilSQL.Quote(codeProductionGI)}");
                while (req.Suivant())
                {
                    if (!String.IsNullOrEmpty(req.Col(0)))
                        codes.Add(req.Col(0));
                }
            }
            // An empty list returns an empty array rather than null. Passing no codes to
            // RecupererCollaborateurs would return null instead.
            if (codes.Count < 1)
                return new BRIDATOEnrCollab[0];
            return RecupererCollaborateurs(codes.ToArray());
        }

        /// <summary>
        /// V?rifie la licence pour le module IGed
        /// </summary>
        /// <returns></returns>
        public Boolean EstModuleIGedAutorise() { return !((IACDConnexionDia)cnx).Securite.isSecurise(BRIDATOEnumSecuriteFct.ISUITE_BTN_IGEDEXPERT); }
        /// <summary>
        /// V?rifie la licence pour le module IGedPaie
        /// </summary>
        /// <returns></returns>
        public Boolean EstModuleIGedPaieAutorise() { return true; }
        /// <summary>
        /// V?rifie la licence pour le module IGedPaieLiteEmployeur
        /// </summary>
        /// <returns></returns>
        public Boolean EstModuleIGedPaieEmployeAutorise() { return true; }

        /// <summary>
        /// V?rifie la licence pour le module IgedBRIDATOPaie
        /// </summary>
        /// <returns></returns>
        public Boolean EstModuleIGedBRIDATOPaieAutorise() { return true; }
        /// <summary>
        /// V?rifie la licence pour le module IgedBRIDATOPaieLiteSalarie
        /// </summary>
        /// <returns></returns>
        public Boolean EstModuleIGedBRIDATOPaieSalarieAutorise() { return true; }

        /// <summary>
        /// Retourne le collaborateur associ? ? la cl? iCal
        /// </summary>
        /// <param name="skey"></param>
        /// <returns></returns>
        public BRIDATOEnrCollab getCollabiCal(string skey)
        {
            // The key is quoted. Only the first matching row is returned, and null is returned
            // when none match.
            this.SQLSelectEnregistrementsAvecSecurite("COL_ICAL_PKEY=" + outilSQL.Quote(skey));
            return enregistrements.Count() > 0 ? enregistrements[0] : null;
        }

        /// <summary>
        /// R?cup?re la photo du collaborateur
        /// </summary>
        /// <param name="collaborateur"></param>
        /// <param name="fichierSortie"></param>
        /// <returns></returns>
        public Boolean RecupererPhoto(BRIDATOEnrCollab collaborateur, FileInfo fichierSortie)
        {
            //V?rification de la date de modif du fichier et de la date de la photo
            if (fichierSortie.Exists && fichierSortie.CreationTime >= collaborateur.timestpPsync)
                return true;
            // This point is reached only when the local file is missing or was created before
            // timestpPsync, so the stale copy is removed before the blob is written again.
            if (fichierSortie.Exists)//Si les timestamps ne sont pas corrects on supprime le fichier existant
                fichierSortie.Delete();
            if (this.getBlobToFileDecrypDezip(outilSQL.Quote(collaborateur.sCode), "COL_BLOB_PIC", fichierSortie))
            {
                // Refresh is needed because FileInfo caches Exists. Without it, the check would
                // report the state from before the write.
                fichierSortie.Refresh();
                return fichierSortie.Exists;
            }
            else return false;
        }

        /// <summary>
        /// R?cup?re des photos en passant des cl?s et des chemins de fichiers en param?tres
        /// </summary>
        /// <param name="clesFichiers">cl? colcode et fileinfo associ? au fichier o? la photos doit ?tre enregistr? ? sa fin</param>
        /// <returns>cl? colcode et fileinfo associ? au fichier ou la photo a ?t? correctement enregistr?e</returns>
        public Dictionary<String, FileInfo> RecupererPhotos(Dictionary<String, FileInfo> clesFichiers)
        {
            BRIDATOChaineSQL chaineSQL = new BRIDATOChaineSQL(this.cnx);
            // Rows with an empty COL_BLOB_PIC are excluded, so codes without a photo are absent
            // from the returned dictionary.
            string requete = $"{chaineSQL.construitConditionIn(clesFichiers.Keys.ToArray(), "COL_CODE")} AND COL_BLOB_PIC <> ''";
            // This select goes through SQLSelectEnregistrements rather than
            // SQLSelectEnregistrementsAvecSecurite, so the security condition used by the other
            // lookups is not applied.
            this.SQLSelectEnregistrements(requete, "");
            Dictionary<String, FileInfo> fichiersRetournes = new Dictionary<string, FileInfo>();
            var dicoARecuperer = new Dictionary<object, FileInfo>();
            foreach (var collab in enregistrements)
            {
                string colCode = collab.sCode;
                // Each selected row's code is looked up in the caller's dictionary. A code
                // returned by the database that is not a key there would throw. Every photo found
                // is listed in the result, whether or not it is downloaded again.
                fichiersRetournes.Add(colCode, clesFichiers[colCode]);
                // Only files created before the photo's sync timestamp are fetched. A file that
                // does not exist reports an early creation time, so it is always fetched.
                if (clesFichiers[colCode].CreationTime < collab.timestpPsync)
                    dicoARecuperer.Add(collab.sCode, clesFichiers[colCode]);
            }
            this.RecupererBlobsVersFichiers(dicoARecuperer, "COL_BLOB_PIC", true);
            return fichiersRetournes;
        }

        /// <summary>
        /// Photo du collaborateur
        /// </summary>
        /// <returns></returns>
        public void ModifierPhoto(BRIDATOEnrCollab collaborateur, FileInfo fileinfo)
        {
            // The image is shrunk to a thumbnail, and the file on disk is overwritten with the
            // converted bytes before it is stored. The caller's file is therefore changed.
            using (Image i = BRIDATOImage.CreerMiniature(File.ReadAllBytes(fileinfo.FullName)))
            {
                ImageConverter iconv = new ImageConverter();
                byte[] bytes = (byte[])iconv.ConvertTo(i, typeof(byte[]));
                File.WriteAllBytes(fileinfo.FullName, bytes);
                // The blob is written from the rewritten file, so the stored photo is the
                // thumbnail, not the original.
                this.setFilecrypziptoblob(collaborateur.sCode, "COL_BLOB_PIC", fileinfo);
            }
        }

        /// <summary>
        /// Supprime la photo du collaborateur
        /// </summary>
        /// <returns></returns>
        public void SupprimerPhoto(BRIDATOEnrCollab collaborateur) { this.delBlob(collaborateur.sCode, "COL_BLOB_PIC"); }

        /// <summary>
        /// Suppression d'un collaborateur
        /// </summary>
        /// <param name="enregistrement"></param>
        /// <returns></returns>
        public override bool DeleteEnregistrement(BRIDATOEnrCollab enregistrement)
        {
            if (base.DeleteEnregistrements(new[] { enregistrement }))
            {
                // The linked favourite addresses are deleted only after the collaborator row is
                // gone, so a failed delete leaves them untouched. The base delete is called with a
                // one-element array, so the plural override in this class also runs.
                new BRIDATOTableCollab_favoris_adresses(cnx).DeleteEnregistrements("COL_CODE = " + outilSQL.Quote(enregistrement.sCode));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Suppression de plusieurs collaborateurs
        /// </summary>
        /// <param name="enregistrements"></param>
        /// <returns></returns>
        public override bool DeleteEnregistrements(BRIDATOEnrCollab[] enregistrements)
        {
            if (base.DeleteEnregistrements(enregistrements))
            {
                // The favourites are removed only when the base delete reports success. If it
                // fails, the links stay and false is returned. The condition is built from every
                // code passed in, not only the ones actually removed.
                new BRIDATOTableCollab_favoris_adresses(cnx).DeleteEnregistrements(outilSQL.construitConditionIn(enregistrements.Select(T => T.sCode), "COL_CODE") + "");
                return true;
            }
            return false;
        }
        #endregion
    }
}
