/*
 * FileHelpers layout for a pipe-delimited file of additional-information codes, skipping its
 * header line and blank lines; DataInicio is parsed as ddMMyyyy, while DataFim stays text.
 */
using FileHelpers;
using System;

namespace GaldeZa.DI.Apuracao.InormacoesAdicionais
{
    [DelimitedRecord("|")]
    [IgnoreFirst(1)]
    [IgnoreEmptyLines(true)]
    public class CodInfAdicionaisFilesHelper
    {
        public string CodInfAdicional;
        public string Nome;
        [FieldConverter(ConverterKind.Date, "ddMMyyyy")]
        public DateTime DataInicio;
        [FieldNullValue("")]
        public string DataFim;
    }
}
