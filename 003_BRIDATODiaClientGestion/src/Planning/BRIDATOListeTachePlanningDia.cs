/*
 * Reads one task row: the code from COL_CODE and visibility from COL_COCHE through
 * BRIDATOChaine.ConvertirEnBooleen. A missing element passes null.
 */
using BRIDATO.Util;
using System;
using System.Xml.Linq;

namespace BRIDATO.DiaClient.Gestion.Planning
{
	public class BRIDATOListeTachePlanningDia
	{
		#region Propriétés
		public String Code { get; set; }
		public Boolean Visible { get; set; }
		#endregion

		#region Constructeurs
		public BRIDATOListeTachePlanningDia()
		{
		}
		public BRIDATOListeTachePlanningDia(XElement element)
		{
			this.Code = element.Element("COL_CODE")?.Value;
			this.Visible = BRIDATOChaine.ConvertirEnBooleen(element.Element("COL_COCHE")?.Value);
		}
		#endregion
	}
}
