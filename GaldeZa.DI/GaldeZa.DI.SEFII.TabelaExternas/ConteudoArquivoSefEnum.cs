namespace GaldeZa.DI.SefII.TabelaExternas
{
    /// <summary>
    /// ClassificacaoSefii has the same underlying value as LancamentosOperacoesResultadosFiscais,
    /// so a switch, a comparison or ToString cannot tell the two names apart.
    /// </summary>
    public enum ConteudoArquivoSefEnum
    {
        /// <summary>LancamentosOperacoesResultadosFiscais</summary> 
        LancamentosOperacoesResultadosFiscais,

        /// <summary>LivroDeRegistroDoInventario</summary> 
        LivroDeRegistroDoInventario,

        /// <summary>ResumosInformacoesConsolidadas</summary> 
        ResumosInformacoesConsolidadas,

        /// <summary>ExtratoDocumentosFiscais</summary> 
        ExtratoDocumentosFiscais,

        /// <summary>ControlesFiscais</summary> 
        ControlesFiscais,

        /// <summary>LA-ICMS: o mesmo conteúdo dos lançamentos de operações e resultados fiscais</summary>
        ClassificacaoSefii = LancamentosOperacoesResultadosFiscais
    }
}
