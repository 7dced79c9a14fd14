/*
 * Holds a G125 asset movement. CodIndBem is matched against BlocoGItem.CodigoItem, and
 * TipoMovimentacao decides whether the movement is stored at once or waits for its G130 and G140
 * lines. The money fields use MoneyConverter's two implied decimals.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    [DelimitedRecord(Consts.Delimiter)]
    public class BlocoG_G125_MovimentoDeBem
    {
        public string StartLine;

        public string Reg; // G125

        public string CodIndBem;

        [FieldConverter(ConverterKind.Date, Consts.DateFormat)]
        public DateTime DataMovimentacao;

        public string TipoMovimentacao;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal ValorIcmsOperacaoPropria;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal ValorIcmsOperacaoSt;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal ValorIcmsOperacaoFrete;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal ValorIcmsDiferencialAliquota;

        public int NumeroParcela;

        [FieldConverter(typeof (MoneyConverter))]
        public decimal ValorParcelaIcms;

        public string EndLine;
    }
}
