/*
 * Maps a fixed-width E21 payment line of 106 characters to fields with FileHelpers attributes, in
 * declaration order, in the default exact-length mode. The class is internal to its assembly.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52
{
    [FixedLengthRecord()]
    class E21_MeioPagamento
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
        [FieldFixedLength(6)]
        public long NumeroContadorOrdemOperacao;
        [FieldFixedLength(6)]
        public long NumeroContadorCupomFiscalRelativo;
        [FieldFixedLength(6)]
        public long NumeroContadorGeralOperacaoNaoFiscal;
        /// <summary>
        /// Not trimmed, unlike the other text fields, so a short payment name keeps its trailing
        /// padding spaces.
        /// </summary>
        [FieldFixedLength(15)]
        public string MeioDePagamento;
        [FieldFixedLength(13), FieldConverter(typeof(MoneyConverter))]
        public decimal ValorPago;
        /// <summary>
        /// S gives true, N gives false and blank gives null; the two amounts around it go through
        /// MoneyConverter.
        /// </summary>
        [FieldFixedLength(1), FieldConverter(ConverterKind.Boolean, "S", "N"), FieldNullValue(null)]
        public bool? IndicadorEstorno;
        [FieldFixedLength(13), FieldConverter(typeof(MoneyConverter))]
        public decimal ValorEstornado;
    }
}
