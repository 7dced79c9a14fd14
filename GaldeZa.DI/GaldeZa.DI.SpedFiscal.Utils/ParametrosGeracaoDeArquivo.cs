using GaldeZa.DI.Script.SpedFiscal;

namespace GaldeZa.DI.SpedFiscal.Utils
{
    /// <summary>
    /// Classe que guarda informações do periodo e o caminho do diretório selecionados
    /// </summary>
    public class ParametrosGeracaoDeArquvio
    {
        /// <summary>
        /// Guarda o valor definido pelo usuario
        /// </summary>
        public SpedFiscalSetting PeriodoSelecionado { get; set; }

        /// <summary>
        /// Guarda o valor definido pelo usuario
        /// </summary>
        public string CaminhoDoDiretorio { get; set; }
    }
}
