/*
 * Maps one fixed-width E15 item line to fields with FileHelpers attributes, read in declaration
 * order, with widths totalling 273 characters. The default mode expects exactly that length. The
 * first five fields, 46 characters, match those of the other records. They are followed by
 * counters, the item number, code and description, quantities, values, the partial totalizer code
 * and cancellation data.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52
{
    [FixedLengthRecord()]
    public class E15_DetalheCupomFiscal_Layout2
    {
        [FieldFixedLength(3)]
        public string Tipo;
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string NumeroFabricacao;
        [FieldFixedLength(1)]
        public string MfAdicional;
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string ModeloEcf;
        [FieldFixedLength(2)]
        public int NumeroOrdemUsuarioEcf;
        [FieldFixedLength(9)]
        public int NumeroContadorOrdemOperacao;
        [FieldFixedLength(9)]
        public int NumeroContadorRespectivoDocumentoEmitido;
        [FieldFixedLength(3)]
        public int NumeroItem;
        [FieldFixedLength(14), FieldTrim(TrimMode.Right)]
        public string CodigoProdutoOuServico;
        [FieldFixedLength(100), FieldTrim(TrimMode.Right)]
        public string DescricaoProdutoOuServico;
        /// <summary>
        /// No converter, unlike the money fields, so the seven digits are read as a plain decimal,
        /// and 0001500 reads as 1500. ValorUnitario and QuantidadeCancelada are read the same way.
        /// </summary>
        [FieldFixedLength(7)]
        public decimal Quantidade;
        [FieldFixedLength(3)]
        public string Unidade;
        [FieldFixedLength(8)]
        public decimal ValorUnitario;
        [FieldFixedLength(8), FieldConverter(typeof(MoneyConverter))]
        public decimal ValorDescontoItem;
        [FieldFixedLength(8), FieldConverter(typeof(MoneyConverter))]
        public decimal ValorAcrescimoItem;
        [FieldFixedLength(14), FieldConverter(typeof(MoneyConverter))]
        public decimal ValorTotalLiquido;
        /// <summary>
        /// Seven characters, the same length as a code like 01T1800 that fits the T pattern seeded
        /// in Cat52Setting; trailing spaces are trimmed from shorter codes.
        /// </summary>
        [FieldFixedLength(7), FieldTrim(TrimMode.Right)]
        public string CodigoTotalizadorParcial;
        /// <summary>
        /// S gives true, N gives false and blank gives null.
        /// </summary>
        [FieldFixedLength(1), FieldConverter(ConverterKind.Boolean, "S", "N"), FieldNullValue(null)]
        public bool? IndicadorCancelamento;
        [FieldFixedLength(7)]
        public decimal QuantidadeCancelada;
        [FieldFixedLength(13), FieldConverter(typeof(MoneyConverter))]
        public decimal ValorCancelado;
        [FieldFixedLength(13), FieldConverter(typeof(MoneyConverter))]
        public decimal ValorCancelamentoAcrescimo;
        [FieldFixedLength(1)]
        public string IndicadorArredondamento;
        /// <summary>
        /// Single-digit counts parsed as int from one character each.
        /// </summary>
        [FieldFixedLength(1)]
        public int QuantidadeCasasDecimaisQuantidade;
        [FieldFixedLength(1)]
        public int QuantidadeCasasDecimaisValorUnitario;
    }
}
