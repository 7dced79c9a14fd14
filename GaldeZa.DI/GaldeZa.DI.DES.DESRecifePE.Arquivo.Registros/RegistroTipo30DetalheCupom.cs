/*
 * Maps one fixed-width detail line of record type 30 for the FileHelpers engine. The engine reads
 * or writes the properties in declaration order, each taking exactly its declared width, so a full
 * line spans 4181 characters. Changing any width or the order shifts every later column.
 */
using System;

namespace GaldeZa.DI.DES.DESRecifePE.Arquivo.Registros
{
    [FileHelpers.FixedLengthRecord]
    public class RegistroTipo30DetalheCupom
    {
        /// <summary>
        /// Defaults to 30, so new instances that are written out carry the record type without
        /// setting it. On reading, the value from the line replaces the default.
        /// </summary>
        [FileHelpers.FieldFixedLength(2)]
        public int TipoDoRegistro { get; set; } = 30;
        [FileHelpers.FieldFixedLength(1)]
        public int TipoDoRPS { get; set; }
        [FileHelpers.FieldFixedLength(5)]
        public string SerieDoRPS { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        public int NumeroDoRPS { get; set; }
        /// <summary>
        /// Read and written as eight digits, year then month then day, with no separators.
        /// </summary>
        [FileHelpers.FieldFixedLength(8)]
        [FileHelpers.FieldConverter(FileHelpers.ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataDeEmissaoDoRPS { get; set; }
        [FileHelpers.FieldFixedLength(1)]
        public int StatusDoRPS { get; set; }
        [FileHelpers.FieldFixedLength(1)]
        public int IdentificacaoCpfCnpjTomador { get; set; }
        /// <summary>
        /// Right-aligned in its 14 columns, so a shorter CPF or CNPJ is padded on the left.
        /// </summary>
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right)]
        [FileHelpers.FieldFixedLength(14)]
        public string CpfCnpjTomador { get; set; }
        [FileHelpers.FieldFixedLength(1)]
        public int OpcaoPeloSimples { get; set; }
        [FileHelpers.FieldFixedLength(4)]
        public string ItemListaServicosLC116_03 { get; set; }
        /// <summary>
        /// Zero-filled on the left to 20 characters when written.
        /// </summary>
        [FileHelpers.FieldFixedLength(20)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, '0')]
        public string CNAE { get; set; }
        /// <summary>
        /// Converted through ConversorDecimal with argument 2, then zero-padded on the left to 5
        /// columns. The amount fields below follow the same pattern with 15 columns.
        /// </summary>
        [FileHelpers.FieldFixedLength(5)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, '0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal Aliquota { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, '0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorServicos { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, '0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorDeducoes { get; set; }
        /// <summary>
        /// Takes 30 columns, space-filled on the left.
        /// </summary>
        [FileHelpers.FieldFixedLength(30)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, ' ')]
        public string Reservado { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, '0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorISS { get; set; }
        [FileHelpers.FieldFixedLength(1)]
        public int ISSRetido { get; set; }
        [FileHelpers.FieldFixedLength(8)]
        [FileHelpers.FieldConverter(FileHelpers.ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataCompetencia { get; set; }
        [FileHelpers.FieldFixedLength(5)]
        public string SerieRPSSubstituido { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        public int NumeroRPSSubstituido { get; set; }
        /// <summary>
        /// The last and widest field, 4000 of the line's 4181 characters.
        /// </summary>
        [FileHelpers.FieldFixedLength(4000)]
        public string DiscriminacaoServicos { get; set; }
    }
}
