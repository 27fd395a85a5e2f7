namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumCabinetTypeErreurIntervalleDate
    {
        /// <summary>
        /// Types 1 and 2 are numbered explicitly; _Type_4 takes 4 implicitly.
        /// </summary>
        _Type_1 = 1, //pas de facture dans l'intervalle
        _Type_2 = 2, //Facture hors intervalle
        _Type_3 = 3, //Se met automatiquement dans intervalle
        _Type_4 //Se met automatiquement hors intervalle

    }
}
