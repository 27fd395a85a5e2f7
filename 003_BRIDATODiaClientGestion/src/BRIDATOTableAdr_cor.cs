/*
 * Reads address–correspondent links from ADR_COR under the DiaClient address security, keyed on
 * ADR_ID. Each retrieval method builds a condition string and passes it to
 * SQLSelectEnregistrementsAvecSecurite, which fills the inherited enregistrements.
 * AffecterCorrespantsAuxDossiers then groups those links by address id and fills each address's
 * adr_corresp. The select must therefore run before the assignment step reads enregistrements.
 */
using System;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.DiaClient.Gestion.Dossier.Filtre;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion {
    // Generee par BRIDATO.SQL
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    internal  class BRIDATOTableAdr_cor : BRIDATOTable<BRIDATOEnrAdr_cor> {

        /// <summary>
        /// Each filter given is added with AND. If all three are null, the select runs with an
        /// empty condition.
        /// </summary>
        public BRIDATOEnrAdr_cor[] RecupererCorrespondantsAdresses(BRIDATOFiltreAdrCor filtreAdrCor, BRIDATOFiltreCorresp filtreCorresp = null, BRIDATODossierFiltre filtreDossier = null) {
            string query = string.Empty;
            if (filtreAdrCor != null)
                query = filtreAdrCor.ToSqlQuery(cnx);
            if (filtreCorresp != null)
                query = outilSQL.ajouteCondition(query, filtreCorresp.ToSqlQuery(cnx), "AND");
            if (filtreDossier != null)
                query = outilSQL.ajouteCondition(query, filtreDossier.ToSqlQuery(cnx), "AND");
            SQLSelectEnregistrementsAvecSecurite(query);
            return enregistrements;
        }

        public BRIDATOEnrAdresse[] RecupererAdressesAvecCorrespondants(BRIDATOEnrAdresse[] adresses) {

            // Null or empty input returns null rather than an empty array, so callers must check
            // for null.
            if (adresses == null || adresses.Length == 0)
                return null;

            var query = outilSQL.construitConditionIn(adresses.Select(T => T.idId).ToArray(), "ADR_COR.ADR_ID");

            SQLSelectEnregistrementsAvecSecurite(query);
            AffecterCorrespantsAuxDossiers(enregistrements, adresses);

            return adresses;
        }

        public BRIDATOEnrAdresse[] RecupererAdressesAvecCorrespondants(BRIDATOEnrAdresse[] adresses, BRIDATODossierFiltre filtre) {

            if (adresses == null || adresses.Length == 0)
                return null;

            var query = outilSQL.construitConditionIn(adresses.Select(T => T.idId).ToArray(), "ADR_COR.ADR_ID");
            // The type condition is added only when correspondents are requested and a type is
            // set. A TypeCorresp whose value is 3 adds "ADR_COR.AC_I_TYPE=3".
            if (filtre != null && filtre.AvecCorresp && filtre.TypeCorresp != 0)
                query = outilSQL.ajouteCondition(query, $"ADR_COR.AC_I_TYPE={(int)filtre.TypeCorresp}", "AND");
            SQLSelectEnregistrementsAvecSecurite(query);
            AffecterCorrespantsAuxDossiers(enregistrements, adresses);

            return adresses;
        }

        /// <summary>
        /// filtre is dereferenced straight away, so it must not be null.
        /// </summary>
        public BRIDATOEnrAdresse[] RecupererAdressesAvecCorrespondants(BRIDATODossierFiltre filtre) {
            
            string limit = "";
            // With Limit 50 the select gets "LIMIT  0 , 50", which keeps the first 50 rows. A
            // Limit of zero or less adds no limit.
            if (filtre.Limit > 0) 
                limit= "LIMIT  0 , " + filtre.Limit;

            string query = filtre.ToSqlQuery(cnx);
            string order = "";
            if (!string.IsNullOrEmpty(filtre.sRecherche))
            {
                // Unlike the overload taking an address array, this one adds the type condition
                // only when a search text is present.
                if (filtre.AvecCorresp && filtre.TypeCorresp != 0)
                    query = outilSQL.ajouteCondition(query, $"ADR_COR.AC_I_TYPE={(int)filtre.TypeCorresp}", "AND");
                // Rows where the search text is not found in the spaced concatenation get 9999 and
                // sort last. The other rows sort by where the text appears, then by ADR_CODE.
                if (filtre.RechercheEtendue)
                    order = "if(position(" + outilSQL.Quote(filtre.sRecherche) + @" in concat(ADR_CODE," +
                            outilSQL.Quote(" ") + @",ADR_NOM," + outilSQL.Quote(" ") + @",ADR_VILLE," +
                            outilSQL.Quote(" ") + @",COR_NOM," + outilSQL.Quote(" ") + @",COR_PRENOM)) = 0,9999,position(" +
                            outilSQL.Quote(filtre.sRecherche) + @" in concat(ADR_CODE,ADR_NOM,ADR_VILLE,COR_NOM,COR_PRENOM))), " +
                            "ADR_CODE";
                else
                    order = "ADR_CODE, ADR_NOM";
            }
            SQLSelectEnregistrementsAvecSecurite(query, order, limit);
            AffecterCorrespantsAuxDossiers(enregistrements);
            // The value returned is the linked "adresses" table read through the property below,
            // not the list the assignment step built from oAdresse.
            return adresses;
        }
        private static void AffecterCorrespantsAuxDossiers(BRIDATOEnrAdr_cor[] liaisonsDossierCorresp, BRIDATOEnrAdresse[] dossiers = null) {

            // Without an explicit list, the addresses come from the links' own oAdresse, so only
            // addresses that have at least one link are filled.
            if (dossiers == null)
                dossiers = liaisonsDossierCorresp.Select(T => T.oAdresse).Distinct().ToArray();

            // Links whose idId is 0 are dropped from the arrays, but their address key still
            // exists. For links of address 7 with ids 12 and 0, address 7 gets only link 12, and
            // an address whose links all have id 0 gets an empty array.
            var correspParDossierId = liaisonsDossierCorresp.GroupBy(T => T.oAdresse.idId)
                .ToDictionary(groupe => groupe.Key, groupe => groupe.Where(liaisonDossierCorresp => liaisonDossierCorresp.idId != 0).ToArray());

            // Addresses whose adr_corresp is already set are kept as they are. An address with no
            // group gets an empty array, never null.
            foreach (var dossier in dossiers.Where(dos => dos.adr_corresp == null))
                dossier.adr_corresp = correspParDossierId.TryGetValue(dossier.idId, out var corresp)
                    ? corresp
                    : Array.Empty<BRIDATOEnrAdr_cor>();
        }

        public  BRIDATOTableAdr_cor(BRIDATOBddCnx bddcnx) : base(bddcnx, false) {}
        internal  BRIDATOTableAdr_cor(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) {}
        protected override Type getTypeEnregistrement() {
            return typeof(BRIDATOEnrAdr_cor);
        }

        public BRIDATOEnrAdresse[] adresses { get { return getArrayTableLie("adresses").Cast<BRIDATOEnrAdresse>().ToArray(); } }
        
        public BRIDATOEnrCorresp[] corresps { get { return getArrayTableLie("corresps").Cast<BRIDATOEnrCorresp>().ToArray(); } }
        
        public BRIDATOEnrFonction[] fonctions { get { return getArrayTableLie("fonctions").Cast<BRIDATOEnrFonction>().ToArray(); } }
    }

}
