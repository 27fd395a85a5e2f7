/*
 * Reads, saves and deletes relation records. Reading goes through BRIDATOFiltreRelation, whose
 * condition string becomes the selection. Saving and deleting first ask the connection's security
 * settings whether the action is locked on the RELATION table, and throw BRIDATOException if so,
 * before the base table handles the record. The final properties expose linked records by name.
 */
using System;
using System.Linq;
using BRIDATO.SQL;
using BRIDATO.DiaClient.Gestion.Securite;

namespace BRIDATO.DiaClient.Gestion
{
    class BRIDATOTableRelation : BRIDATOTable<BRIDATOEnrRelation>
    {
        /// <summary>
        /// The filter's condition is passed unchanged, and the freshly loaded records are returned.
        /// </summary>
        public BRIDATOEnrRelation[] RecupererRelations(BRIDATOFiltreRelation myfiltre)
        {
            SQLSelectEnregistrements(myfiltre.ToSqlQuery(cnx));
            return enregistrements;
        }

        /// <summary>
        /// An idId of 0 marks a record not yet stored, so it is checked against the add right; any
        /// other id is checked against the modify right. The exception leaves the record unsaved.
        /// </summary>
        public BRIDATOEnrRelation Sauvegarder(BRIDATOEnrRelation enregistrement)
        {
            if (enregistrement.idId == 0)
            {
                // The cast expects the connection to implement IACDConnexionDia; otherwise it
                // throws InvalidCastException before any rights check.
                if (((IACDConnexionDia)cnx).Securite.isSecuriseTable(BRIDATOEnumSecuriteTable.RELATION, BRIDATOEnumSecuriteTableType.Ajout))
                {
                    throw new BRIDATO.Util.BRIDATOException("L'ajout d'une relation n'est pas autorisé");
                }
            }
            else
            {
                if (((IACDConnexionDia)cnx).Securite.isSecuriseTable(BRIDATOEnumSecuriteTable.RELATION, BRIDATOEnumSecuriteTableType.Modification))
                {
                    throw new BRIDATO.Util.BRIDATOException("La modification d'une relation n'est pas autorisée");
                }
            }

            return SauvegardeEnregistrement(enregistrement);
        }

        public Boolean Supprimer(BRIDATOEnrRelation enregistrement)
        {
            if (((IACDConnexionDia)cnx).Securite.isSecuriseTable(BRIDATOEnumSecuriteTable.RELATION, BRIDATOEnumSecuriteTableType.Suppression))
            {
                throw new BRIDATO.Util.BRIDATOException("La suppression d'une relation n'est pas autorisée");
            }

            return DeleteEnregistrement(enregistrement);
        }

        public BRIDATOTableRelation(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false) { }

        internal BRIDATOTableRelation(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrRelation);
        }

        /// <summary>
        /// Each linked-array property fetches by a fixed name and casts every element; an element
        /// of another type throws InvalidCastException.
        /// </summary>
        public BRIDATOEnrAdresse[] adressesID
        {
            get
            {
                return getArrayTableLie("adressesID").Cast<BRIDATOEnrAdresse>().ToArray();
            }
        }

        public BRIDATOEnrCorresp[] correspsID
        {
            get
            {
                return getArrayTableLie("correspsID").Cast<BRIDATOEnrCorresp>().ToArray();
            }
        }

        public BRIDATOEnrRelation_type[] relation_types
        {
            get
            {
                return getArrayTableLie("relation_types").Cast<BRIDATOEnrRelation_type>().ToArray();
            }
        }

        public BRIDATOEnrBanque_clt[] banque_cltsID
        {
            get
            {
                return getArrayTableLie("banque_cltsID").Cast<BRIDATOEnrBanque_clt>().ToArray();
            }
        }

    }
}
