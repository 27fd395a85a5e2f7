/*
 * Provides the web-service variant of BRIDATOParametres by backing the base class's parameter
 * cache with static dictionaries shared by every instance in the process. Model and system
 * parameters are keyed by (string, string) tuples and loaded under one static lock by a
 * constructor that finds them null. Per-collaborator and per-company caches are outer dictionaries
 * keyed by a string and created empty when the type loads. Later instances reuse the loaded
 * caches, and records are built as BRIDATOEnrWeb_parametre objects.
 */
using System.Collections.Concurrent;
using BRIDATO.SQL;
using BRIDATO.Util.Parametres;
using Newtonsoft.Json;

namespace BRIDATO.DiaClient.Gestion.Parametres
{
    public class BRIDATOParametresWeb : BRIDATOParametres
    {
        #region Locks


        /// <summary>
        /// Static, so every instance and thread serialises cache initialisation on the same object.
        /// </summary>
        private static readonly object verrouParametres = new object();

        #endregion

        #region Champs d'instance

        private static ConcurrentDictionary<(string, string), IACDEnrParametre> parametresModele;
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<(string, string), IACDEnrParametre>> parametresCollab = new ConcurrentDictionary<string, ConcurrentDictionary<(string, string), IACDEnrParametre>>();
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<(string, string), IACDEnrParametre>> parametresSociete = new ConcurrentDictionary<string, ConcurrentDictionary<(string, string), IACDEnrParametre>>();
        private static ConcurrentDictionary<(string, string), IACDEnrParametre> parametresSysteme;



        #endregion

        #region "propriétés liés au cache local"

        protected override object VerrouParametres { get { return verrouParametres; } }
        protected override ConcurrentDictionary<(string, string), IACDEnrParametre> ParametresModele { get => parametresModele; set => parametresModele = value; }
        protected override ConcurrentDictionary<(string, string), IACDEnrParametre> ParametresSysteme { get => parametresSysteme; set => parametresSysteme = value; }
        protected override ConcurrentDictionary<string, ConcurrentDictionary<(string, string), IACDEnrParametre>> ParametresParCollab => parametresCollab;

        protected override ConcurrentDictionary<string, ConcurrentDictionary<(string, string), IACDEnrParametre>> ParametresParSociete => parametresSociete;





        #endregion
        #region Méthodes
        #region "CTOR Spécifique au webservice"
        internal BRIDATOParametresWeb(BRIDATOBddCnx cnx)
        {
            cnxDia = (IACDConnexionDia)cnx;
            tableParametre = new BRIDATOTableWeb_parametre(cnx);
            tableParametreDefaut = new BRIDATOTableWeb_param_model(cnx);
            // The null checks run inside the lock, so two concurrent constructors cannot both load
            // the tables. The second constructor finds the dictionaries already set and skips both
            // queries.
            lock (VerrouParametres)
            {
                if (ParametresModele == null)
                {
                    ParametresModele = CreerDictionnaireParametres(tableParametreDefaut.RecupererParametresModele());
                }

                if (ParametresSysteme == null)
                {
                    ParametresSysteme = CreerDictionnaireParametres(tableParametre.RecupererParametresSysteme());
                }
            }
        }
        #endregion

        protected override void NotifierAPIEvenementParametre(IACDEnrParametre parametre, bool suppression)
        {
            // Routes the base class's two-argument notification to the overload that takes an
            // extra flag, always passing true.
            NotifierAPIEvenementParametre(parametre, suppression, true);
        }




        #region DEBUTER

        public override IACDEnrParametre ConvertirEnIACDEnrParametre(string section, string cle, string codeCollaborateur, string codeSociete, string valeur, string memo)
        {
            // Copies each argument unchanged into the matching field of a new web parameter
            // record.
            return new BRIDATOEnrWeb_parametre
            {
                sSection = section,
                sEntree = cle,
                sColCode = codeCollaborateur,
                sSocCode = codeSociete,
                sValeur = valeur,
                sMemo = memo
            };
        }





        #endregion


        #endregion





    }
}
