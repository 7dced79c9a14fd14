/*
 * Decides, for one group of linked adjustment movements, whether to update an existing period
 * detail or add a new special-debit detail. The existing detail is found by matching obligation
 * and revenue codes against details read from storage for the summary's period.
 */
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.Impostos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {

        private void GerarDetalhesAjusteEspecial(IGrouping<object, MovimentoAjusteVinculado> movvinculado, IApuracaoStore apuracaoStore, ApuracaoPeriodoResumo apuracaoResumo, int quantidadeMovimentosVinculadosAgrupados, int impostoicms)
        {
            // The group key is read through dynamic, so it must expose CodigoObrigacao,
            // CodigoReceita and CodAjusteId, or binding fails at runtime; only the first matching
            // detail is used.
            var apuracaoPeriodoDetalhe = ObterApuracaoDetalhe(apuracaoResumo).Where(c => c.CodigoObrigacao == ((dynamic)movvinculado.Key).CodigoObrigacao &&
                                                                                          c.CodigoReceita == ((dynamic)movvinculado.Key).CodigoReceita)
                                                                              .FirstOrDefault(); 

            // No match means this obligation and revenue pair has no detail yet, so a new one is
            // added.
            if (apuracaoPeriodoDetalhe != null)
                AtualizarValorRecolherDetalhesDebitoEspecial(apuracaoResumo, apuracaoPeriodoDetalhe, apuracaoStore, ((dynamic)movvinculado.Key).CodAjusteId.ToString(), quantidadeMovimentosVinculadosAgrupados, impostoicms, movvinculado);
            else 
                AdicionarDetalhesDebitoEspecial(apuracaoResumo, movvinculado, apuracaoStore, quantidadeMovimentosVinculadosAgrupados, impostoicms);
        }

        private List<ApuracaoPeriodoDetalhe> ObterApuracaoDetalhe(ApuracaoPeriodoResumo apuracaoResumo)
        {
            ApuracaoPeriodoDetalhe apuracaoDetalhe = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();
            TableQuery tableQueryRefApuracao = new TableQuery(apuracaoDetalhe, false);
            // Limits the query to details whose PeriodoApuracaoId equals the summary's
            // PeriodoApuracao.
            tableQueryRefApuracao.Where.Add(new QueryParam(apuracaoDetalhe.Collumns[ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId],
                                                           eCondition.Igual,
                                                           apuracaoResumo.PeriodoApuracao));
            return apuracaoDetalhe.FillCollection<ApuracaoPeriodoDetalhe>(tableQueryRefApuracao, null).ToList();
        }
    }
}
