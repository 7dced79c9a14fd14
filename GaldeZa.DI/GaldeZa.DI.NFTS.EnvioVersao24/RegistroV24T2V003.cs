/*
 * Describes one fixed-width text record for FileHelpers: each public field becomes a slice of the
 * line, in declaration order, exactly as wide as its FieldFixedLength. The visible fields add up
 * to 2202 characters per record, and the 1000-character DiscriminacaoServicos comes last. Field
 * initialisers give the values a new instance writes unless a caller overwrites them. The date
 * fields use the yyyyMMdd converter, so a DateTime left at its default is written as 00010101.
 * Changing any width, or the order of the fields, shifts every later column.
 */
using FileHelpers;

namespace GaldeZa.DI.NFTS.EnvioVersao24
{
    [FixedLengthRecord]
    public class RegistroV24T2V003
    {
        /// <summary>
        /// Initialised to 4, so every record starts with that digit unless a caller assigns another
        /// value; with one position, only a single-digit value fits.
        /// </summary>
        [FieldFixedLength(1)] public int Type = 4;

        /// <summary>
        /// Right-aligned with '0' fill, so the text "123" is written as 00000123 in the eight
        /// positions.
        /// </summary>
        [FieldAlign(AlignMode.Right, '0')]
        [FieldFixedLength(08)]
        public string NumeroNFTS;

        /// <summary>
        /// Only the date part is written; the yyyyMMdd format drops any time of day held in the
        /// DateTime.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        [FieldFixedLength(08)]
        public System.DateTime DataHoraEmissaoNfts;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(05)]
        public string Serie;

        /// <summary>
        /// The int is turned into its decimal text and then padded on the right with spaces to 12
        /// positions, so 42 becomes "42" followed by ten spaces.
        /// </summary>
        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(12)]
        public int Documento;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        [FieldFixedLength(08)]
        public System.DateTime DataServico;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(08)]
        public string InscricaoMunicipalTomador;

        /// <summary>
        /// An int left unset is 0 and is written as "0" in this single position, as with the other
        /// TipoCnpjCpf fields.
        /// </summary>
        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(01)]
        public int TipoCnpjCpfTomador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(14)]
        public string CnpjCpfTomador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(75)]
        public string NomeTomador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(03)]
        public string TipoEnderecoTomador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(50)]
        public string EnderecoTomador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(10)]
        public string NumeroEnderecoTomador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(30)]
        public string ComplementoTomador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(30)]
        public string BairroTomador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(50)]
        public string CidadeTomador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(02)]
        public string UFTomador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(08)]
        public string CEPTomador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(75)]
        public string EmailTomador;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        [FieldFixedLength(08)]
        public System.DateTime DataCancelamento;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(12)]
        public string NumeroGuia;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        [FieldFixedLength(08)]
        public System.DateTime DataQuitacaoGuiaNfts;

        /// <summary>
        /// The amount fields here and below are strings, so the caller must format the amount; the
        /// record only pads it with spaces to 15 positions.
        /// </summary>
        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(15)]
        public string ValorServico;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(15)]
        public string ValorDeducoes;

        [FieldAlign(AlignMode.Left, '0')]
        [FieldFixedLength(05)]
        public string CodigoServico;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(04)]
        public string CodigoSubItem;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(04)]
        public string Aliquota;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(15)]
        public string ValorIss;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(01)]
        public string ISSRetido;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(01)]
        public int TipoCnpjCpfPrestador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(14)]
        public string CnpjCpfPrestador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(08)]
        public string InscricaoMunicipalPrestador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(75)]
        public string NomePrestador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(03)]
        public string TipoEndereco;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(50)]
        public string EnderecoPrestador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(10)]
        public string NumeroEnderecoPrestador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(30)]
        public string ComplementoPrestador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(30)]
        public string BairroPrestador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(50)]
        public string CidadePrestador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(02)]
        public string UFPrestador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(08)]
        public string CEPPrestador;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(75)]
        public string EmailPrestador;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        [FieldFixedLength(08)]
        public System.DateTime DataPagamento;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(08)]
        public string NotaSubstituta;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(15)]
        public string IssRecolhidoPorGuiaNfts;

        /// <summary>
        /// These four fields start with fixed values, so a new record writes 02, 0, T and 1 in them
        /// unless the caller changes them. Right alignment with '0' would also turn a one-character
        /// "2" into 02.
        /// </summary>
        [FieldAlign(AlignMode.Right, '0')]
        [FieldFixedLength(02)]
        public string TipoDocumento = "02";

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(01)]
        public string RegimeTributacao = "0";

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(01)]
        public string TributacaoServico = "T";

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(01)]
        public int TipoNFTS = 1;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(01)]
        public int TipoCnpjCpfIntermediario;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(14)]
        public string CnpjCpfIntermediario;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(08)]
        public string InscricaoMunicipalIntermediario;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(75)]
        public string NomeIntermediario;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(15)]
        public string RepassePlanoSaude;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(12)]
        public string NumeroInscricaoObra;

        /// <summary>
        /// Fills positions 1003 to 1202, so its width sets where the 1000-character
        /// DiscriminacaoServicos begins: at position 1203.
        /// </summary>
        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(200)]
        public string CampoReservado;

        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(1000)]
        public string DiscriminacaoServicos;

        // O fim de linha (CR LF) é o que o motor escreve depois de cada registro: o campo não vai para o arquivo.
        [FieldHidden]
        [FieldAlign(AlignMode.Left, ' ')]
        [FieldFixedLength(02)]
        public string ChrFimdelinha = "\r\n";
    }
}
