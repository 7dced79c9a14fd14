/*
 * FileHelpers layout of the 0000 line. Fields are read in declaration order between pipes, and
 * both DateTime fields are parsed with the dd/MM/yyyy HH:mm:ss format, so a date written any other
 * way raises a conversion error.
 */
using FileHelpers;
using System;

namespace GaldeZa.DI.FCI.DataImport.Bloco0
{
    [DelimitedRecord(Consts.Delimiter)]
    public class Registro0000
    {
        public string Reg;
        public string Cnpj;
        public string RazaoSocial;
        public string VersaoLayout;
        public string HashCode;
        [FieldConverter(ConverterKind.Date, Consts.DateTimeFormat)]
        public DateTime DataRecepcao;
        public string CodigoRecepcao;
        [FieldConverter(ConverterKind.Date, Consts.DateTimeFormat)]
        public DateTime DataValidacao;
        public string IndicadorValidacao;
    }
}
