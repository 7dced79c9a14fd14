/*
 * Closes the ICMS sub-apuration period. For each apuration indicator with a positive
 * stimulus-credit percentage, it runs UF-specific adjustment generators and totals movements and
 * adjustment groups read from the IApuracaoStore. It writes one ApuracaoPeriodoResumo per
 * indicator and hands it to the payment-detail step, which branches between a FUNDAP ES path and a
 * default path building one ApuracaoPeriodoDetalhe. The period is marked closed after the loop. A
 * separate method updates an existing detail's amount to collect for special debits.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GaldeZa.DI.Impostos;
using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.Tipos;
using Obberel.DI;
using GaldeZa.Dominio.Apuracao;
using GaldeZa.DI.Obrigacoes;
using GaldeZa.Ecf.UI.Commands;
using GaldeZa.DI.AjusteCreditoDebito;
using GaldeZa.DI.ObrigacoesTributariasPorUF;
using GaldeZa.DI.TabelasGerais;
using Obberel.Framework;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        /// <summary>
        /// Updates the amount to collect on an existing detail and persists it. For an ICMS
        /// antecipado group, the amount is replaced by the matching antecipado adjustment. For any
        /// other group, the adjustments of group code "5" for the receita code are added to the
        /// current value.
        /// </summary>
        void AtualizarValorRecolherDetalhesDebitoEspecial(ApuracaoPeriodoResumo apuracaoResumo, ApuracaoPeriodoDetalhe apuracaoResumoDetalhe,
            IApuracaoStore apuracaoStore, string codigoReceita, int quantidadeMovimentosVinculadosAgrupados, int impostoicms, IGrouping<dynamic, MovimentoAjusteVinculado> movvinculado)
        {
            // The grouping key is dynamic, so CatImposto, CodigoObrigacao and CodigoReceita are
            // resolved at run time, and the enum is converted to int before the comparison.
            if (movvinculado.Key.CatImposto == TipoImpostoEnum.ICMSAntecipado.To<int>())
            {
                var apuracaoResumoFiltrada = ObterAjustesApuracaoIcmsAntecipado("5", impostoicms, movvinculado, apuracaoStore, apuracaoResumo);
                var ajusteAntecipado = apuracaoResumoFiltrada.Where(c => c.CodigoObrigacao == movvinculado.Key.CodigoObrigacao && c.CodigoReceita == movvinculado.Key.CodigoReceita)
                    .FirstOrDefault();

                // When no adjustment matches both obligation and receita codes, the previous
                // ValorRecolher is kept, but the detail is still marked modified and saved.
                if (ajusteAntecipado != null)
                {
                    apuracaoResumoDetalhe.ValorRecolher = ajusteAntecipado.ValorRecolher;
                }

                apuracaoResumoDetalhe.StateRecord = eState.Modified;
                apuracaoResumoDetalhe.Update();
                return;
            }

            // This adds to the current value rather than replacing it, so running this branch
            // twice on the same detail counts the adjustments twice.
            var valorajuste = ObterAjustesApuracaoPorGrupoImpostoECodigoReceita("5", impostoicms, codigoReceita, apuracaoStore);
            apuracaoResumoDetalhe.ValorRecolher = apuracaoResumoDetalhe.ValorRecolher + valorajuste;
            apuracaoResumoDetalhe.StateRecord = eState.Modified;
            apuracaoResumoDetalhe.Update();
        }

        /// <summary>
        /// Builds one sub-apuration summary per qualifying indicator and generates its payment
        /// details, then closes the period.
        /// </summary>
        private void EncerramentoSubApuracao(IApuracaoStore _ApuracaoStore)
        {
            var empresaId = _ApuracaoStore.EntidadeId;
            var impostoicms = ObterImpostoPorTipo(_ApuracaoStore, (int)ImpostoTipoEnum.CodigoImpostosIcmsSubApuracao);
            // If no sub-apuration tax or period is found, the method returns before the period
            // status is touched, so nothing is closed.
            if (impostoicms == 0) return;

            var perapuracaoid = ObterPeriodoApuracaoPorImposto(_ApuracaoStore, impostoicms);
            if (perapuracaoid == 0) return;

            var apuracao = DBGaldeZa.GetByKey<ApuracaoPeriodo>(perapuracaoid);

            var ufImposto = _ApuracaoStore.Estabelecimento.UF;


            // The indicator list is copied with ToList before the loop. Indicators with a zero or
            // negative stimulus percentage get no summary.
            foreach (var indapuracao in _ApuracaoStore.IndicadorApuracao.Where(c => c.PercCreditoEstimulo > 0).ToList())
            {
                // Every figure that only the AM generators fill stays 0 for other UFs and is
                // stored as 0 on the summary.
                decimal valoroperacoesSaida = 0, valoroperacoesSaidaInterestadual = 0, valoroperacoesSaidaProducaoLocal = 0, valoroperacoesSaidaProducaoLocalIntermediario = 0,
                  valorOperacoesSaidaProdLocalLiquido = 0, valorOperacoesSaidaProdLocalLiquidoTributado = 0, valorOperacoesSaidaProdLocalLiquidoNTributado = 0,
                  valorcreditosestimulo, coeficiente = 0, valorbaseCredito = 0, valorDevolucoes = 0, valorcreditoEntradas = 0, valorcredito = 0;

                int icmsId = ObterImpostoPorTipo(_ApuracaoStore, (int)TipoImpostoEnum.ICMS);

                var parametros = new ParametrosRecolhimentos
                {
                    ApuracaoStore = _ApuracaoStore,
                    IndApuracaoId = indapuracao.Id,
                    IcmsId = icmsId,
                    ImpostosRecolhimentos = ObterImpostosRecolhimentos(_ApuracaoStore)
                };

                // These generators receive the store and run before the adjustment totals below
                // are read from it. Moving them later would leave any adjustments they record out
                // of this indicator's totals.
                if (ufImposto == UnidadeFederativa.AM) GerarAjusteCreditoEstimulo(_ApuracaoStore, empresaId, indapuracao.Id);
                if (ufImposto == UnidadeFederativa.RS) GerarAjustesSubApuracaoICMSSTRS(_ApuracaoStore, impostoicms, perapuracaoid);
                if (ufImposto == UnidadeFederativa.SC) GerarAjusteCreditoPresumidoSC(_ApuracaoStore, empresaId, indapuracao.Id);
                if (ufImposto == UnidadeFederativa.SC) GerarAjustesSubApuracaoSC(_ApuracaoStore, impostoicms, perapuracaoid, indapuracao.Id);
                if (ufImposto == UnidadeFederativa.MG) GerarAjustesRegimeEspecialMGSubApuracao(_ApuracaoStore, impostoicms, perapuracaoid, indapuracao.Id);
                decimal valorAjusteMgEspecial = 0;
                // This is 0 outside MG, so the credit replacement below can only carry a nonzero
                // MG amount for MG.
                if (ufImposto == UnidadeFederativa.MG) valorAjusteMgEspecial = _ApuracaoStore.AjusteDaApuracaoMov.Where(x => VerificarSeEhAjusteEspecialMG(x, icmsId, indapuracao.Id)).Sum(c => c.Valor);

                // The filter uses the store's own ImpostoId and ApuracaoPeriodoId, not impostoicms
                // and perapuracaoid. The query is deferred, so MovCreditoVinculado is evaluated
                // again whenever it is enumerated later.
                IEnumerable<AjusteApuracaoMovimento> movcredito = _ApuracaoStore.AjusteDaApuracaoMov.Where(c => c.Imposto == _ApuracaoStore.ImpostoId
                     && c.PeriodoApuracao == _ApuracaoStore.ApuracaoPeriodoId && c.IndApuracaoICMSid == indapuracao.Id);
                parametros.MovCreditoVinculado = movcredito;

                // This is the credit balance carried from the previous sub-apuration for this
                // indicator, summed over all its rows.
                var saldoCredoraAnteriorTransportada = _ApuracaoStore.ResumoApuracaoSubApuracaoAnterior.Where(c => c.IndApuracaoICMSId == indapuracao.Id).Sum(c => c.ValorSaldoCredorTransp);

                valorcreditosestimulo = movcredito.Where(c => c.IndicadorOperacaoEnum == IndicadorOperacaoEnum.Entradas).Sum(c => c.Valor);

                // When this condition holds, the credits from entry movements are discarded and
                // replaced by the MG special-regime total.
                if (ConsiderarValorRegimeEspecialMgComoCredito(_ApuracaoStore, icmsId, indapuracao.Id))
                {
                    valorcreditosestimulo = valorAjusteMgEspecial;
                }

                // This value and valorajustedebitodocumento stay 0 here. The full adjustment
                // totals therefore go to ValorAjusteCredito and ValorAjusteDebito, and the
                // DocFiscal fields record 0.
                decimal valorajustecreditodocumento = 0;

                var valorajustecredito =
                    ObterAjustesApuracaoGrupoIndicador(((int)GaldeZa.Dominio.FonteDeDadosFiscais.Apuracao.TipoAjusteApuracao.GrupoAjusteEnum.OutrosCreditos).ToString(), indapuracao.Id, impostoicms, _ApuracaoStore);
                var valorestornodebito = ObterAjustesApuracaoGrupoIndicador(((int)GaldeZa.Dominio.FonteDeDadosFiscais.Apuracao.TipoAjusteApuracao.GrupoAjusteEnum.EstornoDebitos).ToString(), indapuracao.Id, impostoicms, _ApuracaoStore);

                var valordebitos = movcredito.Where(c => c.IndicadorOperacaoEnum == IndicadorOperacaoEnum.Saidas).Sum(c => c.Valor);

                decimal valorajustedebitodocumento = 0;

                var valorajustedebito = ObterAjustesApuracaoGrupoIndicador(((int)GaldeZa.Dominio.FonteDeDadosFiscais.Apuracao.TipoAjusteApuracao.GrupoAjusteEnum.OutrosDebitos).ToString(), indapuracao.Id, impostoicms, _ApuracaoStore);

                if (ufImposto == UnidadeFederativa.AM)
                {
                    // For AM, this runs before the EstornoCreditos total is read, so any reversal
                    // it records is included in that total.
                    GerarEstornoCreditoEstimulo(_ApuracaoStore, impostoicms, perapuracaoid, indapuracao.Id, valorcreditosestimulo,
                        out valoroperacoesSaida, out valoroperacoesSaidaProducaoLocal, out valoroperacoesSaidaInterestadual,
                        out coeficiente, out valorbaseCredito, out valorDevolucoes, out valorcreditoEntradas, out valorcredito);
                }
                var valorestornocredito = ObterAjustesApuracaoGrupoIndicador(((int)GaldeZa.Dominio.FonteDeDadosFiscais.Apuracao.TipoAjusteApuracao.GrupoAjusteEnum.EstornoCreditos).ToString(), indapuracao.Id, impostoicms, _ApuracaoStore);

                // Exit movements and debit-side adjustments are summed here. For example, with
                // debits of 1000 plus debit adjustments of 50, the result is 1050. With a prior
                // balance of 200 plus credits of 300, the next sum is 500, giving valorSubApuracao
                // = 550.
                var totalcredito = valordebitos + valorajustedebito + valorestornocredito;
                var totaldebito = saldoCredoraAnteriorTransportada + valorcreditosestimulo + valorajustecredito + valorestornodebito;

                var valorSubApuracao = totalcredito - totaldebito;

                if (ufImposto == UnidadeFederativa.AM)
                {
                    // The AM deduction is generated from the two totals just computed and before
                    // DeducoesDaApuração is read.
                    GerarDeducaoICMSCreditoEstimulo(_ApuracaoStore, impostoicms, perapuracaoid, indapuracao.Id, totalcredito, totaldebito);
                }
                var valordeducoesapuracao = ObterAjustesApuracaoGrupoIndicador(((int)GaldeZa.Dominio.FonteDeDadosFiscais.Apuracao.TipoAjusteApuracao.GrupoAjusteEnum.DeducoesDaApuração).ToString(), indapuracao.Id, impostoicms, _ApuracaoStore);

                if (ufImposto == UnidadeFederativa.AM)
                {
                    // This out value overwrites valoroperacoesSaidaProducaoLocal, which was
                    // already set by GerarEstornoCreditoEstimulo, so the later call's value is the
                    // one stored.
                    GerarDebitosEspeciaisCreditoEstimulo(_ApuracaoStore, impostoicms, perapuracaoid, indapuracao.Id, valordeducoesapuracao, valoroperacoesSaidaInterestadual,
                        out valoroperacoesSaidaProducaoLocal, out valoroperacoesSaidaProducaoLocalIntermediario, out valorOperacoesSaidaProdLocalLiquido,
                       out valorOperacoesSaidaProdLocalLiquidoTributado, out valorOperacoesSaidaProdLocalLiquidoNTributado);
                }
                // Special debits are only stored on the summary and do not enter valorApuracao.
                var valordebitosespeciais = ObterAjustesApuracaoGrupoIndicador(((int)GaldeZa.Dominio.FonteDeDadosFiscais.Apuracao.TipoAjusteApuracao.GrupoAjusteEnum.DebitosEspeciais).ToString(), indapuracao.Id, impostoicms, _ApuracaoStore);

                var valorApuracao = valorSubApuracao - valordeducoesapuracao;
                decimal valorimpostorecolher = 0;
                decimal valorsaldocredorsubapuracao = 0;
                // Continuing the example with deductions of 700, 550 − 700 = −150. That gives a
                // carried credit of 150 and nothing to collect, while valorSubApuracao stays 550
                // because it is clamped only when it is itself negative. With deductions of 100,
                // the tax to collect is 450.
                if (valorApuracao < 0)
                {
                    valorsaldocredorsubapuracao = Math.Abs(valorApuracao);
                    valorApuracao = 0;
                    if (valorSubApuracao < 0) valorSubApuracao = 0;

                }
                else
                {
                    valorimpostorecolher = valorApuracao;
                }
                var apuracaoperiodoresumo = DBGaldeZa.CreateObject<ApuracaoPeriodoResumo>();
                apuracaoperiodoresumo.Entidade = _ApuracaoStore.EntidadeId;
                apuracaoperiodoresumo.Imposto = impostoicms;
                apuracaoperiodoresumo.PeriodoApuracao = perapuracaoid;
                apuracaoperiodoresumo.IndApuracaoICMSId = indapuracao.Id;
                apuracaoperiodoresumo.ApuracaoDescricao = indapuracao.DescricaoApuracao;
                apuracaoperiodoresumo.PercCreditoEstimulo = indapuracao.PercCreditoEstimulo;
                apuracaoperiodoresumo.UF = ufImposto;

                apuracaoperiodoresumo.ValorSaldoCredorAnterior = saldoCredoraAnteriorTransportada;
                apuracaoperiodoresumo.ValorCreditoMovFiscal = valorcreditosestimulo;
                apuracaoperiodoresumo.ValorAjusteCreditoDocFiscal = valorajustecreditodocumento;
                apuracaoperiodoresumo.ValorAjusteCredito = valorajustecredito - valorajustecreditodocumento;
                apuracaoperiodoresumo.ValorEstornoDebito = valorestornodebito;
                apuracaoperiodoresumo.ValorDebitoMovFiscal = valordebitos;
                apuracaoperiodoresumo.ValorAjusteDebitoDocFiscal = valorajustedebitodocumento;
                apuracaoperiodoresumo.ValorAjusteDebito = valorajustedebito - valorajustedebitodocumento;
                apuracaoperiodoresumo.ValorEstornoCredito = valorestornocredito;
                apuracaoperiodoresumo.ValorDeducoesApuracao = valordeducoesapuracao;
                apuracaoperiodoresumo.ValorDebitoEspecial = valordebitosespeciais;
                apuracaoperiodoresumo.ValorSaldoApuracao = valorSubApuracao;
                apuracaoperiodoresumo.ValorSaldoCredorTransp = valorsaldocredorsubapuracao;
                apuracaoperiodoresumo.ValorImpostoRecolher = valorimpostorecolher;


                // The establishment flag decides whether the devolution field holds the
                // entry-credit value or the devolution value. Both are filled only by the AM
                // generator.
                if (_ApuracaoStore.Estabelecimento.CalcularCreditoEntradasEstimulo) apuracaoperiodoresumo.ValorDevolucoes = valorcreditoEntradas;
                else apuracaoperiodoresumo.ValorDevolucoes = valorDevolucoes;

                apuracaoperiodoresumo.ValorSaidasProducaoNacional = valoroperacoesSaida;
                apuracaoperiodoresumo.ValorSaidasProducaoInterestadual = valoroperacoesSaidaInterestadual;
                apuracaoperiodoresumo.ValorCreditoBaseCoefienteEstimulo = valorbaseCredito;
                apuracaoperiodoresumo.CoeficienteCreditoICMSEstimulo = coeficiente;
                apuracaoperiodoresumo.ValorCreditoCoefiente = valorcredito;
                apuracaoperiodoresumo.ValorSaidasProducaoLocal = valoroperacoesSaidaProducaoLocal;
                apuracaoperiodoresumo.ValorSaidasProducaoLocalIntermediario = valoroperacoesSaidaProducaoLocalIntermediario;
                apuracaoperiodoresumo.ValorSaidasProducaoLocalLiquido = valorOperacoesSaidaProdLocalLiquido;
                apuracaoperiodoresumo.ValorSaidasProducaoLocalLiquidoTributado = valorOperacoesSaidaProdLocalLiquidoTributado;
                apuracaoperiodoresumo.ValorSaidasProducaoLocalLiquidoNTributado = valorOperacoesSaidaProdLocalLiquidoNTributado;

                // The summary is added before recolhimentos are generated, because the detail step
                // reads the period, UF and amount from it.
                apuracaoperiodoresumo.Add();
                parametros.ApuracaoResumo = apuracaoperiodoresumo;
                GerarRecolhimentos(parametros);
            }

            // The period is closed even when no indicator qualified.
            apuracao.StatusEnum = StatusPeriodoEnum.Fechado;
            apuracao.Update();
        }

        /// <summary>
        /// Creates payment details only when there is a positive amount to collect. A carried
        /// credit balance yields 0 here and produces no detail.
        /// </summary>
        private void GerarRecolhimentos(ParametrosRecolhimentos param)
        {
            if (param.ApuracaoResumo.ValorImpostoRecolher <= 0) return;

            if (EhFundapEs(param.ApuracaoStore))
            {
                AtribuirValoresResumoDetalheComoFundap(param);
                return;
            }

            AtribuirValoresResumoDetalhePadrao(param);
        }

        /// <summary>
        /// Builds an unsaved detail with defaults: obligation code "000" and a due date equal to
        /// the store's final date. The caller sets the amounts and calls Add.
        /// </summary>
        private static ApuracaoPeriodoDetalhe ObterObjectoResumoDetalhe(ParametrosRecolhimentos param)
        {
            var resumoDetalhe = DBGaldeZa.CreateObject<ApuracaoPeriodoDetalhe>();
            resumoDetalhe.PeriodoApuracaoId = param.ApuracaoResumo.PeriodoApuracao;
            resumoDetalhe.UF = param.ApuracaoResumo.UF;
            resumoDetalhe.IndApuracaoICMSId = param.IndApuracaoId;
            resumoDetalhe.CodigoObrigacao = "000";
            resumoDetalhe.DataVencimentoObrigacao = param.ApuracaoStore.DataFinal;

            return resumoDetalhe;
        }

        /// <summary>
        /// Creates exactly one detail holding the summary's full amount to collect, whatever the
        /// number of recolhimento entries.
        /// </summary>
        private void AtribuirValoresResumoDetalhePadrao(ParametrosRecolhimentos param)
        {
            var resumoDetalhe = ObterObjectoResumoDetalhe(param);

            resumoDetalhe.ValorRecolher = param.ApuracaoResumo.ValorImpostoRecolher;

            // Each iteration overwrites the same object, so only the last entry's obligation code
            // and due date remain. With an empty list, the "000" and DataFinal defaults are kept
            // and no receita code is set.
            foreach (var item in param.ImpostosRecolhimentos)
            {
                resumoDetalhe.CodigoObrigacao = item.CodigoRecolhimento;
                resumoDetalhe.CodigoReceita = ObterCodigoReceita(param.ApuracaoStore, param.IcmsId);
                resumoDetalhe.DataVencimentoObrigacao = ObterDataVencimentoObrigacao(param.ApuracaoStore, item);
            }

            // The detail is persisted once, after the loop.
            resumoDetalhe.Add();
        }
    }
}
