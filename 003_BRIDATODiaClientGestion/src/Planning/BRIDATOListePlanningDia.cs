/*
 * Builds a planning list from a stored list record. The first field's text is read either as XML
 * holding collaborators, sort order, tasks and display settings, or, when the raw component value
 * is 11, as JSON from the web planning. The XML steps share ListeXml and create
 * ConfigurationCollaborateur on demand. Their order matters, because the sort step writes to
 * ConfigurationCollaborateur even when the sort string is empty and relies on the code step having
 * created it. ExporterJson serializes the finished object.
 */
using BRIDATO.DiaClient.Gestion.Planning.Liste_Windev;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace BRIDATO.DiaClient.Gestion.Planning
{
    public class BRIDATOListePlanningDia
    {
		#region Propriétés
		private XDocument ListeXml { get; }
		/// <summary>
		/// Identifiant unique de la liste
		/// </summary>
		public Int64 Identifiant { get; set; }
		public String Nom { get; set; }
		public BRIDATOListeConfigurationCollaborateursPlanningDia ConfigurationCollaborateur { get; set; }
		public BRIDATOListeConfigurationPlanningDia Configuration { get; set; }
		public BRIDATOListeConfigurationTachesPlanningDia ConfigurationTaches { get; set; }
		public BRIDATOEnumListesComposant TypeComposant { get; set; }
		public bool Defaut { get; set; }
		#endregion
		#region Constructeurs
		public BRIDATOListePlanningDia()
		{
			
		}
		public BRIDATOListePlanningDia(BRIDATOEnrListe liste)
		{
			// Only the first field carries the content. A missing or empty value leaves every
			// property at its default.
			string xmlString = liste.champs?.FirstOrDefault()?.sValeur;
			if (String.IsNullOrEmpty(xmlString))
				return;

			BRIDATOEnumListesComposant? typeComposant = new BRIDATOEnumListesComposant?();
			// A component value outside the enum makes the constructor return here, so
			// TypeComposant keeps its default.
			if (Enum.IsDefined(typeof(BRIDATOEnumListesComposant), liste.iComposant))
			{
				typeComposant = (BRIDATOEnumListesComposant)liste.iComposant;
			}
			if (!typeComposant.HasValue)
				return;
			this.TypeComposant = typeComposant.Value;

			switch (typeComposant)
			{
				case BRIDATOEnumListesComposant._LST_CP_PLANNING:
					// XDocument.Parse throws on malformed XML.
					this.ListeXml = XDocument.Parse(xmlString);
					if (this.ListeXml != null)
					{
						this.DeserialiserListeCode();
						this.DeserialiserListeTypeTri();
						this.DeserialiserTaches();
						this.DeserialiserConfiguration();
						// Identifiant, Nom and Defaut are set only on this XML path, not for the
						// JSON form.
						this.Identifiant = liste.idId;
						this.Nom = liste.sNom;
						this.Defaut = liste.bDefaut;
					}
					break;
			}
			
			// This check uses the raw value, not the switch. It is reached only when 11 is a
			// defined enum member, because undefined values returned earlier.
			if(liste.iComposant == 11)
			{
				DeserialiserListeWeb(xmlString);
			}
		}
		#endregion
		private void DeserialiserListeWeb(string json)
		{
			// Configuration receives only the period and the first day. A null tabCollab leaves
			// Collaborateurs null.
			BRIDATOListePlanningWeb listePlanningWeb = JsonConvert.DeserializeObject<BRIDATOListePlanningWeb>(json);
			this.Configuration = new BRIDATOListeConfigurationPlanningDia(listePlanningWeb);
			if (this.ConfigurationCollaborateur == null)
			{
				this.ConfigurationCollaborateur = new BRIDATOListeConfigurationCollaborateursPlanningDia();
			}
			this.ConfigurationCollaborateur.Collaborateurs = listePlanningWeb.Collaborateurs?.Select(T => new BRIDATOListeCollaborateurPlanningDia(T))?.ToList();
		}
		/// <summary>
		/// Dézérialiser la liste du XML pour les collaborateurs
		/// </summary>
		private void DeserialiserListeCode()
		{
			// A missing LISTE_CODE element throws. Its text is itself an XML document. It is
			// turned into bytes with the system default encoding and read back as UTF-8 before
			// parsing.
			string xmlListeCode = this.ListeXml.Root.Element("LISTE_CODE").Value.Trim();
			byte[] bytes = Encoding.Default.GetBytes(xmlListeCode);
			XDocument xDocument = XDocument.Parse(Encoding.UTF8.GetString(bytes));
			if(this.ConfigurationCollaborateur == null)
			{
				this.ConfigurationCollaborateur = new BRIDATOListeConfigurationCollaborateursPlanningDia();
			}
			// Each clstCollaborateurSélectionné element, at any depth of the nested document,
			// becomes one collaborator.
			this.ConfigurationCollaborateur.Collaborateurs = xDocument.Descendants("clstCollaborateurSélectionné")?.Select(T => new BRIDATOListeCollaborateurPlanningDia(T))?.ToList();
		}
		/// <summary>
		/// Dézérialiser le type de tri du XML et alimenter la propriété TypesTri
		/// </summary>
		private void DeserialiserListeTypeTri()
		{
			string valTri = this.ListeXml.Root.Element("LISTE_TYPE_TRI").Value.Trim();
			Dictionary<string, string> dicoTri = new Dictionary<string, string>();
			if (!String.IsNullOrEmpty(valTri))
			{
				if(this.ConfigurationCollaborateur == null)
				{
					this.ConfigurationCollaborateur = new BRIDATOListeConfigurationCollaborateursPlanningDia();
				}
				// Segments are separated by ';'. Any hyphen marks a descending sort, and Trim
				// removes only leading and trailing hyphens. For example, "NOM;-SERVICE" gives NOM
				// → Croissant and SERVICE → Décroissant. A repeated name makes Add throw.
				string[] tris = valTri.ToString().Split(';');
				foreach (string tri in tris)
				{
					string sensDeTri = (tri.Contains("-") ? "Décroissant" : "Croissant");
					string typeDeTri = tri.Trim('-');
					dicoTri.Add(typeDeTri, sensDeTri);
				}
			}
			this.ConfigurationCollaborateur.TypesTri = dicoTri;
		}
		/// <summary>
		/// Dézérialiser les tâches qui seront visibles dans le planning
		/// </summary>
		private void DeserialiserTaches()
		{
			var racine = this.ListeXml.Root.Element("RACINE");
			this.ConfigurationTaches = new BRIDATOListeConfigurationTachesPlanningDia();
			int valLag = 1;

			int typePredefiniIndex;
			// CBX_TYPE is one-based, so "3" gives index 2. Int32.Parse throws on a missing or
			// non-numeric value. The TryParse on the result always succeeds.
			if (Int32.TryParse((Int32.Parse(racine.Element("CBX_TYPE")?.Value.Trim()) - valLag).ToString(), out typePredefiniIndex))
			{
				// An index outside the enum leaves TypeTachePredefini null.
				if (Enum.IsDefined(typeof(BRIDATOEnumPlanningTypeTache), typePredefiniIndex))
				{
					this.ConfigurationTaches.TypeTachePredefini = (BRIDATOEnumPlanningTypeTache)typePredefiniIndex;
				}
			}
			// Each TBL_TACHE row under RACINE becomes one task code with its checkbox state.
			this.ConfigurationTaches.Taches = racine.Descendants("TBL_TACHE")?.Select(T => new BRIDATOListeTachePlanningDia(T))?.ToList();
		}
		/// <summary>
		/// Dézérialiser les éléments de configuration de la liste
		/// </summary>
		private void DeserialiserConfiguration()
		{
			this.Configuration = new BRIDATOListeConfigurationPlanningDia(this.ListeXml);
		}
		public String ExporterJson()
		{
			// Json.NET writes only public properties, so the private ListeXml is skipped. The
			// DateDebutPeriode and DateFinPeriode getters run here and fix the dates relative to
			// today.
			return JsonConvert.SerializeObject(this);
		}
	}
}
