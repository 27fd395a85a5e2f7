/*
 * Maps one row of the ENVIRONNEMENT table to an object, with a code, a label, two pairs of server
 * columns and a JSON column. Each property setter turns null into "" and cuts the value to its
 * column length. A setter calls AjouteHistoriqueModification only when the new value differs from
 * the stored one, and then records the field's name. Configuration turns the JSON column into a
 * BRIDATOModeleEnvironnementConfiguration on first read and then keeps that object.
 * getTypeBRIDATOTable ties the record to BRIDATOTableEnvironnement, which loads, saves and deletes
 * these rows.
 */
using BRIDATO.DiaClient.Gestion.Environnements.Modele;
using BRIDATO.SQL;
using Newtonsoft.Json;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Binds the class to the ENVIRONNEMENT table; the fields below are bound to its columns
    /// through BRIDATOAttributRubriqueBdd.
    /// </summary>
    [BRIDATOAttributTableBdd("ENVIRONNEMENT", false, false)]
    public class BRIDATOEnrEnvironnement : BRIDATOEnr
    {
        /// <summary>
        /// Cache for Configuration; it stays null until a read finds a non-empty sJsnSup.
        /// </summary>
        private BRIDATOModeleEnvironnementConfiguration _configuration;

        /// <summary>
        /// Returns null while sJsnSup is empty, and checks again on the next read. Once an object
        /// has been built it is kept, so a later change to sJsnSup does not rebuild it.
        /// </summary>
        public BRIDATOModeleEnvironnementConfiguration Configuration
        {
            get
            {
                if (_configuration == null)
                {
                    // JsonConvert throws on text that is not valid JSON, so a bad ENV_JSN_SUP
                    // value surfaces here, on first read, and not when the row loads.
                    _configuration = string.IsNullOrEmpty(sJsnSup)? null: JsonConvert.DeserializeObject<BRIDATOModeleEnvironnementConfiguration>(this.sJsnSup);
                }

                return _configuration;
            }
        }


        /// <summary>
        /// The last attribute argument is the length that the matching setter cuts to: 10 here, 100
        /// for the label and server columns, and 65536 for ENV_JSN_SUP.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ENV_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATOAttributLaRubriqueContientLeCodeEtLeLibelleCommun, true, false, 550, 10)]
        private string private_sCode = "";
        [BRIDATOAttributRubriqueBdd("ENV_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATOAttributLaRubriqueContientLeCodeEtLeLibelleCommun, true, false, 550, 100)]
        private string private_sLibelle = "";
        [BRIDATOAttributRubriqueBdd("ENV_SRVCOMMUN", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATOAttributLaRubriqueContientLeCodeEtLeLibelleCommun, true, false, 550, 100)]
        private string private_sSrvcommun = "";
        [BRIDATOAttributRubriqueBdd("ENV_SRVDATA", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATOAttributLaRubriqueContientLeCodeEtLeLibelleCommun, true, false, 550, 100)]
        private string private_sSrvdata = "";
        [BRIDATOAttributRubriqueBdd("ENV_JSN_SUP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATOAttributLaRubriqueContientLeCodeEtLeLibelleCommun, true, false, 550, 65536)]
        private string private_sJsnSup = "";
        [BRIDATOAttributRubriqueBdd("ENV_SRVCOMMUN_ACDPAIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATOAttributLaRubriqueContientLeCodeEtLeLibelleCommun, true, false, 900, 100)]
        private string private_sSrvcommunAcdpaie = "";
        [BRIDATOAttributRubriqueBdd("ENV_SRVDATA_ACDPAIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATOAttributLaRubriqueContientLeCodeEtLeLibelleCommun, true, false, 900, 100)]
        private string private_sSrvdataAcdpaie = "";

        //*****************************************************************************************/ 
        //* Constructeur : BRIDATOEnrEnvironnement                                                    */ 
        //*****************************************************************************************/ 
        public BRIDATOEnrEnvironnement()
          : base()
        { }  // constructeur

        //*****************************************************************************************/ 
        //* Routine : getTypeBRIDATOTable                                                             */ 
        //*---------------------------------------------------------------------------------------*/ 
        //* Renvoie le type de la table correspondant à cet enregistrement                        */ 
        //*****************************************************************************************/ 
        public override System.Type getTypeBRIDATOTable()
        {
            // The table layer uses this type to find the table class that owns this kind of
            // record.
            return typeof(BRIDATOTableEnvironnement);
        }  //getTypeBRIDATOTable

        //*****************************************************************************************/ 
        //* Routine : ToString                                                                    */ 
        //*---------------------------------------------------------------------------------------*/ 
        //* Ecrit le contenu de l'enregistrement sous forme de chaine                             */ 
        //*****************************************************************************************/ 
        public override string ToString()
        {
            // Only the code is returned, so a list of environments shows codes and not labels.
            return private_sCode.ToString();
        } // ToString

        //*****************************************************************************************/ 
        //*                                             PROPRIETE                                 */ 
        //*****************************************************************************************/
        public string sCode
        {
            get { return private_sCode; }
            set
            {
                // Null is stored as "", so the getters do not return null after a set.
                if (value == null) { value = ""; }
                // Setting the same value again leaves the history untouched. The comparison runs
                // before the value is cut to length.
                if (value != private_sCode)
                {
                    // C'est une chaine : vérification de la longueur
                    if ((value != null) && (value.Length > 10))
                    {
                        // For example, a 12-character code keeps its first 10 characters. If those
                        // 10 already equal the stored code, the value is still assigned and
                        // recorded, because the comparison used the longer string.
                        value = value.Substring(0, 10);
                    }
                    private_sCode = value;
                    // The history entry names the private field, not the public property.
                    AjouteHistoriqueModification("private_sCode");
                }
            }
        }
        public string sLibelle
        {
            get { return private_sLibelle; }
            set
            {
                if (value == null) { value = ""; }
                if (value != private_sLibelle)
                {
                    // C'est une chaine : vérification de la longueur
                    if ((value != null) && (value.Length > 100))
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sLibelle = value;
                    AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
        /// <summary>
        /// sSrvcommun and sSrvdata follow the same pattern as sCode, with a limit of 100
        /// characters.
        /// </summary>
        public string sSrvcommun
        {
            get { return private_sSrvcommun; }
            set
            {
                if (value == null) { value = ""; }
                if (value != private_sSrvcommun)
                {
                    // C'est une chaine : vérification de la longueur
                    if ((value != null) && (value.Length > 100))
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sSrvcommun = value;
                    AjouteHistoriqueModification("private_sSrvcommun");
                }
            }
        }
        public string sSrvdata
        {
            get { return private_sSrvdata; }
            set
            {
                if (value == null) { value = ""; }
                if (value != private_sSrvdata)
                {
                    // C'est une chaine : vérification de la longueur
                    if ((value != null) && (value.Length > 100))
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sSrvdata = value;
                    AjouteHistoriqueModification("private_sSrvdata");
                }
            }
        }
        public string sJsnSup
        {
            get { return private_sJsnSup; }
            set
            {
                if (value == null) { value = ""; }
                if (value != private_sJsnSup)
                {
                    // C'est une chaine : vérification de la longueur
                    if ((value != null) && (value.Length > 65536))
                    {
                        // Text longer than 65536 characters is cut. This can leave invalid JSON,
                        // which Configuration would then fail to parse.
                        value = value.Substring(0, 65536);
                    }
                    private_sJsnSup = value;
                    AjouteHistoriqueModification("private_sJsnSup");
                }
            }

        }
        /// <summary>
        /// This pair repeats sSrvcommun and sSrvdata for the ENV_SRVCOMMUN_ACDPAIE and
        /// ENV_SRVDATA_ACDPAIE columns; their attribute differs only in its next-to-last argument.
        /// </summary>
        public string sSrvcommunAcdpaie
        {
            get { return private_sSrvcommunAcdpaie; }
            set
            {
                if (value == null) { value = ""; }
                if (value != private_sSrvcommunAcdpaie)
                {
                    // C'est une chaine : vérification de la longueur
                    if ((value != null) && (value.Length > 100))
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sSrvcommunAcdpaie = value;
                    AjouteHistoriqueModification("private_sSrvcommunAcdpaie");
                }
            }
        }
        public string sSrvdataAcdpaie
        {
            get { return private_sSrvdataAcdpaie; }
            set
            {
                if (value == null) { value = ""; }
                if (value != private_sSrvdataAcdpaie)
                {
                    // C'est une chaine : vérification de la longueur
                    if ((value != null) && (value.Length > 100))
                    {
                        value = value.Substring(0, 100);
                    }
                    private_sSrvdataAcdpaie = value;
                    AjouteHistoriqueModification("private_sSrvdataAcdpaie");
                }
            }
        }
    }
}
