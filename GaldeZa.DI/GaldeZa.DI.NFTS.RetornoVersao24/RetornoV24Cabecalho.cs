using FileHelpers;
using System;

namespace GaldeZa.DI.NFTS.RetornoVersao24
{
	/// <summary>
	///	IDENTIFICACAO	PIC 	9(08)
	///	DATA-INI-PER	PIC	9(08) Aaaammdd
	///	DATA-FIM-PER	PIC	9(08) Aaaammdd
	///	ID																		01
	///	VERSAO 															VAR VERSAO DO LAYOUTPIC 9(03)
	///	CRLF																'/n'
	/// </summary> 
	[FixedLengthRecord()]
	public class RetornoV24Cabecalho
	{
		/// <summary>
		/// FileHelpers lays fields out in declaration order, so this order sets the columns:
		/// 8+8+8+1+3+2 gives a 30-character record.
		/// </summary>
		[FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
		public string InscricaoMunicipal;  //DI-EPRET-INSCRICAO-MUNICIPAL

		/// <summary>
		/// Must be eight digits in yyyyMMdd order, or conversion fails on read.
		/// </summary>
		[FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
		public DateTime DataInicioPeriodo;

		[FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
		public DateTime DataFimPeriodo;

		[FieldFixedLength(1)]
		public int TipodeRegistro = 1; //DI-EPRET-INDICADOR


		[FieldFixedLength(3), FieldAlign(AlignMode.Right, ' ')]
		public string Versao = "001"; // DI-EPRET-VERSAO-		

		[FieldFixedLength(2), FieldAlign(AlignMode.Right, ' ')]
		public string ChrFimdelinha = "/n"; //DI-EPRET-FIMDELINHA--X(2)

	}

}
