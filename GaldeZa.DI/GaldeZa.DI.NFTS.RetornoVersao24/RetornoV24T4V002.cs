using FileHelpers;
using System;

namespace GaldeZa.DI.NFTS.RetornoVersao24
{
	/// <summary>
	/// IDENTIFICACAO	             PIC	9(08)
	/// NUMERO		             PIC	9(08)
	/// DATA-INI-PER	             PIC	9(08)
	/// SERIE			     PIC	X(05)
	/// NUMERONOTA		     PIC	9(12)
	/// DATASERVICO		     PIC	9(08)
	/// DATAQUISTADONOTAA	     PIC	9(08)
	/// VALORSERVICO	             PIC	9(15)V99
	/// DEDUCOES  		     PIC	9(15)V99
	/// CODIGOSERVICO	             PIC	09(05)
	/// SUBITEM			     PIC	X(04)
	/// ALIQUOTA			     PIC	X(04)
	/// TIPOCGCPRESTADOR             PIC	9(01)
	/// CGCPRESTADOR 	             PIC	X(14)
	/// INSCRICAOPREST               	PIC	X(08)
	/// NOMEPRESTADOR	             PIC	X(75)
	/// TIPOENDERECO			     X(03)
	/// ENDERECO		             PIC	X(50)
	/// NUMERO			             X(10)
	/// COMPLEMENTO		             PIC	X(30)
	/// BAIRRO			             PIC	X(30)
	/// CIDADE			             PIC	X(50)
	/// UF				             PIC	X(02)
	/// CODIGOPOSTAL	             PIC	X(08)
	/// EMAIL			             PIC	X(75)
	/// DEPOSITO		             PIC	9(08) Aaaammdd
	/// NOTASUBSTITUTA		     X(15)
	/// VALORISSRECOLHIDO	     PIC	9(15)V99
	/// TIPOCGCINTERMEDIA	             PIC	9(01)
	/// CGCINTERMEDIARIO             PIC	X(14)
	/// MUNICIPALINTERMEDIARIO       PIC	X(08)
	/// NOMEINTERMEDIARIO	             PIC	X(75)
	/// PLANODESAUDE		     X(15)
	/// DISCRIMSERVICO	             PIC	X(1000)
	/// TIPO			             PIC	9(01)
	/// TIPO-DOCUMENTO	             PIC X(02)
	/// STATUS;
	/// TRIBUTNOTA		             PIC	X(01)
	/// REGIMEDETRIBUTACAO           PIC X(01)
	/// SITPAGAMENTO                 PIC X(01)
	/// TIPO                         PIC	9(01)
	/// CRLF			             PIC	'/n'
	/// - Cabeçalho do Registro +1+2+x(1000)) de Tomador (2) de Encadeamento (4) por Serviço Prestado Novo Layout v002(NFTS)
	/// </summary>
	/// 
	[FixedLengthRecord()]
	public class RetornoV24T4V002
	{
		[FieldFixedLength(8), FieldAlign(AlignMode.Right, ' ')]
		public string InscricaoMunicipalTomador;  //DI-RETOR-SER-INSCRICAO-MUNICIPAL

		[FieldFixedLength(8), FieldAlign(AlignMode.Right, '0')]
		public string NumeroNFTS; //DI-RETOR-SER-1-NUMERO-NFTS

