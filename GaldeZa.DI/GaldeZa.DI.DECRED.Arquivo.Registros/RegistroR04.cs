/*
 * Lays out one payment line keyed by the holder's CPF, the month and the invoice identification.
 * Its seven fields are written with no separator, and their widths sum to 104.
 */
using FileHelpers;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DECRED.Arquivo.Registros
{
    [DelimitedRecord("")]
    public class RegistroR04
    {
        [FieldConverter(typeof(CamposFileHelper.ConversorInteiro), 8)]
        public int Sequencial { get; set; }

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 3)]
        public string Tipo { get; set; } = "R04";

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 11)]
        public string CPFTitutlar { get; set; }

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 2)]
        public string MesPagamento { get; set; }

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 60)]
        public string IdentificacaoFatura { get; set; }

        /// <summary>
        /// The only decimal field in these layouts. Its converter receives 17 and 2, and
        /// ArquivoDECRED writes only rows whose amount is above zero.
        /// </summary>
        [FieldConverter(typeof(CamposFileHelper.ConversorDecimal), 17, 2)]
        public decimal ValorPago { get; set; }

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 3)]
        public string Reservado { get; set; }

    }
}
