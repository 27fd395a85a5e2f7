/*
 * Only the first member is numbered, so the others count up from it and end at 9 for
 * _Type_Préfacturation. Inserting a member shifts every later value.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumCabinetType
    {
        _Type_Facture_Avoir = 1,
        _Type_Facture_echeance,
        _Type_Temps,
        _Type_Temps_Planning,
        _Type_Ecriture,
        _Type_Ecriture_echeance,
        _Type_Bordereau,
        _Type_Bordereau_echeance,
        _Type_Préfacturation,

    }
}
