using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	// TABLE : 
	// Généré par l'outil BRIDATO_GeneratorClass v13
	// Info colonne : Type(Nb octet : taille prise en compte pour le calcul de la clé primaire), Nom colonne bouléene(si oui prefixe b), Description
	// iChaine(10) : REGION_CODE, iChaine(50) : REGION_LIBELLE, iChaine(3) : PAYS_CODE, 
	// Sur Postgre colonne : SERIAL: 

		/// <summary>
        /// Représente la table REGION
        /// </summary>
        /// <remarks>
        /// Cette classe est généré par l'outil de classe de table
        /// Elle ne doit pas être modifié directement
        /// </remarks>
        internal class BRIDATOTableRegion: BRIDATO.SQL.BRIDATOTable<BRIDATOEnrRegion>
        {
		#region Constructeur

		/// <summary>
		///  Constructeur table
		/// </summary>
		/// <param name="bddcnx">Connexion Base de données</param>
		public BRIDATOTableRegion(BRIDATO.SQL.BRIDATOBddCnx bddcnx) : base(bddcnx)
		{

		}

		/// <summary>
		/// Constructor that passes the archive flag on to the base table.
		/// </summary>
		internal BRIDATOTableRegion(BRIDATO.SQL.BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{

		}

		/// <summary>
		///  Constucteur pour l'optimisation dans BRIDATOEnr
		/// </summary>
		protected override System.Type getTypeEnregistrement()
		{
            // Gives the record type for REGION rows.
            return typeof(BRIDATOEnrRegion);
		}
		#endregion
		#region Requêtes
		/// <summary>
		/// Loads the regions of one country, with the code quoted by outilSQL. The returned array
		/// is replaced by each later select on this table.
		/// </summary>
		public BRIDATOEnrRegion[] getListeRegions(string sPaysCode)
		{
			SQLSelectEnregistrements(
				"PAYS_CODE="+outilSQL.Quote(sPaysCode),
				"",
				"");
			return enregistrements;
		}

		#endregion
        }
}
