using FileHelpers;
using System;

namespace GaldeZa.DI.NFTS.EnvioVersao28
{
    /// <summary>
    /// Header line of 28 characters (1 + 8 + 8 + 8 + 3), written in declaration order.
    /// </summary>
    [FixedLengthRecord]
    internal class EnvioV28CabecalhoV001
    {
        [FieldFixedLength(1)]
        public int TipodeRegistro = 1;                                  // Tipo de Registro [A] [1]

        /// <summary>
        /// Right-aligned with spaces: a 7-character inscription is written with one leading space.
        /// </summary>
        [FieldFixedLength(8), FieldAlign(AlignMode.Right, ' ')]
        public string InscricaoMunicipalDoTomadorOuIntermediario;       // Inscrição Municipal do Tomador/Intermediario [A]  [8]

        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataInicioPeriodo;                              // Data Início Período [A]  [8] 

        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataFimPeriodo;                                 // Data Fim Período    [A]  [8]

        [FieldFixedLength(3), FieldAlign(AlignMode.Right, ' ')]
        public string VersaoDoArquivo = "001";                          // Versão do Arquivo = "001" [A]┈[3]┈[ ]

        [FieldHidden]
        public string ChrFimdelinha = "\r\n";                           // Fim da linha (CR LF): o engine o escreve ao fim de cada registro

    }
}
