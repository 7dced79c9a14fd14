/*
 * Tab-delimited record layout read with FileHelpers, where fields map to columns in declaration
 * order and empty Ncm, DataInicio and DataFim cells fall back to a space or to the fixed start and
 * end dates in the attributes.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.PisCofins.Settings
{
    [DelimitedRecord("\t")]
    public class AtividadeContribuicaoReceitaLayout
    {
        public string Codigo;
        public string Descricao;
        [FieldNullValue(typeof(string), " ")]
        public string Ncm;
        public string Aliquota;
        [FieldConverter(typeof(DateConverter))]
        [FieldNullValue(typeof(DateTime), "2010-1-1")]
        public DateTime DataInicio;
        [FieldConverter(typeof(DateConverter))]
        [FieldNullValue(typeof(DateTime), "2100-1-1")]
        public DateTime DataFim;

    }
}
