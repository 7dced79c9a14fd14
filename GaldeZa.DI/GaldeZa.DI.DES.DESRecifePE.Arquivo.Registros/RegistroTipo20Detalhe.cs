/*
 * Maps one type 20 detail line to properties for FileHelpers. Columns follow declaration order and
 * the width attributes, so inserting, removing or resizing a property moves every later column.
 * The rate and the money fields go through ConversorDecimal with two implied decimals and are
 * zero-filled on the left. Dates use eight year-month-day digits, and the record ends with a
 * 4000-character free-text field.
 */
using System;

namespace GaldeZa.DI.DES.DESRecifePE.Arquivo.Registros
{
    [FileHelpers.FixedLengthRecord]
    public class RegistroTipo20Detalhe
    {
        /// <summary>
        /// Defaults to 20, so a new detail record writes its record-type code without being set.
        /// </summary>
        [FileHelpers.FieldFixedLength(2)]
        public int TipoDoRegistro { get; set; } = 20;
        [FileHelpers.FieldFixedLength(1)]
        public int TipoDoRPS { get; set; }
        [FileHelpers.FieldFixedLength(5)]
        public string SerieDoRPS { get; set; }
        /// <summary>
        /// Right-aligned in 15 columns, so the number is padded on the left with FileHelpers'
        /// default fill character rather than with zeros as the money fields are.
        /// </summary>
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right)]
        public int NumeroDoRPS { get; set; }
        [FileHelpers.FieldFixedLength(8)]
        [FileHelpers.FieldConverter(FileHelpers.ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataDeEmissaoDoRPS { get; set; }
        [FileHelpers.FieldFixedLength(1)]
        public int StatusDoRPS { get; set; }
        [FileHelpers.FieldFixedLength(1)]
        public int IdentificacaoCpfCnpjTomador { get; set; }
        /// <summary>
        /// A CPF has 11 digits and a CNPJ 14, so a CPF is padded on the left to fill the 14
        /// columns.
        /// </summary>
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right)]
        [FileHelpers.FieldFixedLength(14)]
        public string CpfCnpjTomador { get; set; }
        /// <summary>
        /// Has no alignment attribute and so uses the default left alignment, unlike the state
        /// registration that follows.
        /// </summary>
        [FileHelpers.FieldFixedLength(15)]
        public string InscricaoMunicipalTomador { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right)]
        public string InscricaoEstadualTomador { get; set; }
        [FileHelpers.FieldFixedLength(115)]
        public string NomeRazaoSocialTomador { get; set; }
        [FileHelpers.FieldFixedLength(3)]
        public string TipoEnderecoTomador { get; set; }
        [FileHelpers.FieldFixedLength(125)]
        public string EnderecoTomador { get; set; }
        [FileHelpers.FieldFixedLength(10)]
        public string NumeroEnderecoTomador { get; set; }
        [FileHelpers.FieldFixedLength(60)]
        public string ComplementoEnderecoTomador { get; set; }
        [FileHelpers.FieldFixedLength(72)]
        public string BairroDoTomador { get; set; }
        [FileHelpers.FieldFixedLength(50)]
        public string CidadeDoTomador { get; set; }
        [FileHelpers.FieldFixedLength(2)]
        public string UFDoTomador { get; set; }
        [FileHelpers.FieldFixedLength(8)]
        public string CEPDoTomador { get; set; }
        [FileHelpers.FieldFixedLength(11)]
        public string TelefoneDeContatoDoTomador { get; set; }
        [FileHelpers.FieldFixedLength(80)]
        public string EmailDoTomador { get; set; }
        /// <summary>
        /// The '0' fill turns a one-digit code such as "1" into "01".
        /// </summary>
        [FileHelpers.FieldFixedLength(2)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        public string TipoDeTributacaoDeServicos { get; set; }
        [FileHelpers.FieldFixedLength(50)]
        public string CidadeDePrestacaoDoServico { get; set; }
        [FileHelpers.FieldFixedLength(2)]
        public string UFDePrestacaoDoServico { get; set; }
        [FileHelpers.FieldFixedLength(2)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        public string RegimeEspecialDeTributacao { get; set; }
        [FileHelpers.FieldFixedLength(1)]
        public int OpcaoPeloSimples { get; set; }
        [FileHelpers.FieldFixedLength(1)]
        public int IncentivoCultural { get; set; }
        [FileHelpers.FieldFixedLength(4)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        public string ItemListaServicosLC116_03 { get; set; }
        [FileHelpers.FieldFixedLength(20)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        public string CNAE { get; set; }
        /// <summary>
        /// Uses five columns with two implied decimals. A rate of 5 formats as "5.00", becomes
        /// "500" and is padded to "00500". Reading "00500" gives 500 / 100 = 5.00.
        /// </summary>
        [FileHelpers.FieldFixedLength(5)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal),2)]
        public decimal Aliquota { get; set; }
        /// <summary>
        /// Fifteen columns hold up to 13 integer digits plus two decimals, so 1234.5 is written as
        /// "000000000123450". Every 15-column amount below uses the same layout.
        /// </summary>
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorServicos { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorDeducoes { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorDescontoCondicionado { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorDescontoIncondicionado { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorCOFINS { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorCSLL { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorINSS { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorIRPJ { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorPISPASEP { get; set; }
        /// <summary>
        /// The only nullable decimal in the record. Each of the other amounts holds a value, and 0
        /// is written as fifteen zeros.
        /// </summary>
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal? ValorOutrasRetencoesFederais { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right,'0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorISS { get; set; }
        /// <summary>
        /// Stored as one digit, so only values 0 through 9 fit.
        /// </summary>
        [FileHelpers.FieldFixedLength(1)]
        public int ISSRetido { get; set; }
        [FileHelpers.FieldFixedLength(8)]
        [FileHelpers.FieldConverter(FileHelpers.ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataCompetencia { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        public string CodigoObra { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        public string AnotacaoResponsabilidadeTecnica { get; set; }
        [FileHelpers.FieldFixedLength(5)]
        public string SerieRPSSubstituido { get; set; }
        /// <summary>
        /// Nullable counterpart of NumeroDoRPS, with the same width and alignment; it pairs with
        /// SerieRPSSubstituido.
        /// </summary>
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right)]
        public int? NumeroRPSSubstituido { get; set; }
        /// <summary>
        /// Thirty filler columns that keep the description at its fixed starting position.
        /// </summary>
        [FileHelpers.FieldFixedLength(30)]
        public string Reservado { get; set; }
        /// <summary>
        /// The last and widest field. Shorter text is padded out to 4000 characters, so every
        /// detail line has the same total length.
        /// </summary>
        [FileHelpers.FieldFixedLength(4000)]
        public string DiscriminacaoServicos { get; set; }
        /// <summary>
        /// FileHelpers creates each record through a parameterless constructor when it reads lines.
        /// </summary>
        public RegistroTipo20Detalhe() { }
    }
}
