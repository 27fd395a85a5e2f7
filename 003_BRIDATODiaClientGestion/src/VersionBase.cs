/*
 * Holds the base version number as a compile-time constant.
 */
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	public class VersionBase
    {
		#region Constantes Publiques 
		public const int CurrentVersion = 1327;
		#endregion
	}

}
