/*
 * Maps the WEB_IDENTITY_VARS table, where each row is a name/value string pair attached to a web
 * identity through WID_ID, and gives its table class helpers to read, add, upsert and delete those
 * pairs. The read helpers run a select and then read the rows the base class leaves in
 * enregistrements, turning them into name-to-value dictionaries. The write helpers build or change
 * row objects and pass the whole batch to SauvegardeEnregistrements, with request logging switched
 * off around the batch. The record class holds one pair and reports each real change of a field
 * through AjouteHistoriqueModification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using BRIDATO.SQL;
namespace BRIDATO.DiaClient.Gestion
{
	#region Class  BRIDATOTableWeb_identity_vars
	/// <summary>
	/// Class de manipulation de la table WEB_IDENTITY_VARS 
	/// Herite de BRIDATOTable
	/// </summary>
	internal class BRIDATOTableWeb_identity_vars : BRIDATOTable<BRIDATOEnrWeb_identity_vars>
	{
		#region constructeur
		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		/// <param name="bddcnx">lien sur la base </param>
		public BRIDATOTableWeb_identity_vars(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
		{
		}
		/// <summary>
		/// Constructeur de la classe avec précision si archive
		/// </summary>
		/// <param name="bddcnx">lien sur la base </param>
		/// <param name="barchive">true si la table est une table archive </param>
		internal BRIDATOTableWeb_identity_vars(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{
		}
		#endregion constructeur

		/// <summary>
		/// Tells the generic base which record type it should build rows into.
		/// </summary>
		protected override Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrWeb_identity_vars);
		}

		#region Accesseur

        public Dictionary<string, string> RecupererVariables(long widId)
        {
            // Fetches every row of one identity, in whatever order the select returns them.
            SQLSelectEnregistrements($"WID_ID={widId}");
            var variables = new Dictionary<string, string>();
            foreach (BRIDATOEnrWeb_identity_vars item in enregistrements)
            {
                // Uses indexer assignment rather than Add, so if a name appears twice the row read
                // last wins instead of throwing.
                variables[item.sNom] = item.sValeur;
            }
            return variables;
        }

        public BRIDATOEnrWeb_identity[] RecupererVariables(BRIDATOEnrWeb_identity[] identites)
        {
            // Runs one IN query over every identity id instead of one select per identity.
            SQLSelectEnregistrements(outilSQL.construitConditionIn(identites.Select(e=>e.idId), "WID_ID"));
            // Groups rows by identity, then by name, and takes each name's value from the last row
            // read, so duplicate names collapse to one entry per identity.
            var map = enregistrements.GroupBy(e => e.idW).ToDictionary(g => g.Key, g => g.GroupBy(v => v.sNom).ToDictionary(h => h.Key, h => h.Last().sValeur));
            foreach (var identite in identites)
            {
                // An identity with no rows gets null, not an empty dictionary, so callers must
                // test Variables for null.
                identite.Variables = map.TryGetValue(identite.idId, out var variables) ? variables : null;
            }
            return identites;
        }


        /// <summary>
        /// Inserts one new row per entry without looking up existing rows, so a name already stored
        /// for this identity is not updated; SauvegarderVariables is the helper that updates in
        /// place.
        /// </summary>
        public void AjouterVariables(Dictionary<string, string> variables, BRIDATOEnrWeb_identity identite)
        {
            desactiveLogRequete();
            var list = new List<BRIDATOEnrWeb_identity_vars>();
            foreach (var item in variables)
            {
                list.Add(new BRIDATOEnrWeb_identity_vars
                {
                    idW = identite.idId,
                    sNom = item.Key,
                    sValeur= item.Value
                });
            }
            SauvegardeEnregistrements(list.ToArray());
            // The identity now holds the caller's dictionary itself, so later changes made through
            // that reference also show through Variables.
            identite.Variables = variables;
            activeLogRequete();
        }
        /// <summary>
        /// Shortcut that wraps a single pair in a dictionary and hands it to SauvegarderVariables.
        /// </summary>
        public void SauvegarderVariable(long widId,string cle, string valeur)
        {
            SauvegarderVariables(widId, new  Dictionary<string, string>(){ {cle, valeur} });
        }

        public void SauvegarderVariables(long widId, Dictionary<string,string> variables)
        {
            desactiveLogRequete();
            try
            {
                SQLSelectEnregistrements($"WID_ID={widId}", "WIDV_NOM");
                // Keeps only the row with the highest idId for each name; older duplicate rows
                // stay out of the list and are left as they are by the save below.
                Dictionary<string, BRIDATOEnrWeb_identity_vars> map = enregistrements.GroupBy(v => v.sNom).ToDictionary(g => g.Key, g => g.OrderByDescending(v => v.idId).First());
                // Starts the batch from every kept row, so unchanged variables are saved again
                // along with the changed ones.
                var liste = map.Values.ToList();
                foreach (var key in variables.Keys)
                {
                    // Example: with stored rows (id 5, a=x) and (id 9, a=y) and input {a=z, b=w},
                    // row 9 becomes z, a new row is added for b, and row 5 keeps x.
                    if (map.TryGetValue(key, out var vars))
                    {
                        vars.sValeur = variables[key];
                    }
                    else
                    {
                        liste.Add(new BRIDATOEnrWeb_identity_vars { idW = widId, sNom = key, sValeur= variables[key] });
                    }
                }
                SauvegardeEnregistrements(liste.ToArray());
            }
            finally
            {
                // Runs in finally, so logging is switched back on even when the select or the save
                // throws.
                activeLogRequete();
            }
        }

        public void SupprimerVariable(long widId, string cle)
        {
            // Removes every row with that name for the identity, duplicates included; the name
            // goes through outilSQL.Quote before it enters the condition.
            DeleteEnregistrements($"WID_ID={widId} AND WIDV_NOM={outilSQL.Quote(cle)}");
        }

        public void EpurerVariables(long[] widId)
        {
            // Deletes all variables of all the listed identities in one statement.
            DeleteEnregistrements(outilSQL.construitConditionIn(widId, "WID_ID"));
        }


        #endregion Accesseur
	}

	#endregion Class  BRIDATOTableWeb_identity_vars
	
	#region Class BRIDATOEnrWeb_identity_vars
	/// <summary>
	///  BRIDATOEnrRepertoire sur la table Web_Identity_vars 
	/// </summary>
	[BRIDATOAttributTableBdd("WEB_IDENTITY_VARS",false,false)]
	public class BRIDATOEnrWeb_identity_vars  : BRIDATOEnr
	{
		/// <summary>
		/// Row id column; ToString returns this value.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("WIDV_ID",true,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,50,0)]
		private long private_idId = 0;
		[BRIDATOAttributRubriqueBdd("WID_ID",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,50,0)]
		private long private_idW = 0; // clé étrangère vers Web_identity id
		[BRIDATOAttributRubriqueBdd("WIDV_NOM",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true, false,50,100)]
		private string private_sNom = "";
		[BRIDATOAttributRubriqueBdd("WIDV_VALEUR",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true, false,50,100)]
		private string private_sValeur = "";

		public BRIDATOEnrWeb_identity_vars() : base()
		{
		}

		/// <summary>
		/// Points the record type back to its table class, the reverse of getTypeEnregistrement.
		/// </summary>
		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableWeb_identity_vars);
		}
		public override string ToString()
		{
			return private_idId.ToString();
		}
		#region Accesseurs
		
		public long idId
		{
			get
			{
				return private_idId;
			}
			set
			{
				// Records history only when the value really differs, so setting the same id again
				// marks nothing as modified.
				if (value != private_idId)
				{
					private_idId = value;
					AjouteHistoriqueModification("private_idId");
				}
			}
		}
		
		public long idW
		{
			get
			{
				return private_idW;
			}
			set
			{
				if (value != private_idW)
				{
					private_idW = value;
					AjouteHistoriqueModification("private_idW");
				}
			}
		}
		
		public string sNom
		{
			get
			{
				return private_sNom;
			}
			set
			{
				// Stores null and empty the same way, as the empty string, so the getter never
				// returns null.
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sNom)
				{
					// Cuts names to 100 characters, the same length as the last argument of the
					// WIDV_NOM attribute.
					if (!string.IsNullOrEmpty(value) && value.Length > 100 )
					{
					value = value.Substring(0, 100);
					}
					private_sNom = value;
					AjouteHistoriqueModification("private_sNom");
				}
			}
		}
		
		public string sValeur
		{
			get
			{
				return private_sValeur;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sValeur)
				{
					// Applies the same 100-character cut as sNom, matching the WIDV_VALEUR
					// attribute.
					if (!string.IsNullOrEmpty(value) && value.Length > 100 )
					{
					value = value.Substring(0, 100);
					}
					private_sValeur = value;
					AjouteHistoriqueModification("private_sValeur");
				}
			}
		}
	
        #endregion Accesseurs

    }
	#endregion Class BRIDATOEnrWeb_identity_vars
}
