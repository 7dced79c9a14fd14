/*
 * Holds one 0600 cost-centre line; the importer copies its date, code and name into a
 * BlocoGCentroCusto.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    [DelimitedRecord(Consts.Delimiter)]
    public class BlocoG_0600_CentroCusto
    {
        public string StartLine;

        public string Reg; // 0600

        [FieldConverter(ConverterKind.Date, Consts.DateFormat)]
        public DateTime DataInclusao;

        public string CodigoCentroCusto;
        public string NomeCentroCusto;

        public string EndLine;
    }
}
