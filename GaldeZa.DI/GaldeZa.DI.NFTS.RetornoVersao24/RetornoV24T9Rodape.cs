using FileHelpers;

namespace GaldeZa.DI.NFTS.RetornoVersao24
{
    #region  TIPO     9   REGISTRO RODAPE DO ARQUIVO

    /// <summary>
    /// Fixed-length trailer. Fields follow declaration order, so reordering them shifts every later
    /// column.
    /// </summary>
    [FixedLengthRecord]
    public class RetornoV24T9Rodape
    {
        [FieldFixedLength(1)]
        public int Type = 9;                                                         // Campo Tipo de Registro [A] [1]

        /// <summary>
        /// Count of type 4 detail lines, zero-padded to seven digits; for example, 42 is written as
        /// 0000042.
        /// </summary>
        [FieldFixedLength(7), FieldAlign(AlignMode.Right, '0')]
        public int NumeroLinhaDetalhe4;                  // Número da Linha Detalhe do Tipo 4 [A]┈[7]┈[0]┈Pos.4

        /// <summary>
        /// The totals are text, right-aligned and zero-padded to 15 characters, so their format is
        /// kept exactly as in the file.
        /// </summary>
        [FieldFixedLength(15), FieldAlign(AlignMode.Right, '0')]
        public string ValorTotalServicos;                         // Valor Total Serviços [A]┈[15]┈[0]┈Pos.11

        [FieldFixedLength(15), FieldAlign(AlignMode.Right, '0')]
        public string ValorTotalDeducoes;                         // Valor Total Deduções [A]┈[15]┈[0]┈Pos.26

        [FieldFixedLength(15), FieldAlign(AlignMode.Right, '0')]
        public string ValorTotalISS;                                    // Valor Total ISS [A]┈[15]┈[0]┈Pos.41

        [FieldFixedLength(2), FieldAlign(AlignMode.Right, ' ')]
        public string ChrFimdelinha = "/n";                   // Fim da linha/n
    }
    #endregion

}
