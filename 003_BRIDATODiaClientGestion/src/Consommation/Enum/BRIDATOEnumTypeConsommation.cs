/*
 * Lists consumption types, each labelled by a Description and grouped under a forfait key; both
 * members share the FORFAIT_IA grouping.
 */
using System.ComponentModel;
using BRIDATO.DiaClient.Gestion.Consommation.Attribut;

namespace BRIDATO.DiaClient.Gestion.Consommation.Enum
{
    public enum BRIDATOEnumTypeConsommation
    {
        [Description("Analyse de dossier")]
        [BRIDATOAttributGroupementForfait("FORFAIT_IA")]
        Assistant = 1,

        [Description("Découpage des factures")]
        [BRIDATOAttributGroupementForfait("FORFAIT_IA")]
        DecoupageFactures = 2,
    }
}
