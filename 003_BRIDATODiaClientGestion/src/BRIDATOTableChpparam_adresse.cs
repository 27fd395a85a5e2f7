using BRIDATO.SQL;
using BRIDATO.DiaClient.Gestion.Attribut;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Table CHPPARAM_ADRESSE
	/// </summary>
	[BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
	internal class BRIDATOTableChpparam_adresse : BRIDATOTable<BRIDATOEnrChpparam_adresse>
	{
		/// <summary>
		/// Champs disponibles pour la table CHPPARAM_ADRESSE. Propriété permettant de lazy loader la source de donnée (accès DB)
		/// </summary>
		private Dictionary<string, BRIDATOEnrStructbase_chpparam> _champs;

		/// <summary>
		/// Champs disponibles pour la table CHPPARAM_ADRESSE. Propriété permettant de lazy loader la source de donnée (accès DB)
		/// </summary>
		internal Dictionary<string, BRIDATOEnrStructbase_chpparam> Champs
		{
			get
			{
				// The field list is read once per instance and cached; a schema change after the
				// first read is not seen until a new instance is made. Keys are taken from
				// sRubrique as stored, while callers look them up upper-cased.
				if (_champs == null)
				{
					BRIDATOTableStructbase_chpparam stt = new BRIDATOTableStructbase_chpparam(cnx);
					// ToDictionary throws on a duplicate sRubrique for this table, so the
					// structbase rows must hold each field name once.
					_champs = stt.enregistrements.Where(T => T.sTable.ToUpper() == "CHPPARAM_ADRESSE").ToDictionary(T => T.sRubrique, T => T);
				}

				return _champs;
			}
			private set
			{
				_champs = value;
			}
		}

		#region Public

		/// <summary>
		/// Obtenir la valeur d une rubrique de la table chpparam_adresse pour un enregistrement Adresse donné
		/// </summary>
		/// <param name="adresse">Adresse concernée</param>
		/// <param name="nomRubrique">Rubrique voulue</param>
		public object getValeur(BRIDATOEnrAdresse adresse, string nomRubrique)
		{
			try
			{
				// An empty string is returned both when no fields are configured and when any step
				// throws, so callers cannot tell a missing value from a failure.
				if (Champs.Count == 0)
					return "";

				BRIDATOEnrStructbase_chpparam structure = null;
				// The name is upper-cased only for the lookup; the raw nomRubrique is what goes
				// into the SELECT.
				if (Champs.TryGetValue(nomRubrique.ToUpper(), out structure))
				{
					string valeurRetour = "";
					using (ACDSQL req = new ACDSQL(cnx))
					{
						string requete = "SELECT " + nomRubrique + " FROM " + getNomTable() + " WHERE ADR_ID=" + adresse.idId;
						if (req.Exec(requete))
						{
							// If several rows share the ADR_ID, the last one read wins; with no
							// row, the empty string is passed on to be typed.
							while (req.Suivant())
							{
								valeurRetour = req.Col(0);
							}
						}
					}

					return getValeurTypee(structure, valeurRetour); 
				}
			}
			catch { }
			return "";
		}

		/// <summary>
		/// Permet de modifier la valeur d'une rubrique pour un identifiant
		/// </summary>
		public void setValeur(BRIDATOEnrAdresse adresse, string nomRubrique, object valeur)
		{
			if(adresse == null)
				return;

			try
			{
				if (Champs.Count == 0)
					return;

				BRIDATOEnrStructbase_chpparam structure = null;
				if (Champs.TryGetValue(nomRubrique.ToUpper(), out structure))
				{
					// si il faut sortir une boolean, ajouter en DB un '1' ou '0' à la place de 'true' ou 'false'
					if (structure.iMetatype == 3)
					{
						if (Convert.ToString(valeur).ToUpper() == "TRUE")
							valeur = "1";
						else
							valeur = "0";
					}

					// Permet d'écrire la valeur s'il existe déjà une occurence dans chpparam_adresse pour l'adresse en question
					SQLSelectEnregistrements("ADR_ID=" + adresse.idId, "", "");
					if (!premierEnregistrementExist())
					{
						BRIDATOEnrChpparam_adresse nouvel_enregistrement = new BRIDATOEnrChpparam_adresse();
						nouvel_enregistrement.idAdr = adresse.idId;
						SauvegardeEnregistrement(nouvel_enregistrement);
					}

					using (ACDSQL req = new ACDSQL(cnx))
					{
						// The value is quoted, but the field name is spliced in as given; it has
						// only been checked against the configured field list.
						string requete = String.Format(@"UPDATE {0} SET {1} = {2} WHERE ADR_ID={3}", getNomTable(), nomRubrique, outilSQL.Quote(valeur), adresse.idId);
						req.ExecClose(requete);
					}
				}
			}
			catch (Exception e) { throw new BRIDATO.Util.BRIDATOException("Erreur lors de l'enregistrement de la rubrique " + nomRubrique, e.Message); }
		}

		/// <summary>
        /// Permet de mettre à jour plusieurs rubriques à une fois pour une adresse donnée.
        /// Utilisation: ModifierValeurs(adresse, new Dictionary<String, Object>() { { "field1", value1 }, { "field2", value2 } });
        /// </summary>
        /// <param name="adresse">L'identifiant de l'adresse</param>
        /// <param name="nouveauxChamps">Un dictionnaire avec les noms des champs à mettre à jour comme clés et les nouvelles valeurs comme valeurs</param>
		public void ModifierValeurs(BRIDATOEnrAdresse adresse, Dictionary<string, Object> nouveauxChamps)
		{
			try
			{
				if (adresse == null || Champs.Count == 0 || nouveauxChamps == null || nouveauxChamps.Count == 0)
					return;

				string requete = String.Empty;

				BRIDATOEnrStructbase_chpparam structure = null;
				// Keys not in the configured field list are skipped without notice; if none match,
				// no statement is executed.
				foreach (var champ in nouveauxChamps)
				{
					if (Champs.TryGetValue(champ.Key.ToUpper(), out structure))
					{
						// Permet d'écrire la valeur s'il existe déjà une occurence dans chpparam_adresse pour l'adresse en question
						SQLSelectEnregistrements($"ADR_ID = {adresse.idId}", "", "");
						
						// Si pas de premier pour cette adresse, il le créée en avançant
						if (!premierEnregistrementExist())
						{
							BRIDATOEnrChpparam_adresse nouvel_enregistrement = new BRIDATOEnrChpparam_adresse() { idAdr = adresse.idId };
							SauvegardeEnregistrement(nouvel_enregistrement);
						}

						object newValue = champ.Value;
						// Any non-text value that parses as a decimal is written unquoted with at most
						// two decimals, e.g. 12.345 becomes 12.35; text and anything else
						// is quoted with single quotes doubled, and null becomes ''.
						newValue = !(newValue is string) && decimal.TryParse(newValue?.ToString(), out decimal d) ? d.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : $"'{newValue?.ToString().Replace("'", "''")}'";
						requete += String.IsNullOrEmpty(requete) ? $"UPDATE {getNomTable()} SET {champ.Key} = {newValue}" : $", {champ.Key} = {newValue}";
					}
				}

				if (String.IsNullOrEmpty(requete))
					return;

				using (ACDSQL req = new ACDSQL(cnx))
				{
					// The WHERE clause is appended after the loop, so every SET pair shares one
					// statement for the address.
					requete += $" WHERE ADR_ID = {adresse.idId}";
					req.ExecClose(requete);
				}
			}
			catch (Exception e) { throw new BRIDATO.Util.BRIDATOException("Erreur lors de l'enregistrement des rubriques de l'adresse " + adresse.idId, e.Message); }
		}

		/// <summary>
		/// Permer de récupérer toutes les informations des champs paramétrables par adresse donnée
		/// </summary>
		/// <param name="adresse">Adresse concernée</param>
		/// <returns>Dictionnaire avec&#xD;<br/>
		/// - structbase_chpparam: Le champ<br/>
        /// - object: La valeur</returns>
		public Dictionary<BRIDATOEnrStructbase_chpparam, object> RecupererChpParamAdresse(BRIDATOEnrAdresse adresse)
		{
			if (adresse == null)
				return null;

			Dictionary<BRIDATOEnrStructbase_chpparam, object> listeChamps = new Dictionary<BRIDATOEnrStructbase_chpparam, object>();
			try
			{
				if (Champs.Count == 0)
					return new Dictionary<BRIDATOEnrStructbase_chpparam, object>();

				using (ACDSQL req = new ACDSQL(cnx))
				{
					string champs = string.Join(",", Champs.Keys);
					string requete =  "SELECT "+ champs +" FROM " + getNomTable() + " WHERE ADR_ID=" + adresse.idId;
					if (req.Exec(requete))
					{
						while (req.Suivant())
						{
							// Add throws on a second row for the same address because the field
							// keys repeat; the catch then returns the fields read so far.
							foreach (var champ in Champs)
							{
								int indexColonne = req.getIndexColonne(champ.Key.ToUpper());
								object val = req.bdd.readDataReader(indexColonne);
								listeChamps.Add(champ.Value, getValeurTypee(champ.Value, val));
							}
						}
					}
				}
			}
			catch { }
			// Null only for a null address; an empty dictionary when nothing is configured, no row
			// exists, or the read fails.
			return listeChamps;
		}

		/// <summary>
		/// Vérifier qu'une rubrique existe pour la table Chpparam_adresse
		/// </summary>
		/// <param name="nomRubrique">Rubrique</param>
		public override bool isRubriqueExiste(string nomRubrique)
		{
			BRIDATOEnrStructbase_chpparam structure = null;
			return Champs.TryGetValue(nomRubrique.ToUpper(), out structure);
		}

		/// <summary>
        /// Permet de récupérer une liste des chpparam_adresse en fonction du sa raison sociale et éventuellement son numéro de série
        /// </summary>
        /// <param name="raisonSociale">La raison sociale</param>
        /// <param name="numeroSerie">Le numero de série</param>
        /// <returns>Une liste de chpparam_adresse</returns>
        public ICollection<BRIDATOEnrChpparam_adresse> RecupererParRaisonSocialeEtNumeroSerie(string raisonSociale, string numeroSerie = null)
		{
			string raisonSocialeCpadrCode = "CPADR_RSLICENCE";
			if (!isRubriqueExiste(raisonSocialeCpadrCode))
				return null;

			string requete = raisonSocialeCpadrCode + " = " + outilSQL.Quote(raisonSociale);

			// The serial number narrows the search only when more than one record shares the
			// company name; with one match or none it is ignored.
			if (!String.IsNullOrEmpty(numeroSerie) && SQLCompte(requete) > 1)
			{
				string numSerieCpadrCode = "CHPPARAM_ADRESSE_NUMSERIE";
				// Null means a required field is not configured, which differs from an empty
				// result.
				if (!isRubriqueExiste(numSerieCpadrCode))
					return null;

				SQLSelectEnregistrements(requete + " AND " + numSerieCpadrCode + " = " + outilSQL.Quote(numeroSerie), "", "");
			}
			else
			SQLSelectEnregistrements(requete, "", "");

			return enregistrements;
		}

		#endregion

		#region Private

		private object getValeurTypee(BRIDATOEnrStructbase_chpparam champ, object valeur)
		{
			// Byte columns are decoded as Windows-1252 text before any metatype check, so a
			// boolean field stored as bytes comes back as a string.
			if (valeur is byte[])
				return Encoding.GetEncoding(1252).GetString((byte[])valeur);
			else if (champ.iMetatype == 3)
				return BRIDATO.Util.BRIDATOChaine.ConvertirEnBooleen(valeur.ToString());
			else
				return valeur.ToString();
		}

		#endregion

		#region Constructeurs

		/// <summary>
		/// Constructeur
		/// </summary>
		public BRIDATOTableChpparam_adresse(BRIDATOBddCnx bddcnx)
			: base(bddcnx)
		{

		}

		internal BRIDATOTableChpparam_adresse(BRIDATOBddCnx bddcnx, bool barchive = false)
			: base(bddcnx, barchive)
		{

		}
		#endregion

		#region Propriétés

		/// <summary>
		/// Obtention du type d'enregistrement de la table
		/// </summary>
		protected override Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrChpparam_adresse);
		}
		#endregion
	}
}
