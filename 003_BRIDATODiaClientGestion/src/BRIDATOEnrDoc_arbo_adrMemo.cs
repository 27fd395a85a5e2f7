using System;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Enregistrement de la table de jointure entre DOC_ARBO_ADR et DOC_CRITGED avec les memos
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("DOC_ARBO_ADR", true)]
    internal class BRIDATOEnrDoc_arbo_adrMemo : BRIDATOEnrDoc_arbo_adr
    {
        /// <summary>
        /// The memo is joined on DOC_ID between the document-tree row and DOC_MEMO, under the link
        /// name "docmemos".
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributCleExterneBdd("docmemos", "DOC_ARBO_ADR.DOC_ID", "DOC_MEMO.DOC_ID", 0, 515)]
        private BRIDATOEnrDoc_memo private_oDocMemo;




        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableDoc_arbo_adrMemo);
        }




        // Propriétés *************************************************
        /// <summary>
        /// Document
        /// </summary>
        /// <returns>Un enregistrement de Doc_Memo.</returns>
        public BRIDATOEnrDoc_memo oDocMemo { get { return private_oDocMemo; } set { if (value != this.private_oDocMemo) { this.private_oDocMemo = value; AjouteHistoriqueModification("private_oDocMemo"); } } }
    }
}
