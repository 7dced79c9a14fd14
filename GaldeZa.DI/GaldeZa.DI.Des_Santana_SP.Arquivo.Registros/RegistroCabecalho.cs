/*
 * FileHelpers layout of the fixed-length header line: type, version, Ccm, start and end dates as
 * yyyyMMdd, then CR LF, for 30 characters in all.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.Des_Santana_SP.Arquivo.Registros
{
    [FixedLengthRecord]
    public class RegistroCabecalho
    {
        [FieldFixedLength(1)]
        public string TipoRegistro { get; set; }

        [FieldFixedLength(3)]
        public string Versao { get; set; }

        /// <summary>
        /// Padded on the left with zeros to 8 characters, so "1234" is written as "00001234".
        /// </summary>
        [FieldFixedLength(8)]
        [FieldAlign(AlignMode.Right, '0')]
        public string Ccm { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataInicial { get; set; }

        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataFinal { get; set; }

        [FieldFixedLength(2)]
        public string FimDeLinha { get; set; } = "\r\n";
    }
}
