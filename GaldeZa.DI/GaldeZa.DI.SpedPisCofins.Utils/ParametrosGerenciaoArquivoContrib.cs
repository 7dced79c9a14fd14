/*
 * Groups a selected PisCofinsSetting with a directory path so both travel as one object.
 */
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.SpedPisCofins.Utils
{
    public class ParametrosGeracaoDeArquivoContrib
    {
        public PisCofinsSetting PeriodoSelecionado { get; set; }
        public string CaminhoDoDiretorio { get; set; }
    }
}
