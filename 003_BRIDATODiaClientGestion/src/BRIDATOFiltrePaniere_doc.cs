using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Filtre des documents de la panière i-Dépôt (PANIERE_DOC) : dossier, type de dépôt, documents déjà pris en
    /// compte ou non, factures saisies par le client (PANIERE_FACTUREX). Un critère laissé à sa valeur par
    /// défaut n'ajoute rien.
    /// </summary>
    public class BRIDATOFiltrePaniere_doc
    {
        /// <summary>Dossier (ADR_ID) ; 0 : tous</summary>
        public long adrId;

        /// <summary>Type de dépôt (TIDEPOT_ID) ; 0 : tous</summary>
        public long idtypeIdepot;

        /// <summary>Avec les documents déjà pris en compte par un collaborateur ; sinon seulement ceux en attente</summary>
        public bool bAvecPrisEnCompte;

        /// <summary>Seulement les factures saisies par le client (documents qui ont une facture Factur-X)</summary>
        public bool bFactureSaisieClient;

        public BRIDATOFiltrePaniere_doc()
        {
        }

        /// <summary>
        /// Condition complète (commence par "1") sur PANIERE_DOC
        /// </summary>
        public string getConditionSQL(BRIDATOBddCnx cnx)
        {
            BRIDATOChaineSQL cs = new BRIDATOChaineSQL(cnx);
            string retour = "1";
            if (adrId > 0)
                retour += " AND " + cs.construitConditionEgal(adrId, "PANIERE_DOC.ADR_ID");
            if (idtypeIdepot > 0)
                retour += " AND " + cs.construitConditionEgal(idtypeIdepot, "PANIERE_DOC.TIDEPOT_ID");
            if (!bAvecPrisEnCompte)
                retour += " AND PANIERE_DOC.COL_CODE_TRAITEMENT = ''";
            if (bFactureSaisieClient)
                retour += " AND PANIERE_DOC.PDOC_ID IN (SELECT PDOC_ID FROM PANIERE_FACTUREX)";
            return retour;
        }
    }
}
