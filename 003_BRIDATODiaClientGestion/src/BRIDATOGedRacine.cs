/*
 * Extends BRIDATOEnrArboged with extra root nodes: a pair of email roots built by
 * ajouteRacinesEmail and one I-Dépot root built by ajouteRacineIDepot. Both methods are internal,
 * so only callers in this assembly decide whether a given root gets them. The constructor starts
 * dossiersEmails as an empty array rather than null, while dossieridepot stays null until
 * ajouteRacineIDepot runs.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOGedRacine : BRIDATOEnrArboged
    {
        #region Properties
        public BRIDATOGedRacineEmail[] dossiersEmails;
        public BRIDATOEnrDoc_arbo_adr[] documentsPerdus;
        public int iNbDocumentsPerdus;
        public BRIDATOGedRacineIDepot dossieridepot;
        public bool bArchive;
        #endregion

        public BRIDATOGedRacine()
        {
            dossiersEmails = new BRIDATOGedRacineEmail[]{};
        }

        #region Methodes
        internal void ajouteRacinesEmail()
        {
            // Replaces any previous array, so a second call discards the earlier email roots and
            // whatever mails they held.
            dossiersEmails = new BRIDATOGedRacineEmail[2];

            // Index 0 holds received mails and index 1 sent mails, the reverse of the enum, where
            // ELEMENTS_ENVOYES is 0.
            dossiersEmails[0] = new BRIDATOGedRacineEmail(BRIDATOGedRacineEmail.BRIDATOGedRacineEmailBoite.ELEMENTS_RECUS);
            dossiersEmails[1] = new BRIDATOGedRacineEmail(BRIDATOGedRacineEmail.BRIDATOGedRacineEmailBoite.ELEMENTS_ENVOYES);
        }

        internal void ajouteRacineIDepot()
        {
            dossieridepot = new BRIDATOGedRacineIDepot();
        }
        #endregion
    }

    public class BRIDATOGedRacineEmail
    {
        public enum BRIDATOGedRacineEmailBoite
        {
            ELEMENTS_ENVOYES = 0,
            ELEMENTS_RECUS
        }

        public string sLibelle;

        public BRIDATOGedRacineEmailBoite boiteEmail;
        public BRIDATOEnrEmail_log[] emails;
        public int iNbMails;

        public BRIDATOGedRacineEmail(BRIDATOGedRacineEmailBoite pBoiteEmail)
        {
            boiteEmail = pBoiteEmail;

            // Sets the display label from the box; the default branch leaves sLibelle null for a
            // value outside the two declared members.
            switch(boiteEmail)
            {
                case BRIDATOGedRacineEmailBoite.ELEMENTS_ENVOYES:
                    sLibelle = "Emails envoyés";
                    break;
                case BRIDATOGedRacineEmailBoite.ELEMENTS_RECUS:
                    sLibelle = "Emails reçus";
                    break;
                default:
                    break;
            }
        }
    }

    public class BRIDATOGedRacineIDepot
    {
        /// <summary>
        /// The label is fixed when the object is created, while iNbDoc starts at 0 and documents at
        /// null.
        /// </summary>
        public string sLibelle = "Panière I-Dépot";
        public int iNbDoc;
        public BRIDATOEnrPaniere_doc[] documents;
    }
}
