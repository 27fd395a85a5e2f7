/*
 * Builds one bank-account record from a relation record. The public constructor leaves every field
 * at its empty or zero default. The internal constructor copies the label, linked address id,
 * account identifiers and mandate data. It takes the address from the client-bank block or the
 * linked address, depending on whether the relation's idAdr matches the linked address id. It then
 * derives the country from the IBAN and sets the default flag by comparing the relation id with
 * the id it is given.
 */
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    public class Banque
    {
        #region ATTRIBUTS

        public bool isDefaut = false;
        public bool isBanqueClient = false;
        public long Rel_ID = 0;
        public long Rel_ADR_ID = 0;
        public long iADR = 0;

        public string Libelle = "";
        public string Domiciliation = "";
        public string RIB = "";
        public string IBAN = "";
        public string BIC = "";
        public string Ville = "";
        public string Adresse1 = "";
        public string Adresse2 = "";
        public string Adresse3 = "";
        public string CodePostal = "";
        public string RelTypeLibelle = "";
        public string RelTypeCode = "";
        public string RUM = "";
        public string dDateRum = "";
        public string dDateFrst = "";
        public string Pays = "";

        #endregion

        #region CONSTRUCTEURS

        public Banque() { }

        /// <summary>
        /// relidBanqueDefaut is the relation id of the default bank; it is only compared with
        /// Rel_ID, so a value matching no relation leaves isDefaut false.
        /// </summary>
        internal Banque(BRIDATOEnrRelation relation, long relidBanqueDefaut)
        {
            #region LIBELLE ET ADR_ID
            Libelle = relation.sLibelle;
            // Rel_ADR_ID falls back to 0 when there is no linked address, so the test below is
            // then true only if relation.idAdr is also 0.
            Rel_ADR_ID = relation.oAdresseID != null ? relation.oAdresseID.idId : 0;
            #endregion

            #region ADRESSE
            // If the selected source object is null, the address fields keep their "" defaults,
            // but isBanqueClient is still set for that branch.
            if (relation.idAdr == Rel_ADR_ID) // Banque du client
            {
                if (relation.oBanque_cltID != null)
                {
                    Domiciliation = relation.oBanque_cltID.sDomiciliation;
                    Adresse1 = relation.oBanque_cltID.sAdr1;
                    Adresse2 = relation.oBanque_cltID.sAdr2;
                    Adresse3 = relation.oBanque_cltID.sAdr3;
                    CodePostal = relation.oBanque_cltID.sCp;
                    Ville = relation.oBanque_cltID.sVille;
                }

                isBanqueClient = true;
            }
            else //banque standard
            {
                if (relation.oAdresseID != null)
                {
                    Domiciliation = relation.oAdresseID.sNom;
                    Adresse1 = relation.oAdresseID.sAdr1;
                    Adresse2 = relation.oAdresseID.sAdr2;
                    Adresse3 = relation.oAdresseID.sAdr3;
                    CodePostal = relation.oAdresseID.sPostalCode;
                    Ville = relation.oAdresseID.sVille;
                }

                isBanqueClient = false;
            }
            #endregion

            #region HABILITATIONS
            RIB = relation.sRib;
            IBAN = relation.sIban;
            BIC = relation.sBic;
            RUM = relation.sRum;
            dDateRum = relation.dDateRum;
            dDateFrst = relation.dDateFrst;
            // Pays is computed from the IBAN assigned just above, so this line must stay after the
            // IBAN assignment.
            Pays = BRIDATOChaine.getPaysFromIban(IBAN);
            #endregion

            #region AUTRES ATRIBUTS
            Rel_ID = relation.idId;
            iADR = relation.idAdr;
            RelTypeLibelle = (relation.oRelation_type != null ? relation.oRelation_type.sLibelle : "");
            RelTypeCode = (relation.oRelation_type != null ? relation.oRelation_type.sCode : "");
            #endregion

            #region CALCUL DU STATUT
            // Rel_ID is set earlier in this constructor, so the comparison must come after it; for
            // example, Rel_ID 42 with relidBanqueDefaut 42 gives true, and with 0 gives false.
            isDefaut = (this.Rel_ID == relidBanqueDefaut);
            #endregion
        }
        #endregion
    }
}
