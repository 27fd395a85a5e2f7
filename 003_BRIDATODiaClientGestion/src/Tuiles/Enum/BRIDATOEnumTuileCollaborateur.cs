/*
 * Numbers the collaborator tiles from 1 to 4, each with a Description attribute giving its French
 * display label.
 */
using System;
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.Tuiles.Enum
{
    public enum BRIDATOEnumTuileCollaborateur : int
    {
        [Description("Agenda du collaborateur")]
        Agenda = 1,
        [Description("Planning des collaborateurs")]
        Planning = 2,
        [Description("Saisie des temps collaborateurs")]
        Temps = 3,
        [Description("Mon accès personnalisé")]
        Bureau = 4,
    }
}
