/*
 * Describes the fixed-width line, 257 characters in declaration order, for a service taken from a
 * provider outside the country. The first six fields have the same widths as in the domestic
 * layout. Unlike that layout, NumeroNotaFiscalInicial and TipoNotaFiscal are strings here, so
 * callers convert them before assigning them.
 */
using System;
using FileHelpers;
using GaldeZa.DI.DES.DES_Santana_SP.Arquivo;

namespace GaldeZa.DI.DES.DesJundiai.Arquivo.Registros.TomadorLayoutInterface
{
    [FixedLengthRecord]
    public class TomadorPrestadorResidenteForaDoPaisComNota
    {
        [FieldFixedLength(1)]
        public string Registro { get; set; }

        /// <summary>
        /// Zero-filled on the left as in the domestic layout, so "45" becomes "0000000045".
        /// </summary>
        [FieldFixedLength(10)]
        [FieldAlign(AlignMode.Right, '0')]
        public string NumeroNotaFiscalInicial { get; set; }

        [FieldFixedLength(10)]
        public string SerieNotaFiscal { get; set; }

        [FieldFixedLength(10)]
        [FieldConverter(ConverterKind.Date, "dd/MM/yyyy")]
        public DateTime DataEmissaoNotaFiscal { get; set; }

        [FieldFixedLength(1)]
        public string TipoNotaFiscal { get; set; }

        [FieldFixedLength(12)]
        [FieldConverter(typeof (MoneyConverter))]
        [FieldAlign(AlignMode.Right, '0')]
        public decimal ValorNotaFiscal { get; set; }

        /// <summary>
        /// Right-aligned with spaces, as in the domestic layout.
        /// </summary>
        [FieldFixedLength(10)]
        [FieldAlign(AlignMode.Right, ' ')]
        public string ServicoEmpresa { get; set; }

        [FieldFixedLength(2)]
        public string SiglaPais { get; set; }

        [FieldFixedLength(100)]
        public string NomeEmpresa { get; set; }

        [FieldFixedLength(100)]
        public string InformacoesGeraisEmpresa { get; set; }

        [FieldFixedLength(1)]
        public string LocalPrestacaoServico { get; set; }
    }
}
