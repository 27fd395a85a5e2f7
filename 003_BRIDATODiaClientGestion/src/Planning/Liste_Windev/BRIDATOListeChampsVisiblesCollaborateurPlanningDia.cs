/*
 * The base class assigns elements by property order. Service therefore takes the first element,
 * filled from INT_COLLAB_SERVICE, and Fonction takes the second, from INT_COLLAB_FONCTION.
 */
using System.Xml.Linq;

namespace BRIDATO.DiaClient.Gestion.Planning.Liste_Windev
{
	public class BRIDATOListeChampsVisiblesCollaborateurPlanningDia : BRIDATOListeChampsVisiblesDia
	{
		public bool Service { get; set; }
		public bool Fonction { get; set; }

		#region Constructeurs
		public BRIDATOListeChampsVisiblesCollaborateurPlanningDia() : base() { }
		public BRIDATOListeChampsVisiblesCollaborateurPlanningDia(XElement[] elements) : base(elements) { }
		#endregion
	}
}
