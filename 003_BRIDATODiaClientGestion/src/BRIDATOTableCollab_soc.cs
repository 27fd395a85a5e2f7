using BRIDATO.DiaClient.Gestion;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// <para>Table donnant la société d'appartenance d'un collaborateur.</para>
    /// <para>Table : COLLAB_SOC.</para>
    /// </summary>
    internal class BRIDATOTableCollab_soc : BRIDATOTable<BRIDATOEnrCollab_soc>, IACDSecuriteSociete
    {
        /// <summary>
        /// Liste des codes sociétés autorisées
        /// </summary>
        public List<String> Societes { get; set; }

        /// <summary>
        /// Test la liste des codes sociétés pour voir si la SOCIETE est autorisée ou non
        /// </summary>
        /// <param name="socCode"></param>
        /// <returns></returns>
        public bool SocieteAutorisee(string socCode)
        {
            // An empty list means no restriction: every company is allowed. A null list, never
            // loaded or added to, throws here.
            if (Societes.Count == 0) return true;

            // Codes are compared in upper case, so stored codes must be upper case too;
            // AjouterSociete upper-cases them, but codes loaded from COLLAB_SOC are kept as read.
            return Societes.Contains(socCode.ToUpper());
        }

        public List<string> RecupererSocietesAutorisees(BRIDATOEnrCollab collaborateur)
        {
            return RecupererSocietesAutorisees(collaborateur.sCode);
        }

        public List<string> RecupererSocietesAutorisees(string codeCollaborateur)
        {
            // Loads the COLLAB_SOC rows of this staff member and replaces Societes with their
            // company codes; a member with no rows gets an empty list, which SocieteAutorisee
            // treats as allow-all.
            SQLSelectEnregistrements($"COL_CODE={outilSQL.Quote(codeCollaborateur)}", "", "");
            Societes = enregistrements.Select(T => T.sSoc).ToList();
            return Societes;
        }

        public void AjouterSociete(string socCode)
        {
            if (Societes == null)
            {
                Societes = new List<string>();
            }
            // Duplicates are removed after each add, so adding the same code twice leaves one
            // entry.
            Societes.Add(socCode.ToUpper());
            Societes = Societes.Distinct().ToList();
        }

        /// <summary>
        /// <para>Constructeur.</para>
        /// </summary>
        /// <param name="bddcnx">connexion ouverte</param>
        public BRIDATOTableCollab_soc(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {

        }
        internal BRIDATOTableCollab_soc(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }

        #region "overrides BRIDATOTable<BRIDATOEnrCollab_soc>"

        /// <summary>
        /// recupere le type de l'enregistrement
        /// </summary>
        /// <returns></returns>
        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrCollab_soc);
        }

        #endregion

    }

}
