/*
 * Maps DROITFCT_RUBRIQUE rows, each giving a security level for one table and column pair under a
 * profile code. The table class answers which level applies to the current connection's
 * collaborator. recupSecuriteRubrique first calls initialiseSecurite, which rebuilds a
 * per-instance cache whenever the collaborator code differs from the cached one. The rebuild calls
 * getLimitationsCollaborateur on a fresh table instance, loading the rows of every profile of that
 * collaborator, and turns each row into a RubriqueSecurite. Lookups read only the cached list and
 * fall back to Aucune.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.SQL;
using BRIDATO.DiaClient.Gestion.Securite;

namespace BRIDATO.DiaClient.Gestion
{
	internal class BRIDATOTableDroitfct_rubrique : BRIDATOTable<BRIDATOEnrDroitfct_rubrique>
	{
		public BRIDATOTableDroitfct_rubrique(BRIDATOBddCnx bddcnx) : base(bddcnx)
		{
		}

		internal BRIDATOTableDroitfct_rubrique(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{
		}

		protected override System.Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrDroitfct_rubrique);
		}

		/// <summary>
		/// Cache of BRIDATOSecuriteRubrique entries for the code held in collabEncours. It is null
		/// until the first rebuild and belongs to this table instance only.
		/// </summary>
		List<BRIDATOSecuriteRubrique> limitationsrubriqueCollabEnCours;
		/// <summary>
		/// Starts null, so the first call from a collaborator connection with a non-null code
		/// triggers a rebuild.
		/// </summary>
		string collabEncours;
		/// <summary>
		/// The parameter shadows the collabEncours field and is used only to fetch the profiles.
		/// </summary>
		internal BRIDATOEnrDroitfct_rubrique[] getLimitationsCollaborateur(string collabEncours)
		{
			BRIDATOEnrProfilfct_arbo[] t = ((IACDConnexionDia)cnx).Securite.RecupererProfilsDuCollaborateur(collabEncours);
			// No profile means no query: an empty array is returned at once.
			if (t.Length == 0)
			{
				return new BRIDATOEnrDroitfct_rubrique[0];
			}
			// Selects rows whose PROFILFCT_CODE is among the profile codes, then returns
			// enregistrements as read right after that select.
			SQLSelectEnregistrements(outilSQL.construitConditionIn(t.Select(T => T.sCode), "PROFILFCT_CODE"));
			return enregistrements;
		}

		internal BRIDATOEnumSecuriteRubrique recupSecuriteRubrique(BRIDATOSecuriteRubrique myRub)
		{
			initialiseSecurite();
			try
			{
				// When several rows share a table and column, First returns the earliest entry in
				// cache order. With no match it throws InvalidOperationException, and with a null
				// cache the query throws ArgumentNullException. Both are caught below, so the
				// result becomes Aucune.
				return
					(from T in this.limitationsrubriqueCollabEnCours
					 where (T.Table == myRub.Table && T.Rubrique == myRub.Rubrique)
					 select T.Securite).First();
			}
			catch
			{ }
			return BRIDATOEnumSecuriteRubrique.Aucune;
		}

		private void initialiseSecurite()
		{
			IACDConnexionDia cnxEncours = (IACDConnexionDia)cnx;
			// Nothing is rebuilt for a connection that is not a collaborator, or whose
			// collaborator code matches the cached one; the previous list stays as it was.
			if (cnxEncours.estUnCollaborateur && cnxEncours.collabEnCours.sCode != collabEncours)
			{
				collabEncours = cnxEncours.collabEnCours.sCode;
				limitationsrubriqueCollabEnCours = null;
				if (limitationsrubriqueCollabEnCours == null)
				{
					// The query runs on a separate table instance, tab, not on this one.
					BRIDATOTableDroitfct_rubrique tab = new BRIDATOTableDroitfct_rubrique(cnx);
					BRIDATOEnrDroitfct_rubrique[] limitations = tab.getLimitationsCollaborateur(collabEncours);
					limitationsrubriqueCollabEnCours = new List<BRIDATOSecuriteRubrique>();
					foreach (var limit in limitations)
					{
						// The cast accepts any int, including values that match no named member of
						// the enum.
						BRIDATOEnumSecuriteRubrique mySecurite = (BRIDATOEnumSecuriteRubrique)limit.iSec;
						BRIDATOSecuriteRubrique secu = new RubriqueSecurite(limit.sTable, limit.sRubrique, mySecurite);
						limitationsrubriqueCollabEnCours.Add(secu);
					}
				}
			}
		}

	}


	[BRIDATOAttributTableBdd("DROITFCT_RUBRIQUE")]
	public class BRIDATOEnrDroitfct_rubrique : BRIDATOEnr
	{

		[BRIDATOAttributRubriqueBdd("DTRUB_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 7, 0)]
		private long private_idId;


		/// <summary>
		/// Security level, cast to BRIDATOEnumSecuriteRubrique when the cache is built.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("DTRUB_I_SEC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 7)]
		private int private_iSec;


		[BRIDATOAttributRubriqueBdd("DTRUB_TABLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 7, 100)]
		private string private_sTable = "";


		[BRIDATOAttributRubriqueBdd("DTRUB_RUBRIQUE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 7, 100)]
		private string private_sRubrique = "";


		/// <summary>
		/// This is the column that getLimitationsCollaborateur filters on with the collaborator's
		/// profile codes.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("PROFILFCT_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 7, 10)]
		private string private_sProfilfct = "";

		public BRIDATOEnrDroitfct_rubrique()
			: base()
		{
		}

		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableDroitfct_rubrique);
		}

		public override string ToString()
		{
			return private_idId.ToString();
		}

		public long idId
		{
			get
			{
				return this.private_idId;
			}
			set
			{
				if (value != this.private_idId)
				{
					this.private_idId = value;
					this.AjouteHistoriqueModification("private_idId");
				}
			}
		}

		public string sTable
		{
			get
			{
				return this.private_sTable;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}

				if (value != this.private_sTable)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						value = value.Substring(0, 100);

					}
					this.private_sTable = value;
					this.AjouteHistoriqueModification("private_sTable");
				}
			}
		}

		public string sRubrique
		{
			get
			{
				return this.private_sRubrique;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}

				if (value != this.private_sRubrique)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						value = value.Substring(0, 100);

					}
					this.private_sRubrique = value;
					this.AjouteHistoriqueModification("private_sRubrique");
				}
			}
		}

		public int iSec
		{
			get
			{
				return this.private_iSec;
			}
			set
			{
				if (value != this.private_iSec)
				{
					this.private_iSec = value;
					this.AjouteHistoriqueModification("private_iSec");
				}
			}
		}

		public string sProfilfct
		{
			get
			{
				return this.private_sProfilfct;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}

				if (value != this.private_sProfilfct)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						value = value.Substring(0, 10);

					}
					this.private_sProfilfct = value;
					this.AjouteHistoriqueModification("private_sProfilfct");
				}
			}
		}

	}
}
