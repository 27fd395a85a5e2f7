using BRIDATO.Util;
using System.Reflection;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace BRIDATO.DiaClient.Gestion.Planning
{
	/// <summary>
	/// Définit la liste de champs visibles du planning des tâches
	/// </summary>
	public class BRIDATOListeChampsVisiblesDia
	{
		#region Constructeurs
		public BRIDATOListeChampsVisiblesDia()
		{
		}
		public BRIDATOListeChampsVisiblesDia(XElement[] elements)
		{
			if (elements != null && elements.Length != 0)
			{
				AssignerElements(elements);
			}
		}
		#endregion

		/// <summary>
		/// Assigne les éléments du tableau aux champs visibles
		/// </summary>
		/// <param name="elements">The elements.</param>
		private void AssignerElements(XElement[] elements)
		{
			// Properties come back in declaration order, and property i takes the value of element
			// i, so the XML element order must match the order the properties are declared in.
			PropertyInfo[] properties = this.GetType().GetProperties();
			for (int i = 0; i < properties.Length; i++)
			{
				bool? visible = BRIDATOChaine.ConvertirEnBooleen(elements[i]?.Element("VALEUR")?.Value);
				// The result of ConvertirEnBooleen is a nullable bool written into bool properties
				// through reflection.
				properties[i].SetValue(this, visible);
			}
		}
	}
}
