namespace GaldeZa.DI.SefII.TabelaExternas
{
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
        ControlesFiscais
    }
}
