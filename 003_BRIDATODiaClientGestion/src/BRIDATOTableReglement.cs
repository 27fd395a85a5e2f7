namespace BRIDATO.DiaClient.Gestion
{
	// TABLE : 
	// Généré par l'outil BRIDATO_GeneratorClass v13
	// Info colonne : Type(Nb octet : taille prise en compte pour le calcul de la clé primaire), Nom colonne bouléene(si oui prefixe b), Description
	// iInt(30): REG_I_TYPE, iInt(30): REG_I_SOUSTYPE, iChaine(10) : REG_CODE, iChaine(50) : REG_LIBELLE, 
	// Sur Postgre colonne : SERIAL: 

		/// <summary>
        /// Représente la table REGLEMENT
        /// </summary>
        /// <remarks>
        /// Cette classe est généré par l'outil de classe de table
        /// Elle ne doit pas être modifié directement
        /// </remarks>
        internal class BRIDATOTableReglement: BRIDATO.SQL.BRIDATOTable<BRIDATOEnrReglement>
        {
		#region Constructeur

		/// <summary>
		///  Constructeur table
		/// </summary>
		/// <param name="bddcnx">Connexion Base de données</param>
		public BRIDATOTableReglement(BRIDATO.SQL.BRIDATOBddCnx bddcnx) : base(bddcnx)
		{

		}

		/// <summary>
		/// Constructor that passes the archive flag on to the base table.
		/// </summary>
		internal BRIDATOTableReglement(BRIDATO.SQL.BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{

		}

		/// <summary>
		///  Constucteur pour l'optimisation dans BRIDATOEnr
		/// </summary>
		protected override System.Type getTypeEnregistrement()
		{
            // Gives the record type for REGLEMENT rows.
            return typeof(BRIDATOEnrReglement);
		}
		#endregion
		#region Requêtes

		#endregion
        }
}
