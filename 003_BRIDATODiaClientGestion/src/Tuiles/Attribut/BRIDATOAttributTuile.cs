/*
 * Declares the metadata attribute and the tile enum BRIDATOEnumTuile whose members carry it. Each
 * tile gets a display text, a web option, a security function and a security button stored as
 * ints, a tile group and a parent option. Five constructor overloads let each member pass only the
 * arguments it needs. The shorter overloads fill the rest with BRIDATOEnumSecuriteBtn.AUCUN,
 * BRIDATOEnumSecuriteFct.AUCUN, BRIDATOEnumTuileGroupe.AutresAcces and
 * BRIDATOEnumeratedOptionWeb.Null. Every value is set once in a constructor and exposed through
 * get-only properties.
 */
using System;
using BRIDATO.DiaClient.Gestion.Securite;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using BRIDATO.DiaClient.Gestion.Tuiles.Enum;
using BRIDATO.DiaClient.Gestion.Tuiles.Attribut;

namespace BRIDATO.DiaClient.Gestion.Tuiles.Attribut
{
	/// <summary>
	/// Placed only on the members of BRIDATOEnumTuile, once per member, and not inherited.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
	public sealed class BRIDATOAttributTuile : Attribute
	{

		/// <summary>
		/// Full form, and the only overload that accepts a parent option; leaving it out gives
		/// BRIDATOEnumeratedOptionWeb.Null. IDEPOT, IGED and IDOSSIER pass five arguments and land
		/// here, so their OptionParent is Null.
		/// </summary>
		public BRIDATOAttributTuile(string sTuileDescription
									, BRIDATOEnumOptionWeb enOption
									, BRIDATOEnumSecuriteFct enSecuriteFonction
									, BRIDATOEnumSecuriteBtn enSecuriteBouton
									, BRIDATOEnumTuileGroupe enTuileGroupe
									, BRIDATOEnumeratedOptionWeb enOptionParent = BRIDATOEnumeratedOptionWeb.Null
			)
		{
			Description = sTuileDescription;
			EnumOption = enOption;
			// Convert.ToInt32 stores the enum's underlying numeric value, so SecuriteFonction and
			// SecuriteBouton are plain ints and code that reads them compares numbers, not enum
			// members.
			SecuriteFonction = Convert.ToInt32(enSecuriteFonction);
			SecuriteBouton = Convert.ToInt32(enSecuriteBouton);
			TuileGroupe = enTuileGroupe;
			OptionParent = enOptionParent;
		}

		/// <summary>
		/// Chosen by members that give a tile group but no button, such as ICOMPTE or IPAIE. The
		/// button falls back to the numeric value of BRIDATOEnumSecuriteBtn.AUCUN.
		/// </summary>
		public BRIDATOAttributTuile(string sTuileDescription
									, BRIDATOEnumOptionWeb enOption
									, BRIDATOEnumSecuriteFct enSecuriteFonction
									, BRIDATOEnumTuileGroupe enTuileGroupe
			)
		{
			Description = sTuileDescription;
			EnumOption = enOption;
			SecuriteFonction = Convert.ToInt32(enSecuriteFonction);
			SecuriteBouton = Convert.ToInt32(BRIDATOEnumSecuriteBtn.AUCUN);
			TuileGroupe = enTuileGroupe;
			OptionParent = BRIDATOEnumeratedOptionWeb.Null;
		}

		/// <summary>
		/// Takes four arguments with a button and no group, as IPLANNING, ITEMPS and IAGENDA do, so
		/// their TuileGroupe becomes AutresAcces. The compiler tells this overload from the
		/// previous one only by the type of the fourth argument.
		/// </summary>
		public BRIDATOAttributTuile(string sTuileDescription
							, BRIDATOEnumOptionWeb enOption
							, BRIDATOEnumSecuriteFct enSecuriteFonction
							, BRIDATOEnumSecuriteBtn enSecuriteBouton
			)
		{
			Description = sTuileDescription;
			EnumOption = enOption;
			SecuriteFonction = Convert.ToInt32(enSecuriteFonction);
			SecuriteBouton = Convert.ToInt32(enSecuriteBouton);
			TuileGroupe = BRIDATOEnumTuileGroupe.AutresAcces;
			OptionParent = BRIDATOEnumeratedOptionWeb.Null;
		}

		/// <summary>
		/// Used by ISALARIE, ISTATS and DEMATCOLLECT, which get button AUCUN and group AutresAcces.
		/// </summary>
		public BRIDATOAttributTuile(string sTuileDescription
							, BRIDATOEnumOptionWeb enOption
							, BRIDATOEnumSecuriteFct enSecuriteFonction
			)
		{
			Description = sTuileDescription;
			EnumOption = enOption;
			SecuriteFonction = Convert.ToInt32(enSecuriteFonction);
			SecuriteBouton = Convert.ToInt32(BRIDATOEnumSecuriteBtn.AUCUN);
			TuileGroupe = BRIDATOEnumTuileGroupe.AutresAcces;
			OptionParent = BRIDATOEnumeratedOptionWeb.Null;
		}

