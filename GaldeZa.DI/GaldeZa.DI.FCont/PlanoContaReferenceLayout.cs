/*
 * FileHelpers layout for pipe-delimited reference-account lines, skipping one header line. Fields
 * map to columns in declaration order, and the two validity dates are nullable and parsed as
 * ddMMyyyy.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.FCont
{
    [DelimitedRecord("|"), IgnoreFirst(1)]
    public class PlanoContaReferenceLayout
    {
        public string Codigo;

        public string Descricao;

        [FieldConverter(ConverterKind.Date, "ddMMyyyy")]
        public DateTime? DataInicioValidade;

        [FieldConverter(ConverterKind.Date, "ddMMyyyy")]
        public DateTime? DataFimValidade;

        public string Ordem;

        public string Tipo;

        public string CodSup;

        public string Nivel;

        public string Natureza;
    }
}
