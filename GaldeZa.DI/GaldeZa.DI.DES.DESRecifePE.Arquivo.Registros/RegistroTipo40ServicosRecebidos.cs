/*
 * Maps one type 40 line to properties for FileHelpers, with columns in declaration order and
 * widths from the attributes. The provider's identification and address block has the same widths
 * as the tomador block of type 20. Space-filled reserved blocks sit between several fields so
 * later columns keep their positions. Amounts use ConversorDecimal with two implied decimals and
 * zero fill, dates are eight year-month-day digits, and the line ends with a 4000-character
 * description.
 */
using System;

namespace GaldeZa.DI.DES.DESRecifePE.Arquivo.Registros
{
    [FileHelpers.FixedLengthRecord]
    public class RegistroTipo40ServicosRecebidos
    {
        /// <summary>
        /// Defaults to 40, so new records carry their type code without being set.
        /// </summary>
        [FileHelpers.FieldFixedLength(2)]
        public int TipoRegistro { get; set; } = 40;
        /// <summary>
        /// Takes two columns here, whereas the RPS type in type 20 takes one.
        /// </summary>
        [FileHelpers.FieldFixedLength(2)]
        public int TipoDocumento { get; set; }
        [FileHelpers.FieldFixedLength(5)]
        public string SerieDocumento { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right)]
        public int NumeroDocumento { get; set; }
        [FileHelpers.FieldFixedLength(8)]
        [FileHelpers.FieldConverter(FileHelpers.ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataEmissao { get; set; }
        [FileHelpers.FieldFixedLength(1)]
        public int StatusDocumento { get; set; }
        [FileHelpers.FieldFixedLength(1)]
        public int IdentificacaoCPFCNPJPrestador { get; set; }
        /// <summary>
        /// A CPF has 11 digits and a CNPJ 14, so a CPF is padded on the left to fill the 14
        /// columns.
        /// </summary>
        [FileHelpers.FieldFixedLength(14)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right)]
        public string CPFCNPJPrestador { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right)]
        public string InscricaoMunicipalPrestador { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right)]
        public string InscricaoEstadualPrestador { get; set; }
        [FileHelpers.FieldFixedLength(115)]
        public string NomeRazaoSocialPrestador { get; set; }
        [FileHelpers.FieldFixedLength(3)]
        public string TipoEnderecoPrestador { get; set; }
        [FileHelpers.FieldFixedLength(125)]
        public string EnderecoPrestador { get; set; }
        [FileHelpers.FieldFixedLength(10)]
        public string NumeroEnderecoPrestador { get; set; }
        [FileHelpers.FieldFixedLength(60)]
        public string ComplementoEnderecoPrestador { get; set; }
        [FileHelpers.FieldFixedLength(72)]
        public string BairroPrestador { get; set; }
        [FileHelpers.FieldFixedLength(50)]
        public string CidadePrestador { get; set; }
        [FileHelpers.FieldFixedLength(2)]
        public string UFPrestador { get; set; }
        [FileHelpers.FieldFixedLength(8)]
        public string CEPPrestador { get; set; }
        [FileHelpers.FieldFixedLength(11)]
        public string TelefoneContatoPrestador { get; set; }
        [FileHelpers.FieldFixedLength(80)]
        public string EmailPrestador { get; set; }
        /// <summary>
        /// Unlike its type 20 counterpart, this two-character code has no zero fill, so it uses
        /// FileHelpers' default left alignment.
        /// </summary>
        [FileHelpers.FieldFixedLength(2)]
        public string TipoTributacaoServicos { get; set; }
        /// <summary>
        /// Fifty-four filler columns. Right alignment with a space fill writes a short value with
        /// leading spaces.
        /// </summary>
        [FileHelpers.FieldFixedLength(54)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, ' ')]
        public string Reservado { get; set; }
        [FileHelpers.FieldFixedLength(1)]
        public int OpcaoPeloSimples { get; set; }
        [FileHelpers.FieldFixedLength(4)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, '0')]
        public string ItemListaServicosLC116_03 { get; set; }
        [FileHelpers.FieldFixedLength(20)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, '0')]
        public string CNAE { get; set; }
        /// <summary>
        /// Uses the same encoding as the type 20 rate: 2.5 becomes "2.50", then "250", and is
        /// padded to "00250".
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
        /// Thirty filler columns that keep ValorISS at its fixed position.
        /// </summary>
        [FileHelpers.FieldFixedLength(30)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, ' ')]
        public string Reservado2 { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, '0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorISS { get; set; }
        /// <summary>
        /// One digit, so only values 0 through 9 fit.
        /// </summary>
        [FileHelpers.FieldFixedLength(1)]
        public int ISSRetido { get; set; }
        [FileHelpers.FieldFixedLength(8)]
        [FileHelpers.FieldConverter(FileHelpers.ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataCompetencia { get; set; }
        /// <summary>
        /// Another 30-column filler, which CodigoObra follows.
        /// </summary>
        [FileHelpers.FieldFixedLength(30)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, ' ')]
        public string Reservado3 { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        public string CodigoObra { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        public string AnotacaoResponsabilidadeTecnica { get; set; }
        /// <summary>
        /// The final field. Shorter text is padded to 4000 characters, so each type 40 line has the
        /// same length.
        /// </summary>
        [FileHelpers.FieldFixedLength(4000)]
        public string DiscriminacaoServicos { get; set; }
    }
}
