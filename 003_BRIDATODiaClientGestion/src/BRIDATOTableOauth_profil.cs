using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.DiaClient.Gestion.OAuth.Enums;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Linq;
using BRIDATO.Secu;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableOauth_profil : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrOauth_profil>
    {
        #region méthodes d'instances

        public BRIDATOEnrOauth_profil[] RecupererProfils(BRIDATOEnumTypeOauthProfil? type = null)
        {
            if (type == null)
            {
                recupAll();
            }
            else
            {
                SQLSelectEnregistrements($"OAUTHP_I_TYPE={(int)type}");
            }

            return enregistrements;

        }

        /// <summary>
        /// The tokens linked to the profile are deleted first, then the profile itself.
        /// </summary>
        public override bool DeleteEnregistrement(object clePrimaire)
        {
            // The primary key must be a boxed long. Any other type throws an InvalidCastException.
            var id = (long)clePrimaire;
            var tableJetonsValidite = new BRIDATOTableOauth_jeton(cnx);
            tableJetonsValidite.DeleteEnregistrements($"OAUTHP_ID={id}");
            return base.DeleteEnregistrement(id);
        }

        public override bool DeleteEnregistrements(string condition)
        {
            // Loads the matching profiles to collect their ids, deletes their tokens, and then
            // deletes the profiles with the same condition.
            if (SQLSelectEnregistrements(condition) > 0)
            {
                var tableJetonsValidite = new BRIDATOTableOauth_jeton(cnx);
                tableJetonsValidite.DeleteEnregistrements(
                        outilSQL.construitConditionIn(enregistrements.Select(e => e.idId), "OAUTHP_ID")
                    );
            }
            return base.DeleteEnregistrements(condition);
        }

        #endregion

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
        public BRIDATOTableOauth_profil(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }


        internal BRIDATOTableOauth_profil(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }


        #endregion

        #region Méthodes abstraites implémentées

        /// <summary> 
        /// Renvoie le type d'un enregistrement couplé.
        /// </summary>
        /// <returns> 
        /// Un objet type de classe dérivée de BRIDATOEnr
        /// </returns>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrOauth_profil);
        }




        #endregion


    }
}
