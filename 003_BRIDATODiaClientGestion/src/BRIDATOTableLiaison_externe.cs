/*
 * Reads and saves external-link records. ajouteLiaison finds the link matching the filter and
 * either updates that record's external value or creates a new record before saving it.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableLiaison_externe : BRIDATOTable<BRIDATOEnrLiaison_externe>
    {

        public BRIDATOEnrLiaison_externe[] recupLiaisons(BRIDATOLiaisonExterneFiltre filtre)
        {
            // Builds the condition from the filter against this table's connection, then returns
            // the records loaded by the select.
            SQLSelectEnregistrements(filtre.getConditionSQL(cnx));
            return enregistrements;
        }

        public BRIDATOEnrLiaison_externe[] recupLiaisons(string condition)
        {
            SQLSelectEnregistrements(condition);
            return enregistrements;
        }

        public bool ajouteLiaison(BRIDATOLiaisonExterneFiltre filtre)
        {
            // The external value is cleared before the lookup so that the match uses only type,
            // table, value and external field. It is not restored, so the caller's filter keeps
            // valeurExterne null after this call.
            string valeurExterne = filtre.valeurExterne;
            filtre.valeurExterne = null;
            BRIDATOEnrLiaison_externe[] liaison = recupLiaisons(filtre);
            // With more than one match the target record is ambiguous, so nothing is saved.
            if (liaison.Length > 1)
            {
                return false;
            }
            BRIDATOEnrLiaison_externe enrLiaison;
            if (liaison.Length < 1)
            {
                enrLiaison = new BRIDATOEnrLiaison_externe();
                // A new record needs typeTable and typeLiaison to be set; .Value throws
                // InvalidOperationException when either one is null.
                enrLiaison.iTable = (int)filtre.typeTable.Value;
                enrLiaison.iTypeExt = (int)filtre.typeLiaison.Value;
                enrLiaison.sRubriqueExt = filtre.rubriqueExterne;
                enrLiaison.sValeur = filtre.valeur;
            }
            else
            {
                enrLiaison = liaison[0];
            }
            enrLiaison.timestpModif = DateTime.Now;
            // The TimeSpan is zero days and minus one hour, so the sync timestamp is set to one
            // hour before now.
            enrLiaison.timestpSynchroExt = DateTime.Now.Add(new TimeSpan(0, -1, 0, 0));
            enrLiaison.sValeurExt = valeurExterne;
            // The result is true only when SauvegardeEnregistrement returns a non-null value.
            if (SauvegardeEnregistrement(enrLiaison) != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public BRIDATOTableLiaison_externe(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        internal BRIDATOTableLiaison_externe(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrLiaison_externe);
        }
    }
}
