/*
 * Lays out the trailer line of the NFTS send file. It holds a 7-digit detail line count, three
 * 15-character totals and indicator 9, for 53 characters in all.
 */
using FileHelpers;

namespace GaldeZa.DI.NFTS.Envio
{
    /// <summary>
    /// The totals are preformatted strings zero-filled on the left, so "150000" is written as nine
    /// zeros then "150000".
    /// </summary>
    [FixedLengthRecord]
    public class RegistroE4
    {
        //DI-EPRET-NUM-LINHA---DETALHE-9(7)
        [FieldFixedLength(7)]
        [FieldAlign(AlignMode.Right, '0')]
        public int NumeroLinhaDetalhe4;

        //DI-EPRET-VALOR-TOTAL-SERV-9(15)V99
        [FieldFixedLength(15)]
        [FieldAlign(AlignMode.Right, '0')]
        public string ValorTotalServicos;

        //DI-EPRET-VALOR-TOTAL-DEDUCAO-9(15)V99
        [FieldFixedLength(15)]
        [FieldAlign(AlignMode.Right, '0')]
        public string ValorTotalDeducoes;

        //DI-EPRET-VALOR-TOTAL-ISS-9(15)V99
        [FieldFixedLength(15)]
        [FieldAlign(AlignMode.Right, '0')]
        public string ValorTotalIss;

        //DI-EPRET-INDICADOR-X(1) "9"
        [FieldFixedLength(1)]
        public int Type = 9;

        //CHR FIMDE LINHA-X(2): o motor do FileHelpers escreve o fim de linha
        [FieldHidden]
        public string ChrFimdelinha = "\r\n";
    }

}
