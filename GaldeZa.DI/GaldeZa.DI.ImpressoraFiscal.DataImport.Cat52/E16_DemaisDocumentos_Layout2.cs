/*
 * Maps a fixed-width E16 line to fields with FileHelpers attributes in declaration order. The
 * widths sum to 99 characters, which the default mode expects exactly. The three nine-character
 * counters make it nine characters longer than E16_DemaisDocumentos, so every field from
 * NumeroContadorComprovanteDebitoCredito on starts nine positions later.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52
{
    [FixedLengthRecord()]
    public class E16_DemaisDocumentos_Layout2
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
        public int NumeroUsuario;
        /// <summary>
        /// Nine-character counters are held as long.
        /// </summary>
        [FieldFixedLength(9)]
        public long NumeroContadorOrdemOperacao;
        [FieldFixedLength(9)]
        public long NumeroContadorGeralOperacaoNaoFiscal;
        [FieldFixedLength(9)]
        public long NumeroContadorGeralRelatorioGerencial;
        [FieldFixedLength(4)]
        public int NumeroContadorComprovanteDebitoCredito;
        [FieldFixedLength(6)]
        public long NumeroContadorReducaoZ;
        [FieldFixedLength(2)]
        public string SimboloDenominacaoDocumentoFiscal;
        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, Consts.DateFormat), FieldNullValue(typeof(DateTime), Consts.DateTimeDefaultString)]
        public DateTime DataFinalEmissao;
        /// <summary>
        /// Kept as text; blank becomes six zeros, the same default as in E12.
        /// </summary>
        [FieldFixedLength(6), FieldNullValue(typeof(string), "000000")]
        public string HoraFinalEmissao;
    }
}
