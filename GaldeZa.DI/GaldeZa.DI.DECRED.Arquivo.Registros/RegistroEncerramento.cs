/*
 * Describes the closing line of the file as four fixed-width fields written back to back, because
 * an empty delimiter puts no separator between them. The converter widths add up to 104.
 */
using FileHelpers;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DECRED.Arquivo.Registros
{
    [DelimitedRecord("")]
    public class RegistroEncerramento
    {
        [FieldConverter(typeof(CamposFileHelper.ConversorInteiro), 8)]
        public int QuantidadeRegistros { get; set; }

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 5)]
        public string SemestreAnoCalendario { get; set; }

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 89)]
        public string Reservado { get; set; }

        /// <summary>
        /// Defaults to T9, so ArquivoDECRED only sets the count and the period.
        /// </summary>
        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 2)]
        public string CodigogEncerramento { get; set; } = "T9";

    }
}
