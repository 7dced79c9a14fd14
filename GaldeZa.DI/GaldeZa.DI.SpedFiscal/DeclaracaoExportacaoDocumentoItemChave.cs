using GaldeZa.DI.Infra.Provider;

namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>
    /// Tabela:TB_SPED_EXP636A_DOC_ITEM_CHAVE
    /// Comentários: Item [ItemCode] adicionado na declaração já cadastrada [DeclaracaoExportacaoId]
    /// </summary>
    public class DeclaracaoExportacaoDocumentoItemChave
    {

        #region Propriedades
        // TB_SPED_EXP636A_DOC_ITEM_CHAVE
        public int DeclaracaoExportacaoId { get; set; }
        public string ItemCode { get; set; }
        /// <summary>
        /// Key of the note that carries ItemCode. DocEntry and ObjType, outside the column region,
        /// identify the object holding this key.
        /// </summary>
        public string ChaveNfe { get; set; }
        public decimal Quantidade { get; set; }
        #endregion Propriedades
        /// <summary>
        /// DocEntray do objeto que possui a chave 
        /// </summary>
        public int DocEntry { get; set; }
        /// <summary>
        /// ObjType do objeto que possui a chave 
        /// </summary>
        public int ObjType { get; set; }
    }
}
