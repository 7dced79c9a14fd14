/*
 * Maps the type 10 header line of the fixed-width file for FileHelpers. Each property takes the
 * next run of characters in declaration order, with the width set by its attribute. Reordering
 * properties or changing a width therefore shifts every later column.
 */
using System;

namespace GaldeZa.DI.DES.DESRecifePE.Arquivo.Registros
{
    [FileHelpers.FixedLengthRecord]
    public class RegistroTipo10Cabecalho
    {
        /// <summary>
        /// Defaults to 10, so a newly built header writes its record-type code without being set.
        /// </summary>
        [FileHelpers.FieldFixedLength(2)]
        public int TipoRegistro { get; set; } = 10;
        [FileHelpers.FieldFixedLength(3)]
        public string VersaoArquivo { get; set; }
        [FileHelpers.FieldFixedLength(1)]
        public int IdentificacaoCPFCNPJContribuinte { get; set; }
        [FileHelpers.FieldFixedLength(14)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right)]
        public string CPFCNPJContribuinte { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right)]
        public string InscricaoMunicipalContribuinte { get; set; }
        /// <summary>
        /// Both period dates are read and written as eight year-month-day digits with no
        /// separators.
        /// </summary>
        [FileHelpers.FieldFixedLength(8)]
        [FileHelpers.FieldConverter(FileHelpers.ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataInicioPeriodoTransferido { get; set; }
        [FileHelpers.FieldFixedLength(8)]
        [FileHelpers.FieldConverter(FileHelpers.ConverterKind.Date, "yyyyMMdd")]
        public DateTime DataFimPeriodoTransferido { get; set; }
        [FileHelpers.FieldFixedLength(2)]
        public string CaractereFimDeLinha { get; set; }
        public RegistroTipo10Cabecalho() { }
    }
}
