using FileHelpers;

namespace GaldeZa.DI.NFTS.EnvioVersao28
{
    /// <summary>
    /// Trailer for the version 28 file, layout 4. It is written after the type 4 details, and
    /// ServiceNfts fills it with their count and totals.
    /// </summary>
    [FixedLengthRecord]
    internal class EnvioV28T9RodapeV001
    {
        [FieldFixedLength(1)]
        public int Type = 9;                                                         // Campo Tipo de Registro [A] [1]

        /// <summary>
        /// ServiceNfts sets this from the number of selected notes, zero-padded to 7 digits.
        /// </summary>
        [FieldFixedLength(7), FieldAlign(AlignMode.Right, '0')]
        public int NumeroLinhaDetalheTipo4;                        // Número da Linha Tipo de Detalhe 4  [A]┈[7]┈[0] Obrigatorio

        [FieldFixedLength(15), FieldAlign(AlignMode.Right, '0')]
        public string ValorTotalDosServicos;                       // Valor Total dos Serviços  [A]┈[15]┈[0] Obrigatorio

        [FieldFixedLength(15), FieldAlign(AlignMode.Right, '0')]
        public string ValorTotalDeducoes;                       // Valor Total das Deduções  [A]┈[15]┈[0] Obrigatorio


        [FieldHidden]
        public string ChrFimdelinha = "\r\n";                   // Fim da linha (CR LF): o engine o escreve ao fim de cada registro
    }
}
