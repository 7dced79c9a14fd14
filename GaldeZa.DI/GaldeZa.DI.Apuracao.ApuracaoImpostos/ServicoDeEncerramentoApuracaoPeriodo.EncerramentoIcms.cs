/*
 * Closes an ICMS assessment period and helps generate the state-specific adjustment entries it
 * depends on. The closing method loads the period and stops if it is already closed. Otherwise,
 * inside two nested transactions, it runs every adjustment generator, then sums movement values
 * and adjustment groups into credits and debits. From those it derives the period balance and
 * either a credit to carry forward or a tax to pay, and writes them into a new
 * ApuracaoPeriodoResumo. It then adds detail records and closes the period. The helper generators
 * share one pattern: they filter apuracaoStore.ImpostosMovimentoAjuste by entity, tax, category
 * and DataVigencia on or before DataInicio, and pass each match to _servicoGeracaoAjusteApuracao.
 */
using GaldeZa.DI.Impostos;
using GaldeZa.Dominio;
using GaldeZa.Dominio.Contexto;
using GaldeZa.DI.Sped;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Rodape;
using GaldeZa.Tipos;
using GaldeZa.DI.Apuracao.ApuracaoImpostos.IndicadorApuracao;
using GaldeZa.DI.Sped.Extentions;
using Obberel.DI;
using GaldeZa.DI.Comum;
using GaldeZa.DI.CrossCutting;
using GaldeZa.DI.Impostos.ListasDadosRn;
using GaldeZa.DI.Sped.Aliquotas;
using GaldeZa.DI.Topmanager;
using GaldeZa.DI.Topmanager.DTO;
using GaldeZa.DI.Util;
using GaldeZa.DI.Util.EventLog;
using GaldeZa.DI.WSTipos;
using GaldeZa.DI.Apuracao.ApuracaoImpostos.Servicos;
using GaldeZa.DI.Sped.Regra;
using GaldeZa.Comum;
using GaldeZa.Ecf.UI;
using TaxPlus.Dominio;
using TaxPlus.Dominio.LucroPresumido;
using GaldeZa.DI.ApuracaoAjustes;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    /// <summary>
    ///     Serviço de Encerramento do Período de Apuração de ICMS
    ///     Colocar qualquer regra específica de estados na Strategy passada no construtor da classe
    /// </summary>
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {

        /// <summary>
        ///     ISN - Retenção sobre o frete (Não gera detalhe da apuração)
        /// </summary>

        /// <summary>
        /// Método que Gerencia o Encerramento do Período de Apuração
        /// Chama todos os métodos necessários para apurar o ICMS
        /// Cria a classe ApuracaoPeriodoResumo e gera os registros de ApuracaoPeriodoResumoDetalhes
        /// </summary>
        /// <summary>
        /// Método para Efetuar o Encerramento do Período de Apuração
        /// </summary>
        private void EncerrarApuracaoICMS(IApuracaoStore _ApuracaoStore)
        {
            // The transaction controller is resolved before the period lookup, but its transaction
            // is only opened once the period is known to be open.
            var controleDeTransacao = this.Resolve<IControleDeTransacao>();

            var periodoId = _ApuracaoStore.ApuracaoPeriodoId;
            var periodoApuracao = DBGaldeZa.GetByKey<ApuracaoPeriodo>(periodoId);

            // A period already marked closed is left untouched. No summary is created and no
            // adjustments are generated, so calling this twice for the same period does nothing
            // the second time.
            if (periodoApuracao.StatusEnum == StatusPeriodoEnum.Fechado) return;

            // The summary object is created before the transactions open, but it is filled and
            // added only inside them.
            var resumoApuracao = DBGaldeZa.CreateObject<ApuracaoPeriodoResumo>();
            // These are the summaries of the previous period. Their ValorSaldoCredorTransp values
            // are summed below to give this period's opening credit balance.
            var apuracaoPeriodoResumos = _ApuracaoStore.ResumoApuracaoicmsperiodoanterior;

            try
            {
                // The outer "default" transaction wraps the inner one from controleDeTransacao.
                // The inner one completes first and the outer one completes last. If any step
                // throws, neither Complete call is reached.
                using (var l = Obberel.DI.TransManager.GetTrans("default", true))
                {
                    using (var tran = controleDeTransacao.Crie(true))
                    {
                        // All adjustment generators run before any total below is read. Group
                        // totals fetched afterwards can therefore include the entries these calls
                        // add, and reordering them after the sums would change the result.
                        GerarAjustesDiferencialICMS(_ApuracaoStore);
                        GerarAjustesValoresDestacadosICMS(_ApuracaoStore);
                        GerarAjustesRessarcimentoICMS(_ApuracaoStore);
                        GerarAjustesICMSAdicionalFCP(_ApuracaoStore);
                        GerarAjustesFECOPDecucao(_ApuracaoStore);
                        GerarAjustesFECOPDebitoEspecial(_ApuracaoStore);
                        GerarAjusteDFLei5005(_ApuracaoStore);
                        GerarAjustesICMSAntecipado(_ApuracaoStore);
                        GerarAjusteApuracaoEspecialGO(_ApuracaoStore);
                        GerarAjustesCreditoAquisicaoSimplesNacional(_ApuracaoStore);
                        GerarAjustesCreditoCIAP(_ApuracaoStore);
                        GerarAjustesRegimeEspecialMG(_ApuracaoStore);
                        GerarAjustesFundapES(_ApuracaoStore);
                        GerarAjustesICMS(_ApuracaoStore);
                        GerarAjustesFCPICMS(_ApuracaoStore);
                        GerarAjustesEstornoDebitoCompensarPresumido(_ApuracaoStore);
                        GerarAjustesICMSAntecipadoSaldoATransportar(_ApuracaoStore);
                        EncerramentoApuracaoICMSDifal(_ApuracaoStore);
                        EncerramentoSubApuracao(_ApuracaoStore);
                        ValidarCodigosAjustesDaApuracao(_ApuracaoStore);

                        // The credit-presumed adjustment takes the entity id as well as the store.
                        // It runs after the general validation step and before the SC- and PE-only
                        // generators.
                        GerarAjusteCreditoPresumido(_ApuracaoStore, _ApuracaoStore.EntidadeId);

                        if (_ApuracaoStore.Estabelecimento.UF == "SC")
                        {
                            GerarAjusteEstornoCreditoComprasIndustrializacaoSC(_ApuracaoStore, _ApuracaoStore.EntidadeId);
                        }

                        if (_ApuracaoStore.Estabelecimento.UF == "PE")
                        {
                            GerarAjusteProdepe(_ApuracaoStore);
                        }

                        // UF and tax id are captured once here and used both for the adjustment
                        // queries and for the summary fields.
                        var apuracaoUF = _ApuracaoStore.Estabelecimento.UF;
                        var impostoId = _ApuracaoStore.ImpostoId;
                        var impostosRecolhimentos = ObterImpostosRecolhimentos(_ApuracaoStore);

                        // Regra de Cálculo da Apuração

                        // Saldo Credor do Período Anterior
                        var valorAnterior = apuracaoPeriodoResumos.Sum(c => c.ValorSaldoCredorTransp);

                        // Entradas
                        var basicalculoEntradas = _ApuracaoStore.Movimentos.SomenteEntradas().SomenteSemModelos(ModelosDocumentoServico).Sum(c => c.BaseIcms);
                        // Each entry aggregate re-filters Movimentos to entries and drops document
                        // models listed in ModelosDocumentoServico, so service documents never
                        // reach the entry columns.
                        var valorisentasdEntradas = _ApuracaoStore.Movimentos.SomenteEntradas().SomenteSemModelos(ModelosDocumentoServico).Sum(c => c.ValorIcsmIsentas);
                        var valorOutrasEntradas = _ApuracaoStore.Movimentos.SomenteEntradas().SomenteSemModelos(ModelosDocumentoServico).Sum(c => c.ValorIcmsOutras);
                        // The ICMS of entry movements is the credit coming from fiscal documents,
                        // and it is added into totalCreditos.
                        var valorCreditoMovFiscal = _ApuracaoStore.Movimentos.SomenteEntradas().SomenteSemModelos(ModelosDocumentoServico).Sum(c => c.ValorIcms);

                        // This is the part of adjustment group "2" that comes from fiscal
                        // documents for this UF. It is kept separate so the summary can split
                        // group "2" into document and non-document parts.
                        var valorAjustesCredito = ObterAjustesApuracaoGrupoDocFiscal(_ApuracaoStore, (int) TipoImpostoEnum.Icms, apuracaoUF, "2");

                        // Adjustment groups "2" and "3" are both added to credits in totalCreditos
                        // below.
                        var valorEstornodebito = ObterAjustesApuracaoGrupo("2", _ApuracaoStore);
                        var valorEstornoCredito = ObterAjustesApuracaoGrupo("3", _ApuracaoStore);

                        // Saídas
                        var basicalculoSaidas = _ApuracaoStore.Movimentos.SomenteSaidas().SomenteSemModelos(ModelosDocumentoServico).Sum(c => c.BaseIcms);
                        // The exit aggregates apply the same service-model exclusion as the
                        // entries, but use only exit movements.
                        var valorisentasdSaidas = _ApuracaoStore.Movimentos.SomenteSaidas().SomenteSemModelos(ModelosDocumentoServico).Sum(c => c.ValorIcsmIsentas);
                        var valorOutrasSaidas = _ApuracaoStore.Movimentos.SomenteSaidas().SomenteSemModelos(ModelosDocumentoServico).Sum(c => c.ValorIcmsOutras);
                        var valorDebitoMovFiscal = _ApuracaoStore.Movimentos.SomenteSaidas().SomenteSemModelos(ModelosDocumentoServico).Sum(c => c.ValorIcms);

                        // This is the fiscal-document part of adjustment group "0". It is
                        // subtracted from the group "0" total for ValorAjusteDebito.
                        var valorAjustesdebito = ObterAjustesApuracaoGrupoDocFiscal(_ApuracaoStore, (int) TipoImpostoEnum.Icms, apuracaoUF, "0");

                        // Adjustment groups "0" and "1" are both added to debits in totalDebitos
                        // below.
                        var valorEstornoDebitoMovFiscal = ObterAjustesApuracaoGrupo("0", _ApuracaoStore);
                        var valorEstornoCreditoMovFiscal = ObterAjustesApuracaoGrupo("1", _ApuracaoStore);

                        // Worked example: previous credit 100, document credit 500 and groups "2"
                        // and "3" zero give totalCreditos 600. Debits of 800 then give
                        // saldoApuracao 200, and debits of 450 give -150.
                        var totalCreditos = valorAnterior + valorCreditoMovFiscal + valorEstornodebito + valorEstornoCredito;
                        var totalDebitos = valorDebitoMovFiscal + valorEstornoDebitoMovFiscal + valorEstornoCreditoMovFiscal;
                        var saldoApuracao = totalDebitos - totalCreditos;

                        // The RJ and PE generators receive the balance computed above.
                        // totalDebitos and totalCreditos were already summed, so adjustments they
                        // add do not change those two locals. Groups "4" and "5" are read later,
                        // however.
                        if (_ApuracaoStore.Estabelecimento.UF == "RJ")
                        {
                            GerarAjustesFECPRJ(_ApuracaoStore, saldoApuracao);
                        }

                        if (_ApuracaoStore.Estabelecimento.UF == "PE")
                        {
                            GerarAjustesFECOPPE(_ApuracaoStore, saldoApuracao);
                        }

                        // The group "5" total is only stored as ValorDebitoEspecial. It is not
                        // part of the balance arithmetic, but it triggers the special-debit detail
                        // records when positive.
                        var valorDebitoEspecial = ObterAjustesApuracaoGrupo("5", _ApuracaoStore);
                        
                        // EncerrarGIAF runs on the same balance, after the state-specific
                        // generators and before the deductions are read.
                        EncerrarGIAF(_ApuracaoStore, saldoApuracao);

                        // This sum of ICMSAntecipado-category adjustments is stored as
                        // ValorSaldoCredorTranspAnt. It does not enter the balance.
                        var valorIcmsProporcionalPeriodoAnterior = ObterValorAjustesApuracaoPorCatImposto(TipoImpostoEnum.ICMSAntecipado.To<int>(), _ApuracaoStore);
                        
                        // Group "4" holds the deductions, which are subtracted from the balance to
                        // decide between carrying a credit and paying tax.
                        var valorDeducoes = ObterAjustesApuracaoGrupo("4", _ApuracaoStore);

                        var saldoCredorTransportar = saldoApuracao - valorDeducoes;
                        var valorSaldoCredorTranportar = 0.0M;
                        var valorImpostoRecolher = 0.0M;

                        // A negative result becomes a positive credit to carry, and the amount to
                        // pay stays 0. Example: balance -150 with no deductions gives a carry of
                        // 150 and a balance of 0. Balance 30 with deductions 50 gives -20, so the
                        // carry is 20 and the balance stays 30.
                        if (saldoCredorTransportar < 0)
                        {
                            valorSaldoCredorTranportar = Math.Abs(saldoCredorTransportar);
                            saldoCredorTransportar = 0;

                            if (saldoApuracao < 0)
                            {
                                saldoApuracao = 0;
                            } 
                        } 
                        else
                        {
                            // When the result is zero or positive, it is the tax to pay. Example:
                            // balance 200 minus deductions 50 gives valorImpostoRecolher 150.
                            valorImpostoRecolher = saldoCredorTransportar;
                        }

                        if (valorSaldoCredorTranportar > 0)
                        {
                            // Both amounts are passed by ref, so the anticipated-ICMS reversal can
                            // change the credit to carry and the credit-reversal value. Debits,
                            // balance and carry are recomputed from them, while totalCreditos is
                            // kept as it was.
                            GerarAjustesEstornoICMSAntecipado(_ApuracaoStore, ref valorSaldoCredorTranportar, ref valorEstornoCreditoMovFiscal);

                            totalDebitos = valorDebitoMovFiscal + valorEstornoDebitoMovFiscal + valorEstornoCreditoMovFiscal;
                            saldoApuracao = totalDebitos - totalCreditos;
                            saldoCredorTransportar = saldoApuracao - valorDeducoes;

                            // This recomputation uses <= 0, while the first pass uses < 0. An
                            // exact zero therefore takes the carry branch and sets the carry to 0.
                            if (saldoCredorTransportar <= 0)
                            {
                                valorSaldoCredorTranportar = Math.Abs(saldoCredorTransportar);
                                saldoCredorTransportar = 0;

                                if (saldoApuracao < 0)
                                {
                                    saldoApuracao = 0;
                                }
                            }
                            else
                            {
                                valorImpostoRecolher = saldoCredorTransportar;
                            }
                        }

                        // Gera o ResumoApuração e ResumoApuracaoDetalhe - ICMS
                        resumoApuracao.Entidade = _ApuracaoStore.EntidadeId;
                        resumoApuracao.Imposto = impostoId;
                        resumoApuracao.PeriodoApuracao = periodoId;
                        resumoApuracao.UF = apuracaoUF;

                        // Entradas
                        resumoApuracao.ValorSaldoCredorAnterior = valorAnterior;
                        resumoApuracao.BaseCalculoEntradas = basicalculoEntradas;
                        resumoApuracao.ValorIsentasEntradas = valorisentasdEntradas;
                        resumoApuracao.ValorOutrasEntradas = valorOutrasEntradas;
                        resumoApuracao.ValorCreditoMovFiscal = valorCreditoMovFiscal;
                        resumoApuracao.ValorAjusteCreditoDocFiscal = valorAjustesCredito;
                        // The summary splits group "2": the document part goes to
                        // ValorAjusteCreditoDocFiscal and the rest here. Example: group "2" total
                        // 80 with a document part of 30 stores 50.
                        resumoApuracao.ValorAjusteCredito = valorEstornodebito - valorAjustesCredito;
                        resumoApuracao.ValorEstornoDebito = valorEstornoCredito;

                        // Saídas
                        resumoApuracao.BaseCalculoSaidas = basicalculoSaidas;
                        resumoApuracao.ValorIsentasSaidas = valorisentasdSaidas;
                        resumoApuracao.ValorOutrasSaidas = valorOutrasSaidas;
                        resumoApuracao.ValorDebitoMovFiscal = valorDebitoMovFiscal;
                        resumoApuracao.ValorAjusteDebitoDocFiscal = valorAjustesdebito;
                        // Group "0" is split the same way, with its document part stored in
                        // ValorAjusteDebitoDocFiscal and the remainder here.
                        resumoApuracao.ValorAjusteDebito = valorEstornoDebitoMovFiscal - valorAjustesdebito;
                        resumoApuracao.ValorEstornoCredito = valorEstornoCreditoMovFiscal;
                        resumoApuracao.ValorDeducoesApuracao = valorDeducoes;
                        resumoApuracao.ValorDebitoEspecial = valorDebitoEspecial;
                        resumoApuracao.ValorSaldoApuracao = saldoApuracao;

                        resumoApuracao.ValorSaldoCredorTransp = valorSaldoCredorTranportar;
                        resumoApuracao.ValorSaldoCredorTranspAnt = valorIcmsProporcionalPeriodoAnterior;
                        // Only the amount to pay is rounded to two decimals, and the
                        // positive-amount check below uses this rounded value. The other monetary
                        // fields keep full precision.
                        resumoApuracao.ValorImpostoRecolher = Math.Round(valorImpostoRecolher, 2);

                        // Debitos/Creditos
                        resumoApuracao.TotalDebitos = totalDebitos;
                        resumoApuracao.TotalCreditos = totalCreditos;

                        // The summary is added before the detail records are generated, and those
                        // records receive this object.
                        resumoApuracao.Add();

                        // Additional information is generated automatically after the summary is
                        // added, whatever the result.
                        GerarInfAdicionaisAutomatico(_ApuracaoStore);

                        // Detalhes do Imposto a recolher
                        if (resumoApuracao.ValorImpostoRecolher > 0)
                            GerarDetalhesImpostoRecolher(_ApuracaoStore, resumoApuracao, impostosRecolhimentos);

                        // Detalhes do valor do Débito Especial
                        if (resumoApuracao.ValorDebitoEspecial > 0)
                            GerarDetalhesDoDebitoEspecial(_ApuracaoStore, resumoApuracao, impostoId);

                        // Fecha o Periodo de Apuração
                        FecharPeriodoApuracao(periodoApuracao);
                        // The inner transaction is completed only after the period has been
                        // closed, so the closing is part of the same unit of work as the summary.
                        tran.Complete();
                    }

                    l.Complete();
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown unchanged in type, so callers see the original error
                // from whichever step failed.
                throw ex;
            }
        }
        
        /// <summary>
        /// Adds one sub-assessment adjustment per matching linked adjustment, tagged with the given
        /// sub-assessment tax and period ids. It returns without calls when nothing matches.
        /// </summary>
        private void GerarAjustesSubApuracaoSC(IApuracaoStore apuracaoStore, int impostoSubApuracaoId, int periodoSubApuracaoId,
            int indicadorApuracao)
        {
            // The query is already materialized, so Any and foreach below do not run it twice.
            var ajustesVinculados = ObterMovimentoAjusteVinculadoSubApuracao(apuracaoStore, impostoSubApuracaoId, indicadorApuracao);

            if (!ajustesVinculados.Any())
                return;

            foreach (var ajuste in ajustesVinculados)
            {
                _servicoGeracaoAjusteApuracao.AdicionarAjusteSubApuracaoSC(apuracaoStore, ajuste, impostoSubApuracaoId,
                    periodoSubApuracaoId);
            }
        }
        
        /// <summary>
        /// Picks ICMSAntecipado-category links for the given tax and indicator that are in force on
        /// the period start date. They are ordered by DataVigencia ascending, so earlier settings
        /// are handled first.
        /// </summary>
        private IEnumerable<MovimentoAjusteVinculado> ObterMovimentoAjusteVinculadoSubApuracao(IApuracaoStore apuracaoStore,
            int impostoSubApuracaoId, int indicadorApuracao)
        {

            return (from c in apuracaoStore.ImpostosMovimentoAjuste
                where c.EntidadeId == apuracaoStore.EntidadeId && c.ImpostoId == impostoSubApuracaoId && c.IndicadorApuracaoICMSid == indicadorApuracao &&
                      c.CatImposto == TipoImpostoEnum.ICMSAntecipado.To<int>() && c.DataVigencia <= apuracaoStore.DataInicio
                orderby c.DataVigencia
                select c).ToList();
        }
        
        /// <summary>
        /// Generates presumed-debit-reversal adjustments. SC and MG establishments are skipped, and
        /// every other UF proceeds.
        /// </summary>
        private void GerarAjustesEstornoDebitoCompensarPresumido(IApuracaoStore apuracaoStore)
        {
            if (apuracaoStore.Estabelecimento.UF == "SC")
                return;

            if (apuracaoStore.Estabelecimento.UF == "MG")
                return;

            var ajustesVinculados = (from c in apuracaoStore.ImpostosMovimentoAjuste
                where c.EntidadeId == apuracaoStore.EntidadeId && c.ImpostoId == apuracaoStore.ImpostoId && c.CatImposto == TipoImpostoEnum.ICMSEstornoDebitoCompensarPresumido.To<int>() && c.DataVigencia <= apuracaoStore.DataInicio
                orderby c.DataVigencia
                select c).ToList();

            if (!ajustesVinculados.Any())
                return;

            foreach (var ajuste in ajustesVinculados)
            {
                // The SEFAZ code sent for each adjustment is looked up by its CodAjusteId and the
                // establishment's UF.
                _servicoGeracaoAjusteApuracao.AdicionarAjustesEstornoDebitoCompensarPresumido(apuracaoStore, ajuste, ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, ajuste.CodAjusteId, apuracaoStore.Estabelecimento.UF));
            }
        }

        /// <summary>
        /// Returns a deferred query without ordering or ToList. Each enumeration re-runs the filter
        /// over ImpostosMovimentoAjuste.
        /// </summary>
        private IEnumerable<MovimentoAjusteVinculado> ObterConfiguracoesImpostosFundap(IApuracaoStore apuracaoStore)
        {
            return (from c in apuracaoStore.ImpostosMovimentoAjuste
                where c.EntidadeId == apuracaoStore.EntidadeId && c.ImpostoId == apuracaoStore.ImpostoId &&
                      c.CatImposto == ((int) TipoImpostoEnum.ICMSFundap) && c.DataVigencia <= apuracaoStore.DataInicio
                select c);
        }

        /// <summary>
        /// Same filter as the Fundap query, but for the ICMSProteGO category. It is also deferred
        /// and unordered.
        /// </summary>
        private IEnumerable<MovimentoAjusteVinculado> ObterConfiguracoesImpostosProtegeGO(IApuracaoStore apuracaoStore)
        {
            return (from c in apuracaoStore.ImpostosMovimentoAjuste
                where c.EntidadeId == apuracaoStore.EntidadeId && c.ImpostoId == apuracaoStore.ImpostoId &&
                      c.CatImposto == ((int) TipoImpostoEnum.ICMSProteGO) && c.DataVigencia <= apuracaoStore.DataInicio
                select c);
        }

        /// <summary>
        /// Runs only for ES. The deferred Fundap query is enumerated by IsEmpty and again by the
        /// service, so both see the same filter result.
        /// </summary>
        private void GerarAjustesFundapES(IApuracaoStore apuracaoStore)
        {
            if (apuracaoStore.Estabelecimento.UF != "ES")
                return;

            var impostosFundavesto = ObterConfiguracoesImpostosFundap(apuracaoStore);

            if (impostosFundavesto.IsEmpty()) return;

            _servicoGeracaoAjusteApuracao.GerarAjustesFundapES(apuracaoStore, impostosFundavesto);
        }

        /// <summary>
        /// Joins the linked adjustments with this UF's adjustment codes by comparing CodAjusteId as
        /// a string with AjusteApuracaoID. An impostoID of 0 means the store's own tax, and an
        /// indicadorApuracao of 0 means no indicator filter.
        /// </summary>
        private IEnumerable<ImpostosComAjustesMg> ObterImpostosComAjustesMg(IApuracaoStore _ApuracaoStore, int[] tiposDeImpostos, int indicadorApuracao = 0, int impostoID = 0)
        {
            var impositosComAjustesMgs = from movAjusteVinculado in _ApuracaoStore.ImpostosMovimentoAjuste
                                         join ajusteApuracao in _ApuracaoStore.AjusteApuracaoUfs
                                             on movAjusteVinculado.CodAjusteId.To<string>() equals ajusteApuracao.AjusteApuracaoID
                                         where movAjusteVinculado.EntidadeId == _ApuracaoStore.EntidadeId
                                               && movAjusteVinculado.DataVigencia <= _ApuracaoStore.DataInicio
                                               && tiposDeImpostos.Contains(movAjusteVinculado.CatImposto)
                                               && ajusteApuracao.UF == _ApuracaoStore.Estabelecimento.UF
                                               && movAjusteVinculado.ImpostoId == (impostoID == 0 ?  _ApuracaoStore.ImpostoId : impostoID)
                                         select new ImpostosComAjustesMg
                                         {
                                             IndicadorApuracaoICMSid = movAjusteVinculado.IndicadorApuracaoICMSid,
                                             ImpostoId = movAjusteVinculado.ImpostoId,
                                             CatImposto = movAjusteVinculado.CatImposto,
                                             CodAjusteId = movAjusteVinculado.CodAjusteId.To<int>(),
                                             OrigemProcesso = movAjusteVinculado.OrigemProcesso,
                                             NumeroProcesso = movAjusteVinculado.NumeroProcesso,
                                             Complemento = movAjusteVinculado.Complemento,
                                             DescricaoProcesso = movAjusteVinculado.DescricaoProcesso,
                                             Sefaz = ajusteApuracao.Sefaz,
                                             UF = ajusteApuracao.UF,
                                             Cfop = movAjusteVinculado.CFOP,
                                             CodigoUtilizacao = movAjusteVinculado.CodigoUtilizacao,
                                             OperacaoEnum = movAjusteVinculado.OperacaoEnum,
                                         };

            // Only the indicator-filtered result is materialized. Without an indicator, the caller
            // gets a deferred query that repeats the join on every enumeration.
            if (indicadorApuracao != 0)
            {
                impositosComAjustesMgs = (from c in impositosComAjustesMgs
                                            where c.IndicadorApuracaoICMSid == indicadorApuracao
                                            select c).ToList();

            }
            return impositosComAjustesMgs;

        }

        /// <summary>
        /// Handles MG only. Exits (IcmsRcomp) are processed first, and returns (presumed-entry and
        /// half-rate return categories) run only if exit configurations exist.
        /// </summary>
        private void GerarAjustesRegimeEspecialMG(IApuracaoStore apuracaoStore)
        {
            if (apuracaoStore.Estabelecimento.UF != "MG")
                return;

            // Adjustments are generated against the ICMS tax id resolved here, not against the
            // store's current ImpostoId.
            var impostoIcmsId = ObterImpostoPorTipo(apuracaoStore, (int)TipoImpostoEnum.Icms);

            var tiposDeImpostosSaidas = new[] {(int)TipoImpostoEnum.IcmsRcomp};

            var tiposDeImpostosDevolucoes = new[]
                {(int) TipoImpostoEnum.IcmsCompPresumidoEntradas, (int) TipoImpostoEnum.IcmsMetadeAliquotaDevolucao};

            var execucaoSaida = GerarAjustesSaidaRegimeEspecialMG(apuracaoStore, impostoIcmsId, tiposDeImpostosSaidas);

            if (!execucaoSaida) return;

            GerarAjustesDevolucaoRegimeEspecialMG(apuracaoStore, impostoIcmsId, tiposDeImpostosDevolucoes);

        }

        /// <summary>
        /// Returns true as soon as at least one exit configuration exists, even if no configuration
        /// finds movements. That alone decides whether returns are processed.
        /// </summary>
        private bool GerarAjustesSaidaRegimeEspecialMG(IApuracaoStore apuracaoStore, int impostoIcmsId, int[] tiposDeImpostosSaidas)
        {

            var impostosCompPresumidoSaida =
                ObterImpostosComAjustesMg(apuracaoStore, tiposDeImpostosSaidas, impostoID: impostoIcmsId).ToList();

            if (!impostosCompPresumidoSaida.Any())
                return false;

            foreach (var impostoComAjusteMg in impostosCompPresumidoSaida)
            {
                GerarAjustesSaidaRegimeEspecialMG(apuracaoStore, impostoComAjusteMg);    
            }

            return true;

        }

        /// <summary>
        /// Handles one MG exit configuration: it filters movements, projects them and creates and
        /// includes the adjustments.
        /// </summary>
        private void GerarAjustesSaidaRegimeEspecialMG(IApuracaoStore apuracaoStore,
            ImpostosComAjustesMg impostoComAjusteMg)
        {

            var movimentos = ObterMovimentosSaidaRegimeEspecialMG(apuracaoStore, impostoComAjusteMg);

            if (movimentos.Count == 0)
                return;

            // The grouping flag comes from the first linked adjustment matching this entity and
            // the configuration's tax. Other links for the same tax do not affect it.
            var agrupa = apuracaoStore.ImpostosMovimentoAjuste.FirstOrDefault(c => c.EntidadeId ==  apuracaoStore.EntidadeId && c.ImpostoId == impostoComAjusteMg.ImpostoId).Agrupa;
            var movimentosFiltradosAjustados = ProjetarMovimentosSaidaRegimeEspecialMG(movimentos, agrupa);

            try
            {
                var ajustesList = CriarAjustesSaidaRegimeEspecialMG(apuracaoStore, impostoComAjusteMg, movimentosFiltradosAjustados);

                IncluirAjustesRegimeEspecialMG(ajustesList);
            }
            catch (Exception ex)
            {
                // Any failure in creating or including adjustments is wrapped with a fixed
                // message, and the cause is kept as the inner exception.
                throw new Exception("Falha ao adicionar documento de Estorno Credito Presumido", ex);
            }
        }

        private List<Movimento> ObterMovimentosSaidaRegimeEspecialMG(IApuracaoStore apuracaoStore,
            ImpostosComAjustesMg impostoComAjusteMg)
        {
            // The base set is non-cancelled exits with both presumed ICMS and highlighted ICMS
            // above zero. Each configured criterion below narrows it further.
            var movimentos =
                apuracaoStore.Movimentos
                    .SomenteSaidas()
                    .SomenteNaoCancelados()
                    .Where(c => c.ValorIcmsPresumido > 0 && c.ValorIcmsDestacado > 0).ToList();

            // A zero value in IndicadorApuracaoICMSid or CodigoUtilizacao means that criterion is
            // not applied.
            if (impostoComAjusteMg.IndicadorApuracaoICMSid != 0)
            {
                movimentos = movimentos
                    .Where(c => c.IndCreditoEst == impostoComAjusteMg.IndicadorApuracaoICMSid).ToList();
            }
            if (impostoComAjusteMg.CodigoUtilizacao != 0)
            {
                movimentos = movimentos
                    .Where(c => c.Utilizacao == impostoComAjusteMg.CodigoUtilizacao).ToList();
            }

            // The operation-type and CFOP filters apply only to the IcmsCompPresumidoEntradas
            // category. Configurations of other categories ignore those fields.
            if (impostoComAjusteMg.OperacaoEnum != IndTipoApuracaoEnum.NaoDefinido && impostoComAjusteMg.CatImposto == (int)TipoImpostoEnum.IcmsCompPresumidoEntradas)
            {
                movimentos = movimentos.AplicarFiltroApuracao(impostoComAjusteMg.OperacaoEnum).ToList();
            }

            if (!string.IsNullOrEmpty(impostoComAjusteMg.Cfop) && impostoComAjusteMg.CatImposto == (int)TipoImpostoEnum.IcmsCompPresumidoEntradas)
            {
                movimentos = movimentos
                    .Where(c => c.Cfop == impostoComAjusteMg.Cfop).ToList();
            }

            return movimentos;
        }

        /// <summary>
        /// With the grouping flag set, movements are aggregated by
        /// AgruparMovimentosSaidaRegimeEspecialMG. Otherwise the one-argument overload projects
        /// them.
        /// </summary>
        private List<MovimentoAjusteRegimeEspecialMg> ProjetarMovimentosSaidaRegimeEspecialMG(List<Movimento> movimentosFiltrados, bool agrupa)
        {
            return !agrupa ? ProjetarMovimentosSaidaRegimeEspecialMG(movimentosFiltrados) : AgruparMovimentosSaidaRegimeEspecialMG(movimentosFiltrados);

        }
    }
}
