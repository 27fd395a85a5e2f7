using BRIDATO.Util;
using System;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace BRIDATO.DiaClient.Gestion.Planning
{
	/// <summary>
	/// Définit la liste de paramètres du planning des tâches
	/// </summary>
	public class BRIDATOListeChampsVisiblesAgendaDia : BRIDATOListeChampsVisiblesDia
	{
		/// <summary>
		/// Type de tâches
		/// </summary>
		public bool TypeDeTache { get; set; }
		/// <summary>
		/// Objet de la tâche
		/// </summary>		
		public bool Objet { get; set; }
		/// <summary>
		/// Code Catégorie d'appel
		/// </summary>
		public bool Categorie { get; set; }
		/// <summary>
		/// Sujet de l'appel
		/// </summary>
		public bool DetailTache { get; set; }
		/// <summary>
		/// Nom de l'entreprise
		/// </summary>
		public bool Entreprise { get; set; }
		/// <summary>
		/// Adresse de l'entreprise 1ère ligne
		/// </summary>
		public bool Adresse { get; set; }
		/// <summary>
		/// Ville de l'entreprise
		/// </summary>
		public bool Ville { get; set; }
		/// <summary>
		/// Téléphone de l'entreprise
		/// </summary>
		public bool Telephone { get; set; }
		/// <summary>
		/// Lieu
		/// </summary>
		public bool Lieu { get; set; }
		/// <summary>
		/// Etat de la tâche
		/// </summary>
		public bool Confirme { get; set; }
		/// <summary>
		/// Correspondant de l'entreprise contactée
		/// </summary>
		public bool Correspondant { get; set; }

		#region Constructeurs
		/// <summary>
		/// Inherits the positional mapping: the INT_CHOIX1 elements fill TypeDeTache, Objet,
		/// Categorie and so on, in the order declared above.
		/// </summary>
		public BRIDATOListeChampsVisiblesAgendaDia() : base() { }
		/// <summary>
		/// Adding, removing or reordering a property here moves which XML checkbox each field
		/// reads, because the base class matches by position.
		/// </summary>
		public BRIDATOListeChampsVisiblesAgendaDia(XElement[] elements) : base(elements) { }
		#endregion
	}
}
