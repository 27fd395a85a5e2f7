using BRIDATO.SQL;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Maps the CONSOMMATION table. Each mutator records the changed field through
    /// AjouteHistoriqueModification only when the value really differs, so assigning the current
    /// value marks nothing as modified.
    /// </summary>
    [BRIDATOAttributTableBdd("CONSOMMATION", false)]
    public class BRIDATOEnrConsommation : BRIDATOEnr
    {
        #region Accesseurs et mutateurs

        [BRIDATOAttributRubriqueBdd("CONSO_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_AUTOSEQUENCE)]
        private long private_idId;

        /// <summary>
        /// Colonne "CONSO_ID" de type long(20). 
        /// </summary>
        public long idId
        {
            get { return private_idId; }
            set { 
				if (value != private_idId) 
				{
					private_idId = value;
					AjouteHistoriqueModification("private_idId");
				} } 
        }

        [BRIDATOAttributRubriqueBdd("COL_CODE", false, 10)]
        private string private_sCol = "";

        /// <summary>
        /// Colonne "COL_CODE" de type varchar(10). Peut être null.
        /// </summary>
        public string sCol
        {
            get { return private_sCol; }
            set { 
                // Null is stored as an empty string, so the field never holds null even though the
                // column allows it.
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != private_sCol)
				{
					// Values longer than the varchar(10) column are cut to their first 10
					// characters instead of failing on write.
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
					{

						value = value.Substring(0, 10);

					}

					private_sCol = value;
					AjouteHistoriqueModification("private_sCol");
				} }
        }

        [BRIDATOAttributRubriqueBdd("CONSO_I_TYPE", false)]
        private int private_iType;

        /// <summary>
        /// Colonne "CONSO_I_TYPE" de type int(11). 
        /// </summary>
        public int iType
        {
            get { return private_iType; }
            set { 
				if (value != private_iType) 
				{
					private_iType = value;
					AjouteHistoriqueModification("private_iType");
				} } 
        }

        /// <summary>
        /// The BRIDATO_FERMEUR marker on the timestamp column is passed to the SQL layer, and its
        /// effect is defined there.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("CONSO_TIMESTP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_FERMEUR)]
        private System.DateTime private_timestpTimestp;

        /// <summary>
        /// Colonne "CONSO_TIMESTP" de type datetime. 
        /// </summary>
        public System.DateTime timestpTimestp
        {
            get { return private_timestpTimestp; }
            set { 
				if (value != private_timestpTimestp) 
				{
					private_timestpTimestp = value;
					AjouteHistoriqueModification("private_timestpTimestp");
				} } 
        }

        /// <summary>
        /// Holds the counter in encrypted form. Read and write it through dCompteurDecrypte unless
        /// you are copying the ciphertext as it is.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("CONSO_COMPTEUR", false, 255)]
        private string private_sCompteur = "";

        /// <summary>
        /// Colonne "CONSO_COMPTEUR" de type varchar(255). Peut être null.
        /// </summary>
        public string sCompteur
        {
            get { return private_sCompteur; }
            set { 
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }

                if (value != private_sCompteur)
				{
					// Ciphertext longer than 255 characters would be truncated here and could no
					// longer be decrypted, so encrypted values must fit in the column.
					if (!string.IsNullOrEmpty(value) && value.Length > 255)
					{

						value = value.Substring(0, 255);

					}

					private_sCompteur = value;
					AjouteHistoriqueModification("private_sCompteur");
				} }
        }

        #endregion Accesseurs et mutateurs

        #region Méthodes abstraites implémentée


        /// <summary> 
        /// Renvoie le type d'une table avec laquelle peut être couplée la classe.
        /// </summary>
        /// <returns> 
        /// Un objet type de classe dérivée de BRIDATOEnr
        /// </returns>
        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableConsommation);
        }

        /// <summary> 
        /// Renvoie l'identifiant de l'enregistrement sous forme de chaîne.
        /// </summary>
        public override string ToString()
        {
            return private_idId.ToString();
        }


        #endregion Méthodes abstraites implémentée

        #region public methodes
        /// <summary> 
        /// Valeur décryptée du compteur de consommation.
        /// </summary>
        public decimal dCompteurDecrypte
        {
            // Decrypts on every read. An empty or corrupt sCompteur throws a BRIDATOException
            // instead of returning zero.
            get
            {
                return BRIDATOTableConsommation.DecrypterDecimal(sCompteur);
            }
            set
            {
                // Encryption uses the invariant culture, so 12.5 is stored as the text "12.5"
                // whatever the user's locale.
                string compteurCrypt = BRIDATOTableConsommation.CrypterDecimal(value);
                sCompteur = compteurCrypt;
            }
        }
        #endregion public methodes
    }
}
