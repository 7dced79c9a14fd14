/*
 * Declares the fixed-width record layouts that FileHelpers reads and writes for the DeclanRJ file:
 * an identification record, loose fiscal documents, payment guides, audits, collections and a
 * closing record. Fields are laid out in declaration order with the widths given, and every record
 * here sums to 360 characters, most of them with a wide string near the end taking up the
 * remainder before a final 5-digit zero-padded int. Changing any width therefore means shrinking
 * or growing that filler to keep the 360 total.
 */
using System;
using FileHelpers;


namespace GaldeZa.DI.DeclanRJ.Registros
{
    #region REGISTRO 01 – IDENTIFICAÇÃO DA EMPRESA

	/// <summary>
	/// Widths sum to 360 (4+15+8+4+1+1+1+14+64+40+4+8+4+8+8+64+4+8+64+4+8+1+14+1+1+1+1+5) with no
	/// filler field, so any change must be balanced elsewhere.
	/// </summary>
	[FixedLengthRecord()]
	public class Registro0100
	{
		
		[FieldFixedLength( 4 )]
		public string Campo1;

		[FieldFixedLength( 15 )]
		public string Campo2;

		[FieldFixedLength( 8 )]
		public string Campo3;

		/// <summary>
		/// Campo4 has no FieldAlign, so unlike the trailing int it is written with FileHelpers'
		/// default alignment and padding rather than zeros.
		/// </summary>
		[FieldFixedLength( 4 )]
		public int Campo4;

		[FieldFixedLength( 1 )]
		public string Campo5;

		[FieldFixedLength( 1 )]
		public string Campo6;

		[FieldFixedLength( 1 )]
		public string Campo7;

		[FieldFixedLength( 14 )]
		public string Campo8;

		[FieldFixedLength( 64 )]
		public string Campo9;

		[FieldFixedLength( 40 )]
		public string Campo10;

		[FieldFixedLength( 4 )]
		public string Campo11;

		[FieldFixedLength( 8 )]
		public string Campo12;

		[FieldFixedLength( 4 )]
		public string Campo13;

		[FieldFixedLength( 8 )]
		public string Campo14;

		[FieldFixedLength( 8 )]
		public string Campo15;

		[FieldFixedLength( 64 )]
		public string Campo16;

		[FieldFixedLength( 4 )]
		public string Campo17;

		[FieldFixedLength( 8 )]
		public string Campo18;

		[FieldFixedLength( 64 )]
		public string Campo19;

		[FieldFixedLength( 4 )]
		public string Campo20;

		[FieldFixedLength( 8 )]
		public string Campo21;

		[FieldFixedLength( 1 )]
		public string Campo22;

		/// <summary>
		/// 14 characters, exactly the length of ddMMyyyyHHmmss; the field is nullable, so it can
		/// hold no date instead of a DateTime.
		/// </summary>
		[FieldFixedLength( 14 )]
		[FieldConverter( ConverterKind.Date, "ddMMyyyyHHmmss" )]
		public DateTime? Campo23;

		[FieldFixedLength( 1 )]
		public string Campo24;

		[FieldFixedLength( 1 )]
		public string Campo25;

		[FieldFixedLength( 1 )]
		public string Campo26;

		[FieldFixedLength( 1 )]
		public string Campo27;

		/// <summary>
		/// Right-aligned and zero-padded to 5 digits, so 7 is written as 00007; the other records
		/// end with the same kind of field.
		/// </summary>
		[FieldFixedLength( 5 )]
		[FieldAlign( AlignMode.Right, '0' )]
		public int Campo28;
	}
    #endregion


    #region REGISTRO 02 – DOCUMENTOS FISCAIS AVULSOS EMITIDOS

    /// <summary>
    /// Eight one-character fields follow the 19-character prefix, then sixteen 15-wide decimals
    /// (240 characters), an 88-character filler and the 5-digit field: 19+8+240+88+5 = 360.
    /// </summary>
    [FixedLengthRecord()]
	public class Registro0200
	{

		[FieldFixedLength( 4 )]
		public string Campo1;

		[FieldFixedLength( 15 )]
		public string Campo2;

		[FieldFixedLength( 1 )]
		public string Campo3;

		[FieldFixedLength( 1 )]
		public string Campo4;

		[FieldFixedLength( 1 )]
		public string Campo5;

		[FieldFixedLength( 1 )]
		public string Campo6;

		[FieldFixedLength( 1 )]
		public string Campo7;

		[FieldFixedLength( 1 )]
		public string Campo8;

		[FieldFixedLength( 1 )]
		public string Campo9;

