using System;
using System.ComponentModel;
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.DiaClient.Gestion.Connexion.Attributs;
using BRIDATO.DiaClient.Gestion.Tuiles.Enum;

namespace BRIDATO.DiaClient.Gestion.Connexion.Enum
{
    /// <summary>
    /// Values up to 0x00080000 are single bits, one per bit from 1 to 20. From 1000000 onward the
    /// values are plain sequential numbers, so they must not be combined with bitwise operations.
    /// </summary>
    public enum BRIDATOEnumOption
    {
        /// <summary>
        /// GED
        /// </summary>
        [Description("Ged")]
        _Option_GED = 0x00000001,

        /// <summary>
        /// Messagerie Ged
        /// </summary>
        [Description("Messagerie Azur")]
        _Option_MESSAGERIE = 0x00000002,

        /// <summary>
        /// Planning
        /// </summary>
        [Description("Planning")]
        _Option_PLANNING = 0x00000004,

        /// <summary>
        /// Evenement
        /// </summary>
        [Description("Évènement")]
        _Option_EVENEMENT = 0x00000008,

        /// <summary>
        /// Info plus
        /// </summary>
        [Description("Info+")]
        _Option_INFOPLUS = 0x00000010,

        /// <summary>
        /// Gestion Interne
        /// </summary>
        [Description("Gestion Interne")]
        _Option_GI = 0x00000020,

        /// <summary>
        /// Génération de Site Web
        /// </summary>
        [Description("Génération site web")]
        _Option_GEDWEB = 0x00000040,

        /// <summary>
        /// Compta AUx
        /// </summary>
        [Description("Compta aux")]
        _Option_COMPTA_AUX = 0x00000080,

        /// <summary>
        /// Publipostage
        /// </summary>
        [Description("Publipostage")]
        _Option_PUBLIPOSTAGE = 0x00000100,

        /// <summary>
        /// Option Charge
        /// </summary>
        [Description("Charge")]
        _Option_CHARGES = 0x00000200,

        /// <summary>
        /// Fusion
        /// </summary>
        [Description("Fusion")]
        _Option_FUSION = 0x00000400,

        /// <summary>
        /// Panière
        /// </summary>
        [Description("Panière")]
        _Option_PANIERE = 0x00000800,

        /// <summary>
        /// Email dans Outlook
        /// </summary>
        [Description("Email Outlook")]
        _Option_MAILOLOOK = 0x00001000,

        /// <summary>
        /// Synchroniser les années dans Outlook
        /// </summary>
        [Description("Synchronisation Outlook")]
        _Option_SYNCHOLOOK = 0x00002000,

        /// <summary>
        /// Bit 15 (0x4000) up to bit 20 (0x80000) are placeholder members with no description. Only
        /// 0x00080000 is shown as the last bit member.
        /// </summary>
        _Option15 = 0x00004000,
        _Option16 = 0x00008000,
        _Option17 = 0x00010000,
        _Option18 = 0x00020000,
        _Option19 = 0x00040000,
        _Option20 = 0x00080000,


        /// <summary>
        /// Option BRIDATOCti.
        /// </summary>
        [Description("Option CTI")]
        _Option_CTI = 1000000,

        /// <summary>
        /// Option GED déloc
        /// </summary>
        [Description("Option GED Delocalise")]
        _Option_GED_DELOC = 1000001,

        /// <summary>
        /// Sequential block, no longer bit flags. 1000002 follows 1000001.
        /// </summary>
        [Description("Option GED Intégration automatique")]
        _OPTION_GED_INTEGRATION_AUTO = 1000002,

        /// <summary>
        /// Option BRIDATOFact
        /// </summary>
        [Description("OCR Facture (ACDFACT)")]
        _OPTION_ACDFACT = 1000003,
        /// <summary>
        /// Utilisateur nomadme illimité
        /// </summary>
        [Description("IGed Illimit")]
        _OPTION_IGED_ILLIMITE = 1000004,

