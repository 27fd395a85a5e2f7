using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// <para>
    /// Classe permettant la gestion des enregistrements de la table compteur_masque
    /// </para> 
    /// </summary> 
    internal class BRIDATOTableCompteur_masque : BRIDATOTable<BRIDATOEnrCompteur_masque>
    {
        /// <summary>
        /// Libérer le compteur associé au masque par exemple si la création du document à échoué lors de l'insertion dans la base.
        /// </summary>
        /// <param name="masqueId">Id du masque</param>
        /// <param name="cle">Clé du comteur</param>
        /// <param name="valeur">Valeur du compteur dont on veut lever la réservation</param>
        /// <returns>Vrai si le compteur a pu être libéré</returns>
        public bool LibererCompteur(long masqueId, string cle, long valeur)
        {
            // Counters per mask and key; every change runs under a table lock on a private
            // connection.
            bool bFlag = false;

            // On ouvre une connexion privée pour pouvoir effectuer le verrouillage
            using (ACDSQL sql = new ACDSQL(cnx))
            {
                // The WRITE lock makes the read and the update one step for other sessions; UNLOCK
                // runs in finally even if the query throws.
                sql.ExecClose("LOCK TABLES compteur_masque WRITE");
                try
                {
                    if (sql.Exec($"SELECT CPTMSK_I_VALEUR FROM compteur_masque WHERE MSK_ID={masqueId} AND CPTMSK_CLE={outilSQL.Quote(cle)}")&&sql.Suivant())
                    {
                        // On décrémente le compteur seulement si la valeur associée au masque était celle passée en paramètre
                        var valeurCourante = Convert.ToInt64(sql.Col(0));
                        // Decrements only when the given value is still the latest one issued; if
                        // another document took a later value, the release does nothing and
                        // returns false.
                        if (valeurCourante == valeur)
                        {
                            sql.ExecClose($"UPDATE compteur_masque SET CPTMSK_I_VALEUR={valeurCourante-1} WHERE MSK_ID={masqueId} AND CPTMSK_CLE={outilSQL.Quote(cle)}");
                            bFlag = true;
                        }
                    }
                }
                finally
                {
                    sql.ExecClose("UNLOCK TABLES");
                }
            }

            return bFlag;
        }

        /// <summary>
        /// Récupère la valeur du compteur correspondant à la clé et à l'id du masque sous forme de valeur numerique puis l'incrémente de 1.
        /// </summary>
        /// <param name="masqueId">Id du masque dont on veut modifier le compteur</param>
        /// <param name="cle">Clé du compteur à modifier</param>
        /// <returns>La nouvelle valeur du compteur</returns>
        public long RecupererCompteurSuivant(long masqueId,string cle)
        {
            // Returns 1 for a key never used before, otherwise the stored value plus 1. Example:
            // stored 41 gives 42, which is also written back.
            long valeur = 0;

            // On ouvre une connexion privée pour pouvoir effectuer le verrouillage
            using (ACDSQL sql = new ACDSQL(cnx))
            {
                // On vérouille pour éviter que 2 utilisateurs écrivent simultanément et obtiennent le même masque
                sql.ExecClose("LOCK TABLES compteur_masque WRITE, AZ_SEQUENCE WRITE");
                try
                {
                    if (sql.Exec($"SELECT CPTMSK_I_VALEUR FROM compteur_masque WHERE MSK_ID={masqueId} AND CPTMSK_CLE={outilSQL.Quote(cle)}")&&sql.Suivant())
                    {
                        // Convert.ToInt64 throws if the column is not numeric.
                        valeur = Convert.ToInt64(sql.Col(0)) + 1;
                        sql.ExecClose($"UPDATE compteur_masque SET CPTMSK_I_VALEUR={valeur} WHERE MSK_ID={masqueId} AND CPTMSK_CLE={outilSQL.Quote(cle)}");
                    }
                    else
                    {
                        // Sinon on créer le compteur qui n'existait pas encore
                        valeur = 1;
                        sql.ExecClose($"INSERT INTO compteur_masque(CPTMSK_ID,MSK_ID,CPTMSK_CLE,CPTMSK_I_VALEUR) VALUES ({getAzUUID()},{masqueId},{outilSQL.Quote(cle)},{valeur})");
                    }
                }
                finally
                {
                    sql.ExecClose("UNLOCK TABLES");
                }
            }

            return valeur;
        }

        /// <summary>
        /// Read without a lock; 0 when no counter exists for the key.
        /// </summary>
        public long RecupererCompteurEnCours(long masqueId, string cle)
        {
            SQLSelectEnregistrements($"MSK_ID={masqueId} AND CPTMSK_CLE={outilSQL.Quote(cle)}");
            if (premierEnregistrementExist())
                return enregistrements[0].idValeur;
            else
                return 0;
        }

        public BRIDATOTableCompteur_masque(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableCompteur_masque(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrCompteur_masque);
        }
    }
}
