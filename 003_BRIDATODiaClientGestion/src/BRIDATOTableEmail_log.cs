/*
 * Reads and writes email log records for an address. Reading and adding need the connection to be
 * a collaborator for whom Securite.isSecurise returns false on the email function; any other
 * caller gets an exception. Adding stores the email file through the document blob table, creating
 * a blob id first when the entry has none, and only then saves the record. countEmail groups the
 * counts by mailbox, and isExist tells whether an address and blob pair has an email entry, which
 * the localisation table uses in its parent check.
 */
#region Namespace
namespace BRIDATO.DiaClient.Gestion
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using BRIDATO.SQL;
    using BRIDATO.Util;
    using BRIDATO.DiaClient.Gestion.Securite;
    using BRIDATO.DiaClient.Gestion.GED.Enum;

    #endregion

    #region Class BRIDATOTableEmail_log
    /// --------------------------------------------------------------------------
    /// <summary>
    /// Classe table Pour acceder à la base de donnée
    /// </summary>
    ///

    internal class BRIDATOTableEmail_log : BRIDATOTable<BRIDATOEnrEmail_log>
    {
        public BRIDATOEnrEmail_log RecupererEmail(long idEmailLog)
        {
            IACDConnexionDia connexIsuiteDia = cnx as IACDConnexionDia;
            // Access is granted when isSecurise returns false for this function; the same test
            // guards each read and add method of this class.
            if (connexIsuiteDia.estUnCollaborateur
            && !connexIsuiteDia.Securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_GED_PDC_EMAIL_IN_AND_OUT))
            {
                return this.SelectUnEnregistrement(idEmailLog);
            }
            else
            {
                throw new BRIDATOException("Vous n'avez pas le droit de consulter les emails.");
            }
        }

        public BRIDATOEnrEmail_log[] RecupererEmails(long[] idsEmailLog)
        {
            IACDConnexionDia connexIsuiteDia = cnx as IACDConnexionDia;
            if (connexIsuiteDia.estUnCollaborateur
            && !connexIsuiteDia.Securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_GED_PDC_EMAIL_IN_AND_OUT))
            {
                // Selects by an IN-style condition on EML_ID; the returned array is the table's
                // enregistrements after this select.
                this.SQLSelectEnregistrements(outilSQL.construitConditionIn(idsEmailLog, "EMAIL_LOG.EML_ID"));
                return this.enregistrements;
            }
            else
            {
                throw new BRIDATOException("Vous n'avez pas le droit de consulter les emails.");
            }
        }

        public BRIDATOEnrEmail_log[] RecupererEmails(long idAdresse, string recherche = null)
        {
            IACDConnexionDia connexIsuiteDia = cnx as IACDConnexionDia;
            if (connexIsuiteDia.estUnCollaborateur
            && !connexIsuiteDia.Securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_GED_PDC_EMAIL_IN_AND_OUT))
            {
                // The address is always the first filter; search words are added to it with AND.
                string strsql = String.Format("ADR_ID={0}", idAdresse);

                if (!string.IsNullOrEmpty(recherche))
                {
                    var lesChamps = new List<string>()
                    {
                          "COL_CODE_LOG"
                        , "EML_DATE_LOG"
                        , "EML_DATE"
                        , "EML_HEURE"
                        , "EML_MEMO_OBJET"
                        , "EML_MEMO_FROM"
                        , "EML_MEMO_TO"
                        , "EML_MEMO_CC"
                        , "EML_MEMO_BCC"
                        , "EML_MEMO_RESUME"
                        , "EML_TIMESTP_PSYNC"
                        , "EML_CONTROLE"
                        , "EML_CONTROLE_LOCALISATIOn"
                    };

                    if (!String.IsNullOrEmpty(recherche))
                    {
                        // Each word must match at least one field: for "facture client" two groups
                        // "(0 OR f1 LIKE '%facture%' OR ...)" are ANDed, and the leading 0 makes
                        // the OR chain start false. Two spaces in a row give an empty word whose
                        // LIKE '%%' matches any non-null field.
                        foreach (string chaine in recherche.Split(' '))
                        {
                            strsql += " AND (0";
                            foreach (string champs in lesChamps)
                            {
                                strsql += " OR " + champs + " LIKE '%" + BRIDATOChaine.valideCharacteres(chaine) + "%'";
                            }
                            strsql += ")";
                        }
                    }
                }
                this.SQLSelectEnregistrements(strsql);
                return this.enregistrements;
            }
            else
            {
                throw new BRIDATOException("Vous n'avez pas le droit de consulter les emails.");
            }
        }

        public Dictionary<BRIDATOEnumGedRacineEmailBoite, int> countEmail(long adrId)
        {
            // SQLCompte groups on EML_I_BOITE: each key array holds that column's value, and
            // pair.Value is the row count, despite the variable's name below.
            Dictionary<String[], Decimal> dicCount = base.SQLCompte(new string[] { "EML_I_BOITE" }, String.Format("ADR_ID={0}", adrId));
            Dictionary<BRIDATOEnumGedRacineEmailBoite, Int32> _resultat = new Dictionary<BRIDATOEnumGedRacineEmailBoite, int>();

            foreach (KeyValuePair<String[], Decimal> pair in dicCount)
            {
                Decimal idboite = pair.Value;
                // Only box values "1" and "2" are kept; other values are dropped, and a box with
                // no email is missing from the dictionary, not set to 0.
                switch (pair.Key[0])
                {
                    case "1":
                        _resultat.Add(BRIDATOEnumGedRacineEmailBoite.ELEMENTS_RECUS, (int)idboite);
                        break;

                    case "2":
                        _resultat.Add(BRIDATOEnumGedRacineEmailBoite.ELEMENTS_ENVOYES, (int)idboite);
                        break;
                }
            }
            return _resultat;
        }

        public Boolean isExist(long adrid, long blobid)
        {

            // Loads the emails that match both the address and the blob; the answer is whether a
            // first record exists.
            this.SQLSelectEnregistrements(String.Format("ADR_ID={0} AND DOCBLOB_ID={1}", adrid, blobid));
            return this.premierEnregistrementExist();
        }

        public BRIDATOEnrEmail_log AjouterEmail(BRIDATOEnrEmail_log emailLogEntry, FileInfo fichierEmail, string codeDeloc)
        {
            IACDConnexionDia connexIsuiteDia = cnx as IACDConnexionDia;
            if (connexIsuiteDia.estUnCollaborateur
            && !connexIsuiteDia.Securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_GED_PDC_EMAIL_IN_AND_OUT))
            {
                BRIDATOTableDocblob docblobTable = new BRIDATOTableDocblob(this.cnx);

                // An idDocblob of 0 means the entry has no blob yet, so one is requested under the
                // name DOCBLOB_{idAdr}; a result still 0 throws before any file or record is
                // written.
                if (emailLogEntry.idDocblob == 0)
                {
                    emailLogEntry.idDocblob = docblobTable.getAzUUID(String.Format("DOCBLOB_{0}", emailLogEntry.idAdr), 1);
                    if (emailLogEntry.idDocblob == 0)
                    {
                        throw new BRIDATOException(String.Format("Impossible de générer un idDocblob pour l'adresse {0}", emailLogEntry.idAdr));
                    }
                }

                //l'ajout du fichier de l'email dans l'arborescence.
                docblobTable.AjouterDocumentGed(emailLogEntry.idAdr, emailLogEntry.idDocblob, fichierEmail, codeDeloc, true);

                //l'ajout de l'email dans la base.
                this.SauvegardeEnregistrement(emailLogEntry);

                // The same instance that was passed in is returned, now holding the idDocblob it
                // was given, if any.
                return emailLogEntry;
            }
            else
            {
                throw new BRIDATOException("Vous n'avez pas le droit d'ajouter des emails.");
            }
        }

        /// --------------------------------------------------------------------------------- 

        public BRIDATOTableEmail_log(BRIDATOBddCnx bddcnx)
            : base(bddcnx)
        {
        }

        /// <summary>
        /// This overload passes the archive flag on to the base table.
        /// </summary>
        internal BRIDATOTableEmail_log(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }

        #region getTypeEnregistrement
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrEmail_log);
        }
        #endregion
    }
    #endregion
}
