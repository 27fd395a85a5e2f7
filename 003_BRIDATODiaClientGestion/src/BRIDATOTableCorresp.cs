using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.DiaClient.Gestion.Attribut;

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Table CORRESP
	/// </summary>
	[BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
	internal class BRIDATOTableCorresp : BRIDATOTable<BRIDATOEnrCorresp>
	{
		#region Public
		
		/// <summary>
		/// Récupère le correspondant pour l'id spécifié. 
		/// </summary>
		/// <param name="id">Identifiant du correspondant</param>
		public BRIDATOEnrCorresp RecupererCorrespondant(long id)
		{
			SQLSelectEnregistrementsAvecSecurite("COR_ID=" + id, "", "");
			if (enregistrements.Count() <= 0)
				return null;

			return enregistrements[0];
		}
		
		/// <summary>
		/// Récupère une liste de correspondants en fonction des critères définis dans le filtre.
		/// </summary>
		/// <param name="filtre">Critères du filtre pour récupérer les correspondants</param>
		public BRIDATOEnrCorresp[] RecupererCorrespondants(BRIDATOFiltreCorresp filtre)
		{
			if (filtre == null)
				return null;

			SQLSelectEnregistrementsAvecSecurite(filtre.ToSqlQuery(cnx), "", "");
			return enregistrements;
		}

		/// <summary>
		/// Méthode qui permet de faire une demande de sauvegarde (création/modif) sur une table (retourne idice dans enr premier)
		/// </summary>
		/// <param name="enrCorrespondant">Le correspondant</param>
		public BRIDATOEnrCorresp SauvegarderCorrespondant(BRIDATOEnrCorresp enrCorrespondant)
		{
			// The name is required; a null record throws NullReferenceException here rather than
			// the business exception.
			if (String.IsNullOrEmpty(enrCorrespondant.sNom))
				throw new BRIDATOException("Veuillez renseigner un nom pour le correspondant");

			if (!String.IsNullOrEmpty(enrCorrespondant.sCode))
			{
				long codeAsValue;
				// A purely numeric code is refused, so codes can never be confused with numeric
				// ids.
				if (long.TryParse(enrCorrespondant.sCode, out codeAsValue))
					throw new BRIDATOException("Le code du correspondant doit être de type alphabétique ou alphanumérique");

				var code = RecupererCorrespondants(new BRIDATOFiltreCorresp { code = enrCorrespondant.sCode });
				if (code != null && code.Length > 0)
				{
					// The code must be unique: one match is allowed only when it is this same
					// record, which lets an existing record be saved again.
					if (code.Length > 1 || code.First().idId != enrCorrespondant.idId)
						throw new BRIDATOException("Un correspondant ayant ce code existe déjà. Il faut que le code soit unique");
				}
			}

			return SauvegardeEnregistrement(enrCorrespondant);
		}

		/// <summary>
		/// Permet de récupérer la photo d'un correspondant depuis des données en base de données.
		/// </summary>
		/// <returns>Retourne en retour un booléen retournant si oui un non on a accès au fichier de sortie</returns>
		public bool RecupererPhoto(BRIDATOEnrCorresp correspondant, FileInfo fichierSortie)
		{
			// Le fichier existe déjà et est à jour
			if (fichierSortie.Exists &&
				fichierSortie.CreationTime > BRIDATODate.DateChaineVersDateTime(correspondant.dhDateheureModif, BRIDATODate.Format.YYYYMMDDHHMMSS))
				return true;

			// Suppression de l'ancien fichier
			if (fichierSortie.Exists)
				fichierSortie.Delete();

			// Téléchargement du nouveau fichier
			if (getBlobToFileDecrypDezip(correspondant.idId, "COR_BLOB_IMAGE", fichierSortie))
			{
				// Refresh is needed because FileInfo caches Exists; without it the state from
				// before the download would be returned.
				fichierSortie.Refresh();

				// vérification si le blob est exploitable (cela peut-être pas le cas car la photo est vide, ou qu'il a eu une erreur de décompression par ex.)
				return fichierSortie.Exists;
			}

			return false;
		}

		/// <summary>
		/// Permet de récupérer plusieurs photos et données des correspondants en base de données, pour affichage local.<br></br><br></br>
		/// Cette méthode utilise un regroupement de requêtes pour récupérer plusieurs photos en batch (moins lent que le faire un à un)
		/// </summary>
		/// <param name="clesFichiers">Dictionnaire avec comme clés les identifiants des adresses, comme valeur la FileInfo de sortie locale où est stocké la photo</param>
		/// <returns>Retourne un dictionnaire avec les mêmes entrées/clés que le paramètre d'entrée, comme valeur la FileInfo de sortie. Si un fichier n'a pas pu être récupéré (non exploitable/blob est vide), c'est null qui est en valeur</returns>
		public Dictionary<long, FileInfo> RecupererPhotos(Dictionary<long, FileInfo> clesFichiers)
		{
			if (clesFichiers.Count == 0)
				return new Dictionary<long, FileInfo>();

			BRIDATOChaineSQL chaine = new BRIDATOChaineSQL(cnx);
			// An empty key set returns an empty result above; a null condition is replaced
			// by "".
			SQLSelectEnregistrements(chaine.construitConditionIn(clesFichiers.Keys.ToArray(), "COR_ID") ?? "", "", "");

			Dictionary<long, FileInfo> fichiersRetour = new Dictionary<long, FileInfo>();

			// Information multiples
			Dictionary<object, FileInfo> infosMultiples = new Dictionary<object, FileInfo>();
			foreach (BRIDATOEnrCorresp corresp in enregistrements)
			{
				long id = Convert.ToInt64(corresp.idId);
				// The lookup throws KeyNotFoundException if a selected record id is not among the
				// keys.
				fichiersRetour.Add(id, clesFichiers[id]);
				// Only photos whose local file is older than the record are fetched; records
				// without a date keep their current file. Ids missing from the database are absent
				// from the result rather than mapped to null.
				if (!String.IsNullOrEmpty(corresp.dhDateheureModif) && clesFichiers[id].CreationTime < BRIDATODate.DateChaineVersDateTime(corresp.dhDateheureModif, BRIDATODate.Format.YYYYMMDDHHMMSS))
					infosMultiples.Add(corresp.idId, clesFichiers[id]);
			}

			RecupererBlobsVersFichiers(infosMultiples, "COR_BLOB_IMAGE", true);

            return fichiersRetour;
		}

		#endregion

		#region Constructeurs

		/// <summary>
		/// Constructeur
		/// </summary>
		public BRIDATOTableCorresp(BRIDATOBddCnx bddcnx)
			: base(bddcnx)
		{

		}

		internal BRIDATOTableCorresp(BRIDATOBddCnx bddcnx, bool barchive = false)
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
			return typeof(BRIDATOEnrCorresp);
		}

		/// <summary>
		/// Propriété renvoyant les liens entre le correspondant et les critères lui étant associés.
		/// Si aucun critère n'est défini, ce tableau sera vide.
		/// </summary>
		public BRIDATOEnrCritcor[] critcors
        {
			get
			{
				return getArrayTableLie("critcors").Cast<BRIDATOEnrCritcor>().ToArray();
			}
		}

		/// <summary>
		/// Propriété renvoyant les titres associés au correspondant.
		/// Si aucun titre n'a été défini, ce tableau sera vide.
		/// </summary>
		public BRIDATOEnrTitre[] titres
        {
			get
			{
				return getArrayTableLie("titres").Cast<BRIDATOEnrTitre>().ToArray();
			}
		}

		#endregion
	}
}
