using System;

using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Masquage des compteurs.
	/// </summary>
	[BRIDATOAttributTableBdd("COMPTEUR_MASQUE"/*sTableName*/, false/*bHisto*/, false)]
	public class BRIDATOEnrCompteur_masque : BRIDATOEnr
	{
		/// <summary>
		/// Only this column is flagged auto-increment, so its value is expected to come from the
		/// database on insert. Its last argument is 0 because numeric columns have no length limit.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("CPTMSK_ID", true/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1/*idProprietaireDuMasquage */, 0/*iLongueurMax*/)]
		private long private_idId = 0;

		[BRIDATOAttributRubriqueBdd("MSK_ID", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1, 0)]
		private long private_idMsk = 0;

		[BRIDATOAttributRubriqueBdd("CPTMSK_I_VALEUR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1, 0)]
		private long private_idValeur = 0;
		/// <summary>
		/// The last argument, 50, is the same length the sCle setter cuts text to. Keep the two
		/// values equal.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("CPTMSK_CLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1, 50)]
		private string private_sCle = "";

		/// <summary>
		/// Constructeur.
		/// </summary>
		public BRIDATOEnrCompteur_masque() : base()
		{         
		}

		/// <summary>
		/// Accès à la type de la classe BRIDATOTable correpondante à l'énregistrement. Cette classe doit dhériter de BRIDATOTable.
		/// </summary>
		/// <returns>typeof</returns>
		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableCompteur_masque);
		}

        /// <summary>
		/// Retourne l'id.
		/// </summary>
		/// <returns>le code</returns>
		public override string ToString()
		{
			// Returns the numeric key as text, for example "42". While the record is unsaved it
			// returns "0".
			return private_idId.ToString();
		}

		public long idId
		{
			get { return private_idId; }
			set
			{
				// Assigning the current value records nothing in the history. Only real changes
				// call AjouteHistoriqueModification.
				if (value != private_idId)
				{
					private_idId = value;
					// The history entry uses the field name, not the property name. Renaming the
					// field changes what is recorded.
					AjouteHistoriqueModification("private_idId");
				}
			}
		}


		/// <summary>
		/// Id de la table Msk à masquer
		/// </summary>
		public long idMsk
		{
			get { return private_idMsk; }
			set
			{
				if (value != private_idMsk)
				{
					private_idMsk = value;
					AjouteHistoriqueModification("private_idMsk");
				}
			}
		}

		
		/// <summary>
		/// Clé dans la table Msk à masquer, si nécessaire sinon vide.
		/// </summary>
		public string sCle
		{
			get { return private_sCle; }
			set
			{
				// Null and empty both become "", so the field is never null and ToString-style
				// callers need no null check.
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sCle)
				{
					// Cutting happens after the comparison. A 60-character value is stored as its
					// first 50 characters and always counts as a change.
					if (!string.IsNullOrEmpty(value) && value.Length > 50)
						value = value.Substring(0, 50);
					private_sCle = value;
					AjouteHistoriqueModification("private_sCle");
				}
			}
		}

		/// <summary>
		/// Valeur masque
		/// </summary>
		public long idValeur
		{
			get { return private_idValeur; }
			set
			{
				if (value != private_idValeur)
				{
					private_idValeur = value;
					AjouteHistoriqueModification("private_idValeur");
				}
			}
		}
		
	}
}
