/*
 * Type of document in the file, numbered 0 through 9 with no gaps. The values cover digital
 * originals, various kinds of transcription, books, forms and statements.
 */
namespace GaldeZa.DI.SEFII.TabelaExternas
{
    public enum IndicadorDocContidoNoArquivoEnum
    {
        DocumentoDigitalEmitidoEmArquivo = 0,
        TranscricaoDocumentoEmissaoPropria = 1,
        TranscricaoDocumentoEmissaoTerceiro = 2,
        TranscDocCapturadoPorDigitalizacao = 3,
        TranscricaoDocEmitidoEquipEspecializado = 4,
        LivroResultadoObrigacoes = 5,
        LivrosMapasControles = 6,
        GuiasInformEconomicasFiscais = 7,
        LivrosContabilidade = 8,
        ExtratoDocumento = 9
    }
}
