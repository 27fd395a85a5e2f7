/*
 * Removes the event-object links of one type that point at a given object id. The method selects
 * the matching rows, which fills the inherited enregistrements, and then deletes that set.
 */
using System;
using System.Linq;

using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion {

    // Generee par BRIDATO.SQL
    internal  class BRIDATOTableEve_objet : BRIDATOTable<BRIDATOEnrEve_objet> {

        public void SupprimerObjetsLies(BRIDATOEnumTypeEvenementLie type, long clePrimaire) {
            SQLSelectEnregistrements($"EVEOBJ_I_TYPE = {(int)type} And EVEOBJ_OBJ_ID = {clePrimaire}");
            // The delete uses the rows loaded by the select just above. When nothing matches, no
            // delete is issued.
            if (enregistrements.Any())
                DeleteEnregistrements(enregistrements);
        }

        public  BRIDATOTableEve_objet(BRIDATOBddCnx bddcnx) : base(bddcnx, false) {}
        internal  BRIDATOTableEve_objet(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) {}
        protected override Type getTypeEnregistrement() {
            return typeof(BRIDATOEnrEve_objet);
        }
    }

}
