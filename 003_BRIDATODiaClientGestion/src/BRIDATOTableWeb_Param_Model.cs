/*
 * Reads model parameters from the web_param_model table, each keyed by section and entry, either
 * one by key or all at once. They are exposed through the parameter-model interface.
 */
using BRIDATO.Log;
using BRIDATO.SQL;
using BRIDATO.Util.Parametres;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    //Table web_param_model
    internal class BRIDATOTableWeb_param_model : BRIDATOTable<BRIDATOEnrWeb_param_model>, IACDTableParametresModele
    {
        #region Methodes Publiques
        public IACDEnrParametre RecupererParametreModele(string section, string cle)
        {
            BRIDATOEnrWeb_param_model enrChercheParamModele = new BRIDATOEnrWeb_param_model { sSection = section, sEntree = cle };

            // The search record supplies the section and entry filter, and LIMIT 1 caps the result
            // at one row, so the first row or null is returned.
            base.SQLSelectEnregistrements(new BRIDATOEnrWeb_param_model[] { enrChercheParamModele }, string.Empty, "LIMIT 1");

            return this.PremierEnregistrementOuNull();
        }

        public IACDEnrParametre[] RecupererParametresModele()
        {
            BRIDATOLog.Log("PARAMETRES : Récupération en BDD des paramètres web modèles");

            // An empty condition string adds no filter here.
            base.SQLSelectEnregistrements(String.Empty);

            IACDEnrParametre[] enrs = this.enregistrements;

            return enrs;
        }
        #endregion

        #region Constructor / Destructor
        public BRIDATOTableWeb_param_model(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }
        internal BRIDATOTableWeb_param_model(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }
        #endregion

        #region  Méthodes Protégées
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrWeb_param_model);
        }
        #endregion
    }
}
