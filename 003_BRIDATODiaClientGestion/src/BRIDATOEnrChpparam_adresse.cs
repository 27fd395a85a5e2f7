using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Rubriques paramétrables d'un dossier client : une ligne par dossier dans CHPPARAM_ADRESSE, dont les colonnes
    /// sont décrites par STRUCTBASE_CHPPARAM et lues par BRIDATOTableChpparam_adresse
    /// </summary>
    [BRIDATOAttributTableBdd("CHPPARAM_ADRESSE", false, false)]
    public class BRIDATOEnrChpparam_adresse : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("ADR_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 1300, 0)]
        private long private_idAdr;

        public BRIDATOEnrChpparam_adresse()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableChpparam_adresse);
        }

        public long idAdr { get { return private_idAdr; } set { if (value != private_idAdr) { private_idAdr = value; AjouteHistoriqueModification("private_idAdr"); } } }
    }
}
