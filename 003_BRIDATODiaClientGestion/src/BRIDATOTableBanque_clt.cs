/*
 * Reads a client's bank details from the relations of an address. The default one comes from the
 * relation whose id the address stores in idRelBanque. The full list comes from every relation of
 * the address that has a RIB or an IBAN. Each result is wrapped in BRIDATOModeleBanqueClient
 * together with that default id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.DiaClient.Gestion.Attribut;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    class BRIDATOTableBanque_clt : BRIDATOTable<BRIDATOEnrBanque_clt>
    {
        /// <summary>
        /// Returns null when idRelBanque is 0, when no relation has that id, or when the relation
        /// has neither IBAN nor RIB.
        /// </summary>
        public BRIDATOModeleBanqueClient getBanqueDefaut(BRIDATOEnrAdresse adresse)
        {
            if (adresse.idRelBanque != 0)
            {
                BRIDATOTableRelation t = new BRIDATOTableRelation(cnx);
                t.SelectUnEnregistrement(adresse.idRelBanque);
                if (t.premierEnregistrementExist())
                {
                    if ((string.IsNullOrEmpty(t.enregistrements[0].sIban) == false) || (string.IsNullOrEmpty(t.enregistrements[0].sRib) == false))
                    {
                        return new BRIDATOModeleBanqueClient(t.enregistrements[0], adresse.idRelBanque);
                    }
                }
            }
            return null;
        }

        public BRIDATOModeleBanqueClient[] getBanquesClient(BRIDATOEnrAdresse adresse)
        {
            List<BRIDATOModeleBanqueClient> banques = new List<BRIDATOModeleBanqueClient>();
            
            BRIDATOFiltreRelation filtre = new BRIDATOFiltreRelation();
            filtre.IdAdresse = adresse.idId;
            filtre.AvecRIB = true;
            
            BRIDATOTableRelation t = new BRIDATOTableRelation(cnx);
            BRIDATOEnrRelation[] relations = t.RecupererRelations(filtre);

            foreach (var relation in relations)
            {
                banques.Add(new BRIDATOModeleBanqueClient(relation, adresse.idRelBanque));
            }

            // OrderByDescending places isDefaut true before false and is stable, so the default
            // bank comes first and the rest keep query order. No matching relation gives an empty
            // array.
            return banques.OrderByDescending(T => T.isDefaut).ToArray();
        }

        /// <summary>
        /// A call with only the connection binds here, not to the internal overload, because
        /// overload resolution prefers the candidate that needs no default argument.
        /// </summary>
        public BRIDATOTableBanque_clt(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {
        }
        internal BRIDATOTableBanque_clt(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrBanque_clt);
        }
    }
}
