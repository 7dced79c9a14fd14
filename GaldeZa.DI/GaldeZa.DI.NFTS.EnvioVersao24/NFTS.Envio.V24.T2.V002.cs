using System;
using FileHelpers;

namespace GaldeZa.DI.NFTS.EnvioVersao24
{
	[FixedLengthRecord]
    public class RegistroV24T2V002
    {
		/// <summary>
		/// Right-aligned with zero fill: "123" is written as "00000123", so the next column always
		/// starts at position 9.
		/// </summary>
		[FieldFixedLength(8)]
		[FieldAlign(AlignMode.Right, '0')]
		public string NumeroNFTS;
		
        /// <summary>
        /// The converter writes only year, month and day, so any time part of the DateTime is not
        /// written.
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataHoraEmissaoNfts;
		
        [FieldFixedLength(5)]
		[FieldAlign(AlignMode.Left, ' ')]
        public string Serie;
		
		[FieldFixedLength(12)]
		[FieldAlign(AlignMode.Left, ' ')]
		public int Documento;
		
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataServico;
		
		[FieldFixedLength(8)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string InscricaoMunicipalTomador;
		
		[FieldFixedLength(1)]
		[FieldAlign(AlignMode.Left, ' ')]
		public int TipoCnpjCpfTomador;
		
		[FieldFixedLength(14)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string CnpjCpfTomador;
		
		[FieldFixedLength(75)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string NomeTomador;
		
		[FieldFixedLength(3)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string TipoEnderecoTomador;
		
		[FieldFixedLength(50)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string EnderecoTomador;
		
		[FieldFixedLength(10)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string NumeroEnderecoTomador;
		
		[FieldFixedLength(30)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string ComplementoTomador;
		
		[FieldFixedLength(30)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string BairroTomador;
		
		[FieldFixedLength(50)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string CidadeTomador;
		
		[FieldFixedLength(2)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string UFTomador;
		
		[FieldFixedLength(8)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string CEPTomador;
		
		[FieldFixedLength(75)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string EmailTomador;
		
		/// <summary>
		/// DateTime has no empty value, so an unset cancellation date is written as "00010101", the
		/// yyyyMMdd form of DateTime.MinValue.
		/// </summary>
		[FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
		public DateTime DataCancelamento;
		
		[FieldFixedLength(12)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string NumeroGuia;
		
        /// <summary>
        /// This field follows the same rule as DataCancelamento: left unset, it is written as
        /// "00010101".
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
		public DateTime DataQuitacaoGuiaNfts;
		
        /// <summary>
        /// Values are kept as strings, so the caller's text is written as given, left-aligned and
        /// space-filled to 15 characters, with no decimal handling here.
        /// </summary>
        [FieldFixedLength(15)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string ValorServico;
		
        [FieldFixedLength(15)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string ValorDeducoes;
		
        [FieldFixedLength(5)]
		[FieldAlign(AlignMode.Left, '0')]
		public string CodigoServico;
		
        [FieldFixedLength(4)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string CodigoSubItem;
		
        [FieldFixedLength(4)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string Aliquota;
		
        [FieldFixedLength(15)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string ValorIss;
		
        [FieldFixedLength(1)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string ISSRetido;
		
		[FieldFixedLength(1)]
		[FieldAlign(AlignMode.Left, ' ')]
		public int TipoCnpjCpfPrestador;
		
		[FieldFixedLength(14)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string CnpjCpfPrestador;
		
		[FieldFixedLength(8)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string InscricaoMunicipalPrestador;
		
		[FieldFixedLength(75)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string NomePrestador;
		
		[FieldFixedLength(3)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string TipoEndereco;
		
		[FieldFixedLength(50)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string EnderecoPrestador;
		
		[FieldFixedLength(10)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string NumeroEnderecoPrestador;
		
		[FieldFixedLength(30)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string ComplementoPrestador;
		
		[FieldFixedLength(30)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string BairroPrestador;
		
		[FieldFixedLength(50)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string CidadePrestador;
		
		[FieldFixedLength(2)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string UFPrestador;
		
		[FieldFixedLength(8)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string CEPPrestador;
		
		[FieldFixedLength(75)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string EmailPrestador;
		
		/// <summary>
		/// An unset payment date is also written as "00010101".
		/// </summary>
		[FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
		public DateTime DataPagamento;
		
		[FieldFixedLength(8)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string NotaSubstituta;
		
		[FieldFixedLength(15)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string IssRecolhidoPorGuiaNfts;
		
		/// <summary>
		/// The intermediario block adds 1 + 14 + 8 + 75 = 98 characters, and RepassePlanoSaude adds
		/// 15 more. These 113 characters are what separate the 1990-character V002 line from the
		/// 1877-character V001 line.
		/// </summary>
		[FieldFixedLength(1)]
		[FieldAlign(AlignMode.Left, ' ')]
		public int TipoCnpjCpfIntermediario;
		
		[FieldFixedLength(14)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string CnpjCpfIntermediario;
		
		[FieldFixedLength(8)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string InscricaoMunicipalIntermediario;
		
		[FieldFixedLength(75)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string NomeIntermediario;
		
		/// <summary>
		/// RepassePlanoSaude is a string like the other value fields, so its formatting is entirely
		/// up to the caller.
		/// </summary>
		[FieldFixedLength(15)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string RepassePlanoSaude;
		
		/// <summary>
		/// This column fills positions 985 to 1984. The five type fields declared after it take
		/// positions 1985 to 1990, at the very end of the line.
		/// </summary>
		[FieldFixedLength(1000)]
		[FieldAlign(AlignMode.Left, ' ')]
		public string DiscriminacaoServicos;

        /// <summary>
        /// Tipo (T4) 
        /// <para />
        /// Tamanho: 1
        /// </summary>
        [FieldFixedLength(1)]
        public int Type = 4;
        /// <summary>
        /// Tipo de documento fiscal Fixo igual a “02” NFTS ** Para cancelamentos o valor deve 
        /// ser igual a “03” 
        /// <para />
        /// Tamanho: 2 numérico
        /// </summary>
        [FieldFixedLength(2)]
		[FieldAlign(AlignMode.Right, '0')]
        public string TipoDocumento = "02";

		
        /// <summary>
        /// Regime de Tributação (campo 1 – Tabela 13): 
        /// <para />
        /// 0 – Normal   
        /// <para />
        /// 1 – Simples ou Super Simples  
        /// <para />
        /// 2 – Microempresa Municipal (MEM)  
        /// <para />
        /// 6 – Isento  
        /// <para />
        /// 7 – Imune  
        /// <para />
        /// 8 – Não Tributável.
        /// <para />
        /// Tamanho: 1
        /// </summary>
        [FieldFixedLength(1)]
		[FieldAlign(AlignMode.Left, ' ')]
        public string RegimeTributacao = "0";

		
        /// <summary>
        /// Tributação do Serviço (campo 2 – Tabela 13): 
        /// <para />
        /// C – Crédito  
        /// <para />
        /// F – Mercado Governamental  
        /// <para />
        /// T – Tributado  
        /// <para />
        /// Tamanho: 1
        /// </summary>
        [FieldFixedLength(1)]
		[FieldAlign(AlignMode.Left, ' ')]
        public string TributacaoServico = "T";

        /// <summary>
        /// Tipo de NFTS 
        /// <para />
        /// Tamanho: 1
        /// </summary>
        [FieldFixedLength(1)]
		[FieldAlign(AlignMode.Left, ' ')]
        public int TipoNFTS = 1;

        /// <summary>
        /// Quebra de Linha 
        /// <para />
        /// Tamanho: 2
        /// </summary>
        [FieldHidden]
        public string ChrFimdelinha = "\r\n";
    }
}
