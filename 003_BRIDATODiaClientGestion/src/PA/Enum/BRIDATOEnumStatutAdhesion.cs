/*
 * PA membership statuses with explicit, non-consecutive values (0, 4, 6, 7, 8, 11, 12). Each
 * carries a French Description message for display. Values such as 1 to 3, 5, 9 and 10 name no
 * member, so a cast from those numbers yields an unnamed value.
 */
using System;
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.PA.Enum
{
    public enum BRIDATOEnumStatutAdhesion
    {
        [Description("Aucun")]
        Aucun = 0,
        [Description("Adhésion à la PA en attente de retour.")]
        AdhesionEnAttente = 4,
        [Description("PA Active")]
        AdhesionValidee = 6,
        [Description("Adhésion refusée par la PA")]
        AdhesionRejetee = 7,
        [Description("Un problème a été détecté lors du processus d’adhésion. Un nouvel envoi automatique sera réalisé dans les 24h.")]
        AdhesionEnErreur = 8,
        [Description("La demande d'adhésion est en cours de traitement par i-Suite Expert")]
        AdhesionEnTransmission = 11,
        [Description("Adhésion en attente de contact par la PA")]
        AdhesionEnAttenteContactPA = 12
    }
}
