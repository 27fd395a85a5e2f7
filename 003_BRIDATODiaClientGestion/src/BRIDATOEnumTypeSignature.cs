/*
 * Signature and sealing states with implicit values 0 to 15. Only the first member is numbered, so
 * source order fixes every later value and an inserted member shifts all that follow.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypeSignature
    {
        _DOC_NON_SIGNE = 0
        , _DOC_SIGNE
        , _DOC_CERTIFIE
        , _DOC_CONTRESIGNE
        , _DOC_A_SIGNER
        , _DOC_ENCOURS_SIGNATURE
        , _DOC_SIGNATAIRE_REFUSE
        , _DOC_ERREUR_SIGNATURE
        , _DOC_BROUILLON_SIGNATURE
        , _DOC_PREPARATION_SIGNATURE
        , _DOC_ENCOURS_SCELLEMENT
        , _DOC_ERREUR_SCELLEMENT
        , _DOC_BROUILLON_SCELLEMENT 
        , _DOC_PREPARATION_SCELLEMENT 
        , _DOC_A_SCELLER_ULTERIEUREMENT 
        , _DOC_A_SIGNER_ULTERIEUREMENT
    }
}
