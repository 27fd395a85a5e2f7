namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Types de liste
	/// </summary>
	public enum BRIDATOEnumListesType : int
	{
		/// <summary>
		/// Liste privée, les utilisateurs ne voient que leurs propres listes privées au lieu de toutes les listes 
		/// du cabinet, la liste sélectionnée par défaut ne peut plus être modifiée.
		/// </summary>
		_LST_PRIVEE = 1,
		/// <summary>
		/// Liste publique, les autres utilisateurs peuvent voir les listes publiques, 
		/// même créées par d'autres collaborateurs.
		/// </summary>
		_LST_PUBLIQUE = 2
	}
}
