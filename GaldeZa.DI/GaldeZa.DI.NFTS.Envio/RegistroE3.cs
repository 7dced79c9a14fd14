using FileHelpers;

namespace GaldeZa.DI.NFTS.Envio
{
    /// <summary>
    /// Tomador line of 91 characters with indicator 6 in the last column. CpfCnpjTomador is
    /// right-aligned with spaces, so an 11-digit value gets three leading blanks.
    /// </summary>
    [FixedLengthRecord]
    public class RegistroE3
    {
        //DI-EPRET-2-IND-CGC-CPF X(1)
        [FieldFixedLength(1)]
        [FieldAlign(AlignMode.Right, '0')]
        public int TipoCpfCnpj;

        //DI-EPRET-2-CGC-CPF X(14);
        [FieldFixedLength(14)]
        [FieldAlign(AlignMode.Right, ' ')]
        public string CpfCnpjTomador;

        //DI-EPRET-2-NOME X(75)
        [FieldFixedLength(75)]
        [FieldAlign(AlignMode.Left, ' ')]
        public string NomeTomador;

        //DI-EPRET-2-INDICADOR	X(1) "6"
        [FieldFixedLength(1)]
        public int Type = 6;

        //CHR FIMDE LINHA-X(2): o motor do FileHelpers escreve o fim de linha
        [FieldHidden]
        public string ChrFimdelinha = "\r\n";
    }
}
