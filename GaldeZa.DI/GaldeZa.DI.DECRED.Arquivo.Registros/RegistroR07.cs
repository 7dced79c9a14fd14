/*
 * Lays out one R07 line for FileHelpers: the empty delimiter joins the fields in declaration
 * order, so each converter's width fixes a column, and the widths sum to 104 characters.
 */
using GaldeZa.DI.Sped.Campos.CamposFileHelper;
using FileHelpers;

namespace GaldeZa.DI.DECRED.Arquivo.Registros
{
    [DelimitedRecord("")]
    public class RegistroR07
    {
        [FieldConverter(typeof(ConversorInteiro), 8)]
        public int Sequencial { get; set; }

        [FieldConverter(typeof(ConversorStringComEspacosADireita), 3)]
        public string Tipo { get; set; } = "R07";

        [FieldConverter(typeof(ConversorStringComEspacosADireita), 14)]
        public string CNPJ { get; set; }

        [FieldConverter(typeof(ConversorStringComEspacosADireita), 2)]
        public string MesRepasse { get; set; }

        /// <summary>
        /// Width 17 with 2 decimal places, the same value field used by R05 and R06.
        /// </summary>
        [FieldConverter(typeof(ConversorDecimal), 17, 2)]
        public decimal ValorRepasse { get; set; }

        [FieldConverter(typeof(ConversorStringComEspacosADireita), 60)]
        public string Reservado { get; set; }
    }
}
