
/*
 * Single member FRANCE at 5, so the default value 0 has no name.
 */
namespace BRIDATO.DiaClient.Gestion
{
	public enum BRIDATOEnumTerminologieLangue
	{
		FRANCE = 5,
	}
}
