using BRIDATO.Util;
using System;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace BRIDATO.DiaClient.Gestion.Planning
{
	/// <summary>
	/// Définit la liste de paramètres du planning des tâches
	/// </summary>
	public class BRIDATOListeChampsVisiblesPlanningDia : BRIDATOListeChampsVisiblesDia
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
		/// <summary>
		/// Durée de la tâche
		/// </summary>
		public bool Duree { get; set; }
		/// <summary>
		/// Libellé court de la tâche / Libellé du motif
		/// </summary>
		public bool LibelleCourt { get; set; }
		/// <summary>
		/// Libellé de l'alarme
		/// </summary>
		public bool Alarme { get; set; }

		#region Constructeurs
		/// <summary>
		/// Properties map by position to the INT_CHOIX elements followed by the INT_CHOIX3
		/// elements, so the first checkboxes fill TypeDeTache onward and the last ones fill Duree,
		/// LibelleCourt and Alarme.
		/// </summary>
		public BRIDATOListeChampsVisiblesPlanningDia() : base() { }
		/// <summary>
		/// Adding, removing or reordering a property shifts every later field onto a different
		/// checkbox.
		/// </summary>
		public BRIDATOListeChampsVisiblesPlanningDia(XElement[] elements) : base(elements) { }
		#endregion
	}
}
