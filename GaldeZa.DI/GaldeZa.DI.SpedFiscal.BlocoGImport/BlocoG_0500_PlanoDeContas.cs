/*
 * Holds one 0500 chart-of-accounts line. DataInclusao is parsed with Consts.DateFormat, and the
 * importer copies every field except StartLine, Reg and EndLine into BlocoGPlanoContas.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    [DelimitedRecord(Consts.Delimiter)]
    public class BlocoG_0500_PlanoDeContas
    {
        public string StartLine;

        public string Reg; // 0500

        [FieldConverter(ConverterKind.Date, Consts.DateFormat)]
        public DateTime DataInclusao;

        public string CodigoNatureza;
        public string IndicadorTipoConta;
        public int NivelConta;
        public string CodigoConta;
        public string NomeConta;

        public string EndLine;
    }
}
