/*
 * Maps one row of AVCPRODUCTIONSUIVI: a numeric key, two bounded texts and a link to the
 * BRIDATOEnrAvcproductionadr row it follows. The link is declared through
 * BRIDATOAttributCleExterneBdd under the relation name avcproductionadrs, matching
 * AVCPRODUCTIONSUIVI.AVCPRODADR_ID to AVCPRODUCTIONADR.AVCPRODADR_ID, so the record holds an
 * object rather than the raw id. Every setter normalises its input, then stores it and calls
 * AjouteHistoriqueModification with the backing field's name only if the value changed.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Suivi d'une valeur d'avancement (table AVCPRODUCTIONSUIVI) : envoi d'une valeur de AVCPRODUCTIONADR
    /// à un destinataire.
    /// </summary>
    [BRIDATOAttributTableBdd("AVCPRODUCTIONSUIVI", false, false)]
    public class BRIDATOEnrAvcproductionsuivi : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("AVCPRODSUIVI_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("AVCPRODSUIVI_INFENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 50)]
        private string private_sInfent = "";
        [BRIDATOAttributRubriqueBdd("AVCPRODSUIVI_DESTINATAIRE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 100)]
        private string private_sDestinataire = "";
        [BRIDATOAttributCleExterneBdd("avcproductionadrs", "AVCPRODUCTIONSUIVI.AVCPRODADR_ID", "AVCPRODUCTIONADR.AVCPRODADR_ID", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 0)]
        private BRIDATOEnrAvcproductionadr private_oAvcproductionadr;

        public BRIDATOEnrAvcproductionsuivi()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableAvcproductionsuivi);
        }

        public override string ToString()
        {
            // A record whose key is still the long default prints "0".
            return private_idId.ToString();
        }

        /// <summary>Identifiant du suivi</summary>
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
        /// <summary>Identifiant de l'envoi</summary>
        public string sInfent
        {
            get { return private_sInfent; }
            set
            {
                // Null becomes "", and an over-long identifier is cut to its first 50 characters
                // before the comparison, so a 60-character value whose first 50 match the stored
                // one reports no change.
                if (value == null) value = "";
                if (value.Length > 50) value = value.Substring(0, 50);
                if (value != private_sInfent)
                {
                    private_sInfent = value;
                    AjouteHistoriqueModification("private_sInfent");
                }
            }
        }
        /// <summary>Destinataire de l'envoi</summary>
        public string sDestinataire
        {
            get { return private_sDestinataire; }
            set
            {
                if (value == null) value = "";
                // Same rule as sInfent, with a limit of 100, the length given in the column
                // attribute.
                if (value.Length > 100) value = value.Substring(0, 100);
                if (value != private_sDestinataire)
                {
                    private_sDestinataire = value;
                    AjouteHistoriqueModification("private_sDestinataire");
                }
            }
        }
        /// <summary>Valeur d'avancement suivie</summary>
        public BRIDATOEnrAvcproductionadr oAvcproductionadr
        {
            get { return private_oAvcproductionadr; }
            set
            {
                // Assigning null clears the link; the test uses whatever != means for
                // BRIDATOEnrAvcproductionadr, which is reference identity unless that class
                // overloads it.
                if (value != private_oAvcproductionadr)
                {
                    private_oAvcproductionadr = value;
                    AjouteHistoriqueModification("private_oAvcproductionadr");
                }
            }
        }
    }
}
