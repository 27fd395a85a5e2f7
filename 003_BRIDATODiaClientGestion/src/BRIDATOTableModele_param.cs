/*
 * Reads model parameters from MODELE_PARAM for the parameter layer through
 * IACDTableParametresModele, either one by section and entry or the whole table at once.
 */
using BRIDATO.Log;
using BRIDATO.SQL;
using BRIDATO.Util.Parametres;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableModele_param : BRIDATOTable<BRIDATOEnrModele_param>, IACDTableParametresModele
    {
        public BRIDATOTableModele_param(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {

        }

        // ATTENTION : Constructeur pour récupérer un fichier d'archive. L'utilisateur n'a pas à s'en servir.
        internal BRIDATOTableModele_param(BRIDATOBddCnx bddcnx, bool barchive = false)
        : base(bddcnx, barchive)
        {
        }

        /// <summary>
        /// Retourne l'enregistrement du paramètre modèle de section 'section' et d'entrée 'cle'
        /// </summary>
        public IACDEnrParametre RecupererParametreModele(string section, string cle)
        {
            // The filter is an example record, so section and cle pass through its setters: null
            // becomes "" and text over 100 characters is cut before matching.
            BRIDATOEnrModele_param enr = new BRIDATOEnrModele_param() { sSection = section, sEntree = cle };
            // LIMIT 1 keeps a single row even when several share the same section and entry;
            // PremierEnregistrementOuNull then gives null when none match.
            SQLSelectEnregistrements(new BRIDATOEnrModele_param[] { enr }, limite: "LIMIT 1");
            return PremierEnregistrementOuNull();
        }

        public IACDEnrParametre[] RecupererParametresModele()
        {
            BRIDATOLog.Log("PARAMETRES : Récupération en BDD des paramètres modèles");
            // There is no condition, so every row is loaded and the inherited array is returned as
            // it is.
            this.SQLSelectEnregistrements();
            return enregistrements;
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrModele_param);
        }
    }
}