		[FieldFixedLength( 1 )]
		public string Campo10;

		/// <summary>
		/// Text comes from DecimalConverter and is then right-aligned and padded with '0' to 15
		/// characters; every decimal below uses the same pattern, at width 15 except 25 in the
		/// closing record.
		/// </summary>
		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo11;


		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo12;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo13;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo14;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo15;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo16;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo17;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo18;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo19;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo20;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo21;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo22;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo23;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo24;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo25;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo26;

		/// <summary>
		/// Filler sized so the record totals 360.
		/// </summary>
		[FieldFixedLength( 88 )]
		public string Campo27;

		[FieldFixedLength( 5 )]
		[FieldAlign( AlignMode.Right, '0' )]
		public int Campo28;
	}

    #endregion

    #region REGISTRO 03 – GUIAS DE RECOLHIMENTO

    /// <summary>
    /// 4+15+1+5+15 = 40 characters of data, then a 315 filler and the 5-digit field to reach 360.
    /// </summary>
    [FixedLengthRecord()]
	public class Registro0300
	{
		
		[FieldFixedLength( 4 )]
		public string Campo1;

		[FieldFixedLength( 15 )]
		public string Campo2;

		[FieldFixedLength( 1 )]
		public string Campo3;

		[FieldFixedLength( 5 )]
		public string Campo4;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo5;

		[FieldFixedLength( 315 )]
		public string Campo6;

		[FieldFixedLength( 5 )]
		[FieldAlign( AlignMode.Right, '0' )]
		public int Campo7;
	}


    #endregion

    #region REGISTRO 04 – AUDITORIAS/LANÇAMENTOS

    [FixedLengthRecord()]
	public class Registro0400
	{
		
		[FieldFixedLength( 4 )]
		public string Campo1;

		[FieldFixedLength( 15 )]
		public string Campo2;

		[FieldFixedLength( 1 )]
		public string Campo3;

		/// <summary>
		/// Strings, yet zero-padded on the left: "123" in this 5-wide field becomes "00123", and
		/// Campo5 pads to 8 the same way.
		/// </summary>
		[FieldFixedLength( 5 )]
		[FieldAlign( AlignMode.Right, '0' )]
		public string Campo4;
        
		[FieldFixedLength( 8 )]
		[FieldAlign( AlignMode.Right, '0' )]
		public string Campo5;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo6;

		/// <summary>
		/// 307-wide filler bringing 4+15+1+5+8+15 = 48 data characters up to 355 before the final
		/// field.
		/// </summary>
		[FieldFixedLength( 307 )]
		public string Campo7;

		[FieldFixedLength( 5 )]
		[FieldAlign( AlignMode.Right, '0' )]
		public int Campo8;
	}

    #endregion

    #region REGISTRO 05 – ARRECADAÇÃO

    /// <summary>
    /// Prefix of 19, then 2+1, four 15-wide decimals (60) and a 273 filler, plus 5: 360 in total.
    /// </summary>
    [FixedLengthRecord()]
	public class Registro0500
	{
		[FieldFixedLength( 4 )]
		public string Campo1;

		[FieldFixedLength( 15 )]
		public string Campo2;

		[FieldFixedLength( 2 )]
		public string Campo3;

		[FieldFixedLength( 1 )]
		public string Campo4;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo5;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo6;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo7;

		[FieldFixedLength( 15 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo8;

		[FieldFixedLength( 273 )]
		public string Campo9;

		[FieldFixedLength( 5 )]
		[FieldAlign( AlignMode.Right, '0' )]
		public int Campo10;
	}

    #endregion

    #region REGISTRO 99 – ENCERRAMENTO

    /// <summary>
    /// A 4-character first field, a 25-wide decimal, two 5-digit ints, a 316 filler and the
    /// trailing 5-digit field, 360 in all.
    /// </summary>
    [FixedLengthRecord()]
	public class Registro9999
	{
		
		[FieldFixedLength( 4 )]
		public string Campo1;

		[FieldFixedLength( 25 )]
		[FieldConverter( typeof( DecimalConverter ) ), FieldAlign( AlignMode.Right, '0' )]
		public decimal Campo2;

		[FieldFixedLength( 5 )]
		[FieldAlign( AlignMode.Right, '0' )]
		public int Campo3;

		[FieldFixedLength( 5 )]
		[FieldAlign( AlignMode.Right, '0' )]
		public int Campo4;

		[FieldFixedLength( 316 )]
		public string Campo5;

		[FieldFixedLength( 5 )]
		[FieldAlign( AlignMode.Right, '0' )]
		public int Campo6;
	}

    #endregion

}
