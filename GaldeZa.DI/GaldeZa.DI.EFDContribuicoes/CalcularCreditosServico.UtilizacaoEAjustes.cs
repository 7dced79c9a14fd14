/*
 * Applies available credits against PIS/COFINS debits and builds PIS adjustment records from
 * configured movements. The prior-period COFINS step uses flagged credit controls oldest first and
 * lowers the caller's debit through ref. The current-period step walks M500 records by credit
 * type, discounting against whatever debit remains. DefinirMovimentosDeAjustes fills the
 * per-configuration movement dictionary that ObterAjustesPIS reads, so it must run before
 * DefinirAjustesCreditoPIS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class CalcularCreditosServico
    {
        #region PRIVATE METHODS

        /// <summary>
        /// Priorizar utilização do CREDITO COFINS do periodo anterior: 
        /// O total do credito de COFINS dos periodos anteriores será usado para verificar se o credito será utilizado, 
        /// caso contrario será apenas utilizado no lançamento 
        /// </summary>
        /// <param name="totalDebitosCOFINS">referencia para o total de debitos de COFINS</param>
        private void PriorizarCreditoCOFINSDePeriodosAnteriores(ref decimal totalDebitosCOFINS)
        {
            // Only controls flagged for use in the apportionment and with a positive end balance
            // qualify; ordering by period and then type makes the oldest credits go first.
            var cofins_1500 = _storeContrib.ControleCreditosCofins1500
                .Where(c => c.UtilizarCreditoApuracao && c.SaldoCreditoFim > 0)
                .OrderBy(c => c.PeriodoApuracaoCredito)
                .ThenBy(c => c.TipoCredito)
                .ToList();

            decimal utilizacao = 0;

            foreach (var controleCredito in cofins_1500) {
                if (utilizacao >= totalDebitosCOFINS) break;

                decimal restante = totalDebitosCOFINS - utilizacao;
                // Takes the smaller of the uncovered debit and the control's usable balance. For
                // example, with a debit of 1000 and balances of 600 and 700, the first gives 600
                // and the second gives 400, and the loop then stops.
                decimal useCredit = (restante <= controleCredito.SaldoCreditoUtilizar)? restante: controleCredito.SaldoCreditoUtilizar;

                _controleCreditosCofinsServico.AtualizarValoresCreditoCOFINS(controleCredito, useCredit, _storeContrib.PisCofinsSetting);

                utilizacao += useCredit;
            }

            // The ref debit is left holding only the part no credit covered, and it is set to zero
            // when the credits covered all of it.
            if (utilizacao >= totalDebitosCOFINS) {
                totalDebitosCOFINS = 0;
            } else {
                totalDebitosCOFINS -= utilizacao;
            }
        }

        /// <summary>
        /// Only records that are not marked available or that have no balance left are changed.
        /// When no debit remains, the balance goes back to the full available value.
        /// </summary>
        private void UtilizarCreditoCOFINSDoPeriodoAtualSemPrioridade(ref decimal totalDebitosPIS)
        {
            foreach (PisCofinsM500 m500Record in _storeContrib.M500Records.OrderBy(c => c.TipoCredito)) {
                if (m500Record.IndicadorCreditoDisponivel != "1" || m500Record.SaldoCreditos <= 0) { // se não tem credito disponivel apago o valor alterado
                    if (totalDebitosPIS <= 0) {
                        m500Record.SaldoCreditos = m500Record.ValorCreditoDisponivel;
                        m500Record.IndicadorCreditoDisponivel = m500Record.SaldoCreditos > 0 ? "1" : "0";
                    } else {
                        // Discounts at most the debit rounded to two places. For example, with 300
                        // available and a debit of 120.456, it discounts 120.46, keeps the
                        // indicator at "1", sets the debit to 0 and leaves a balance of 179.54.
                        m500Record.ValorCreditoDescontado = (m500Record.ValorCreditoDisponivel <= Math.Round(totalDebitosPIS, 2)) ? m500Record.ValorCreditoDisponivel : Math.Round(totalDebitosPIS, 2);
                        m500Record.IndicadorCreditoDisponivel = m500Record.ValorCreditoDescontado >= m500Record.ValorCreditoDisponivel ? "0" : "1";
                        // Once this reaches zero, any later record goes through the reset branch
                        // above.
                        totalDebitosPIS = Math.Round(totalDebitosPIS, 2) - Math.Round(m500Record.ValorCreditoDescontado, 2);
                        m500Record.SaldoCreditos = m500Record.ValorCreditoDisponivel - m500Record.ValorCreditoDescontado;
                    }                  
                }
            }
        }
        private void DefinirMovimentosDeAjustes()
        {
            _naturezaTipoCreditoAjustes = _naturezaTipoCreditoConfigRepositorio.ObterNaturezaTipoCreditosDeAjuste(_storeContrib.EntidadeId);
            // The dictionary is rebuilt on each call, so movements from an earlier run are
            // dropped.
            _movimentosPorConfiguracao = new Dictionary<NaturezaTipoCreditoConfig, List<MovimentoContrib>>();

            foreach (var config in _naturezaTipoCreditoAjustes) {
                // Keeps non-cancelled movements that match the configuration's CFOP, CST and
                // utilization, with the utilization compared as a string.
                var movs = _storeContrib.Movimentos
                    .SomenteComCfops(config.CfopAjusteCredito)
                    .SomenteComCst(config.CstAjusteCredito)
                    .SomenteComUtilizacoes(config.UtilizacaoAjusteCredito.ToString())
                    .SomenteNaoCancelados()
                    .ToList();
                // Add throws if the repository returns a configuration that is equal to one
                // already added.
                _movimentosPorConfiguracao.Add(config, movs);
            }
        }
        public void DefinirAjustesCreditoPIS()
        {
            List<PisCofinsM110> m110List = ObterAjustesPIS();

            // Totals are computed from the M110 list built just above.
            CalcularTotalCreditosPISComAjuste(m110List);
        }

        private List<PisCofinsM110> ObterAjustesPIS()
        {
            List<PisCofinsM110> registrosM110 = new List<PisCofinsM110>();

            var configuracoesAgrupadas = AgruparConfiguracao(_movimentosPorConfiguracao);

            foreach (var par in configuracoesAgrupadas) {
                // Movements with the same document, date, account, utilization, rate, CST and CFOP
                // are merged, and their PIS bases are summed into one credit base.
                var movs = par.Value
                    .GroupBy(c => new {
                        c.Serial,
                        c.DataEntradaSaida,
                        c.Comments,
                        c.AccountCode,
                        c.Entidade,
                        c.Utilizacao,
                        c.AliqPIS,
                        c.CstPis,
                        c.CFOP,
                    })
                    .Select(g => new {
                        g.Key.Serial,
                        g.Key.DataEntradaSaida,
                        g.Key.Comments,
                        g.Key.AccountCode,
                        g.Key.Entidade,
                        g.Key.Utilizacao,
                        g.Key.CFOP,
                        BaseCredito = g.Sum(m => m.BasePIS),
                        g.Key.AliqPIS,
                        g.Key.CstPis
                    })
                    .ToList();

                foreach (var mov in movs) {
                    // Groups that produce no record come back as null and are skipped.
                    PisCofinsM110 m = ObterRegistroM110DoMovimento(mov, par.Key);
                    if (m != null) {
                        registrosM110.Add(m);
                    }
                }
            }
            return registrosM110;
        }

        #endregion

    }
}
