using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using BRIDATO.DiaClient.Gestion.IA.Enum;

namespace BRIDATO.DiaClient.Gestion.IA.Modele;

/// <summary>
/// Current plan as returned by the service, with a start date.
/// </summary>
public class ForfaitIA : ForfaitIABase
{
    /// <summary>
    /// Indique que le forfait est le forfait par défaut (gratuit) du moteur d'IA.
    /// </summary>
    [JsonIgnore] public bool EstForfaitDefaut { get; set; } = false;

    /// <summary>
    /// Date de prise d'effet du forfait IA
    /// </summary>
    [JsonPropertyName("date_prise_effet")]
    public DateTime? DatePriseEffet { get; set; } = DateTime.UtcNow;
}

public class ForfaitIABase
{
    /// <summary>
    /// Type du forfait IA souscrit par le collaborateur.
    /// </summary>
    [JsonPropertyName("forfait")]
    public int  Forfait { get; set; }
    /// <summary>
    /// Moteur d'IA associé au forfait souscrit par le collaborateur.
    /// </summary>
    [JsonPropertyName("moteur")]
    public BRIDATOEnumMoteurIA MoteurIA { get; set; }
}

/// <summary>
/// The plan together with its history and any pending change.
/// </summary>
public class ForfaitIAEtendu : ForfaitIA
{
    /// <summary>
    /// Historique complet des ForfaitIA passés du collaborateur.
    /// </summary>
    [JsonPropertyName("historique")]
    public List<ForfaitIA> HistoriqueForfait { get; set; }
    /// <summary>
    /// ForfaitIA planifié pour remplacer le forfait actuel à la fin de sa période,s'il y en a un.
    /// </summary>
    [JsonPropertyName("changement_forfait")]
    public ForfaitIA ChangementForfaitIA { get; set; }
    
    public ForfaitIAEtendu() { }
    /// <summary>
    /// Copies only the plan and engine. The start date keeps its creation default and the history
    /// stays null.
    /// </summary>
    public ForfaitIAEtendu(ForfaitIABase b)
    {
        Forfait    = b.Forfait;
        MoteurIA   = b.MoteurIA;
        ChangementForfaitIA = null;
    }
}
