/*
 * Shared base for the periodicity options: it keeps the raw configuration string, extracts its
 * numbers lazily, and offers helpers that turn a number into an enum value, write a value map back
 * as numbers, and read a type attribute from an enum member. Subclasses override Actualiser to
 * parse, ExporterConfiguration to write the configuration back and GenererTaches to produce
 * planning records. The base versions of these three do nothing or return null.
 */
using BRIDATO.DiaClient.Gestion.Planning.Attribut;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace BRIDATO.DiaClient.Gestion.Planning.Modele.Periodicite
{
    public class BRIDATOModelePeriodiciteOptionBase
    {

        /// <summary>
        /// Cache for Matches, built from ConfigurationBase the first time that string contains a
        /// digit.
        /// </summary>
        private MatchCollection _matches;

        protected string ConfigurationBase { get; set; }

        protected MatchCollection Matches
        {
            get
            {
                if (_matches == null)
                {
                    // Each run of digits becomes one value, so "3 2 1010100" gives three matches,
                    // with the day mask kept as a single value.
                    var regex = new Regex("(\\d+)");
                    // Regex.IsMatch throws on a null input, so Matches can be read only once
                    // ConfigurationBase is set; with no digit at all, the cache stays null and
                    // Matches returns null.
                    if (regex.IsMatch(ConfigurationBase)) _matches = regex.Matches(ConfigurationBase);
                }
                return _matches;
            }
        }

        public BRIDATOModelePeriodiciteOptionBase()
        {
        }

        public BRIDATOModelePeriodiciteOptionBase(string configurationBase)
        {
            ConfigurationBase = configurationBase;
            // Actualiser runs from this constructor, before any derived constructor body; a null
            // or empty configuration skips parsing and leaves the option unset.
            if (!string.IsNullOrEmpty(ConfigurationBase)) Actualiser();
        }

        protected T RecupererOption<T>(string option)
        {
            // With a non-nullable enum T, as both subclasses pass, default(T) is the enum's zero
            // value rather than null.
            if (string.IsNullOrEmpty(option)) return default(T);

            // Unwraps T when it is a nullable enum, so that Enum.IsDefined and Enum.ToObject
            // receive the enum type itself.
            var typeEnum = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            // A number that is not a declared value of the enum falls through to default(T).
            if (int.TryParse(option, out int conversion) && Enum.IsDefined(typeEnum, conversion)) return (T)Enum.ToObject(typeEnum, conversion);
            return default(T);
        }

        public virtual string ExporterConfiguration() => null; 

        protected virtual void Actualiser() { }

        public virtual List<BRIDATOEnrPlanning> GenererTaches(BRIDATOModelePeriodicite modele, BRIDATOEnrPlanning enrPlanning) => null;
 
        protected string ExporterValeurs<T>(Dictionary<T, Object> valeurs)
        {
            var sb = new StringBuilder();
           
            foreach (var val in valeurs)
            { 
                // Strings and enum values are written with a trailing space, while the day map
                // becomes one run of 0 and 1 digits with no separator, matching the single digit
                // group that Matches yields for it.
                if (val.Value is string valeur) sb.AppendFormat("{0} ", valeur);
                if (val.Value is Dictionary<BRIDATOEnumPeriodiciteJour, Boolean> dico)
                { 
                    var ss = new StringBuilder();
                    foreach (var elmt in dico) ss.Append(Convert.ToInt32(elmt.Value));
                    sb.AppendFormat("{0}", ss.ToString());
                }
                if (val.Value is BRIDATOEnumPeriodiciteRecurrence indiceRecurrence) sb.AppendFormat("{0} ", (Int32)indiceRecurrence);
                if (val.Value is BRIDATOEnumPeriodiciteJour indiceJour) sb.AppendFormat("{0} ", (Int32)indiceJour);
                if (val.Value is BRIDATOEnumPeriodiciteMois indiceMois) sb.AppendFormat("{0} ", (Int32)indiceMois);
            }
            // Trim removes the trailing space left by the last value.
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Reads the attribute on the member of T named by the given value.
        /// </summary>
        public Type RecupererTypeValeur<T>(T recherche)
        {
            // The ToString of an enum value is its member name, so this finds the field that
            // declares the value; an undeclared number or a combination of flags has no such
            // member and gives a null result.
            var membres = typeof(T).GetMember(recherche?.ToString() ?? string.Empty);
            var valeurs = membres.Length > 0 ? membres[0] : null;
            var type = valeurs?.GetCustomAttribute<BRIDATOAttributPeriodiciteType>(false);
            if (type == null) return null;

            return type.Type; 
        } 
    }
}
