using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.DiaClient.Gestion.Statistiques.Utilitaires;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Filter for connection statistics, turned into a WHERE condition on WEBUSERS_CONNEXION.
    /// </summary>
    public class BRIDATOFiltreWeb_connexion
    {


        public string[] tabSocCode { get; set; }
        public BRIDATOEnrAdresse[] dossiers { get; set; }
        public BRIDATOEnrWebuser_isuite[] webusers { get; set; }
        public BRIDATOEnrCollab[] collabs { get; set; }

        public DateTime? debut { get; set; }
        public DateTime? fin { get; set; }
        public bool inclureConnexionPortail { get; set; }
        public bool inclureCollabs { get; set; }
        public BRIDATOStatistisquesSegmentation lineGraphSeg { get; set; }

        /// <summary>
        /// liste des tuiles dont ne souhaite extraire les connexions
        /// </summary>
        public long[] tuiles { get; set; }

        /// <summary>
        /// liste des options de tuile spécifiques (es options dont les tuiles sont des options spéciaux)
        /// </summary>
        public BRIDATOEnumOptionWeb[] tuilesSpecifiques { get; set; }

        /// <summary>
        /// Instance client (mobile ou portail)
        /// </summary>
        public bool? connexionMobile { get; set; }
        public string sCode { get; set; }
        /// <summary>
        /// Permet de filtrer par code utilisateur web
        /// </summary>
        public string sWebuser { get; set; }
        /// <summary>
        /// Permet de filtrer pat code collab
        /// </summary>
        public string sCollab { get; set; }
        /// <summary>
        /// Motif de connexion / Nature des accés
        /// </summary>
        public BRIDATOEnumTypeConnexion? type { get; set; }


        /// <summary>
        /// Génère une condition SQL en fonction des propriétés du filtre
        /// pour la table WEBUSERS_CONNEXION
        /// </summary>
        /// <param name="cnx"></param>
        /// <returns></returns>
        public string ToSqlQuery(BRIDATOBddCnx cnx)
        {


            var outilSQL = new BRIDATOChaineSQL(cnx);
            // Starts from "1" so that every clause can be appended with " AND " whatever the
            // combination of filters.
            string condition = "1";
            if (dossiers != null && dossiers.Count() > 0)
                condition += " AND " + outilSQL.construitConditionIn(dossiers.Select(T => (long)T.idId).ToArray(), "WCNX_ADR_ID");
            if (webusers != null && webusers.Count() > 0)
                condition += " AND " + outilSQL.construitConditionIn(webusers.Select(T => (long)T.idId).ToArray(), "WCNX_WUSER_ID");
            if (collabs != null && collabs.Count() > 0)
                condition += " AND " + outilSQL.construitConditionIn(collabs.Select(T => T.sCode).ToArray(), "WCNX_COL_CODE");
            // An open-ended range is completed with MinValue or MaxValue; this writes back into
            // the debut and fin properties.
            if (debut != null || fin != null)
            {
                if (debut == null) { debut = DateTime.MinValue; }
                if (fin == null) { fin = DateTime.MaxValue; }
                condition += " AND " + outilSQL.construitConditionBetween(BRIDATODate.DateTimeVersDateChaine(debut.Value, BRIDATODate.Format.DateHeureSimple), BRIDATODate.DateTimeVersDateChaine(fin.Value, BRIDATODate.Format.DateHeureSimple), "WCNX_TIMESTP");
            }
            if (type == BRIDATOEnumTypeConnexion.Client)
                condition += $" AND WCNX_WUSER_ID = 0";
            // When collaborators are excluded, only rows with an empty collaborator code are kept.
            if(inclureCollabs == false)
                condition += $" AND WCNX_COL_CODE = ''";
            // Option 0 stands for the portal home page, as idpointaccueil below also shows.
            if(inclureConnexionPortail == false)
                condition += $" AND WCNX_I_OPTION <> 0";




            // When portal connections are included and a tile list is given, option 0 is appended
            // to tuiles. This changes the property itself, so a second call adds another 0.
            if (inclureConnexionPortail && tuiles != null && tuiles.Length > 0)
            {

                long idpointaccueil = 0;
                if (tuiles == null)
                    tuiles = new long[] { idpointaccueil };
                else
                {
                    var dtuiles = tuiles.ToList();
                    dtuiles.Add(idpointaccueil);
                    tuiles = dtuiles.ToArray();
                }
            }
            // An IN list on tuiles and a second IN list on tuilesSpecifiques are combined with
            // AND, so a row must satisfy both lists.
            if (tuiles != null && tuiles.Length > 0)
                condition += " AND " + outilSQL.construitConditionIn(tuiles, "WCNX_I_OPTION");
            if (tuilesSpecifiques != null && tuilesSpecifiques.Length > 0)
                condition += " AND " + outilSQL.construitConditionIn(tuilesSpecifiques.Select(P => (long)P).ToArray(), "WCNX_I_OPTION");
            if (connexionMobile != null)
            {
                if ((bool)connexionMobile)
                    condition += " AND WCNX_B_MOBILE = 1";
                else
                    condition += " AND WCNX_B_MOBILE = 0";
            }

            return condition;
        }

    }
}
