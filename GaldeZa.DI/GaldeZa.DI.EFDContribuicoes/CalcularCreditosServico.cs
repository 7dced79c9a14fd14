/*
 * Works out how much PIS and COFINS credit is applied against the period's non-cumulative
 * contribution debits, following the entity's priority setting. For each tax the steps run in a
 * fixed order. First it totals the debits (M200/M600) and, in current-month mode, the current
 * credits (M100/M500). It then spends carried-forward credits from the 1100/1500 control records
 * and splits the current credits by credit type, writing the discounted amount, balance and
 * availability indicator onto each record. Finally it saves leftovers and records zero-use
 * history. All state lives in the shared store, whose records are changed in place, and totals
 * pass by ref so each step sees what the previous one consumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.ViewModels;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.Nota.NotaFiscalCtSped.ValueObjects;
using GaldeZa.DI.Nota.Sped;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Dominio2015;
using TaxOne.Tipos;
using GaldeZa.Dominio.Enums.Fiscal;
using System.Data.SqlTypes;
using GaldeZa.DI.Sped.Interfaces.BancoDados;
using GaldeZa.DI.Sped.Services;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class CalcularCreditosServico
    {
        /// <summary>
        /// Shared by every step: it supplies the M100/M200/M500/M600 records, the 1100/1500
        /// carry-forward controls, the priority setting, the period start and the PIS/COFINS
        /// setting, and the allocation writes its results back into those same record objects.
        /// </summary>
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Carry-forward services that update 1100 (PIS) and 1500 (COFINS) balances, save leftover
        /// credits and read or write the usage history; one instance of each lives as long as this
        /// service.
        /// </summary>
        private readonly ControleCreditosPisServico _controleCreditosPisServico = new ControleCreditosPisServico();
        private readonly ControleCreditosCofinsServico _controleCreditosCofinsServico = new ControleCreditosCofinsServico();
        private readonly NaturezaTipoCreditoConfigRepositorio _naturezaTipoCreditoConfigRepositorio = new NaturezaTipoCreditoConfigRepositorio();

        /// <summary>
        /// Values for IndicadorCreditoDisponivel: "0" when a record's credit is consumed in full or
        /// is zero, "1" when a positive balance is left over; the prior-month path writes the same
        /// values as literals.
        /// </summary>
        private const string _utilizarCreditoTotal = "0";
        private const string _utilizarCreditoParcial = "1";

        private string[] _cstsAjuste;
        private string[] _cfopsAjuste;
        private string[] _utilizacoesAjuste;

        private List<MovimentoContrib> _movimentosDeAjuste = new List<MovimentoContrib>();
        private List<NaturezaTipoCreditoConfig> _naturezaTipoCreditoAjustes = new List<NaturezaTipoCreditoConfig>();
        private Dictionary<NaturezaTipoCreditoConfig, List<MovimentoContrib>> _movimentosPorConfiguracao = new Dictionary<NaturezaTipoCreditoConfig, List<MovimentoContrib>>();
        public CalcularCreditosServico(IContribStore contribStore)
        {
            _storeContrib = contribStore;
            // The store is assigned before DefinirMovimentosDeAjustes runs, so it is already
            // available to that call.
            DefinirMovimentosDeAjustes();
        }
        /// <summary>
        /// Entry point for PIS; any priority other than PriorizarCreditoAnterior, including
        /// unrecognised values, follows the current-month path.
        /// </summary>
        public void CalcularCreditoPIS()
        {
            switch (_storeContrib.Entidade.PrioridadeUsoCreditoEnum)
            {
                case PrioridadeUsoCreditoEnum.PriorizarCreditoAtual:
                    PriorizarCreditoMesAtualPIS();
                    break;
                case PrioridadeUsoCreditoEnum.PriorizarCreditoAnterior:
                    PriorizarCreditoMesAnteriorPIS();
                    break;
                default:
                    PriorizarCreditoMesAtualPIS();
                    break;
            }         
        }
        /// <summary>
        /// Current-month priority: current credits are measured against debits first, and
        /// carried-forward credits are touched only when current credits do not exceed the debits;
        /// both totals are rounded to two places before any comparison.
        /// </summary>
        private void PriorizarCreditoMesAtualPIS()
        {
            decimal totalDebitosPIS = Math.Round(_storeContrib.M200Records.Sum(c => c.ValorContribNaoCumulativa), 2);
            decimal totalCreditosPIS = Math.Round(_storeContrib.M100Records.Sum(c => c.ValorCreditoDisponivel), 2);

            // Only one of these two steps does work: the first acts when credits <= debits, the
            // second when credits > debits, since the two comparison helpers are exact
            // complements. The first never raises credits above debits, so after it runs the
            // second returns at once.
            UtilizarCreditoPISDePeriodosAnteriores(ref totalDebitosPIS, ref totalCreditosPIS);
            UtilizarCreditoPISDoPeriodoAtual(ref totalDebitosPIS, ref totalCreditosPIS);
            // Must follow the allocation, because it selects records by the ValorCreditoDescontado
            // and SaldoCreditos values just written.
            SalvarCreditosPISNaoUsadosNoPeriodo();
            AdicionarHistoridoCreditoNaoUsadoPIS();
        }
        private void UtilizarCreditoPISDePeriodosAnteriores(ref decimal totalDebitosPIS, ref decimal totalCreditosPIS)
        {
            // When current credits alone exceed the debits, nothing is drawn from earlier periods
            // and the per-record split is left to UtilizarCreditoPISDoPeriodoAtual.
            if (CreditoEhMaiorQueDebito(totalDebitosPIS, totalCreditosPIS)) return;

            // Otherwise the debits absorb every current credit, so each M100 is marked fully used
            // before the remaining gap is filled from 1100 balances.
            UtilizarTodoCreditoPeriodoPIS(_storeContrib.M100Records);
            UsarCreditosPISPeriodosAnteriores(ref totalDebitosPIS, ref totalCreditosPIS);
        }
        private bool CreditoEhMaiorQueDebito(decimal totalDebitos, decimal totalCreditos)
        {
            return totalCreditos > totalDebitos;
        }
        private void UtilizarTodoCreditoPeriodoPIS(List<PisCofinsM100> registrosM100)
        {
            foreach (var registroM100 in registrosM100)
            {
                registroM100.IndicadorCreditoDisponivel = "0";
                registroM100.SaldoCreditos = 0;
                registroM100.ValorCreditoDescontado = registroM100.ValorCreditoDisponivel;
            }
        }
        private void UsarCreditosPISPeriodosAnteriores(ref decimal totalDebitosPIS, ref decimal totalCreditosPIS)
        {
            // Oldest credit period first, then credit type; ToList fixes the set before any record
            // is updated. Records qualify by flag and a positive SaldoCreditoFim, while the amount
            // taken is bounded by SaldoCreditoUtilizar.
            foreach (var registro1100 in _storeContrib.ControleCreditosPis1100.Where(c => c.UtilizarCreditoApuracao && c.SaldoCreditoFim > 0).OrderBy(c => c.PeriodoApuracaoCredito).ThenBy(c => c.TipoCredito).ToList())
            {
                if (totalCreditosPIS >= totalDebitosPIS) break;

                decimal diferencaEntreCreditoAtualEADebitos = totalDebitosPIS - totalCreditosPIS;

                // Takes the smaller of the remaining gap and the record's usable balance. Example:
                // debits 1000, credits 700; a 200 balance is taken whole (credits 900), then only
                // 100 of a 500 balance, and the loop stops at 1000.
                decimal saldoCreditoDescontar =
                    diferencaEntreCreditoAtualEADebitos <= registro1100.SaldoCreditoUtilizar
                        ? diferencaEntreCreditoAtualEADebitos
                        : registro1100.SaldoCreditoUtilizar;


                _controleCreditosPisServico.AtualizarValoresCreditoPis(registro1100, saldoCreditoDescontar, _storeContrib.PisCofinsSetting);
                // Only the running credit total moves while debits stay fixed, so the break above
                // fires once the gap is closed.
                totalCreditosPIS += saldoCreditoDescontar;
            }
        }
        private void UtilizarCreditoPISDoPeriodoAtual(ref decimal totalDebitosPIS, ref decimal totalCreditosPIS)
        {
            if (DebitoEhMaiorQueCredito(totalDebitosPIS, totalCreditosPIS)) return;

            // Current credits are consumed in credit-type order, so lower types are discounted
            // first and later types are the ones left with a balance.
            foreach (var registroM100 in _storeContrib.M100Records.OrderBy(c => c.TipoCredito))
            {

                // Records already marked partially used with a positive balance are left as they
                // are.
                if (registroM100.IndicadorCreditoDisponivel == "1" && registroM100.SaldoCreditos > 0) continue;

                //quando nao tem MOVIMENTO de debito eu devo jogar o credito todo 
                if (totalDebitosPIS <= decimal.Zero)
                {
                    // With no debit left, the whole credit becomes balance and this step discounts
                    // nothing from it.
                    registroM100.SaldoCreditos = registroM100.ValorCreditoDisponivel;
                    registroM100.IndicadorCreditoDisponivel = registroM100.SaldoCreditos > 0 ? _utilizarCreditoParcial : _utilizarCreditoTotal;
                    continue;
                }

                if (DebitoEhMaiorQueCredito(totalDebitosPIS, totalCreditosPIS))
                {
                    registroM100.IndicadorCreditoDisponivel = _utilizarCreditoTotal;
                    registroM100.SaldoCreditos = 0;
                    registroM100.ValorCreditoDescontado = registroM100.ValorCreditoDisponivel;
                    continue;
                }

                // Discount is the smaller of the credit and the rounded remaining debit. Example:
                // debit 500, credits 300 and 400: the first gets 300, indicator "0", debit 200,
                // balance 0; the second gets 200, indicator "1", debit 0, balance 200; any later
                // record takes the zero-debit branch.
                registroM100.ValorCreditoDescontado = registroM100.ValorCreditoDisponivel <= Math.Round(totalDebitosPIS, 2) ? registroM100.ValorCreditoDisponivel : Math.Round(totalDebitosPIS, 2);
                registroM100.IndicadorCreditoDisponivel = registroM100.ValorCreditoDescontado >= registroM100.ValorCreditoDisponivel ? _utilizarCreditoTotal : _utilizarCreditoParcial;
                totalDebitosPIS = Math.Round(totalDebitosPIS, 2) - Math.Round(registroM100.ValorCreditoDescontado, 2);
                registroM100.SaldoCreditos = registroM100.ValorCreditoDisponivel - registroM100.ValorCreditoDescontado;
            }
        }
        /// <summary>
        /// Equal totals count as debit greater here, the reverse of the strict comparison in
        /// CreditoEhMaiorQueDebito, so a tie goes to the earlier-period step.
        /// </summary>
        private bool DebitoEhMaiorQueCredito(decimal totalDebitos, decimal totalCreditos)
        {
            return totalDebitos >= totalCreditos;
        }
        private void SalvarCreditosPISNaoUsadosNoPeriodo()
        {
            var registroM100NaoUtilizouCredito = new List<PisCofinsM100>();
            // Records with nothing discounted and records discounted but still holding a balance
            // go to the 1100 service in two separate calls; fully consumed records are not passed
            // at all.
            registroM100NaoUtilizouCredito = _storeContrib.M100Records.Where(c => c.ValorCreditoDescontado == decimal.Zero).ToList();

            var registroM100UtilizouParcial = _storeContrib.M100Records.Where(c => c.ValorCreditoDescontado > decimal.Zero && c.SaldoCreditos > decimal.Zero).ToList();

            _controleCreditosPisServico.SalvarRegistro1100APartirM100(registroM100NaoUtilizouCredito, _storeContrib);
            _controleCreditosPisServico.SalvarRegistro1100APartirM100(registroM100UtilizouParcial, _storeContrib);
        }
        private void AdicionarHistoridoCreditoNaoUsadoPIS()
        {
            // Carry-forward records that contributed nothing get a zero-use history entry for the
            // period. This is skipped if an entry for DataInicio with value 0 already exists, so
            // rerunning the same period adds no duplicate.
            foreach (var registro1100 in _storeContrib.ControleCreditosPis1100.Where(c => c.ValorCreditoDescontoEscrituracao == decimal.Zero).ToList())
            {
                var jaPossuiHistoricoComSaldoZero = _controleCreditosPisServico.ObterCreditosUsadosPIS(null, registro1100.Id)
                    .Where(c => c.PeriodoUsoCredito == _storeContrib.DataInicio && c.ValorCreditoUsado == 0)
                    .FirstOrDefault();

                if (jaPossuiHistoricoComSaldoZero == null)
                {
                    _controleCreditosPisServico.SalvarCreditoPISUsado(registro1100, _storeContrib.PisCofinsSetting);
                }
            }
        }
        /// <summary>
        /// Earlier-period priority: carried-forward credits are spent first against the full debit,
        /// and only what they leave is charged to current credits; no current credit total is
        /// computed.
        /// </summary>
        private void PriorizarCreditoMesAnteriorPIS()
        {
            decimal totalDebitosPIS = Math.Round(_storeContrib.M200Records.Sum(c => c.ValorContribNaoCumulativa), 2);

            PriorizarCreditoPISDePeriodosAnteriores(ref totalDebitosPIS);
            UtilizarCreditoPISDoPeriodoAtualSemPrioridade(ref totalDebitosPIS);
            SalvarCreditosPISNaoUsadosNoPeriodo();
            AdicionarHistoridoCreditoNaoUsadoPIS();
        }
        private void PriorizarCreditoPISDePeriodosAnteriores(ref decimal totalDebitosPIS)
        {
            var creditosAnteriores = _storeContrib.ControleCreditosPis1100
                    .Where(c => c.UtilizarCreditoApuracao && c.SaldoCreditoFim > 0)
                    .OrderBy(c => c.PeriodoApuracaoCredito)
                    .ThenBy(c => c.TipoCredito)
                    .ToList();

            decimal creditosAcumulados = 0;

            // Example: debit 1000 with 1100 balances of 300 and 900 takes 300 then 700, and the
            // debit becomes 0; with only the 300 balance it becomes 700. A debit of zero or less
            // draws nothing and ends as 0.
            foreach (var registro1100 in creditosAnteriores)
            {
                if (creditosAcumulados >= totalDebitosPIS) break;

                decimal diferencaDebito = totalDebitosPIS - creditosAcumulados;

                decimal saldoCreditoDescontar = diferencaDebito <= registro1100.SaldoCreditoUtilizar ? diferencaDebito : registro1100.SaldoCreditoUtilizar;

                _controleCreditosPisServico.AtualizarValoresCreditoPis(registro1100, saldoCreditoDescontar, _storeContrib.PisCofinsSetting);
                creditosAcumulados += saldoCreditoDescontar;
            }

            // Clamped at zero so the current-period step never receives a negative debit.
            if (creditosAcumulados >= totalDebitosPIS)
            {
                totalDebitosPIS = 0;
            }
            else
            {
                totalDebitosPIS -= creditosAcumulados;
            }
        }
        /// <summary>
        /// Same split as UtilizarCreditoPISDoPeriodoAtual but with no check on totals and no prior
        /// marking of records as fully used, as the debit is already net of earlier-period credits.
        /// Example: debit 700 left, credit 400: discount 400, indicator "0", debit 300.
        /// </summary>
        private void UtilizarCreditoPISDoPeriodoAtualSemPrioridade(ref decimal totalDebitosPIS)
        {
            foreach (var registroM100 in _storeContrib.M100Records.OrderBy(c => c.TipoCredito))
            {
                if (registroM100.IndicadorCreditoDisponivel == "1" && registroM100.SaldoCreditos > 0) continue;

                if (totalDebitosPIS <= 0)
                {
                    registroM100.SaldoCreditos = registroM100.ValorCreditoDisponivel;
                    registroM100.IndicadorCreditoDisponivel = registroM100.SaldoCreditos > 0 ? "1" : "0";
                    continue;
                }

                registroM100.ValorCreditoDescontado = registroM100.ValorCreditoDisponivel <= Math.Round(totalDebitosPIS, 2) ? registroM100.ValorCreditoDisponivel : Math.Round(totalDebitosPIS, 2);
                registroM100.IndicadorCreditoDisponivel = registroM100.ValorCreditoDescontado >= registroM100.ValorCreditoDisponivel ? "0" : "1";
                totalDebitosPIS = Math.Round(totalDebitosPIS, 2) - Math.Round(registroM100.ValorCreditoDescontado, 2);
                registroM100.SaldoCreditos = registroM100.ValorCreditoDisponivel - registroM100.ValorCreditoDescontado;
            }
        }
        /// <summary>
        /// COFINS counterpart of CalcularCreditoPIS, reading M600 debits, M500 credits and 1500
        /// controls; unrecognised priorities again fall back to the current-month path.
        /// </summary>
        public void CalcularCreditoCOFINS()
        {
            switch (_storeContrib.Entidade.PrioridadeUsoCreditoEnum)
            {
                case PrioridadeUsoCreditoEnum.PriorizarCreditoAtual:
                    PriorizarCreditoMesAtualCOFINS();
                    break;
                case PrioridadeUsoCreditoEnum.PriorizarCreditoAnterior:
                    PriorizarCreditoMesAnteriorCOFINS();
                    break;
                default:
                    PriorizarCreditoMesAtualCOFINS();
                    break;
            }
        }
        private void PriorizarCreditoMesAtualCOFINS()
        {
            decimal totalDebitosCOFINS = Math.Round(_storeContrib.M600Records.Sum(c => c.ValorContribNaoCumulativa), 2);
            decimal totalCreditosCOFINS = Math.Round(_storeContrib.M500Records.Sum(c => c.ValorCreditoDisponivel), 2);

            // Same complementary pair as for PIS: exactly one of these two steps changes the M500
            // records, depending on whether credits exceed debits.
            UtilizarCreditoCOFINSDePeriodosAnteriores(ref totalDebitosCOFINS, ref totalCreditosCOFINS);
            UtilizarCreditoCOFINSDoPeriodoAtual(ref totalDebitosCOFINS, ref totalCreditosCOFINS);
            SalvarCreditosCOFINSNaoUsadosNoPeriodo();
            AdicionarHistoridoCreditoNaoUsadoCOFINS();
        }

        private void UtilizarCreditoCOFINSDePeriodosAnteriores(ref decimal totalDebitosCOFINS, ref decimal totalCreditosCOFINS)
        {
            if (CreditoEhMaiorQueDebito(totalDebitosCOFINS, totalCreditosCOFINS)) return;

            UtilizarTodoCreditoPeriodoCOFINS(_storeContrib.M500Records);
            UsarCreditosCOFINSPeriodosAnteriores(ref totalDebitosCOFINS, ref totalCreditosCOFINS);
        }

        private void UtilizarTodoCreditoPeriodoCOFINS(List<PisCofinsM500> registrosM500)
        {
            foreach (var registroM500 in registrosM500)
            {
                registroM500.IndicadorCreditoDisponivel = _utilizarCreditoTotal;
                registroM500.SaldoCreditos = decimal.Zero;
                registroM500.ValorCreditoDescontado = registroM500.ValorCreditoDisponivel;
            }
        }

        private void UsarCreditosCOFINSPeriodosAnteriores(ref decimal totalDebitosCOFINS, ref decimal totalCreditosCOFINS)
        {
            // Unlike the PIS loop, 1500 records are ordered only by credit period; OrderBy is
            // stable, so records of one period keep their existing list order.
            foreach (var registro1500 in _storeContrib.ControleCreditosCofins1500.Where(c => c.UtilizarCreditoApuracao && c.SaldoCreditoFim > 0).OrderBy(c => c.PeriodoApuracaoCredito).ToList())
            {
                if (totalCreditosCOFINS >= totalDebitosCOFINS) break;

                decimal diferencaEntreCreditoAtualEADebitos = totalDebitosCOFINS - totalCreditosCOFINS;

                decimal saldoCreditoDescontar =
                    diferencaEntreCreditoAtualEADebitos <= registro1500.SaldoCreditoUtilizar
                        ? diferencaEntreCreditoAtualEADebitos
                        : registro1500.SaldoCreditoUtilizar;


                _controleCreditosCofinsServico.AtualizarValoresCreditoCOFINS(registro1500, saldoCreditoDescontar, _storeContrib.PisCofinsSetting);
                totalCreditosCOFINS += saldoCreditoDescontar;
            }
        }

        private void UtilizarCreditoCOFINSDoPeriodoAtual(ref decimal totalDebitosCOFINS, ref decimal totalCreditosCOFINS)
        {
            if (DebitoEhMaiorQueCredito(totalDebitosCOFINS, totalCreditosCOFINS)) return;

            // Splits current COFINS credits by credit type exactly as the PIS version does,
            // writing discount, balance and indicator onto each M500.
            foreach (var registroM500 in _storeContrib.M500Records.OrderBy(c => c.TipoCredito))
            {
                if (registroM500.IndicadorCreditoDisponivel == "1" && registroM500.SaldoCreditos > 0) continue;

                //quando nao tem MOVIMENTO de debito eu devo jogar o credito todo 
                if (totalDebitosCOFINS <= decimal.Zero)
                {
                    registroM500.SaldoCreditos = registroM500.ValorCreditoDisponivel;
                    registroM500.IndicadorCreditoDisponivel = registroM500.SaldoCreditos > 0 ? _utilizarCreditoParcial : _utilizarCreditoTotal;
                    continue;
                }

                if (DebitoEhMaiorQueCredito(totalDebitosCOFINS, totalCreditosCOFINS))
                {
                    registroM500.IndicadorCreditoDisponivel = _utilizarCreditoTotal;
                    registroM500.SaldoCreditos = 0;
                    registroM500.ValorCreditoDescontado = registroM500.ValorCreditoDisponivel;
                    continue;
                }

                registroM500.ValorCreditoDescontado = registroM500.ValorCreditoDisponivel <= Math.Round(totalDebitosCOFINS, 2) ? registroM500.ValorCreditoDisponivel : Math.Round(totalDebitosCOFINS, 2);
                registroM500.IndicadorCreditoDisponivel = registroM500.ValorCreditoDescontado >= registroM500.ValorCreditoDisponivel ? _utilizarCreditoTotal : _utilizarCreditoParcial;
                totalDebitosCOFINS = Math.Round(totalDebitosCOFINS, 2) - Math.Round(registroM500.ValorCreditoDescontado, 2);
                registroM500.SaldoCreditos = registroM500.ValorCreditoDisponivel - registroM500.ValorCreditoDescontado;
            }
        }

        private void SalvarCreditosCOFINSNaoUsadosNoPeriodo()
        {
            var registroM500NaoUtilizouCredito = new List<PisCofinsM500>();
            // Both groups go to SalvarRegistro1500NaoUsadosNoPeriodo in separate calls; M500
            // records fully consumed are left out.
            registroM500NaoUtilizouCredito = _storeContrib.M500Records.Where(c => c.ValorCreditoDescontado == decimal.Zero).ToList();

            var registroM500UtilizouParcial = _storeContrib.M500Records.Where(c => c.ValorCreditoDescontado > decimal.Zero && c.SaldoCreditos > decimal.Zero).ToList();

            _controleCreditosCofinsServico.SalvarRegistro1500NaoUsadosNoPeriodo(registroM500NaoUtilizouCredito, _storeContrib);
            _controleCreditosCofinsServico.SalvarRegistro1500NaoUsadosNoPeriodo(registroM500UtilizouParcial, _storeContrib);
        }

        private void AdicionarHistoridoCreditoNaoUsadoCOFINS()
        {
            // Unlike the PIS version, any history entry for DataInicio, whatever its value, counts
            // as existing and blocks a new zero-use entry.
            foreach (var registro1500 in _storeContrib.ControleCreditosCofins1500.Where(c => c.ValorCreditoDescontoEscrituracao == decimal.Zero).ToList())
            {
                var jaPossuiHistoricoComSaldoZero = _controleCreditosCofinsServico.ObterCreditosUsadosCOFINS(null, registro1500.Id)
                    .Where(c => c.PeriodoUsoCredito == _storeContrib.DataInicio)
                    .FirstOrDefault();

                if (jaPossuiHistoricoComSaldoZero == null)
                {
                    _controleCreditosCofinsServico.SalvarCreditoCOFINSUsado(registro1500, _storeContrib.PisCofinsSetting);
                }
            }
        }
        /// <summary>
        /// Runs the earlier-period and then the current-period COFINS steps, passing the debit by
        /// ref so the second sees only what the first left; saving and history must come after
        /// both.
        /// </summary>
        private void PriorizarCreditoMesAnteriorCOFINS()
        {
            decimal totalDebitosCOFINS = Math.Round(_storeContrib.M600Records.Sum(c => c.ValorContribNaoCumulativa), 2);

            PriorizarCreditoCOFINSDePeriodosAnteriores(ref totalDebitosCOFINS);
            UtilizarCreditoCOFINSDoPeriodoAtualSemPrioridade(ref totalDebitosCOFINS);
            SalvarCreditosCOFINSNaoUsadosNoPeriodo();
            AdicionarHistoridoCreditoNaoUsadoCOFINS();
        }
    }

}
