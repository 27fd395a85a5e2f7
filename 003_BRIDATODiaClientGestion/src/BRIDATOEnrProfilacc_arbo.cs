/*
 * Holds one row of PROFILACC_ARBO and also serves as a node in a tree of such rows. sCodeParent
 * stores the parent's code as a column value, while parent, fils and the private dictionary hold
 * object links, which BRIDATOTableProfilacc_arbo fills through AjouterFils. The string setters
 * normalise, truncate and record changes the same way as in BRIDATOEnrPrestation. The tree links
 * and Actif are plain members and record nothing.
 */
using System;
using BRIDATO.SQL;
using System.Collections.Generic;
using BRIDATO.Util;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
	[BRIDATOAttributTableBdd("PROFILACC_ARBO")]
	public class BRIDATOEnrProfilacc_arbo : BRIDATOEnr
	{
		#region Déclaration des clés externes


		#endregion

		#region Déclaration des rubriques

		[BRIDATOAttributRubriqueBdd("PROFILACC_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,1,10)]
		private string private_sCode = "";
		[BRIDATOAttributRubriqueBdd("PROFILACC_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,1,50)]
		private string private_sLibelle = "";
		[BRIDATOAttributRubriqueBdd("PROFILACC_CODE_PARENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,1,10)]
		private string private_sCodeParent = "";
		/// <summary>
		/// Keyed by child code so each code is added once; fils is rebuilt from its values after
		/// every change, so readers of fils get an array copy.
		/// </summary>
		private Dictionary<string, BRIDATOEnrProfilacc_arbo> private_fils = null;
		public BRIDATOEnrProfilacc_arbo[] fils = null;

		#endregion

		#region Fonctions sur une instance

		public BRIDATOEnrProfilacc_arbo()
		{
		}

		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableProfilacc_arbo);
		}

		public override string ToString()
		{
			return private_sCode.ToString();
		}

		#endregion
		#region Getter/setter

		public string sCode
		{
			get
			{
				return private_sCode;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sCode)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						value = value.Substring(0, 10);
					}
					private_sCode = value;
					AjouteHistoriqueModification(nameof(private_sCode));
				}
			}
		}
		public string sLibelle
		{
			get
			{
				return private_sLibelle;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sLibelle)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 50)
					{
						value = value.Substring(0, 50);
					}
					private_sLibelle = value;
					AjouteHistoriqueModification(nameof(private_sLibelle));
				}
			}
		}
		public string sCodeParent
		{
			get
			{
				return private_sCodeParent;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sCodeParent)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						value = value.Substring(0, 10);
					}
					private_sCodeParent = value;
					AjouteHistoriqueModification(nameof(private_sCodeParent));
				}
			}
		}
		public BRIDATOEnrProfilacc_arbo parent { get; set; }
		public bool Actif { get; set; } = false;

		#endregion


		/// <summary>
		/// Throws BRIDATOException when the child's sCodeParent is empty. Existing children are
		/// kept; a child whose code is already present is skipped, and its parent is left
		/// unchanged.
		/// </summary>
		internal void ajouteFils(BRIDATOEnrProfilacc_arbo filsAAjouter)
		{
			if (filsAAjouter.sCodeParent == "")
			{
				throw new BRIDATOException("le parent du fils ajouté ne correspond pas.");
			}
			if (private_fils == null)
			{
				private_fils = new Dictionary<string, BRIDATOEnrProfilacc_arbo>();
			}
			if (!private_fils.ContainsKey(filsAAjouter.sCode))
			{
				filsAAjouter.parent = this;
				private_fils.Add(filsAAjouter.sCode, filsAAjouter);
			}
			// Rebuilt after each call, even when the child was skipped.
			fils = private_fils.Values.ToArray();
		}

		/// <summary>
		/// Replaces earlier children instead of adding to them. When codes repeat, the first one in
		/// array order wins. A null array throws in foreach.
		/// </summary>
		internal void AjouterFils(BRIDATOEnrProfilacc_arbo[] filsAAjouter)
		{
			private_fils = new Dictionary<string, BRIDATOEnrProfilacc_arbo>();
			foreach (BRIDATOEnrProfilacc_arbo fils in filsAAjouter)
			{
				if (!private_fils.ContainsKey(fils.sCode))
				{
					fils.parent = this;
					private_fils.Add(fils.sCode, fils);
				}
			}
			fils = private_fils.Values.ToArray();
		}
	}
}
