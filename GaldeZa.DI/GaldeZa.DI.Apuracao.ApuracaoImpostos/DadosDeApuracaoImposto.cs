using System.Collections.Generic;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    /// <summary>Os períodos de apuração das entidades e impostos consultados, na situação pedida.</summary>
    public class DadosDeApuracaoImposto
    {
        public List<Entidade> Entidades { get; } = new List<Entidade>();
        public List<ApuracaoPeriodo> PeriodoApuracao { get; } = new List<ApuracaoPeriodo>();
    }
}
