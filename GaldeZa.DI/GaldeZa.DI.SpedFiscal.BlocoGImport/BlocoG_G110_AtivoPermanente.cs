/*
 * Holds the G110 line of a movement file. Money fields go through MoneyConverter, which reads
 * digits without a separator as hundredths, and the index goes through IndiceConverter with eight
 * implied decimals. The importer copies only the two dates and the two output totals into the
 * period; the other values are parsed and discarded.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    [DelimitedRecord(Consts.Delimiter)]
    public class BlocoG_G110_AtivoPermanente
    {
        public string StartLine;

        public string Reg; // G110

        [FieldConverter(ConverterKind.Date, Consts.DateFormat)]
        public DateTime DataInicial;

        [FieldConverter(ConverterKind.Date, Consts.DateFormat)]
        public DateTime DataFinal;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal SaldoInicialIcms;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal SomatorioParcelas;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal ValorSomatorioSaidasTributadas;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal ValorTotalSaidas;

        [FieldConverter(typeof (IndiceConverter))]
        public decimal IndicePercentualValorSomatorio;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal ValorIcmsApropriadoApuracao;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal ValorOutrosCreditosApuracao;

        public string EndLine;
    }
}
