/*
 * Holds one row of the COLLAB_FAVORIS_ADRESSES table as a BRIDATOEnr record, with attributes
 * binding each private field to a column. Each property setter stores a value only when it differs
 * from the current one, then passes the private field's name to AjouteHistoriqueModification, so
 * assigning the same value records nothing. getTypeBRIDATOTable pairs the record with
 * BRIDATOTableCollab_favoris_adresses, and ToString gives the COLFAVADR_ID value.
 */
using System;
using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    #region Attributs
    [BRIDATOAttributTableBdd("COLLAB_FAVORIS_ADRESSES",false,false)]	
    #endregion Attributs
    #region Classe BRIDATOEnrCollab_favoris_adresses
    /// <summary>
    /// Définition de la classe d'un enregistrement de la table COLLAB_FAVORIS_ADRESSES 
    /// </summary>
    public class BRIDATOEnrCollab_favoris_adresses : BRIDATOEnr
    {
        #region Variables
        /// <summary>
        /// COLFAVADR_ID is the only column here with true as the second attribute argument; ADR_ID
        /// and COL_CODE pass false.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COLFAVADR_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE,true, false, 1300,0)]
        private System.Int64 private_idId;
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE,true, false, 1300,0)]
        private System.Int64 private_idAdr;
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE,true, false, 1300,10)]	
        private string private_sCol = "";
        #endregion Variables

        #region Constructeur
        /// <summary>
        /// Fields keep their initial values: both ids are 0 and sCol is an empty string.
        /// </summary>
        public BRIDATOEnrCollab_favoris_adresses()
        {
        }
        #endregion Constructeur

        #region Table
        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableCollab_favoris_adresses);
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
                if (value != private_idId)
                {
                    private_idId = value;
                    // The string passed is the private field name, not the property or column
                    // name, so it must follow any renaming of the field.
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
                        // The cut happens after the comparison, so setting "ABCDEFGHIJKL" while
                        // "ABCDEFGHIJ" is stored still counts as a change and records history,
                        // although the stored value stays "ABCDEFGHIJ".
                        value = value.Substring(0, 10);
                    }
                    private_sCol = value;
                AjouteHistoriqueModification("private_sCol");
                }
            }
        }
        public System.Int64 idAdr
        {
            get
            {
                return (private_idAdr);
            }

            set
            {
                if (value != private_idAdr)
                {
                    private_idAdr = value;
                    // Same pattern as idId: an equal value, including 0 on a new record, records
                    // no change.
                    AjouteHistoriqueModification("private_idAdr");
                }
            }
        }        
        #endregion Propriétés		
    }
    #endregion Classe BRIDATOEnrCollab_favoris_adresses

}
