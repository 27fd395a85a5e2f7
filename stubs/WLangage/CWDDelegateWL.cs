// Stand-in pour WLangage.Runtime.CWDDelegateWL du runtime WinDev : ce n'est pas le runtime réel.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace WLangage.Runtime
{
    /// <summary>
    /// Base des adaptateurs WL.CWLDelegate_* : appelle la procédure WLangage enregistrée par l'hôte
    /// avec les paramètres ajoutés par l'adaptateur.
    /// </summary>
    public abstract class CWDDelegateWL
    {
        private List<object> _parametres;
        private int _nbParametres;
        private int _profondeur;

        /// <summary>
        /// Procédure WLangage à appeler, enregistrée par l'hôte avant GetDelegate()
        /// </summary>
        public Delegate Procedure { get; set; }

        /// <summary>
        /// Délégué .NET, du type attendu par l'événement, qui appelle la procédure
        /// </summary>
        public abstract object GetDelegate();

        /// <summary>
        /// Début d'un appel de la procédure
        /// </summary>
        protected void Enter()
        {
            _profondeur++;
        }

        /// <summary>
        /// Fin d'un appel de la procédure
        /// </summary>
        protected void Exit()
        {
            if (_profondeur > 0)
                _profondeur--;
        }

        /// <summary>
        /// Commence une liste de n paramètres
        /// </summary>
        protected void PrepareAppel(int n)
        {
            _nbParametres = n;
            _parametres = new List<object>(n);
        }

        /// <summary>
        /// Ajoute le paramètre suivant de l'appel
        /// </summary>
        protected void AddParam(object valeur)
        {
            if (_parametres == null)
                throw new InvalidOperationException("AddParam sans PrepareAppel.");
            _parametres.Add(valeur);
        }

        /// <summary>
        /// Appelle la procédure avec les paramètres ajoutés ; le résultat est converti en typeRetour (null : procédure sans retour)
        /// </summary>
        protected object ExecuteDelegate(Type typeRetour)
        {
            if (_profondeur == 0)
                throw new InvalidOperationException("ExecuteDelegate hors d'un Enter/Exit.");
            if (Procedure == null)
                throw new InvalidOperationException("Aucune procédure WLangage enregistrée pour " + GetType().Name + ".");
            object[] parametres = (_parametres ?? new List<object>()).ToArray();
            _parametres = null;
            if (parametres.Length != _nbParametres)
                throw new InvalidOperationException("PrepareAppel(" + _nbParametres + ") suivi de " + parametres.Length + " AddParam.");

            object resultat;
            try
            {
                resultat = Procedure.DynamicInvoke(parametres);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // L'erreur de la procédure remonte telle quelle à l'appelant
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }

            if (typeRetour == null || typeRetour == typeof(void))
                return null;
            if (resultat == null || typeRetour.IsInstanceOfType(resultat))
                return resultat;
            return Convert.ChangeType(resultat, typeRetour);
        }
    }
}
