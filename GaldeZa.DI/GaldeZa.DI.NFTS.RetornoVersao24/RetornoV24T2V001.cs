using FileHelpers;
using System;

namespace GaldeZa.DI.NFTS.RetornoVersao24
{
	/// <summary>
	/// IDENTIFICACAO	PIC 	09(08);
	/// NUMERO			PIC		9(08)
	/// DATA-INI-PER	PIC		9(08)
	/// SERIE			PIC		X(05)
	/// NUMERONOTA		PIC		9(12)
	/// DATASERVICO		PIC		9(08)
	/// DATAQUISTADONOTAAPIC	PIC		9(08)
	/// VALORSERVICO	PIC		9(15)V99
	/// DEDUCOES		PIC		9(15)V99
	/// CODIGOSERVICO	PIC		09(05)
	/// SUBITEM			PIC		X(04)
	/// ALIQUOTA		PIC		X(04)
	/// TIPOCGCPRESTADOR PIC	9(01)
	/// CGCPRESTADOR	PIC		X(14)
	/// INSCRICAOPREST	PIC		X(08)
	/// NOMEPRESTADOR	PIC		X(75)
	/// TIPOENDERECO	PIC		X(03)
	/// ENDERECO		PIC		X(50)
	/// NUMERO			PIC		X(10)
	/// COMPLEMENTO		PIC		X(30)
	/// BAIRRO			PIC		X(30)
	/// CIDADE			PIC		X(50)
	/// UF				PIC		X(02)
	/// CODIGOPOSTAL	PIC		X(08)
	/// EMAIL			PIC		X(75)
	/// DEPOSITO		PIC		9(08) Aaaammdd
	/// DISCRIMSERVICO	PIC		X(1000)
	/// TIPO			PIC		9(01)
	/// TIPO-DOCUMENTO	PIC		X(02)
	/// STATUS;
	/// TRIBUTNOTA		PIC		X(01)
	/// REGIMEDETRIBUTACAO      X(01)
	/// SITPAGAMENTO            X(01)
	/// TIPO            PIC     9(01)
	/// CRLF			PIC		'/n'
	/// </summary>
	[FixedLengthRecord()]
	public class RetornoV24T2V001
	{
		[FieldFixedLength(8), FieldAlign(AlignMode.Right, ' ')]
		public string InscricaoMunicipalTomador;  //DI-RETOR-SER-INSCRICAO-MUNICIPAL

		[FieldFixedLength(8), FieldAlign(AlignMode.Right, '0')]
		public string NumeroNFTS; //DI-RETOR-SER-1-NUMERO-NFTS

