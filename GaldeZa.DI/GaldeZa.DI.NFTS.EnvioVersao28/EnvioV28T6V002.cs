using FileHelpers;

namespace GaldeZa.DI.NFTS.EnvioVersao28
{
    /// <summary>
    /// Type 6 fixed-length record. FileHelpers writes the fields in declaration order at these
    /// widths, so moving or resizing one field shifts every column after it.
    /// </summary>
    [FixedLengthRecord]
    internal class EnvioV28T6V002
    {
        [FieldFixedLength(1)]
        public int TipodeRegistro = 6;                                               // Tipo de Registro  [A]┈[1]┈[ ]

        [FieldFixedLength(1), FieldAlign(AlignMode.Left, '0')]
        public string IndicadorDeCPFouCNPJdoTomador;                             // Indicador de CPF ou CNPJ do Tomador  [N]┈[1]┈[0]┈Baseado na tabela 1.4

        /// <summary>
        /// Right-aligned with '0' fill, so a CPF shorter than 14 digits goes out with leading
        /// zeros.
        /// </summary>
        [FieldFixedLength(14), FieldAlign(AlignMode.Right, '0')]
        public string CPFouCNPJdoTomador;                             // CPF ou CNPJ do Tomador  [A]┈[14]┈[0]┈Pos.9

        [FieldFixedLength(75), FieldAlign(AlignMode.Right, ' ')]
        public string NomeRazaoSocialDoTomador;                        // Nome/Razão Social do Tomador    [A]┈[75]┈[ ]

        [FieldFixedLength(2), FieldAlign(AlignMode.Right, ' ')]
        public string ChrFimdelinha = "/n";                            // Fim da linha/n
    }
}
