using System.Collections.Generic;
using GaldeZa.DI.Impostos;
using GaldeZa.Dominio.AjusteApuracaoMov;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    /// <summary>O que a geração das obrigações a recolher de uma sub-apuração do ICMS recebe do encerramento.</summary>
    public class ParametrosRecolhimentos
    {
        public IApuracaoStore ApuracaoStore { get; set; }
        public int IndApuracaoId { get; set; }
        public int IcmsId { get; set; }
        public List<ImpostoRecolhimento> ImpostosRecolhimentos { get; set; }
        public IEnumerable<AjusteApuracaoMovimento> MovCreditoVinculado { get; set; }
        public ApuracaoPeriodoResumo ApuracaoResumo { get; set; }
    }
}
