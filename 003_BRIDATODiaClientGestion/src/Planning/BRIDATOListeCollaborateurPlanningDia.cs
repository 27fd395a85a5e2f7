using BRIDATO.Util;
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace BRIDATO.DiaClient.Gestion.Planning
{
	/// <summary>
	/// One collaborator, service or function shown in the planning, built from the web JSON or from
	/// the XML, then completed by ActualiserCollaborateur.
	/// </summary>
	public class BRIDATOListeCollaborateurPlanningDia
	{
		#region Propriétés
		/// <summary>
		/// Collaborateur sorti
		/// </summary>
		public bool Sorti { get; set; }
		/// <summary>
		/// Code du collaborateur
		/// </summary>
		public string CodeCollaborateur { get; set; }
		/// <summary>
		/// Code de la fonction
		/// </summary>
		public string CodeFonction { get; set; }
		/// <summary>
		/// Libellé de la fonction
		/// </summary>
		public string LibelleFonction { get; set; }
		/// <summary>
		/// Code du service
		/// </summary>
		public string CodeService { get; set; }
		/// <summary>
		/// Libellé du service
		/// </summary>
		public string LibelleService { get; set; }
		/// <summary>
		/// Code de la société
		/// </summary>
		public string CodeSociete { get; set; }
		/// <summary>
		/// Libellé de la société
		/// </summary>
		public string LibelleSociete { get; set; }
		/// <summary>
		/// Type du collaborateur (Collaborateur / Service / Fonction)
		/// </summary>
		public BRIDATOEnumListePlanning.type? Type { get; set; }
		/// <summary>
		/// Type du collaborateur dans le planning
		/// </summary>
		public BRIDATOEnumPresenceCollaborateur? TypePresence { get; set; }
		/// <summary>
		/// Critère de tri pour le planning
		/// </summary>
		public string CritereDeTri { get; set; }
		/// <summary>
		/// Nom et prenom du collaborateur
		/// </summary>
		public string NomPrenom { get; set; }
		#endregion

		#region Constructeurs
		public BRIDATOListeCollaborateurPlanningDia()
		{
		}
		/// <summary>
		/// Only codes and the Sorti flag are copied here; the labels and NomPrenom stay null until
		/// ActualiserCollaborateur runs.
		/// </summary>
		public BRIDATOListeCollaborateurPlanningDia(BRIDATOListeCollaborateurPlanningWeb collaborateur)
		{
			this.CodeCollaborateur = collaborateur.Code;
			this.Sorti = collaborateur.Sorti;
			this.CodeSociete = collaborateur.CodeCabinet;
			this.CodeFonction = collaborateur.Fonction;
			this.CodeService = collaborateur.CodeService;
		}
		/// <summary>
		/// A missing child element leaves its property null; iType and iTypePrésence are read as
		/// Int16, so text that is not a number throws.
		/// </summary>
		public BRIDATOListeCollaborateurPlanningDia(XElement element)
		{
			this.CodeCollaborateur = element.Element("sCodeCollaborateur")?.Value;
			this.CodeFonction = element.Element("sCodeFonction")?.Value;
			this.CodeService = element.Element("sCodeService")?.Value;
			this.CodeSociete = element.Element("sCodeSociété")?.Value;
			string typeValeur = element.Element("iType")?.Value;
			if (!String.IsNullOrEmpty(typeValeur))
			{
				int valeur = Convert.ToInt16(typeValeur);
				// The cast does not check that the number is a defined enum value.
				this.Type = (BRIDATOEnumListePlanning.type)valeur;
			}
			string typePresenceValeur = element.Element("iTypePrésence")?.Value;
			if (!String.IsNullOrEmpty(typePresenceValeur))
			{
				int valeur = Convert.ToInt16(typePresenceValeur);
				this.TypePresence = (BRIDATOEnumPresenceCollaborateur)valeur;
			}
		}
		#endregion

		/// <summary>
		/// Does nothing when the record is null; when enrService is null, LibelleService keeps its
		/// earlier value.
		/// </summary>
		public void ActualiserCollaborateur(BRIDATOEnrCollab enrCollaborateur, BRIDATOEnrService enrService = null)
		{
			if (enrCollaborateur == null)
				return;

			CodeFonction = enrCollaborateur.oFonction?.sCode;
			LibelleFonction = enrCollaborateur.oFonction?.sLibelle;
			CodeService = enrCollaborateur.sServCode;
			this.Sorti = enrCollaborateur.isSorti();
			CodeSociete = enrCollaborateur.oSociete.sCode;
			LibelleSociete = enrCollaborateur.oSociete.getLibelle();
			if (enrService != null)
			{
				LibelleService = enrService.sLibelle;
			}

			// NomPrenom is the name, then a space and the first name; for example "DUPONT" and
			// "Jean" give "DUPONT Jean", and a first name alone gives " Jean" with a leading
			// space.
			StringBuilder sbNomPrenom = new StringBuilder();
			if (!String.IsNullOrEmpty(enrCollaborateur.sNom))
			{
				sbNomPrenom.Append(enrCollaborateur.sNom);
			}
			if (!String.IsNullOrEmpty(enrCollaborateur.sPrenom))
			{
				sbNomPrenom.AppendFormat(" {0}", enrCollaborateur.sPrenom);
			}
			NomPrenom = sbNomPrenom.ToString();
		}
	}
}
