namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Table de la BDD accessible dans l'onglet sécurité : § Table &lt; droit insert, droit update, droit delete &gt;.
    /// </summary>
    public enum BRIDATOEnumSecuriteTable
    {
        /// <summary>Table EVENEMENT.REQ=440559.</summary>
        EVENEMENT,
        /// <summary>Table MISSPREST.REQ=440559.</summary>
        MISSPREST,
        /// <summary>Table ALARME.REQ=440559.</summary>
        ALARME,
        /// <summary>Table PLANNING.REQ=440559.</summary>
        PLANNING,
        /// <summary>
        /// Members here carry no explicit values, so each takes its position: EVENEMENT is 0 and
        /// LIGNFACT is 4. Inserting or reordering a member shifts every later value.
        /// </summary>
        LIGNFACT,
        HONORAIRE,
        SOLDE_COMPTE,
        FACTURE,
        DOCUMENT,
        TEMPS,
        ECHARGE,
        CHIFCLES,
        SOCIETE,
        OBLIGATION,
        PRESTATION,
        CORRESP,
        COLLAB,
        MISSION,
        ADRESSE,
        COMPTE,
        RELATION,
        ECRITURE,
        BUDGET,
        REPLIQUE,
        LISTE,
        EXERCICE,
        JOURNAL,
        FORME_JURIDIQUE,
        BANQUE_CLT,
        AVCPRODUCTIONADR,
        COMMANDE,
        /// <summary>
        /// As the last member, LIGNCOMMANDE is 31; appending a new table after it keeps existing
        /// values unchanged.
        /// </summary>
        LIGNCOMMANDE
    }
}
