using System;
using FileHelpers;

namespace GaldeZa.DI.NFTS.EnvioVersao24
{
	/// <summary>
	/// Trailer of 53 characters, the same width as RegistroE4, but with indicator 9 in the first
	/// column instead of the last. Totals are strings written as given and padded left with zeros,
	/// so "1500" becomes "000000000001500"; the caller decides the decimal format.
	/// </summary>
	[FixedLengthRecord]
    public class EnvioV24T9Rodape
    {
        /// <summary>
        /// Tipo (T9) 
        /// <para />
        /// Tamanho: 1
        /// </summary>
        [FieldFixedLength(1)]
        public int Type = 9;

        /// <summary>
        /// Número da Linha de Detalhe (T4) 
        /// <para />
        /// Tamanho: 7 numérico
        /// </summary>
        [FieldFixedLength(7)]
		[FieldAlign(AlignMode.Right, '0')]
        public int NumeroLinhaDetalhe4;

        /// <summary>
        /// Valor total dos serviços 
        /// <para />
        /// Tamanho: 15 numérico
        /// </summary>
        [FieldFixedLength(15)]
		[FieldAlign(AlignMode.Right, '0')]
        public string ValorTotalServicos;

        /// <summary>
        /// Valor total das deduções 
        /// <para />
        /// Tamanho: 15 numérico
        /// </summary>
        [FieldFixedLength(15)]
		[FieldAlign(AlignMode.Right, '0')]
        public string ValorTotalDeducoes;

        /// <summary>
        /// Valor total do ISS 
        /// <para />
        /// Tamanho: 15 numérico
        /// </summary>
        [FieldFixedLength(15)]
		[FieldAlign(AlignMode.Right, '0')]
        public string ValorTotalISS;

        /// <summary>
        /// Quebra de Linha 
        /// <para />
        /// Tamanho: 2 numérico
        /// </summary>
        [FieldHidden]
        public string ChrFimdelinha = "\r\n";
    }
}
