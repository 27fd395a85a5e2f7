using System;

using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Signature efectuée sur un document pdf avec l'application DiaAppSqlSign. Cette table permet de différencié des signatures pour un même documemt pdf.
	/// </summary>
	[BRIDATOAttributTableBdd("DAA_SIGNATURE"/*sTableName*/, false/*bHisto*/, true)]
	public class BRIDATOEnrDaa_signature : BRIDATOEnr
	{
		/// <summary>
		/// The table attribute's third argument is true here, while the other tables pass false.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("DAA_SIG_ID", true/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1317/*idProprietaireDuDaa_signature */, 0/*iLongueurMax*/)]
		private long private_idId = 0;  //Clé
		/// <summary>
		/// Several rows may share one DAA_ID. This is how several signatures on the same PDF are
		/// kept apart.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("DAA_ID", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1317, 0)]
		private long private_idDaa = 0;  //id de signature (lien avec partage_dossier_mail)
		[BRIDATOAttributRubriqueBdd("COL_CODE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1317, 10)]
		private string private_sCol = "";  //Code collaborateur ayant signé électroniquement
		[BRIDATOAttributRubriqueBdd("DAA_SIG_I_TYPE_FOURNISSEUR", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1317, 0)]
		private int private_iTypeFournisseur = 0;  //Type du fournisseur de signature.
		[BRIDATOAttributRubriqueBdd("DAA_SIG_I_TYPE_TRANSACTION", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1317, 0)]
		private int private_iTypeTransaction = 0;  //Type de la transanction (opaque au serveur dépend de  type fournisseur)
		/// <summary>
		/// This text comes from the provider and is cut to 100 characters.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("DAA_SIG_TRANSACTION_ID", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1317, 100)]
		private string private_sTransactionId = "";  //Numéro de la demande de signature chez le foutnisseur.
		[BRIDATOAttributRubriqueBdd("DAA_SIG_I_ORDRE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1317, 0)]
		private int private_iOrdre = 0;

		/// <summary>
		/// Constructeur.
		/// </summary>
		public BRIDATOEnrDaa_signature() : base()
		{         
		}

		/// <summary>
		/// Accès à la type de la classe BRIDATOTable correpondante à l'énregistrement. Cette classe doit dhériter de BRIDATOTable.
		/// </summary>
		/// <returns>typeof</returns>
		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableDaa_signature);
		}

        /// <summary>
		/// Retourne l'id.
		/// </summary>
		/// <returns>le code</returns>
		public override string ToString()
		{
			// Returns the key. It returns "0" while the row is unsaved.
			return private_idId.ToString();
		}

		public long idId
		{
			get { return private_idId; }
			set
			{
				if (value != private_idId)
				{
					private_idId = value;
					AjouteHistoriqueModification("private_idId");
				}
			}
		}

		public long idDaa
		{
			get { return private_idDaa; }
			set
			{
				if (value != private_idDaa)
				{
					private_idDaa = value;
					AjouteHistoriqueModification("private_idDaa");
				}
			}
		}

 

		public string sCol
		{
			get { return private_sCol; }
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sCol)
				{
					// The collaborator code is limited to 10 characters, matching COL_CODE.
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
						value = value.Substring(0, 10);
					private_sCol = value;
					AjouteHistoriqueModification("private_sCol");
				}
			}
		}



		/// <summary>
		/// Type du fournisseur de signature.
		/// </summary>
		public int iTypeFournisseur
		{
			get { return private_iTypeFournisseur; }
			set
			{
				if (value != private_iTypeFournisseur)
				{
					private_iTypeFournisseur = value;
					AjouteHistoriqueModification("private_iTypeFournisseur");
				}
			}
		}

		/// <summary>
		/// Type de la transanction (opaque au serveur dépend de  type fournisseur)
		/// </summary>
		public int iTypeTransaction
		{
			get { return private_iTypeTransaction; }
			set
			{
				// Stored as an opaque int. Its meaning depends on iTypeFournisseur, and no check
				// links the two.
				if (value != private_iTypeTransaction)
				{
					private_iTypeTransaction = value;
					AjouteHistoriqueModification("private_iTypeTransaction");
				}
			}
		}

		/// <summary>
		/// Numéro de la demande de signature chez le foutnisseur.
		/// </summary>
		public string sTransactionId
		{
			get { return private_sTransactionId; }
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sTransactionId)
				{
					// A provider id longer than 100 characters is cut, which could make it differ
					// from the provider's own value.
					if (!string.IsNullOrEmpty(value) && value.Length > 100)
						value = value.Substring(0, 100);
					private_sTransactionId = value;
					AjouteHistoriqueModification("private_sTransactionId");
				}
			}
		}

		public int iOrdre
		{
			get { return private_iOrdre; }
			set
			{
				// No range check is made. Equal values add no history entry.
				if (value != private_iOrdre)
				{
					private_iOrdre = value;
					AjouteHistoriqueModification("private_iOrdre");
				}
			}
		}
	}
}
