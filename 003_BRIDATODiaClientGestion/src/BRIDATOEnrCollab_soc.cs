using System;
using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    #region Attributs
    // Maps this class to the COLLAB_SOC table, which pairs a staff code with a company code.
    [BRIDATOAttributTableBdd("COLLAB_SOC",false,false)]	
    #endregion Attributs
    #region Classe BRIDATOEnrCollab_soc
    /// <summary>
    /// Définition de la classe d'un enregistrement de la table COLLAB_SOC 
    /// </summary>
    public class BRIDATOEnrCollab_soc : BRIDATOEnr
    {
        #region Variables
        /// <summary>
        /// Only the id column has the second attribute argument set to true, and ToString returns
        /// its value.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COLSOC_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE,true, false, 11,0)]
        private System.Int64 private_idId;
        /// <summary>
        /// Both code columns carry a length of 10, the same limit their setters apply.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE,true, false, 11,10)]	
        private string private_sCol = "";
        [BRIDATOAttributRubriqueBdd("SOC_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE,true, false, 11,10)]	
        private string private_sSoc = "";
        #endregion Variables

        #region Constructeur
        public BRIDATOEnrCollab_soc()
        {
        }
        #endregion Constructeur

        #region Table
        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableCollab_soc);
        }
        #endregion Table

        #region OverRide Methodes
         public override string ToString()
        {
            return private_idId.ToString();
        }
        #endregion OverRide Methodes

        #region Propriétés
        public System.Int64 idId
        {
            get
            {
                return (private_idId);
            }

            set
            {
                // Assigning an unchanged id adds no history entry.
                if (value != private_idId)
                {
                    private_idId = value;
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        public string sCol
        {
            get
            {
                return (private_sCol);
            }

            set
            {
                // si la valeur est vide, la valeur par défaut est un string vide
                if (string.IsNullOrEmpty(value)) { value = ""; }
                // Si la valeur à changer c'est que ca a été modifié et donc on enregistre !
                if (value != private_sCol)
                {
                    // on supprime les caractères en trop
                    if (!string.IsNullOrEmpty(value) &&  value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }
                    private_sCol = value;
                // History is keyed by the private field name "private_sCol".
                AjouteHistoriqueModification("private_sCol");
                }
            }
        }
        public string sSoc
        {
            get
            {
                return (private_sSoc);
            }

            set
            {
                // si la valeur est vide, la valeur par défaut est un string vide
                if (string.IsNullOrEmpty(value)) { value = ""; }
                // Si la valeur à changer c'est que ca a été modifié et donc on enregistre !
                if (value != private_sSoc)
                {
                    // on supprime les caractères en trop
                    if (!string.IsNullOrEmpty(value) &&  value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }
                    private_sSoc = value;
                AjouteHistoriqueModification("private_sSoc");
                }
            }
        }
        #endregion Propriétés		
    }
    #endregion Classe BRIDATOEnrCollab_soc

}
