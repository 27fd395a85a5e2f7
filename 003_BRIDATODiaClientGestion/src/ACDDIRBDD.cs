/*
 * Publication links for documents and a memo criteria table. Lookup by public key retries with
 * spaces stripped. Adding links reuses each document's existing link and creates the others with a
 * reserved counter id and a random unique key, then saves all of them in one call. Deleting
 * removes whatever links the documents have. The memo criteria record keeps a typed address link
 * and copies it into the base property after a select.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.SQL;
using BRIDATO.DiaClient.Gestion.GED.Enum;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    class BRIDATOTableDoc_web : BRIDATOTable<BRIDATOEnrDoc_web>
    {
        public BRIDATOEnrDoc_web RecupererLienPublication(string pKey)
        {
            SQLSelectEnregistrements("DOCW_PKEY=" + outilSQL.Quote(pKey));
            if(!premierEnregistrementExist() )
            {
                // Fallback for keys stored or typed with spaces: both sides are compared with
                // spaces removed, so "ab c" matches a stored "abc".
                SQLSelectEnregistrements("REPLACE(DOCW_PKEY,' ','')="+ outilSQL.Quote(pKey.Replace(" ","")));
            }
            return PremierEnregistrementOuNull();
        }

        public BRIDATOEnrDoc_web[] RecupererLiensPublication(BRIDATOEnrDoc_arbo_adr[] docs)
        {
            long[] ids = docs.Select( x => x.idId).ToArray();
            // One IN condition on DAA_ID over all the document ids; the records left by this
            // select are the result.
            SQLSelectEnregistrements( outilSQL.construitConditionIn( ids, "DAA_ID" ));
            return enregistrements;
        }

        public BRIDATOEnrDoc_web[] AjouterLiensPublication(BRIDATOEnrDoc_arbo_adr[] docs,  BRIDATOEnumTypePublication type, DateTime? limite = null)
        {
            // Ids of documents that already have a link, so the second loop only creates links for
            // the rest; a document listed twice without a link gets a new record each time.
            HashSet<long> ids = new HashSet<long>();
            List<BRIDATOEnrDoc_web> l = new List<BRIDATOEnrDoc_web>(docs.Length);

            foreach(var w in RecupererLiensPublication(docs) )
            {
                // Existing links are updated in place: share type and validity are overwritten,
                // and no limit gives an empty validity string.
                w.iTypePartage = (int) type;
                w.dhValidite = ! limite.HasValue ? "" : BRIDATODate.DateTimeVersDateChaine(limite.Value,BRIDATODate.Format.DateTimeComplet);
                ids.Add( w.idDaaId.Value );
                l.Add(w);
            }

            foreach( var d in docs)
            {
                if( !ids.Contains( d.idId))
                {
                    BRIDATOEnrDoc_web w = new BRIDATOEnrDoc_web();
                    w.id = getAzUUID("DOC_WEB",1);

                    // A zero id means the DOC_WEB counter could not be reserved, so nothing is
                    // saved.
                    if(w.id == 0)
                    {
                        throw new BRIDATOException("Erreur lors de la réservation du compteur DOC_WEB");
                    }

                    w.idDaaId = d.idId;
                    w.iTypePartage = (int)type;
                    w.dhValidite = !limite.HasValue ? "" : BRIDATODate.DateTimeVersDateChaine(limite.Value, BRIDATODate.Format.DateTimeComplet);
                    // Draws a 32-hex-digit key from a GUID with its dashes removed, and draws
                    // again while a row already uses that key.
                    do
                    {
                        w.sPkey = System.Guid.NewGuid().ToString().Replace("-", "");
                        SQLSelectEnregistrements("DOCW_PKEY=" + outilSQL.Quote(w.sPkey));
                    }
                    while (premierEnregistrementExist());

                    l.Add(w);
                }
            }

            return SauvegardeEnregistrements(l.ToArray());
        }

        public bool SupprimerLiensPublication(BRIDATOEnrDoc_arbo_adr[] docs)
        {
            // The select loads the documents' links into enregistrements, which are then deleted.
            RecupererLiensPublication(docs);
            return DeleteEnregistrements( enregistrements );
        }

        // Init du pool vers la base GED
        public BRIDATOTableDoc_web(BRIDATOBddCnx bddcnx) : base(bddcnx,false) { }

        // Init du pool vers la base GED en précisant la variante archive ou non archive
        internal BRIDATOTableDoc_web(BRIDATOBddCnx bddcnx, bool barchive=false) : base(bddcnx, barchive) { }

        //retourne le type du record
        protected override Type getTypeEnregistrement() => typeof(BRIDATOEnrDoc_web);
    }

    class BRIDATOTableDoc_critMemo : BRIDATOTableDoc_crit
    {
        public BRIDATOEnrDoc_critMemo[] docmemos {
            get {
                return getArrayTableLie("docmemos").Cast<BRIDATOEnrDoc_critMemo>().ToArray();
            }
        }
        public BRIDATOTableDoc_critMemo(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrDoc_critMemo);
        }
    }

    [BRIDATOAttributTableBdd("DOC_CRIT", true, false)]
    class BRIDATOEnrDoc_critMemo : BRIDATOEnrDoc_crit
    {
        // id de la table liée DOC_ARBO_ADRMemo
        [BRIDATOAttributCleExterneBdd("doc_arbo_adrs", "DOC_CRIT.DAA_ID", "DOC_ARBO_ADR.DAA_ID", 1, 301)]
        BRIDATOEnrDoc_arbo_adrMemo private_oDoc_arbo_adr;
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableDoc_critMemo); }
        /// <summary>
        /// Hides the base property with the memo-typed record; the setter logs a change only when
        /// the reference differs.
        /// </summary>
        public new BRIDATOEnrDoc_arbo_adrMemo oDoc_arbo_adr
        {
            get
            {
                return private_oDoc_arbo_adr;
            }
            set
            {
                if (value != private_oDoc_arbo_adr)
                {
                    private_oDoc_arbo_adr = value;
                    AjouteHistoriqueModification(nameof(private_oDoc_arbo_adr));
                }
            }
        }

        internal override void afterSelect()
        {
            // Copies the typed link loaded through the foreign key into the base property, so code
            // using the base type sees it.
            base.oDoc_arbo_adr = private_oDoc_arbo_adr;
        }
    }
}