        /// <summary>
        /// Option DiaClient mobile.
        /// </summary>
        [Description("IDiaClient Mobile")]
        _OPTION_IDIACLIENT_MOBILE = 1000005,

        /// <summary>
        /// Description only, no summary. Value 1000006.
        /// </summary>
        [Description("BRIDATOScanStation")]
        _OPTION_SCANSTATION = 1000006,

        /// <summary>
        /// Value 1000007, paired with the client option below.
        /// </summary>
        [Description("Serveur SignExpert")]
        _OPTION_SERVEUR_SIGNEXPERT = 1000007,

        /// <summary>
        /// Value 1000008.
        /// </summary>
        [Description("Client SignExpert")]
        _OPTION_CLIENT_SIGNEXPERT = 1000008,

        /// <summary>
        /// Utilisateur Compte illimité
        /// </summary>
        [Description("iCompte illimité")]
        _OPTION_ICOMPTE_ILLIMITE = 1000009,

        /// <summary>
        /// Utilisateur Compta illimité
        /// </summary>
        [Description("iCompta illimité")]
        _OPTION_ICOMPTA_ILLIMITE = 1000010,

        /// <summary>
        /// Option MyReport (ACC/iAnalyseur)
        /// </summary>
        [Description("Option MyReport")]
        _OPTION_MYREPORT = 1000011,

        /// <summary>
        /// Option TSE
        /// </summary>
        [Description("Option Licence TSE")]
        _OPTION_TSE = 1000012,


        /// <summary>
        /// NBPOSTE SUPP 255
        /// </summary>
        [Description("NBPOSTE SUPP 255")]
        _OPTION_NBPOSTE = 1000013,

        /// <summary>
        /// i-Actualité
        /// </summary>
        [Description("Option i-Actualité")]
        _OPTION_IACTUALITE = 1000014,

        /// <summary>
        /// ABBYY Abbyy+
        /// </summary>
        [Description("Abbyy+")]
        _OPTION_ABBYYPLUS = 1000015,

        /// <summary>
        /// BRIDATO Paie
        /// </summary>
        [Description("Option BRIDATO Paie")]
        _OPTION_ACDPAIE = 1000016,

        /// <summary>
        /// BRIDATO Sign
        /// </summary>
        [Description("Option ZalraLin")]
        _OPTION_ZALRALIN = 1000017,

        /// <summary>
        /// 9999999 stands apart from the sequential 1000000 block.
        /// </summary>
        [Description("iSuiteExpert")]
        _OPTION_SUITEEXPERT = 9999999

    }