		[FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
		public DateTime DataInicioPeriodo;

		[FieldFixedLength(5), FieldAlign(AlignMode.Left, ' ')]
		public string Serie;  //DI-RETOR-SER-SERIE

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
		public string ISSRetido;  //DI-RETOR-SER-NFTS-SIT-TRIB---X(1)

		[FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
		public int TipoCnpjCpfPrestador; //DI-RETOR-SER-1-TIPO-CGC-CPF-PREST---X(1)

		[FieldFixedLength(14), FieldAlign(AlignMode.Left, ' ')]
		public string CnpjCpfPrestador; //DI-RETOR-SER-1-CGC-CPF-PREST----X(14)

		[FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
		public string InscricaoMunicipal;  //DI-RETOR-SER-1-INSCRICAO-MUNI-PRES-X(8)

		[FieldFixedLength(75), FieldAlign(AlignMode.Left, ' ')]
		public string NomePrestador; //--NOME-PREST-----X(75)

		[FieldFixedLength(3), FieldAlign(AlignMode.Left, ' ')]
		public string TipoEndereco;  //DI-RETOR-SER-1-TIPO-ENDERECO---X(3)

		[FieldFixedLength(50), FieldAlign(AlignMode.Left, ' ')]
		public string EnderecoPrestador; //DI-RETOR-SER-1-ENDERECO---X(50)

		[FieldFixedLength(10), FieldAlign(AlignMode.Left, ' ')]
		public string NumeroEnderecoPrestador;  //DI-RETOR-SER-1-NUMERO-X(10)

		[FieldFixedLength(30), FieldAlign(AlignMode.Left, ' ')]
		public string ComplementoPrestador;  //DI-RETOR-SER-1-COMPLEMENTO---X(30)

		[FieldFixedLength(30), FieldAlign(AlignMode.Left, ' ')]
		public string BairroPrestador;  //DI-RETOR-SER-1-BAIRRO-X(30)

		[FieldFixedLength(50), FieldAlign(AlignMode.Left, ' ')]
		public string CidadePrestador;  //-DI-RETOR-SER-1-CIDAD--X(50)

		[FieldFixedLength(2), FieldAlign(AlignMode.Left, ' ')]
		public string UFPrestador;  //DI-RETOR-SER-1-UF------------X(2)

		[FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
		public string CEPPrestador;  //DI-RETOR-SER-1-CODIGO-POSTAL--X(8)

		[FieldFixedLength(75), FieldAlign(AlignMode.Left, ' ')]
		public string EmailPrestador;  //DI-RETOR-SER-1-CORREIO-ELETR-X(75)

		[FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
		public string DataPagamento;  //DI-RETOR-SER-1-DATA-DEPOSITO--9(8)

		[FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
		public string NotaSubistituta;  //DI-RETOR-SER-1-NOTA-SUBSTITUTA	X(15)

		[FieldFixedLength(15), FieldAlign(AlignMode.Left, ' ')]
		public string ValorISSRecolhido;  //DI-RETOR-SER-1-VALOR-ISS-RECOLHIDO	9(15)V99

		[FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
		public int TipoCnpjCpfIntermediario;  //DI-RETOR-SER-1-TIPO-CGC-CPF-INTER	9(01) 1 - CPF
											  //																	2 - CNPJ
											  //																	3 - Exterior

		[FieldFixedLength(14), FieldAlign(AlignMode.Left, ' ')]
		public string CnpjCpfIntermediario;  //DI-RETOR-SER-1-CGC-CPF-INTERMEDIA	X(14)

		[FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
		public string InscricaoMunicipalIntermediario;  //DI-RETOR-SER-1-INSCR-MUNI-INTERM	X(08)

		[FieldFixedLength(75), FieldAlign(AlignMode.Left, ' ')]
		public string NomeIntermediario;  //DI-RETOR-SER-1-NOME-INTERMEDIARIO	X(75)

		[FieldFixedLength(15), FieldAlign(AlignMode.Left, ' ')]
		public string ValorRepassePlanoSaude;  //DI-RETOR-SER-1-PLANO-DE-SAUDE	9(15)V99

		[FieldFixedLength(1000), FieldAlign(AlignMode.Left, ' ')]
		public string DiscriminacaoServicos;  //DI-RETOR-SER-1-DISCRI-SERV		X(1000)

		[FieldFixedLength(1)]
		public int Type = 4; //DI-RETOR-SER-1-INDICADOR-X(1)"4"

		[FieldFixedLength(2), FieldAlign(AlignMode.Right, '0')]
		public string TipoDocumento = "02"; //DI-RETOR-SER-1-TIPO-DOCUMENTO-X(2)

		[FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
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
		public string RegimeTributacao = "0";  //DI-RETOR-SER-REGIMEDETRIBUTACAO		X(01)


		[FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
		public string TributacaoServico = "T";  //DI-RETOR-SER-TRIBUTNOTA	X(01)								
		// 'T'    |  TRIBUTACAO---------DI-RETOR-SER-1-TRIBUTACAO---.!?'`(X(1) "T" tributado
		// 'I'    |  TRIBUTACAO---------DI-RETOR-SER-1-TRIBUTACAO---.!?'`(X(1) "I" imune
		// 'J'    |  TRIBUTACAO---------DI-RETOR-SER-1-TRIBUTACAO---.!?'`(X(1) "J" com exeção

		[FieldFixedLength(1), FieldAlign(AlignMode.Left, ' ')]
		public int TipoNFTS = 1;  //DI-RETOR-SER-1-TIPO-X(1)

		[FieldFixedLength(2), FieldAlign(AlignMode.Left, ' ')]
		public string ChrFimdelinha = "/n";  //DI-RETOR-SER-1-FIMDELINHA--X(2)

	}

}
