/*
 * FileHelpers layout of one fixed-length service invoice line, 445 characters in all with the
 * closing CR LF. Dates use yyyyMMdd. Every decimal amount goes through MoneyConverter and is then
 * padded on the left with zeros to its width.
 */
using System;
using FileHelpers;
using GaldeZa.DI.DES.DES_Santana_SP.Arquivo;

namespace GaldeZa.DI.Des_Santana_SP.Arquivo.Registros
{
    [FixedLengthRecord]
    public class RegistroNF
    {
        [FieldFixedLength(1)]
        public string TipoRegistro { get; set; }

        /// <summary>
        /// An int written in 12 characters with no alignment attribute, unlike the zero-padded int
        /// fields below.
        /// </summary>
        [FieldFixedLength(12)]
        public int Referencia { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataEmissao { get; set; }

        /// <summary>
        /// A single character wide, so only one-digit values fit.
        /// </summary>
        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Right, '0')]
        public int LocalPrestacao { get; set; }

        [FieldFixedLength(15)]
        [FieldConverter(typeof(MoneyConverter))]
        [FieldAlign(AlignMode.Right, '0')]
        public decimal ValorTotalServicos { get; set; }

        [FieldFixedLength(5)]
        public string CodigoServico { get; set; }

        /// <summary>
        /// Only 4 characters wide, narrower than the 15 used by the other amounts.
        /// </summary>
        [FieldFixedLength(4)]
        [FieldConverter(typeof(MoneyConverter))]
        [FieldAlign(AlignMode.Right, '0')]
        public decimal AliquotaIssSimples { get; set; }

        [FieldFixedLength(15)]
        [FieldConverter(typeof(MoneyConverter))]
        [FieldAlign(AlignMode.Right, '0')]
        public decimal ValorIssRetido { get; set; }

        [FieldFixedLength(15)]
        [FieldConverter(typeof(MoneyConverter))]
        [FieldAlign(AlignMode.Right, '0')]
        public decimal ValorIRRFRetido { get; set; }

        [FieldFixedLength(15)]
        [FieldConverter(typeof(MoneyConverter))]
        [FieldAlign(AlignMode.Right, '0')]
        public decimal ValorPisRetido { get; set; }

        [FieldFixedLength(15)]
        [FieldConverter(typeof(MoneyConverter))]
        [FieldAlign(AlignMode.Right, '0')]
        public decimal ValorConfinsRetido { get; set; }

        [FieldFixedLength(15)]
        [FieldConverter(typeof(MoneyConverter))]
        [FieldAlign(AlignMode.Right, '0')]
        public decimal ValorCsllRetido { get; set; }

        [FieldFixedLength(15)]
        [FieldConverter(typeof(MoneyConverter))]
        [FieldAlign(AlignMode.Right, '0')]
        public decimal ValorInssRetido { get; set; }

        /// <summary>
        /// CNPJ of the taker in 14 characters, with no padding attribute.
        /// </summary>
        [FieldFixedLength(14)]
        public string CnpjTomador { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataVencimentoFatura { get; set; }

        [FieldFixedLength(255)]
        public string InstrucoesPagamento { get; set; }

        [FieldFixedLength(15)]
        [FieldConverter(typeof(MoneyConverter))]
        [FieldAlign(AlignMode.Right, '0')]
        public decimal ValorDeducaoBase { get; set; }

        /// <summary>
        /// Padded on the left with zeros to 3 digits, so 5 becomes "005".
        /// </summary>
        [FieldFixedLength(3)]
        [FieldAlign(AlignMode.Right, '0')]
        public int CodigoDeVencimento { get; set; }

        [FieldFixedLength(12)]
        public string Cfop { get; set; }

        /// <summary>
        /// The default CR LF fills this 2-character field, so each record ends its own line.
        /// </summary>
        [FieldFixedLength(2)]
        public string FimDeLinha { get; set; } = "\r\n";
    }
}
