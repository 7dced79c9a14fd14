/*
 * Holds one export-declaration document row as settable properties with no logic of its own, so
 * whatever fills an instance supplies every value.
 */
using System;
using GaldeZa.DI.Infra.Provider;

namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>
    /// Tabela: TB_SPED_EXP636A_DOC
    /// Comentários: Documentos fiscais para declaração de exportação.
    ///              Bloco 7 do Guia de orientação do registro 100636A.
    /// </summary>
    public class DeclaracaoExportacaoDocumento
    {
        public int DeclaracaoExportacaoId { get; set; }
        public int TipoDocumentoId { get; set; }
        public string NumeroDeclaracao { get; set; }
        public string NumeroRegistro { get; set; }
        public string NumeroConhecimento { get; set; }
        public string PaisDestino { get; set; }
        public string UFDestino { get; set; }
        /// <summary>
        /// The dates are non-nullable DateTime, so a date that is never assigned reads as
        /// DateTime.MinValue rather than null, and a consumer can only spot a missing date by
        /// comparing against that value.
        /// </summary>
        public DateTime DataDeclaracao { get; set; }
        public DateTime DataRegistro { get; set; }
        public DateTime DataAverbacao { get; set; }
        public DateTime DataConhecimento { get; set; }
        public string SisComexCode { get; set; }
        public string Local { get; set; }
        public int NaturezaId { get; set; }
        public int TipoConhecimentoId { get; set; }
        public string CodigoModeloFiscal { get; set; }
        public string SeriesStr { get; set; }
        /// <summary>
        /// Serial and NumNotaEntrada are integers, so a missing number reads as 0 and leading zeros
        /// are not kept.
        /// </summary>
        public int Serial { get; set; }
        public DateTime DocDate { get; set; }
        public string ItemCode { get; set; }
        public string ChaveAcesso { get; set; }
        public decimal QuantExp { get; set; }
        public string ChaveNotaEntrada { get; set; }
        public int NumNotaEntrada { get; set; }
        public string SerieNotaEntrada { get; set; }
        public DateTime DataNotaEntrada { get; set; }
        public string CodFornecedor { get; set; }
        public string UnItem { get; set; }

        public string ModeloNotaEntrada { get; set; }
    }
}
