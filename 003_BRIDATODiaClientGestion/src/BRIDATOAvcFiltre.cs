/*
 * Turns a set of production-activity filter settings into a SQL condition and into the list of
 * monthly period keys they cover. GetConditionSQL starts from "1" and appends one " AND " clause
 * for each setting that is filled in, so an empty filter matches every row.
 * RecupererToutesLesPeriodes walks month by month from debut to fin and caches the keys it builds.
 * The debut, fin and type setters clear that cache only when their value actually changes, so the
 * keys are rebuilt on the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    [Serializable]
    public class BRIDATOAvcFiltre
    {
        /// <summary>
        /// When not null, GetConditionSQL restricts results to these ADR_ID values.
        /// </summary>
        public long[] tabadrid;
        public string codeFamille;

        public string codeProd;

        /// <summary>
        /// At DateTime.MinValue no condition is added; any other value adds the fixed group of
        /// clauses in GetConditionSQL, and the date itself does not enter the SQL.
        /// </summary>
        public DateTime limiteObligAFaire;

        public bool masqueLignesVides;

        public bool garderValeurForce;

        private DateTime _debut;
        public DateTime debut
        {
            get => this._debut;
            set
            {
                if (this._debut != value)
                {
                    _periodesComplete = null;
                    this._debut = value;
                }
            }
        }

        private DateTime _fin;
        public DateTime fin
        {
            get => this._fin;
            set
            {
                if (this._fin != value)
                {
                    _periodesComplete = null;
                    this._fin = value;
                }
            }
        }

        private BRIDATOEnumAvcTypeProduction _type;
        public BRIDATOEnumAvcTypeProduction type
        {
            get => this._type;
            set
            {
                if (this._type != value)
                {
                    _periodesComplete = null;
                    this._type = value;
                }
            }
        }

        /// <summary>
        /// When non-null and non-empty, GetConditionSQL uses these period keys instead of the
        /// debut/fin range; RecupererToutesLesPeriodes ignores them.
        /// </summary>
        public IEnumerable<string> Periodes { get; set; }

        public BRIDATOAvcFiltre()
        {
        }

        /// <summary>
        /// Cache read and filled by RecupererToutesLesPeriodes; null means it must be rebuilt.
        /// </summary>
        private HashSet<string> _periodesComplete;

        public HashSet<string> RecupererToutesLesPeriodes()
        {
            if (this._periodesComplete == null)
            {
                // When debut is after fin, dde starts above fin, so the loop never runs and the
                // set stays empty. Otherwise it starts on the first day of debut's month: debut 15
                // March and fin 10 May give March, April and May.
                var dde = _debut <= this._fin ? _debut.Date.AddDays(1 - _debut.Day) : _debut;
                this._periodesComplete = new HashSet<string>();
                while (dde <= this._fin)
                {
                    // For PAIE, each January also adds a key made of the year followed by "00",
                    // next to that month's own key.
                    if (this.type == BRIDATOEnumAvcTypeProduction.PAIE && dde.Month == 1)
                    {
                        this._periodesComplete.Add(dde.DateTimeVersDateChaine(BRIDATODate.Format.AnneeTiret) + "00");
                    }

                    this._periodesComplete.Add(dde.DateTimeVersDateChaine(BRIDATODate.Format.AnneeMoisTiret));
                    // Moving month by month from the first day of the start month, so the end
                    // month is always reached.
                    dde = dde.AddMonths(1);
                }
            }

            // The cached set itself is returned, so callers share one instance until a setter
            // clears it.
            return this._periodesComplete;
        }

        #region méthodes (internal)


        internal string GetConditionSQL(BRIDATOBddCnx cnx)
        {
            var sql = new BRIDATOChaineSQL(cnx);
            var sb = new StringBuilder("1");

            if (!string.IsNullOrEmpty(this.codeFamille))
                sb.Append(@" AND " + sql.construitConditionEgal(this.codeFamille, @"AVCPRODUCTIONFAMILLE.AVCPRODFAM_CODE"));

            if (!string.IsNullOrEmpty(this.codeProd))
                sb.Append(@" AND " + sql.construitConditionEgal(this.codeProd, @"AVCPROD_CODE"));

            // la date limite sert dans le cas où on filtre uniquement sur les valeurs d'activités
            // que l'utilisateur doit remplir
            if (this.limiteObligAFaire != DateTime.MinValue)
            {
                sb.Append(@" AND " + sql.construitConditionEgal("2", "AVCPRODFAM_I_STYPE") +
                               " AND " + sql.construitConditionEgal("", "AVCPRODADR_DATE_REAL") +
                               " AND " + sql.construitConditionEgal("", "AVCPRODADR_DATE_VALID"));
            }

            // An explicit Periodes list wins over the date range; the range is used only when both
            // debut and fin differ from the default DateTime.
            if (this.Periodes != null && this.Periodes.Any())
            {
                sb.Append(
                    " AND " + sql.construitConditionIn(this.Periodes, "AVCPRODADR_AAAAMM"));
            }
            else if (this._debut != new DateTime() && this._fin != new DateTime())
            {
                sb.Append(@" AND " + sql.construitConditionBetween(this._debut.DateTimeVersDateChaine(BRIDATODate.Format.AnneeMoisTiret),
                                                                   this._fin.DateTimeVersDateChaine(BRIDATODate.Format.AnneeMoisTiret),
                                                                   "AVCPRODADR_AAAAMM"));
                // Outside PAIE, period keys ending in "00" are excluded from the range.
                if (this.type != BRIDATOEnumAvcTypeProduction.PAIE)
                    sb.Append(@" AND NOT RIGHT(AVCPRODADR_AAAAMM, 2) = " + sql.Quote("00"));
            }

            if (this.tabadrid != null)
                sb.Append(@" AND " + sql.construitConditionIn(this.tabadrid, "ADR_ID"));

            if (this._type != BRIDATOEnumAvcTypeProduction.Null)
            {
                sb.Append(@" AND " + sql.construitConditionEgal((int)this._type, "AVCPRODFAM_I_TYPE"));
            }

            // Keeps only rows whose forced amount is 0 and whose forced date is empty.
            if (this.garderValeurForce)
            {
                sb.Append(@" AND " + sql.construitConditionEgal(0, "AVCPRODADR_M_REAL_FORCE"));
                sb.Append(@" AND " + sql.construitConditionEgal("", "AVCPRODADR_DATE_REAL_FORCE"));

            }

            return sb.ToString();
        }

        #endregion méthodes (internal)
    }
}
