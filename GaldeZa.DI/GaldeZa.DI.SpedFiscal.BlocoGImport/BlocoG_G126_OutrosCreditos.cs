/*
 * Holds a G126 line. Its values are parsed, including the MoneyConverter amounts and an
 * IndiceConverter index, but the importer matches the record and copies none of its fields, so a
 * conversion error here still stops the import.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    [DelimitedRecord(Consts.Delimiter)]
    public class BlocoG_G126_OutrosCreditos
    {
        public string StartLine;

        public string Reg; // G126

        [FieldConverter(ConverterKind.Date, Consts.DateFormat)]
        public DateTime DataInicial;

        [FieldConverter(ConverterKind.Date, Consts.DateFormat)]
        public DateTime DataFinal;

        public int NumeroParcela;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal ValorParcela;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal ValorSomatorioSaidasTributadas;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal ValorTotalSaidas;

        [FieldConverter(typeof (IndiceConverter))]
        public decimal IndicePercentualValorSomatorio;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal ValorOutrosCreditosApuracao;

        public string EndLine;
    }
}
