/*
 * Maps one row of AVCPRODUCTIONSUIVILOG: its own key, two integer codes for the kind and state of
 * a log entry, and the BRIDATOEnrAvcproductionsuivi it belongs to. That record links in turn to
 * BRIDATOEnrAvcproductionadr, so together they form a chain from a log entry back to the followed
 * value. Setters store a new value and pass the backing field's name to
 * AjouteHistoriqueModification only when it differs from the current one.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Journal d'un suivi d'avancement (table AVCPRODUCTIONSUIVILOG) : type et état de chaque retour.
    /// </summary>
    [BRIDATOAttributTableBdd("AVCPRODUCTIONSUIVILOG", false, false)]
    public class BRIDATOEnrAvcproductionsuivilog : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("AVCPRODSUIVILOG_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("AVCPRODSUIVILOG_TYPE_SUIVI", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iTypeSuivi;
        [BRIDATOAttributRubriqueBdd("AVCPRODSUIVILOG_ETAT_SUIVI", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iEtatSuivi;
        /// <summary>
        /// Joined under the relation name avcproductionsuivis by matching
        /// AVCPRODUCTIONSUIVILOG.AVCPRODSUIVI_ID to AVCPRODUCTIONSUIVI.AVCPRODSUIVI_ID; the record
        /// keeps the linked object, not the id.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("avcproductionsuivis", "AVCPRODUCTIONSUIVILOG.AVCPRODSUIVI_ID", "AVCPRODUCTIONSUIVI.AVCPRODSUIVI_ID", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 0)]
        private BRIDATOEnrAvcproductionsuivi private_oAvcproductionsuivi;

        public BRIDATOEnrAvcproductionsuivilog()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableAvcproductionsuivilog);
        }

        public override string ToString()
        {
            // Formats the log key; an entry whose key is still the default prints "0".
            return private_idId.ToString();
        }

        /// <summary>Identifiant de la ligne de journal</summary>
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
        /// <summary>Type de suivi (BRIDATOEnumAvcTypeSuivi)</summary>
        public int iTypeSuivi
        {
            get { return private_iTypeSuivi; }
            set
            {
                // There is no range check: any int is stored, including values outside
                // BRIDATOEnumAvcTypeSuivi.
                if (value != private_iTypeSuivi)
                {
                    private_iTypeSuivi = value;
                    AjouteHistoriqueModification("private_iTypeSuivi");
                }
            }
        }
        /// <summary>Etat du suivi (BRIDATOEnumAvcEtatSuivi)</summary>
        public int iEtatSuivi
        {
            get { return private_iEtatSuivi; }
            set
            {
                if (value != private_iEtatSuivi)
                {
                    private_iEtatSuivi = value;
                    AjouteHistoriqueModification("private_iEtatSuivi");
                }
            }
        }
        /// <summary>Suivi journalisé</summary>
        public BRIDATOEnrAvcproductionsuivi oAvcproductionsuivi
        {
            get { return private_oAvcproductionsuivi; }
            set
            {
                // Unlike the text setters, nothing is normalised here; null is stored as given.
                if (value != private_oAvcproductionsuivi)
                {
                    private_oAvcproductionsuivi = value;
                    AjouteHistoriqueModification("private_oAvcproductionsuivi");
                }
            }
        }
    }
}
