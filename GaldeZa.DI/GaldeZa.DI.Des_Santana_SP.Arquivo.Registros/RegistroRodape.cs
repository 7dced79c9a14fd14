/*
 * FileHelpers layout of the trailer line: type, a 7-character record count held as a string, then
 * CR LF, for 10 characters in all.
 */
using FileHelpers;

namespace GaldeZa.DI.Des_Santana_SP.Arquivo.Registros
{
    [FixedLengthRecord]
    public class RegistroRodape
    {
        [FieldFixedLength(1)]
        public string TipoRegistro { get; set; }

        [FieldFixedLength(7)]
        public string NumeroDeRegistros { get; set; }

        [FieldFixedLength(2)]
        public string FimDeLinha { get; set; } = "\r\n";
    }
}