		[FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
		public DateTime DataInicioPeriodo;

		[FieldFixedLength(5), FieldAlign(AlignMode.Left, ' ')]
		public string Serie;  //DI-RETOR-SER-SER

		[FieldFixedLength(12), FieldAlign(AlignMode.Left, ' ')]
		public long Documento; //DI-RETOR-SER-1-NUMERO-NFTS--9(12)

		[FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
		public DateTime DataServico; //DI-RETOR-SER-1-DATA-SERVICO--9(8)

		[FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
		public DateTime DataQuitacaoGuiaNfts; //DI-RETOR-SER-1-DATA-DEPOSITO-9(8)

		[FieldFixedLength(15), FieldAlign(AlignMode.Left, ' ')]
		public string ValorServico; //DI-RETOR-SER-1-VALOR-SERVICO-9(15)V99

		[FieldFixedLength(15), FieldAlign(AlignMode.Left, ' ')]
		public string ValorDeducoes; //DI-RETOR-SER-1-VALOR-DEDUCOES-9(15)V99

		[FieldFixedLength(5), FieldAlign(AlignMode.Left, '0')]
		public string CodigoServico; //DI-RETOR-SER-1-CODIGO-SERVICO--9(05)

		[FieldFixedLength(4), FieldAlign(AlignMode.Left, ' ')]
		public string CodigoSubItem; //DI-RETOR-SER-1-SUBITEM---X(04) 

		[FieldFixedLength(4), FieldAlign(AlignMode.Left, ' ')]
		public string Aliquota;

		[FieldFixedLength(15), FieldAlign(AlignMode.Left, ' ')]
		public string ValorIss;

		[FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
		public string ISSRetido;  //DI-RETOR-SER-NFTS-SIT-TRIB--- X(1)

		[FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
		public int TipoCnpjCpfPrestador; //DI-RETOR-SER-1-TIPO-CGC-CPF-PREST---X(1)

		[FieldFixedLength(14), FieldAlign(AlignMode.Left, ' ')]
		public string CnpjCpfPrestador; //--X(14)

		[FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
		public string InscricaoMunicipal; //--X(8)

		[FieldFixedLength(75), FieldAlign(AlignMode.Left, ' ')]
		public string NomePrestador; //--X(75)

		[FieldFixedLength(3), FieldAlign(AlignMode.Left, ' ')]
		public string TipoEndereco; //--X(3)

		[FieldFixedLength(50), FieldAlign(AlignMode.Left, ' ')]
		public string EnderecoPrestador; //DI-RETOR-SER-1-ENDERECO---X(50)

		[FieldFixedLength(10), FieldAlign(AlignMode.Left, ' ')]
		public string NumeroEnderecoPrestador;  //--X(10)

		[FieldFixedLength(30), FieldAlign(AlignMode.Left, ' ')]
		public string ComplementoPrestador;  //DI-RETOR-SER-1-COMPLEMENTO---X(30)

		[FieldFixedLength(30), FieldAlign(AlignMode.Left, ' ')]
		public string BairroPrestador;  //DI-RETOR-SER-1-BAIRRO-X(30)

		[FieldFixedLength(50), FieldAlign(AlignMode.Left, ' ')]
		public string CidadePrestador;  //DI-RETOR-SER-1-CIDAD--X(50)

		[FieldFixedLength(2), FieldAlign(AlignMode.Left, ' ')]
		public string UFPrestador;  //--X(2)

		[FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
		public string CEPPrestador;  //DI-RETOR-SER-1-CODIGO-POSTAL--X(8)

		[FieldFixedLength(75), FieldAlign(AlignMode.Left, ' ')]
		public string EmailPrestador;  //DI-RETOR-SER-1-CORREIO-ELETR-X(75)

		[FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
		public string DataPagamento;  //--9(8)

		[FieldFixedLength(1000), FieldAlign(AlignMode.Left, ' ')]
		public string DiscriminacaoServicos;  //DI-RETOR-SER-1-DISCRI-SERV--X(1000)		

		[FieldFixedLength(1)]
		public int Type = 4; //DI-RETOR-SER-1-INDICADOR-X(1)"4"

		[FieldFixedLength(2), FieldAlign(AlignMode.Right, '0')]
		public string TipoDocumento = "02"; //DI-RETOR-SER-1-TIPO-DOCUMENTO-X(2)

		[FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
		//--X(1) "N"
		/// <summary>
		/// Situação
		///  I Imune (T)
		///  J Suspenso (T)
		///  T Tributável
		///  N Normal (T)
		///  P Extemporânea (N)
		///  C Cancelada (C)
		///  - Não encontrada (N)
		///  </summary>
		public string RegimeTributacao = "0";

		[FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
		public string TributacaoServico = "T";  //--X(1)
																					// 'T'    |  TRIBUTACAO---------DI-RETOR-SER-1-TRIBUTACAO---.!?'`(X(1) "T" tributado
																					// 'I'    |  TRIBUTACAO---------DI-RETOR-SER-1-TRIBUTACAO---.!?'`(X(1) "I" imune
																					// 'J'    |  TRIBUTACAO---------DI-RETOR-SER-1-TRIBUTACAO---.!?'`(X(1) "J" com exeção

		[FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
		public int TipoNFTS = 1;  //DI-RETOR-SER-1-TIPO-X(1)

		[FieldFixedLength(2), FieldAlign(AlignMode.Left, ' ')]
		public string ChrFimdelinha = "/n";  //DI-RETOR-SER-1-FIMDELINHA--X(2)

	}

}
