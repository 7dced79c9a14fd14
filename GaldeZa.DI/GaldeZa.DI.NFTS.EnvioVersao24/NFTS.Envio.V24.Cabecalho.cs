using System;
using FileHelpers;

namespace GaldeZa.DI.NFTS.EnvioVersao24
{
	/// <summary>
	/// Header for this layout is 28 characters, the same fields and width as RegistroE1, but with
	/// record type and version first, so the two classes are not interchangeable. Versao is padded
	/// with spaces, not zeros, so a shorter value such as "1" becomes "  1"; keep the
	/// three-character default.
	/// </summary>
	[FixedLengthRecord]
    public class EnvioV24Cabecalho
    {
		 /// <summary>
        /// Tipo de registro Fixo igual a 1 
        /// <para />
        /// Tamanho: 1 numérico
        /// </summary>
        [FieldFixedLength(1)]
        public int TipodeRegistro = 1;
		
        /// <summary>
        /// Versão do Layout Fixo igual a “001”
        /// <para />
        /// Tamanho: 3 numérico
        /// </summary>
        [FieldFixedLength(3)]
		[FieldAlign(AlignMode.Right, ' ')]
        public string Versao = "001";

        /// <summary>
        /// Inscrição Municipal do Prestador de Serviços na Prefeitura
        /// <para />
        /// Tamanho: 8 numérico
        /// </summary>
        [FieldFixedLength(8)]
		[FieldAlign(AlignMode.Left, ' ')]
        public string InscricaoMunicipal;

        /// <summary>
        /// Data de Início do Período apurado
        /// <para />
        /// Tamanho: 8 numérico
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataInicioPeriodo;

        /// <summary>
        /// Data do Fim do Período apurado
        /// <para />
        /// Tamanho: 8 numérico
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataFimPeriodo;

        /// <summary>
        /// Quebra de Linha 
        /// <para />
        /// Tamanho: 2
        /// </summary>
        [FieldHidden]
        public string ChrFimdelinha = "\r\n";
    }
}
