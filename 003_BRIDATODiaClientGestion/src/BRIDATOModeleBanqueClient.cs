using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Modèle pour la gestion des banques clients
    /// </summary>
    public class BRIDATOModeleBanqueClient
    {
        //Identifiants
        public long iADR;

        /// <summary>
        /// Identifiant de la relation
        /// </summary>
        public long Rel_ID { get; set; }

        /// <summary>
        /// Identifiant dela banque
        /// </summary>
        public long Rel_ADR_ID { get; set; }

        /// <summary>
        /// Indicateur de type de banque cliente
        /// </summary>
        public bool isBanqueClient;

        /// <summary>
        /// Compte professionnel par défaut pour le dossier
        /// </summary>
        public bool isDefaut { get; set; }

        /// <summary>
        /// Libellé du compte ou de la banque
        /// </summary>
        public string Libelle { get; set; } = string.Empty;

        /// <summary>
        /// Code du type de relation du compte bancaire
        /// </summary>
        public string RelTypeCode { get; set; } = string.Empty;

        /// <summary>
        /// Libellé du type de relation du compte bancaire
        /// </summary>
        public string RelTypeLibelle { get; set; } = string.Empty;

        /// <summary>
        /// RIB bancaire
        /// </summary>
        public string RIB { get; set; } = string.Empty;

        /// <summary>
        /// IBAN bancaire
        /// </summary>
        public string IBAN { get; set; } = string.Empty;

        /// <summary>
        /// Code BIC bancaire
        /// </summary>
        public string BIC { get; set; } = string.Empty;

        /// <summary>
        /// RUM Bancaire
        /// </summary>
        public string RUM { get; set; } = string.Empty;

        /// <summary>
        /// Date de création du RUM
        /// </summary>
        public string dDateRum { get; set; } = string.Empty;

        /// <summary>
        /// Date de première facturation
        /// </summary>
        public string dDateFrst { get; set; } = string.Empty;

        /// <summary>
        /// Ville de la banque
        /// </summary>
        public string Ville { get; set; } = string.Empty;

        /// <summary>
        /// Domiciliation bancaire
        /// </summary>
        public string Domiciliation { get; set; } = string.Empty;

        /// <summary>
        /// Première ligne étendue de l'adresse
        /// </summary>
        public string Adresse1 { get; set; } = string.Empty;

        /// <summary>
        /// Seconde ligne étendue de l'adresse
        /// </summary>
        public string Adresse2 { get; set; } = string.Empty;

        /// <summary>
        /// Troisième ligne étendue de l'adresse
        /// </summary>
        public string Adresse3 { get; set; } = string.Empty;

        /// <summary>
        /// Code postal de la banque
        /// </summary>
        public string CodePostal { get; set; } = string.Empty;

        /// <summary>
        /// Code pays 'adresse
        /// </summary>
        public string Pays { get; set; } = string.Empty;

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public BRIDATOModeleBanqueClient()
        {
        }

        /// <summary>
        /// Constructeur basé sur un enregistrement BRIDATOEnrRelation
        /// </summary>
        /// <param name="relation">Enregistrement de relation</param>
        /// <param name="relidBanqueDefaut">Identifiant de la relation banque par défaut</param>
        public BRIDATOModeleBanqueClient(BRIDATOEnrRelation relation, long relidBanqueDefaut)
        {
            // Builds the display model from a relation. A relation whose own address equals the
            // linked address is a client bank, and its bank details come from the client bank
            // record.
            Libelle = relation.sLibelle;
            // A missing linked address gives 0. That only matches the relation's own address when
            // that address is also 0.
            Rel_ADR_ID = relation.oAdresseID != null ? relation.oAdresseID.idId : 0;
            if (relation.idAdr == Rel_ADR_ID)
            {
                // When the client bank record is missing, the address fields keep their
                // empty-string defaults.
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
            else
            {
                // Otherwise the bank's name and address come from the linked address record
                // itself.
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
            RIB = relation.sRib;
            IBAN = relation.sIban;
            BIC = relation.sBic;
            RUM = relation.sRum;
            dDateRum = relation.dDateRum;
            dDateFrst = relation.dDateFrst;
            // The country is taken from the IBAN, not from the address.
            Pays = BRIDATOChaine.getPaysFromIban(IBAN);
            Rel_ID = relation.idId;
            iADR = relation.idAdr;
            RelTypeLibelle = relation.oRelation_type != null ? relation.oRelation_type.sLibelle : "";
            RelTypeCode = relation.oRelation_type != null ? relation.oRelation_type.sCode : "";
            // Marks the relation that matches the identifier passed in as the default bank.
            isDefaut = Rel_ID == relidBanqueDefaut;
        }
    }
}
