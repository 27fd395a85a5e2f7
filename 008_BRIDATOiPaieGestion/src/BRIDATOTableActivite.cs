/*
 * Reads and saves activity records through the generic table base class, under a security
 * attribute. Single and list lookups run the security-aware selection, then pass each record
 * through AffectBAvalider to set its to-validate flag. Lists also drop records without an employee
 * and sort by employee last name. The filter object supplies the WHERE text for lists and counts,
 * using the connection's current period. Saving checks required fields first. Other helpers build
 * a per-session temporary table of visible activity ids, set the validation flag in bulk and list
 * distinct act_caisse values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BRIDATO.SQL;
using System.Data.Odbc;
using BRIDATO.Util;
using BRIDATO.iPaie.Gestion.Attribut;

namespace BRIDATO.iPaie.Gestion
{
    [BRIDATOAttributSecuriteActivite]
    internal class BRIDATOTableActivite : BRIDATOTable<BRIDATOEnrActivite>
    {
        /// <summary>
        /// The public constructor always passes barchive false; only the internal one can pass
        /// true.
        /// </summary>
        public BRIDATOTableActivite(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
            
        }
        internal BRIDATOTableActivite(BRIDATOBddCnx bddcnx, bool barchive=false) : base(bddcnx, barchive)
        {
            
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrActivite);
        }
        

        /// <summary>
        /// Each linked-table property fetches the named linked array from the base class and casts
        /// every element to its record type. An element of another type would throw
        /// InvalidCastException on access.
        /// </summary>
        public BRIDATOEnrEmploye[] employes { get { var a = base.getArrayTableLie("employes"); return a.Cast<BRIDATOEnrEmploye>().ToArray(); } }
        public BRIDATOEnrNature_emploi[] nature_emplois { get { var a = base.getArrayTableLie("nature_emplois"); return a.Cast<BRIDATOEnrNature_emploi>().ToArray(); } }
        public BRIDATOEnrEchelon[] echelons { get { var a = base.getArrayTableLie("echelons"); return a.Cast<BRIDATOEnrEchelon>().ToArray(); } }
        public BRIDATOEnrMotif_es[] motif_esENTREE { get { var a = base.getArrayTableLie("motif_esENTREE"); return a.Cast<BRIDATOEnrMotif_es>().ToArray(); } }
        public BRIDATOEnrMotif_es[] motif_esSORTIE { get { var a = base.getArrayTableLie("motif_esSORTIE"); return a.Cast<BRIDATOEnrMotif_es>().ToArray(); } }
        public BRIDATOEnrEtablissement[] etablissements { get { var a = base.getArrayTableLie("etablissements"); return a.Cast<BRIDATOEnrEtablissement>().ToArray(); } }
        public BRIDATOEnrContrat[] contrats { get { var a = base.getArrayTableLie("contrats"); return a.Cast<BRIDATOEnrContrat>().ToArray(); } }
        public BRIDATOEnrCondition_emploi[] condition_emplois { get { var a = base.getArrayTableLie("condition_emplois"); return a.Cast<BRIDATOEnrCondition_emploi>().ToArray(); } }
        public BRIDATOEnrCateg_emploi[] categ_emplois { get { var a = base.getArrayTableLie("categ_emplois"); return a.Cast<BRIDATOEnrCateg_emploi>().ToArray(); } }
        public BRIDATOEnrType_contrat[] type_contrats { get { var a = base.getArrayTableLie("type_contrats"); return a.Cast<BRIDATOEnrType_contrat>().ToArray(); } }
                
        public BRIDATOEnrService[] services { get { var a = base.getArrayTableLie("services"); return a.Cast<BRIDATOEnrService>().ToArray(); } }

        public BRIDATOEnrEtablissement[] recupEtablissements()
        {
            this.enregistrements.Count();
         
            return this.etablissements;
        }

        public BRIDATOEnrActivite recupActivite(long actId)
        {
            // Filters by ACT_ID under the security-aware select. Returns the first record with its
            // flag set, or null when none matches.
            base.SQLSelectEnregistrementsAvecSecurite("ACTIVITE.ACT_ID=" + actId.ToString(), "", "");
            if (base.premierEnregistrementExist())
            {
                return this.AffectBAvalider(base.enregistrements[0]);
            }
            return null;
        }


        public BRIDATOEnrActivite[] recupActivites(BRIDATOFiltreActivite filtre)
        {
            // Prefixing '1' to the filter text yields a full WHERE clause such as '1 AND 1 AND
            // ACT_I_ETAT < 3'. Records whose oEmploye is null are dropped before the OrderBy, so
            // sorting on sNom never dereferences a null employee.
            base.SQLSelectEnregistrementsAvecSecurite("1" + filtre.ToSqlQuery(((BRIDATOBddiPaieCnx)cnx).PeriodeEnCours, this.cnx), "", "");
            return base.enregistrements.Where(T => T.oEmploye != null).Select(T => this.AffectBAvalider(T)).OrderBy(T => T.oEmploye.sNom).ToArray();
        }

        public BRIDATOEnrActivite[] recupActivites(long[] actids)
        {
            // Same post-processing as the filter overload, but the WHERE text is only an IN
            // condition on ACTIVITE.ACT_ID.
            base.SQLSelectEnregistrementsAvecSecurite(this.outilSQL.construitConditionIn(actids, "ACTIVITE.ACT_ID"), "", "");
            return base.enregistrements.Where(T => T.oEmploye != null).Select(T => this.AffectBAvalider(T)).OrderBy(T => T.oEmploye.sNom).ToArray();
        }


        public BRIDATOEnrEmploye RecupererEmployeUnique(string email)
        {
            // Selects activities whose EMPLOYE.EMP_EMAIL equals the quoted email and returns the
            // employee of the first one. The null-conditional operators give null when there is no
            // record or no employee.
            SQLSelectEnregistrements("EMPLOYE.EMP_EMAIL=" + outilSQL.Quote(email), "", "");
            return enregistrements?.FirstOrDefault()?.oEmploye;
        }

        public long recupiNbActivites(BRIDATOFiltreActivite filtre)
        {
            long ret;
            // Counts rows with the same WHERE text that recupActivites(filtre) builds for the
            // current period.
            ret = base.SQLCompte("1" + filtre.ToSqlQuery(((BRIDATOBddiPaieCnx)this.cnx).PeriodeEnCours, cnx));
            return ret;
        }
        



        /// <summary>
        /// An activity needs validation in two cases. One is when it has no pay id and its entry is
        /// not validated. The other is when its exit falls before the first day of the month after
        /// the period and its state is below 2. For period '202403' the cutoff is 1 April 2024, so
        /// an exit on 15 March with iEtat 1 is flagged.
        /// </summary>
        private BRIDATOEnrActivite AffectBAvalider(BRIDATOEnrActivite act)
        {
            BRIDATOBddiPaieCnx ibiCnx = (BRIDATOBddiPaieCnx)this.cnx;
            // These dates keep their default value unless dDateSortie is non-empty. In that case
            // the exit half of the test short-circuits, so the defaults are never compared.
            DateTime dtsortie = new DateTime();
            DateTime debmois = new DateTime();
            DateTime memesortie = new DateTime();
            if(act.dDateSortie != "")
            {
                dtsortie = BRIDATODate.DateChaineVersDateTime(act.dDateSortie);
                debmois = BRIDATODate.DateChaineVersDateTime(ibiCnx.PeriodeEnCours + "01");
                memesortie = debmois.AddMonths(1);
            }
            // Writes the flag on the record passed in and returns that same record, which lets
            // callers use this method inside Select.
            act._bActiviteAValider = (act.iIdPaie == 0 && !act.bEntreeValide) || 
                (act.dDateSortie != "" && dtsortie < memesortie && act.iEtat < 2);

            return act;
        }

        /// <summary>
        /// Rejects the record with a BRIDATOException when a required field is missing, before
        /// anything is written.
        /// </summary>
        public BRIDATOEnrActivite SQLSauvegardeEnregistrement(BRIDATOEnrActivite act)
        {
            // Controle de la saisie des champs obligatoires
            if(act.oEtablissement == null || string.IsNullOrEmpty(act.oEtablissement.sCode))
            {
                 throw new BRIDATOException("Un etablissement est obligatoire.");
            }
            if(act.oEmploye==null || act.oEmploye.idId==0)
            {
                throw new BRIDATOException("Un employé est obligatoire.");
            }
            if(act.oMotif_esENTREE==null || string.IsNullOrEmpty(act.oMotif_esENTREE.sCode))
            {
                throw new BRIDATOException("Un motif d'entrée est obligatoire.");
            }
            if(act.oType_contrat == null || string.IsNullOrEmpty(act.oType_contrat.sCode))
            {
                throw new BRIDATOException("Un type de contrat est obligatoire.");
            }
            if(act.oNature_emploi == null || string.IsNullOrEmpty(act.oNature_emploi.sCode))
            {
                throw new BRIDATOException("Un nature d'emploi est obligatoire.");
            }
            if(string.IsNullOrEmpty(act.dDateEntree))
            {
                throw new BRIDATOException("Une date d'entrée est obligatoire.");
            }

            // Une date de sortie et un motif de sortie ne sont pas obligatoires, mais on verifie leur coherence
            if (!string.IsNullOrEmpty(act.dDateSortie))
            {
                if (act.oMotif_esSORTIE == null || string.IsNullOrEmpty(act.oMotif_esSORTIE.sCode))
                {
                    throw new BRIDATOException("Une date de sortie ne peut pas être saisie sans motif de sortie associé.");
                }
            }

            if (string.IsNullOrEmpty(act.dDateSortie) && act.oMotif_esSORTIE != null && !string.IsNullOrEmpty(act.oMotif_esSORTIE.sCode))
            {
                throw new BRIDATOException("Un motif de sortie ne peut pas être saisi sans date de sortie associée.");
            }

            // appel de la méthode pour sauvegarder
            return base.SauvegardeEnregistrement(act);
        }

        public void creationTableTemporaireSecurite()
        {
            BRIDATOBddiPaieCnx ibiCnx = (BRIDATOBddiPaieCnx)this.cnx;
            // Temporary tables belong to the session, and IF NOT EXISTS leaves an existing one
            // untouched. A second call in the same session therefore does not rebuild it.
            var sql = "CREATE TEMPORARY TABLE IF NOT EXISTS ACTIVITE_FILTREE AS SELECT ACT_ID FROM ACTIVITE AS " + shema.sNomAlias + " WHERE 1";
            // Security clauses are added only for a positive UserIdISuite; otherwise the table
            // holds every ACT_ID. The category, establishment and service attributes each add
            // their clause only when it is non-empty, joined by AND against the alias from shema.
            if (ibiCnx.UserIdISuite > 0)
            {
                BRIDATOAttributSecuriteCategorie attcategoriesecurite = new BRIDATOAttributSecuriteCategorie();
                var sqlwhere = attcategoriesecurite.getWhereSecurite(cnx, shema);
                if (!string.IsNullOrEmpty(sqlwhere))
                {
                    sql += " AND " + sqlwhere;
                }
                BRIDATOAttributSecuriteEtablissement attetabsecurite = new BRIDATOAttributSecuriteEtablissement();
                sqlwhere = attetabsecurite.getWhereSecurite(cnx, shema);
                if (!string.IsNullOrEmpty(sqlwhere))
                {
                    sql += " AND " + sqlwhere;
                }
                BRIDATOAttributSecuriteService attservice = new BRIDATOAttributSecuriteService();
                sqlwhere = attservice.getWhereSecurite(cnx, shema);
                if (!string.IsNullOrEmpty(sqlwhere))
                {
                    sql += " AND " + sqlwhere;
                }

            }

            this.ExecuteCommandSQL(sql);
        }

        /// <summary>
        /// Sets bLignebullValide on every listed activity and saves them together. Exceptions from
        /// the loop or the save are passed on to the caller.
        /// </summary>
        public void valideActivites(long[] actid, bool bValide)
        {

            string sqlwhere = "";
            sqlwhere = this.outilSQL.construitConditionIn(actid, "ACT_ID");
            this.SQLSelectEnregistrements(sqlwhere, "", "");
            try
            {
                foreach (var act in enregistrements)
                {
                    // Only the flag changes in memory. The single SauvegardeEnregistrements call
                    // afterwards writes all loaded records together.
                    act.bLignebullValide = bValide;
                }
                this.SauvegardeEnregistrements(this.enregistrements);
            }
            catch (Exception)
            {
                throw;

            }
        }

        public string[] recupCaisses()
        {
	       // Returns an empty array when Exec fails or no row comes back. Otherwise each distinct
	       // act_caisse value from column 0 is added in the order the database returns it, and the
	       // using block disposes the ACDSQL object.
	       List<string> tabcaisses = new List<string>();
            using (var sql = new ACDSQL(cnx))
            {
                var strsql = "SELECT distinct(act_caisse) FROM activite;";
                if (sql.Exec(strsql))
                {
                    while (sql.Suivant())
                    {
                        var caisse = sql.Col(0);
                        tabcaisses.Add(caisse);
                    }
                }
            }

            return tabcaisses.ToArray();
        }
    }
}
