/*
 * Reads consumption rows for a filter and converts the encrypted counter values to and from
 * decimals. RecupererConsommationFiltres builds an AND-joined condition from the modules,
 * collaborators and a month range, then selects rows newest first into the inherited
 * enregistrements array. CrypterDecimal and DecrypterDecimal are static so that
 * BRIDATOEnrConsommation can use them for dCompteurDecrypte. Together they turn a decimal into an
 * invariant-culture string, AES-encrypt it, and reverse the process. Every failure is raised as a
 * BRIDATOException.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Remoting;
using System.Text;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.Consommation.Enum;
using BRIDATO.DiaClient.Gestion.Consommation.Filtre;
using BRIDATO.Secu;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableConsommation : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrConsommation>
    {

        #region Méthodes d'instances

        /// <summary>
        /// Each clause adds " AND " only when the builder already holds text, so any subset of
        /// criteria gives a valid expression. An empty filter passes an empty condition.
        /// </summary>
        public BRIDATOEnrConsommation[] RecupererConsommationFiltres(BRIDATOConsommationFiltre filtre)
        {
            StringBuilder conditions = new StringBuilder();

            if (filtre.Modules != null && filtre.Modules.Any())
            {
                // Module enum values are cast to long before the IN clause is built. Being the
                // first clause, it needs no leading AND.
                var typesModule = filtre.Modules.Select(m => (long)m).ToList();
                conditions.Append(outilSQL.construitConditionIn(typesModule, "CONSO_I_TYPE"));
            }

            if (filtre.Collabs != null && filtre.Collabs.Any())
            {
                // A null entry means rows with no collaborator, and an IN list never matches NULL.
                // For that reason an IS NULL test is ORed in. For example, {null, "AB"} gives
                // (COL_CODE IS NULL OR an IN on "AB"), and {null} alone gives COL_CODE IS NULL.
                if (filtre.Collabs.Contains(null))
                {
                    var nonNull = filtre.Collabs.Where(c => c != null).ToList();
                    if (conditions.Length > 0) 
                    {
                        conditions.Append(" AND ");
                    }
                    if (nonNull.Count == 0)
                    {
                        conditions.Append("COL_CODE IS NULL");
                    }
                    else
                    {
                        conditions.Append("(COL_CODE IS NULL OR " + outilSQL.construitConditionIn(nonNull, "COL_CODE") + ")");
                    }
                }
                else
                {
                    if (conditions.Length > 0){conditions.Append(" AND ");}
                    conditions.Append(outilSQL.construitConditionIn(filtre.Collabs, "COL_CODE"));
                }
            }

            // The lower bound applies only when both the year and the month are set; a year alone
            // is ignored. It is inclusive from midnight on the first day of that month.
            if (filtre.AnneeDebut != null)
            {
                if (filtre.MoisDebut != null)
                {
                    DateTime debut = new DateTime(filtre.AnneeDebut.Value, filtre.MoisDebut.Value, 1);
                    if (conditions.Length > 0){conditions.Append(" AND ");}
                    conditions.Append($"CONSO_TIMESTP >= '{debut:yyyy-MM-dd HH:mm:ss}'");
                }
            }

            if (filtre.AnneeFin != null)
            {
                if (filtre.MoisFin != null)
                {
                    // The upper bound is exclusive at the first day of the month after MoisFin, so
                    // the whole end month is included. For month 12, AddMonths rolls over to
                    // January of the next year. A month outside 1 to 12 makes the DateTime
                    // constructor throw.
                    DateTime fin = new DateTime(filtre.AnneeFin.Value, filtre.MoisFin.Value, 1);
                    fin = fin.AddMonths(1);
                    if (conditions.Length > 0){conditions.Append(" AND ");}
                    conditions.Append($"CONSO_TIMESTP < '{fin:yyyy-MM-dd HH:mm:ss}'");
                }
            }

            // Results are sorted with the most recent timestamp first.
            SQLSelectEnregistrements(conditions.ToString(), "CONSO_TIMESTP DESC");

            return enregistrements;
        }

        /// <summary>
        /// The invariant culture always writes '.' as the decimal point, so 12.5m becomes "12.5"
        /// before encryption, whatever the current culture.
        /// </summary>
        public static string CrypterDecimal(decimal valeur)
        {
            try
            {
                return BRIDATOCryptographie.CryptageAES128(valeur.ToString(CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                throw new BRIDATOException("Erreur de cryptage AES de la consommation. " + ex.Message);
            }
        }

        /// <summary>
        /// Null, empty or corrupt input fails in decryption and is rethrown as a BRIDATOException,
        /// so the method never falls back to zero.
        /// </summary>
        public static decimal DecrypterDecimal(string valeur)
        {
            string valeurDecrypt;
            try
            {
                valeurDecrypt = BRIDATOCryptographie.DecryptageAES128(valeur);
            }
            catch (Exception ex)
            {
                throw new BRIDATOException("Erreur de décryptage AES de la consommation. " + ex.Message);
            }

            // With NumberStyles.Any and the invariant culture, a comma is read as a thousands
            // separator, so "12,5" would parse as 125. Replacing it first gives "12.5", which
            // parses as 12.5m.
            if (valeurDecrypt.Contains(","))
            {
                valeurDecrypt = valeurDecrypt.Replace(',', '.');
            }
            // Text that is still not a number after the replacement raises an exception instead of
            // returning a default value.
            if (!decimal.TryParse(valeurDecrypt, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal decimalValue))
            {
                throw new BRIDATOException("Erreur de conversation decimal de la consommation.");
            }
            return decimalValue;
        }
        #endregion Méthodes d'instances

        #region constructeurs
        /// <remarks> 
        /// A l'issue de cette méthode :
        /// la table peut être créée.
        /// A l'issue d'une création, l'appellant aura l'obligation de détruire la table 
        /// si la base globale est différente de la base du dossier. 
        /// </remarks>
        /// <param name="bddcnx"> 
        /// Connexion à la BDD. 
        /// </param>
        public BRIDATOTableConsommation(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        /// <summary>
        /// The archive flag is passed on to the base table. The public constructor always passes
        /// false.
        /// </summary>
        internal BRIDATOTableConsommation(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }


        #endregion


        #region Methodes abstraites implémentées

        /// <summary> 
        /// Renvoie le type d'un enregistrement couplé.
        /// </summary>
        /// <returns> 
        /// Un objet type de classe dérivée de BRIDATOEnr
        /// </returns>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrConsommation);
        }



        #endregion


    }
}
