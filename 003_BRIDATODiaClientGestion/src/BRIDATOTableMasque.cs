/*
 * Builds numbers from mask strings such as "@AAAA@-999". A mask record stores the pattern and the
 * replica that created it. RecupererMasqueSuivant checks that replica, resolves the part between
 * the first two @ into a key, gets the next counter for this mask and key, then resolves the whole
 * pattern with it. LibererMasque recomputes the same key to release a value, so it needs the same
 * date and collaborator code.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    class BRIDATOTableMasque : BRIDATOTable<BRIDATOEnrMasque>
    {
        /// <summary>
        /// The default "9" has no @ key and gives a one-digit counter; the current replica id is
        /// stored for the check in RecupererMasqueSuivant.
        /// </summary>
        public long CreerMasque(string masque = "9")
        {
            var enr = new BRIDATOEnrMasque()
            {
                sMasque = masque,
                idRep = cnx.getRepId()
            };
            enr = SauvegardeEnregistrement(enr);
            return enr.idId;
        }

        public bool LibererMasque(long masqueId,DateTime date, string codeCollab,long compteur)
        {
            string cle =RecupererCle(masqueId, date, codeCollab);
            var tableCompteur = new BRIDATOTableCompteur_masque(cnx);
            return tableCompteur.LibererCompteur(masqueId, cle,compteur);
        }

        public string RecupererMasqueSuivant(long masqueId, DateTime date, string codeCollab)
        {
            SQLSelectEnregistrements($"MSK_ID={masqueId}");
            if (!premierEnregistrementExist())
                return string.Empty;

            if( enregistrements[0].idRep != cnx.getRepId())
                throw new Util.BRIDATOException("Le compteur est réservé pour une autre réplique."+ Environment.NewLine + "Vous ne pouvez pas créer d'enregistrement.");

            string cle = CalculerCle(enregistrements[0].sMasque,date, codeCollab);
            var tableCompteur = new BRIDATOTableCompteur_masque(cnx);
            // Counters are requested per key, so a key holding the year, e.g. @AAAA@, changes each
            // year; a zero counter yields an empty result.
            long compteur = tableCompteur.RecupererCompteurSuivant(masqueId, cle );
            if (compteur == 0)
                return "";

            return ResoudreMasque(enregistrements[0].sMasque, date, codeCollab, compteur);
        }

        public string RecupererCle(long masqueId, DateTime date, string codeCollab)
        {
            SQLSelectEnregistrements($"MSK_ID={masqueId}");
            if (!premierEnregistrementExist())
                return string.Empty;

            return CalculerCle(enregistrements[0].sMasque,date,codeCollab);
        }

        /// <summary>
        /// Walks the pattern once: CC is the collaborator code without spaces, JJ the day, MM the
        /// month, AA or AAAA the year, and a run of 9 the counter padded to the run length. Quoted
        /// text is copied as is, @ is dropped, and anything else is copied.
        /// </summary>
        public string ResoudreMasque(string cle, DateTime date, string codeCollab, long compteur)
        {
            string rep = "";

            for (int i=0;i<cle.Length;i++)
            {
                switch (Char.ToUpper(cle[i]))
                {
                    case '@': continue;
                    case 'C':
                        // Only the first letter is case-folded: "cC" gives the code, but a lone
                        // "c" or "Cc" copies the letters.
                        if (i + 1 < cle.Length && cle[i + 1] == 'C')
                        {
                            i++;
                            rep += codeCollab.Replace(" ", "");
                            continue;
                        }
                        rep += cle[i].ToString();
                        continue;
                    case 'J':
                        if (i + 1 < cle.Length && cle[i + 1] == 'J')
                        {
                            i++;
                            rep += date.ToString("dd");
                            continue;
                        }
                        rep += cle[i].ToString();
                        continue;
                    case 'M':
                        if (i + 1 < cle.Length && cle[i + 1] == 'M')
                        {
                            i++;
                            rep += date.ToString("MM");
                            continue;
                        }
                        rep += cle[i].ToString();
                        continue;
                    case 'A':
                        if (i + 1 < cle.Length && cle[i + 1] == 'A')
                        {
                            // "AAA" resolves to a two-digit year followed by a literal A, because
                            // four A are needed for yyyy.
                            if (i + 3 < cle.Length && cle[i + 2] == 'A' && cle[i + 3] == 'A')
                            {
                                i+=3;
                                rep += date.ToString("yyyy");
                                continue;
                            }
                            i++;
                            rep += date.ToString("yy");
                            continue;
                        }
                        rep += cle[i].ToString();
                        continue;
                    case '9':
                        int nbdigit = 1;
                        // Counts the 9 run: "999" with counter 42 gives "042", and a wider counter
                        // such as 1234 is not cut.
                        for ( ; i + nbdigit < cle.Length && cle[i+nbdigit] == '9'; nbdigit++);
                        i += nbdigit - 1;

                        rep += compteur.ToString(string.Format("D{0}",nbdigit));
                        continue;
                    case '\"':
                        var fin = cle.IndexOf('\"', i + 1);
                        if (fin == -1)
                        {
                            rep += cle[i].ToString();
                            continue;
                        }
                        else
                        {
                            // Copies the text between the quotes; i lands on the closing quote and
                            // the loop steps past it. An unmatched quote is copied as a character.
                            rep += cle.Substring( i + 1, fin - i -1);
                            i += fin - i;
                        }
                        continue;
                    default: // on recopie le caractère
                        rep += cle[i].ToString();
                        continue;
                }
            }
            return rep;
        }

        private string CalculerCle(string masque, DateTime date,string codeCollab)
        {
            // The key runs from the first @ to the next one, both kept here and dropped later by
            // ResoudreMasque; without such a pair the key is empty.
            var debut = masque.IndexOf('@');
            if( debut == -1|| debut == masque.Length - 1)
                return "";

            var fin = masque.IndexOf('@',debut+1);
            if ( fin == -1 )
                return "";

            string cle = masque.Substring(debut, fin - debut + 1); // on récupère juste la clé
            // Counter 0 is passed, so any 9 inside the key comes out as zeros.
            return  ResoudreMasque(cle, date, codeCollab, 0);
        }
        public BRIDATOTableMasque(BRIDATOBddCnx bddcnx) : base(bddcnx, false) { }
        internal BRIDATOTableMasque(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }

        protected override Type getTypeEnregistrement() => typeof(BRIDATOEnrMasque);

    }
}
