/*
 * Describes how a task recurs for daily, weekly, monthly and yearly periods, plus the weekdays,
 * months, ordinal positions and end types these rules use. Each *Choix enum lists the options for
 * one period. The matching *Valeur enum lists the value slots, named by option number (Une, Deux,
 * Trois). Each slot carries a BRIDATOAttributPeriodiciteType giving the .NET type its value must
 * have. Days, months and ordinals start at 1, so 0 names no member.
 */
using BRIDATO.DiaClient.Gestion.Planning.Attribut;
using System;
using System.Collections.Generic;

namespace BRIDATO.DiaClient.Gestion.Planning
{
    public enum BRIDATOEnumPeriodiciteAnnuelleChoix
    {
        ChaqueXXMois = 1,
        LeXXJourDuMoisTousXXMois = 2,
        NouvelleTacheApresAchevement = 3,
    }

    public enum BRIDATOEnumPeriodiciteAnnuelleValeur
    {
        /// <summary>
        /// Yearly OptionUne slots take a day as int and a month. OptionDeux slots take an ordinal,
        /// a weekday and a month. OptionTrois takes a number of years. For example, "second Tuesday
        /// of March" fills OptionDeuxRecurrence = Deuxieme, OptionDeuxJour = Mardi and
        /// OptionDeuxMois = Mars.
        /// </summary>
        [BRIDATOAttributPeriodiciteType(Type = typeof(int))]
        OptionUneJour = 0,
        [BRIDATOAttributPeriodiciteType(Type = typeof(BRIDATOEnumPeriodiciteMois))]
        OptionUneMois = 1,
        [BRIDATOAttributPeriodiciteType(Type = typeof(BRIDATOEnumPeriodiciteRecurrence))]
        OptionDeuxRecurrence = 2,
        [BRIDATOAttributPeriodiciteType(Type = typeof(BRIDATOEnumPeriodiciteJour))]
        OptionDeuxJour = 3,
        [BRIDATOAttributPeriodiciteType(Type = typeof(BRIDATOEnumPeriodiciteMois))]
        OptionDeuxMois = 4,
        [BRIDATOAttributPeriodiciteType(Type = typeof(int))]
        OptionTroisNombreAnnees = 5
    }

    /// <summary>
    /// Liste des différent choix possibles pour la périodicité hebdomadaire
    /// </summary>
    public enum BRIDATOEnumPeriodiciteHebdomadaireChoix
    {
        ToutesLesXSemaines = 1,
        NouvelleTacheApresAchevement = 2,
    }

    /// <summary>
    /// Liste des valeurs pour les périodes hebdomadaires
    /// </summary>
    public enum BRIDATOEnumPeriodiciteHebdomadaireValeur
    {
        [BRIDATOAttributPeriodiciteType(Type = typeof(int))]
        OptionUneNombreSemaines = 0,
        /// <summary>
        /// This slot holds a dictionary from weekday to bool rather than one day, so a single
        /// weekly rule can mark several days, e.g. Lundi and Jeudi set to true.
        /// </summary>
        [BRIDATOAttributPeriodiciteType(Type = typeof(Dictionary<BRIDATOEnumPeriodiciteJour, bool>))]
        OptionUneJours = 1,
        [BRIDATOAttributPeriodiciteType(Type = typeof(int))]
        OptionDeuxNombreSemaines = 2
    }

    public enum BRIDATOEnumPeriodiciteJour
    {
        /// <summary>
        /// Weekdays run from Lundi = 1 to Dimanche = 7, unlike System.DayOfWeek where Sunday is 0,
        /// so converting between them needs an explicit mapping.
        /// </summary>
        Lundi = 1,
        Mardi = 2,
        Mercredi = 3,
        Jeudi = 4,
        Vendredi = 5,
        Samedi = 6,
        Dimanche = 7,
    }

    public enum BRIDATOEnumPeriodiciteMensuelleChoix
    {
        LeXXTousLesXXMois = 1,
        LeXXJourDuMoisTousXXMois = 2,
        NouvelleTacheApresAchevement = 3,
    }

    public enum BRIDATOEnumPeriodiciteMensuelleValeur
    {
        /// <summary>
        /// This has the same slot layout and types as the yearly values, except that the last slot
        /// counts months instead of years.
        /// </summary>
        [BRIDATOAttributPeriodiciteType(Type = typeof(int))]
        OptionUneJour = 0,
        [BRIDATOAttributPeriodiciteType(Type = typeof(BRIDATOEnumPeriodiciteMois))]
        OptionUneMois = 1,
        [BRIDATOAttributPeriodiciteType(Type = typeof(BRIDATOEnumPeriodiciteRecurrence))]
        OptionDeuxRecurrence = 2,
        [BRIDATOAttributPeriodiciteType(Type = typeof(BRIDATOEnumPeriodiciteJour))]
        OptionDeuxJour = 3,
        [BRIDATOAttributPeriodiciteType(Type = typeof(BRIDATOEnumPeriodiciteMois))]
        OptionDeuxMois = 4,
        [BRIDATOAttributPeriodiciteType(Type = typeof(int))]
        OptionTroisNombreMois = 5
    }

    public enum BRIDATOEnumPeriodiciteMois
    {
        Janvier = 1,
        Fevrier = 2,
        Mars = 3,
        Avril = 4,
        Mai = 5,
        Juin = 6,
        Juillet = 7,
        Aout = 8,
        Septembre = 9,
        Octobre = 10,
        Novembre = 11,
        Decembre = 12,
    }

    /// <summary>
    /// Liste des choix possibles pour la périodicité quotidienne, contient par exemple tous les jours, fonctionne que pour les jours ouvrés ect
    /// </summary>
    public enum BRIDATOEnumPeriodiciteQuotidienneChoix
    {
        TousLesXJours = 1,
        TousLesJoursOuvrables = 2,
        NouvelleTacheApresAchevement = 3,
    }

    public enum BRIDATOEnumPeriodiciteQuotidienneValeur
    {
        /// <summary>
        /// Both daily slots hold an int. There is no OptionDeux slot, so OptionTroisNombreJours
        /// takes value 1.
        /// </summary>
        [BRIDATOAttributPeriodiciteType(Type = typeof(int))]
        OptionUneNombreJours = 0,
        [BRIDATOAttributPeriodiciteType(Type = typeof(int))]
        OptionTroisNombreJours = 1,
    }

    public enum BRIDATOEnumPeriodiciteRecurrence
    {
        Premier = 1,
        Deuxieme = 2,
        Troisieme = 3,
        Quatrieme = 4,
        /// <summary>
        /// Dernier follows Quatrieme with value 5; there is no fifth-occurrence member.
        /// </summary>
        Dernier = 5,
    }

    /// <summary>
    /// Liste des éléments pour la périodicité de la fin
    /// </summary>
    public enum BRIDATOEnumPeriodiciteTypeFin
    {
        Occurence = 1,
        Date = 2,
    }
}
