/*
 * Lays out the header line of the NFTS send file as a FileHelpers fixed-length record. Fields are
 * written in declaration order, for 28 characters in all: the inscription, two yyyyMMdd dates,
 * indicator 1 and the version.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.NFTS.Envio
{
    /// <summary>
    /// Versao is zero-filled on the left, so its default of 1 is written as "001".
    /// </summary>
    [FixedLengthRecord]
    public class RegistroE1
    {
        //DI-EPRET-INSCRICAO-MUNICIPAL
        [FieldFixedLength(8), FieldAlign(AlignMode.Left, ' ')]
        public string InscricaoMunicipal;

        //DI-EPRET-INICIO-PERIODO-9(8)
        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataInicioPeriodo;

        //DI-EPRET-FIM-PERIODO-9(8)
        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataFimPeriodo;

        //DI-EPRET-INDICADOR
        [FieldFixedLength(1)]
        public int TipodeRegistro = 1;

        //DI-EPRET-VERSAO-TRANSACAO
        [FieldFixedLength(3), FieldAlign(AlignMode.Right, '0')]
        public int Versao = 1;

        //DI-EPRET-FIMDELINHA--X(2): o motor do FileHelpers escreve o fim de linha
        [FieldHidden]
        public string ChrFimdelinha = "\r\n";
    }

}
