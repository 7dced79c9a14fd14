/*
 * Plain holder that passes a set of values together: an Imposto, an ApuracaoPeriodo, an Entidade,
 * and lists of period summaries, scenarios and adjustment movements. It does no checks, so each
 * list stays null until a caller sets it.
 */
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos.Contabilizacao.Dominio;

namespace GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao
{
    public class ParametrosContabilizacao
    {
        public Imposto Imposto { get; set; }
        public ApuracaoPeriodo ApuracaoPeriodo { get; set; }
        public Entidade Entidade { get; set; }
        public List<ApuracaoPeriodoResumo> ApuracoesPeriodoResumo { get; set; }
        public List<CenarioContabilizacao> CenariosContabilizacao { get; set; }
        public List<ApuracaoAjustes.AjusteApuracaoMovimento> AjustesApuracaoMovimentos { get; set; }
    }
}
