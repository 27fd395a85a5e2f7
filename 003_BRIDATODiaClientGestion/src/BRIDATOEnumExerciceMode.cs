namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Mode rattachement aux exercices pour les opérations
	/// </summary>
	public enum BRIDATOEnumExerciceMode : int
	{
		/// <summary>
		/// Exercice à saisir obligatoiremenent, plusieurs exercice possible
		/// </summary>
		_EXERCICE_FACULTATIF = 0,
		/// <summary>
		/// Exercice à saisir obligatoiremenent, l'exercice doit etre compris entre la date de début et de fin de l'opération
		/// </summary>
		_EXERCICE_OBLIGATOIRE = 1,
		/// <summary>
		/// Aucun rattachement aux exercices
		/// </summary>
		_EXERCICE_AUCUN = 2
	}
}
