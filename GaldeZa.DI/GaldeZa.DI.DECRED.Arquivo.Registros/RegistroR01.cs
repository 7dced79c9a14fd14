/*
 * Lays out the first line of the DECRED file as ten fields joined with no separator. The widths
 * given to the converters add up to 104, the same total as the closing, R02, R03 and R04 layouts,
 * so every line in the file has one length.
 */
using FileHelpers;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DECRED.Arquivo.Registros
{
    [DelimitedRecord("")]
    public class RegistroR01
    {
        [FieldConverter(typeof(CamposFileHelper.ConversorInteiro), 8)]
        public int Sequencial { get; set; }

        /// <summary>
        /// NomeArquivo and Tipo carry defaults. ArquivoDECRED does not assign either one, so these
        /// constants are what it writes into the first eleven characters after the sequence number.
        /// </summary>
        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 6)]
        public string NomeArquivo { get; set; } = "DECRED";

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 3)]
        public string  Tipo { get; set; } = "R01";

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 14)]
        public string CNPJDeclarante { get; set; }

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 5)]
        public string SemestreAnoCalendario { get; set; }

        /// <summary>
        /// Both type fields go through the integer converter with width 1, so each takes a single
        /// character of the line.
        /// </summary>
        [FieldConverter(typeof(CamposFileHelper.ConversorInteiro), 1)]
        public int TipoDeclaracao { get; set; }

        [FieldConverter(typeof(CamposFileHelper.ConversorInteiro), 1)]
        public int TipoDeclarante { get; set; }

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 2)]
        public string UF { get; set; }

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 60)]
        public string NomeDeclarante { get; set; }

        /// <summary>
        /// Fills the last four characters, which brings the line to its 104-character total.
        /// </summary>
        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 4)]
        public string Reservado { get; set; }

    }
}
