using System;

namespace BRIDATO.DiaClient.Gestion.Dossier.InfoPlus.Enum
{
    /// <summary>
    /// Members are implicitly numbered from 0 in declaration order, so the order must match the ids
    /// in the METATYPE table.
    /// </summary>
    public enum BRIDATOEnumMetatype //Table MAINCOM.METATYPE
    {
        Aucun,				// Pas de metatype
        ChampSaisie,		// Tous les champs de saisie
        ChampSaisieMultiligne,	// Champs de saisie multi-lignes
        Interrupteur,		// Interrupteurs (checkbox)
        Liste,				// Listes (ListBoxHab)
        Dossier,			// Numéro de dossier
        CorrespondantInterne,	// Correspondant interne
        CorrespondantExterne,	// Correspondant externe
        RegimeFiscal,		    // Régime fiscal
        Collaborateur,		// Equipe du cabinet
        ChampsSaisieCalcule, 	// Champs de saisie avec montant calculé en automatique
        Exercice,   // Exercice comptable
        WebExe
    }
}