		/// <summary>
		/// Minimal form for members that give only a text and an option; both security values
		/// become the numeric value of their AUCUN members.
		/// </summary>
		public BRIDATOAttributTuile(string sTuileDescription
							, BRIDATOEnumOptionWeb enOption
			)
		{
			Description = sTuileDescription;
			EnumOption = enOption;
			SecuriteFonction = Convert.ToInt32(BRIDATOEnumSecuriteFct.AUCUN);
			SecuriteBouton = Convert.ToInt32(BRIDATOEnumSecuriteBtn.AUCUN);
			TuileGroupe = BRIDATOEnumTuileGroupe.AutresAcces;
			OptionParent = BRIDATOEnumeratedOptionWeb.Null;
		}

		public string Description { get; }

		public BRIDATOEnumOptionWeb EnumOption { get; }

		/// <summary>
		/// Holds the int form of a BRIDATOEnumSecuriteFct; cast it back to that enum to compare
		/// with its members.
		/// </summary>
		public int SecuriteFonction { get; }

		public int SecuriteBouton { get; }

		public BRIDATOEnumTuileGroupe TuileGroupe { get; }

		/// <summary>
		/// Stays BRIDATOEnumeratedOptionWeb.Null unless the first constructor receives an explicit
		/// parent, and no member of BRIDATOEnumTuile passes one.
		/// </summary>
		public BRIDATOEnumeratedOptionWeb OptionParent { get; }
	}
}

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Values 0 to 21 are fixed explicitly; each tile carries its metadata through
	/// BRIDATOAttributTuile.
	/// </summary>
	public enum BRIDATOEnumTuile
	{
		/// <summary>
		/// Five arguments, so the first constructor applies and BTN_PANIERE is stored as the int
		/// SecuriteBouton.
		/// </summary>
		[BRIDATOAttributTuile("Dépôt de pièces et de documents", BRIDATOEnumOptionWeb._OPTION_IDEPOT, BRIDATOEnumSecuriteFct.ISUITE_BTN_IDEPOT, BRIDATOEnumSecuriteBtn.BTN_PANIERE, BRIDATOEnumTuileGroupe.GrcGed)]
		IDEPOT = 0,
		[BRIDATOAttributTuile("Consultation et extraction de documents", BRIDATOEnumOptionWeb._OPTION_IGED, BRIDATOEnumSecuriteFct.ISUITE_BTN_IGEDEXPERT, BRIDATOEnumSecuriteBtn.BTN_GED, BRIDATOEnumTuileGroupe.GrcGed)]
		IGED = 1,
		[BRIDATOAttributTuile("CA, charges, encours, trésorerie", BRIDATOEnumOptionWeb._OPTION_ICOMPTE, BRIDATOEnumSecuriteFct.ISUITE_BTN_ICOMPTE, BRIDATOEnumTuileGroupe.Comptabilite)]
		ICOMPTE = 2,
		[BRIDATOAttributTuile("Ajout d'utilisateurs, définition des droits", BRIDATOEnumOptionWeb._OPTION_IADMIN, BRIDATOEnumSecuriteFct.ISUITE_BTN_IADMIN, BRIDATOEnumTuileGroupe.AutresAcces)]
		IADMIN = 3,
		[BRIDATOAttributTuile("Planning des collaborateurs", BRIDATOEnumOptionWeb.OPTION_IPLANNING, BRIDATOEnumSecuriteFct.ISUITE_BTN_IPLANNING, BRIDATOEnumSecuriteBtn.BTN_PLANNING)]
		IPLANNING = 4,
		[BRIDATOAttributTuile("Saisie des temps collaborateurs", BRIDATOEnumOptionWeb.OPTION_ITEMPS, BRIDATOEnumSecuriteFct.ISUITE_BTN_ITEMPS, BRIDATOEnumSecuriteBtn.BTN_TEMPS_COLLAB)]
		ITEMPS = 5,
		/// <summary>
		/// Shares the security function and button of IPLANNING, so the same rights gate both tiles
		/// while the web option differs.
		/// </summary>
		[BRIDATOAttributTuile("Agenda du collaborateur", BRIDATOEnumOptionWeb.OPTION_IAGENDA, BRIDATOEnumSecuriteFct.ISUITE_BTN_IPLANNING, BRIDATOEnumSecuriteBtn.BTN_PLANNING)]
		IAGENDA = 6,
		[BRIDATOAttributTuile("Dossiers salariés, saisie des éléments variables, planning et tableaux de suivi", BRIDATOEnumOptionWeb._OPTION_IPREPAIE_PLUS_DE_50, BRIDATOEnumSecuriteFct.ISUITE_BTN_IPAIE, BRIDATOEnumTuileGroupe.Paie)]
		IPAIE = 7,
		[BRIDATOAttributTuile("Mon expert en gestion", BRIDATOEnumOptionWeb._OPTION_MEG_PORTAIL_ISUITE, BRIDATOEnumSecuriteFct.ISUITE_BTN_MEG, BRIDATOEnumTuileGroupe.AccesClient)]
		MEG = 8,
		/// <summary>
		/// Three arguments with no button and no group, so TuileGroupe defaults to AutresAcces.
		/// </summary>
		[BRIDATOAttributTuile("Mon espace employé", BRIDATOEnumOptionWeb._OPTION_ISALARIE, BRIDATOEnumSecuriteFct.ISUITE_BTN_ISALARIE)]
		ISALARIE = 9,
		[BRIDATOAttributTuile("Votre comptabilité en ligne", BRIDATOEnumOptionWeb._OPTION_COMPTA_PERFORMANCEPLUS, BRIDATOEnumSecuriteFct.ISUITE_BTN_COMPTA_WEB, BRIDATOEnumTuileGroupe.Comptabilite)]
		ICOMPTABILITE = 10,
		[BRIDATOAttributTuile("Affectation des relevés bancaires", BRIDATOEnumOptionWeb._OPTION_IBANQUE, BRIDATOEnumSecuriteFct.ISUITE_BTN_IBANQ, BRIDATOEnumTuileGroupe.Comptabilite)]
		IBANQUE = 11,
		[BRIDATOAttributTuile("Informations sur le dossier", BRIDATOEnumOptionWeb._OPTION_IDOSSIER, BRIDATOEnumSecuriteFct.ISUITE_BTN_IDOSSIER, BRIDATOEnumSecuriteBtn.BTN_ADRESSE, BRIDATOEnumTuileGroupe.GestionInterne)]
		IDOSSIER = 12,
		[BRIDATOAttributTuile("Votre paie en ligne", BRIDATOEnumOptionWeb._OPTION_ACDPAIE_EXPERT, BRIDATOEnumSecuriteFct.ISUITE_BTN_ACDPAIE, BRIDATOEnumTuileGroupe.BRIDATOPaie)]
		ACDPAIE = 13,
		[BRIDATOAttributTuile("Statistiques de l'utilisation d'iSuiteExpert", BRIDATOEnumOptionWeb._OPTION_ISTATS, BRIDATOEnumSecuriteFct.ISUITE_BTN_ISTATS)]
		ISTATS = 14,
		[BRIDATOAttributTuile("Gestion des collecteurs", BRIDATOEnumOptionWeb._OPTION_DEMATCOLLECT, BRIDATOEnumSecuriteFct.ISUITE_BTN_ICOLLECTE)]
		DEMATCOLLECT = 15,
		/// <summary>
		/// Passes AutresAcces explicitly, which is also the default group, so dropping the argument
		/// would not change this tile's metadata.
		/// </summary>
		[BRIDATOAttributTuile("Tableaux de bord intéractifs", BRIDATOEnumOptionWeb._OPTION_WAIBI_DASHBOARD, BRIDATOEnumSecuriteFct.ISUITE_BTN_WAIBI, BRIDATOEnumTuileGroupe.AutresAcces)]
		WAIBI = 16,
		[BRIDATOAttributTuile("Suivi de factures", BRIDATOEnumOptionWeb._OPTION_IFACTURE, BRIDATOEnumSecuriteFct.ISUITE_BTN_IFACTURE, BRIDATOEnumTuileGroupe.Comptabilite)]
		IFACTURE = 17,
		/// <summary>
		/// Only text and option are given, so the minimal constructor sets both security values to
		/// AUCUN; the next two members follow the same pattern.
		/// </summary>
		[BRIDATOAttributTuile("Qonto", BRIDATOEnumOptionWeb._OPTION_QONTO)]
		QONTO = 18,
		[BRIDATOAttributTuile("Investissements immobiliers", BRIDATOEnumOptionWeb._OPTION_MANERTY)]
		MANERTY = 19,
		[BRIDATOAttributTuile("Facturez simplement", BRIDATOEnumOptionWeb._OPTION_TS_FACTURE_PREMIUM)]
		TSFACTURE = 20,
        /// <summary>
        /// Four-argument form with a group, so the button falls back to AUCUN, as for ICOMPTE.
        /// </summary>
        [BRIDATOAttributTuile("Description tuile CHIFT", BRIDATOEnumOptionWeb._OPTION_CHIFT, BRIDATOEnumSecuriteFct.ISUITE_BTN_CHIFT, BRIDATOEnumTuileGroupe.AutresAcces)]
        CHIFT = 21
	}
}
