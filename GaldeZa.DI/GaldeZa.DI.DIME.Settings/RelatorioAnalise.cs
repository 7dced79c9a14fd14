/*
 * FileHelpers record types with a newline as field delimiter: one line, or title, register type
 * and quadro.
 */
using FileHelpers;

namespace GaldeZa.DI.DIME.Settings
{
    [DelimitedRecord("\n")]
    public class RelatorioAnaliseLinha
    {
        public string Linha;
    }

    [DelimitedRecord("\n")]
    public class RelatorioAnalise 
    {
        public string Titulo;
        public string TipoDoRegistro;
        public string Quadro;
    }
}
