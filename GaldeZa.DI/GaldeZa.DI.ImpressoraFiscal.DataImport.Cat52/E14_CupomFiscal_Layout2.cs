/*
 * Maps one fixed-width E14 line to fields with FileHelpers attributes, read in declaration order,
 * with widths totalling 197 characters. FixedMode.AllowMoreChars accepts a longer line, and the
 * characters past 197 are not mapped to any field. The first five fields, 46 characters, match
 * those of the other records.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52
{
    [FixedLengthRecord(FixedMode.AllowMoreChars)]
    public class E14_CupomFiscal_Layout2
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
        public int NumeroContadorRespectivoDocumentoEmitido;
        [FieldFixedLength(9)]
        public int NumeroContadorOrdemProducao;
        /// <summary>
        /// Nullable, so a blank date reads as null instead of a fixed default date as in E12 and
        /// E16.
        /// </summary>
        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, Consts.DateFormat), FieldNullValue(null)]
        public DateTime? DataInicioEmissao;
        [FieldFixedLength(14), FieldConverter(typeof(MoneyConverter))]
        public decimal SubTotalDocumento;
        [FieldFixedLength(13), FieldConverter(typeof(MoneyConverter))]
        public decimal DescontoSubTotal;
        /// <summary>
        /// The one-character indicators stay as raw strings with no converter.
        /// </summary>
        [FieldFixedLength(1)]
        public string IndicadorTipoDesconto;
        [FieldFixedLength(13), FieldConverter(typeof(MoneyConverter))]
        public decimal AcrescimoSubTotal;
        [FieldFixedLength(1)]
        public string IndicadorTipoAcrescimo;
        [FieldFixedLength(14), FieldConverter(typeof(MoneyConverter))]
        public decimal ValorTotalLiquido;
        /// <summary>
        /// S gives true, N gives false and blank gives null.
        /// </summary>
        [FieldFixedLength(1), FieldConverter(ConverterKind.Boolean, "S", "N"), FieldNullValue(null)]
        public bool? IndicadorCancelamento;
        [FieldFixedLength(13), FieldConverter(typeof(MoneyConverter))]
        public decimal CancelamentoAcrescimoSubTotal;
        [FieldFixedLength(1)]
        public string OrdemAplicacaoDescontoAcrescimo;
        /// <summary>
        /// The name and document number are right-trimmed, so their 40- and 14-character slots lose
        /// the padding spaces.
        /// </summary>
        [FieldFixedLength(40), FieldTrim(TrimMode.Right)]
        public string NomeAdquirente;
        [FieldFixedLength(14), FieldTrim(TrimMode.Right)]
        public string CnpjOrCpf;
    }
}