    /// <summary>
    /// Web options. Each carries a tile group and, where present, a token cost attribute. Values
    /// are not contiguous: there are gaps at 4, 13 to 15, 22, 25 and 30. Iadmin is -1 and the
    /// invoice tiers run 3601 to 3622.
    /// </summary>
    public enum BRIDATOEnumOptionWeb
    {
        /// <summary>
        /// iAdmin
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.AutresAcces)]
        _OPTION_IADMIN = -1,

        /// <summary>
        /// iDépôt
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.GrcGed)]
        _OPTION_IDEPOT = 1,

        /// <summary>
        /// iGed
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.GrcGed)]
        [BRIDATOAttributOptionWebCoutJeton(2)]
        _OPTION_IGED = 2,

        /// <summary>
        /// iCompte
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        [BRIDATOAttributOptionWebCoutJeton(2)]
        _OPTION_ICOMPTE = 3,

        /// <summary>
        /// iPaie moins de 10 salariés
        /// </summary>
        [Description("< 10 salariés")]
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Paie)]
        [BRIDATOAttributOptionWebCoutJeton(2)]
        _OPTION_IPREPAIE_MOINS_DE_10 = 5,

        /// <summary>
        /// iPaie moins de 50 salariés
        /// </summary>
        [Description("< 50 salariés")]
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Paie)]
        [BRIDATOAttributOptionWebCoutJeton(4)]
        _OPTION_IPREPAIE_MOINS_DE_50 = 6,

        /// <summary>
        /// iPaie plus de 50 salariés
        /// </summary>
        [Description("Salariés illimités")]
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Paie)]
        [BRIDATOAttributOptionWebCoutJeton(8)]
        _OPTION_IPREPAIE_PLUS_DE_50 = 7,

        /// <summary>
        /// MEG portail iSuite
        /// </summary>
        [Description("Via portail i-Suite")]
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.AutresAcces)]
        _OPTION_MEG_PORTAIL_ISUITE = 8,

        /// <summary>
        /// iSalarié
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Paie)]
        _OPTION_ISALARIE = 9,

        /// <summary>
        /// Gestion Aux classic
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        [BRIDATOAttributOptionWebCoutJeton(10)]
        [Description("Classic")]
        _OPTION_COMPTA_CLASSIC = 10,

        /// <summary>
        /// Gestion Aux démat
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        [BRIDATOAttributOptionWebCoutJeton(20)]
        [Description("Evolution")]
        _OPTION_COMPTA_EVOLUTION = 11,

        /// <summary>
        /// Gestion Aux demat + reglements
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        [BRIDATOAttributOptionWebCoutJeton(39)]
        [Description("Performance")]
        _OPTION_COMPTA_PERFORMANCE = 12,

        /// <summary>
        /// Gestion Aux classicplus
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        [BRIDATOAttributOptionWebCoutJeton(14)]
        [Description("Classic+")]
        _OPTION_COMPTA_CLASSICPLUS = 16,

        /// <summary>
        /// Gestion Aux démat
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        [BRIDATOAttributOptionWebCoutJeton(24)]
        [Description("Evolution+")]
        _OPTION_COMPTA_EVOLUTIONPLUS = 17,

        /// <summary>
        /// iAcquisition
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.GrcGed)]
        [BRIDATOAttributOptionWebCoutJeton(1)]
        _OPTION_IACQUISITION = 18,

        /// <summary>
        /// iBanque
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        _OPTION_IBANQUE = 19,

        /// <summary>
        /// iImmo
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        [BRIDATOAttributOptionWebCoutJeton(7)]
        _OPTION_IIMMO_CE = 20,

        /// <summary>
        /// iBanqueExpert
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        [BRIDATOAttributOptionWebCoutJeton(7)]
        _OPTION_IBANQ_CE = 21,

        /// <summary>
        /// iDossier
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.GrcGed)]
        _OPTION_IDOSSIER = 23,

        /// <summary>
        /// Gestion Aux mini
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        [BRIDATOAttributOptionWebCoutJeton(4)]
        [Description("Mini")]
        _OPTION_COMPTA_MINI = 24,

        /// <summary>
        /// iStats
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.AutresAcces)]
        _OPTION_ISTATS = 26,

        /// <summary>
        /// Déma&collect
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.GrcGed)]
        _OPTION_DEMATCOLLECT = 27,

        /// <summary>
        /// i-Suite Dashboard
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.AutresAcces)]
        [Description("Dashboard")]
        _OPTION_WAIBI_DASHBOARD = 28,

        /// <summary>
        /// The payroll tiers below have no token cost attribute, unlike the IPREPAIE tiers, which
        /// cost 2, 4 and 8 tokens.
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Paie)]
        [Description("Basique")]
        _OPTION_ACDPAIE_BASIC = 29,

        /// <summary>
        /// Value 31. The number 30 is skipped.
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Paie)]
        [Description("Performance")]
        _OPTION_ACDPAIE_PERFORMANCE = 31,

        /// <summary>
        /// Value 32, the highest payroll tier shown.
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Paie)]
        [Description("Expert")]
        _OPTION_ACDPAIE_EXPERT = 32,

        /// <summary>
        /// Gestion Aux Performanceplus
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        [Description("Performance+")]
        [BRIDATOAttributOptionWebCoutJeton(69)]
        _OPTION_COMPTA_PERFORMANCEPLUS = 33,

        /// <summary>
        /// MEG portail RCA
        /// </summary>
        [Description("Via portail MEG")]
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.AutresAcces)]
        _OPTION_MEG_PORTAIL_RCA = 34,


        /// <summary>
        /// No description and no token cost.
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.AutresAcces)]
        _OPTION_QONTO = 35,

        // NOTE: à remplacer à terme par _OPTION_IFACTURE_PALIER_01
        /// <summary>
        /// iFacture 0 facture / mois
        /// </summary>
        [BRIDATOAttributPalierFacture(0, 0)]
        [Description("0 facture / mois")]
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        _OPTION_IFACTURE = 36,

        /// <summary>
        /// MANERTY
        /// </summary>
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.AutresAcces)]
        _OPTION_MANERTY = 37,


        /// <summary>
        /// TSFacture Vente
        /// </summary>
        [Description("TS Facture Vente")]
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        [BRIDATOAttributOptionWebCoutJeton(3)]
        _OPTION_TS_FACTURE_VENTE = 38,

        /// <summary>
        /// TSFacture Premium
        /// </summary>
        [Description("TS Facture Premium")]
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.Comptabilite)]
        [BRIDATOAttributOptionWebCoutJeton(10)]
        _OPTION_TS_FACTURE_PREMIUM = 39,

        /// <summary>
        /// Accès au front i-Waibi Essentiel
        /// </summary>
        [Description("Essentiel")]
        [BRIDATOAttributGestionAccesGroupe(BRIDATOEnumTuileGroupe.AutresAcces)]
        [BRIDATOAttributOptionWebCoutJeton(5)]
        _OPTION_WAIBI_ESSENTIEL = 40,

        //NOTE: option service
        [Description("CHIFT")]
        [BRIDATOAttributOptionWebCoutJeton(5)]
        _OPTION_CHIFT = 41,

        /// <summary>
        /// iFacture 20 factures / mois
        /// </summary>
        [Description("20 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(1)]
        [BRIDATOAttributPalierFacture(1, 20)]
        _OPTION_IFACTURE_PALIER_01 = 3601,
        /// <summary>
        /// iFacture 40 factures / mois
        /// </summary>
        [Description("40 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(2)]
        [BRIDATOAttributPalierFacture(21, 40)]
        _OPTION_IFACTURE_PALIER_02 = 3602,
        /// <summary>
        /// iFacture 100 factures / mois
        /// </summary>
        [Description("100 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(4)]
        [BRIDATOAttributPalierFacture(41, 100)]
        _OPTION_IFACTURE_PALIER_03 = 3603,
        /// <summary>
        /// iFacture 200 factures / mois
        /// </summary>
        [Description("200 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(9)]
        [BRIDATOAttributPalierFacture(101, 200)]
        _OPTION_IFACTURE_PALIER_04 = 3604,
        /// <summary>
        /// iFacture 300 factures / mois
        /// </summary>
        [Description("300 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(13)]
        [BRIDATOAttributPalierFacture(201, 300)]
        _OPTION_IFACTURE_PALIER_05 = 3605,
        /// <summary>
        /// iFacture 400 factures / mois
        /// </summary>
        [Description("400 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(17)]
        [BRIDATOAttributPalierFacture(301, 400)]
        _OPTION_IFACTURE_PALIER_06 = 3606,
        /// <summary>
        /// iFacture 500 factures / mois
        /// </summary>
        [Description("500 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(25)]
        [BRIDATOAttributPalierFacture(401, 500)]
        _OPTION_IFACTURE_PALIER_07 = 3607,
        /// <summary>
        /// iFacture 800 factures / mois
        /// </summary>
        [Description("800 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(40)]
        [BRIDATOAttributPalierFacture(501, 800)]
        _OPTION_IFACTURE_PALIER_08 = 3608,
        /// <summary>
        /// iFacture 1200 factures / mois
        /// </summary>
        [Description("1200 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(55)]
        [BRIDATOAttributPalierFacture(801, 1200)]
        _OPTION_IFACTURE_PALIER_09 = 3609,
        /// <summary>
        /// iFacture 1500 factures / mois
        /// </summary>
        [Description("1500 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(75)]
        [BRIDATOAttributPalierFacture(1201, 1500)]
        _OPTION_IFACTURE_PALIER_10 = 3610,
        /// <summary>
        /// iFacture 1800 factures / mois
        /// </summary>
        [Description("1800 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(90)]
        [BRIDATOAttributPalierFacture(1501, 1800)]
        _OPTION_IFACTURE_PALIER_11 = 3611,
        /// <summary>
        /// iFacture 2100 factures / mois
        /// </summary>
        [Description("2100 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(120)]
        [BRIDATOAttributPalierFacture(1801, 2100)]
        _OPTION_IFACTURE_PALIER_12 = 3612,
        /// <summary>
        /// iFacture 2600 factures / mois
        /// </summary>
        [Description("2600 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(150)]
        [BRIDATOAttributPalierFacture(2101, 2600)]
        _OPTION_IFACTURE_PALIER_13 = 3613,
        /// <summary>
        /// iFacture 2900 factures / mois
        /// </summary>
        [Description("2900 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(180)]
        [BRIDATOAttributPalierFacture(2601, 2900)]
        _OPTION_IFACTURE_PALIER_14 = 3614,
        /// <summary>
        /// iFacture 3600 factures / mois
        /// </summary>
        [Description("3600 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(210)]
        [BRIDATOAttributPalierFacture(2901, 3600)]
        _OPTION_IFACTURE_PALIER_15 = 3615,
        /// <summary>
        /// iFacture 4000 factures / mois
        /// </summary>
        [Description("4000 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(240)]
        [BRIDATOAttributPalierFacture(3601, 4000)]
        _OPTION_IFACTURE_PALIER_16 = 3616,
        /// <summary>
        /// iFacture 5000 factures / mois
        /// </summary>
        [Description("5000 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(270)]
        [BRIDATOAttributPalierFacture(4001, 5000)]
        _OPTION_IFACTURE_PALIER_17 = 3617,
        /// <summary>
        /// iFacture 6000 factures / mois
        /// </summary>
        [Description("6000 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(420)]
        [BRIDATOAttributPalierFacture(5001, 6000)]
        _OPTION_IFACTURE_PALIER_18 = 3618,
        /// <summary>
        /// iFacture 7000 factures / mois
        /// </summary>
        [Description("7000 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(490)]
        [BRIDATOAttributPalierFacture(6001, 7000)]
        _OPTION_IFACTURE_PALIER_19 = 3619,
        /// <summary>
        /// iFacture 8000 factures / mois
        /// </summary>
        [Description("8000 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(560)]
        [BRIDATOAttributPalierFacture(7001, 8000)]
        _OPTION_IFACTURE_PALIER_20 = 3620,
        /// <summary>
        /// iFacture 9000 factures / mois
        /// </summary>
        [Description("9000 factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(630)]
        [BRIDATOAttributPalierFacture(8001, 9000)]
        _OPTION_IFACTURE_PALIER_21 = 3621,
        /// <summary>
        /// iFacture 10000 et plus factures / mois
        /// </summary>
        [Description("10000 et plus factures / mois")]
        [BRIDATOAttributOptionWebCoutJeton(700)]
        [BRIDATOAttributPalierFacture(9001, Int32.MaxValue)]
        _OPTION_IFACTURE_PALIER_22 = 3622,

        /// <summary>
        /// Collaborator tiles (i-Planning, i-Temps, agenda) named by BRIDATOEnumTuile. They are not
        /// sold options: like _OPTION_IADMIN they take negative values, above the custom tile range
        /// (below -2000). The values are this project's choice.
        /// </summary>
        OPTION_IPLANNING = -2,
        OPTION_ITEMPS = -3,
        OPTION_IAGENDA = -4,
    }

    /// <summary>
    /// Second-factor channel. Email is 0 and SMS is 1, assigned implicitly.
    /// </summary>
    public enum BRIDATOEnumTypeTOTP
    {
        /// <summary>
        /// Authentification avec l'email
        /// </summary>
        AuthentificationEmail,

        /// <summary>
        /// Authentification avec le sms
        /// </summary>
        AuthentificationSms,
    }
}
