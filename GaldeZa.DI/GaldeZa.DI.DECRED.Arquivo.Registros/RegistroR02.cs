/*
 * Lays out one representative line as eight fields with no separator between them. The converter
 * widths sum to 104, which matches the other layouts in this folder.
 */
using FileHelpers;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DECRED.Arquivo.Registros
{
    [DelimitedRecord("")]
    public class RegistroR02
    {
        [FieldConverter(typeof(CamposFileHelper.ConversorInteiro), 8)]
        public int Sequencial { get; set; }

        /// <summary>
        /// ArquivoDECRED does not assign Tipo, so this default is what it writes.
        /// </summary>
        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 3)]
        public string Tipo { get; set; } = "R02";

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 60)]
        public string NomeRepresentante { get; set; }

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 11)]
        public string CPFRepresentante { get; set; }

        /// <summary>
        /// DDD and phone are integers here, while ArquivoDECRED reads them as text and converts
        /// them with To&lt;int&gt;.
        /// </summary>
        [FieldConverter(typeof(CamposFileHelper.ConversorInteiro), 4)]
        public int DDDTelefone { get; set; }

        [FieldConverter(typeof(CamposFileHelper.ConversorInteiro), 9)]
        public int Telefone { get; set; }

        /// <summary>
        /// ArquivoDECRED sets this to 0, and the integer converter fills the five-character slot.
        /// </summary>
        [FieldConverter(typeof(CamposFileHelper.ConversorInteiro), 5)]
        public int RamalRepresentante { get; set; }

        [FieldConverter(typeof(CamposFileHelper.ConversorStringComEspacosADireita), 4)]
        public string Reservado { get; set; }

    }
}
