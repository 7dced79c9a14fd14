/*
 * Builds the chart of accounts for the contributions file from the entity's accounts. Only
 * accounts whose code appears in at least one loaded movement or record set are kept. In the cash
 * regime, compensation accounts are then dropped from both the account list and the cash revenue
 * movements, and change dates are capped at the period end. A separate loader picks the
 * referential plan validity in force at the period start and loads the account links tied to it.
 * These methods read and replace shared instance state such as PlanoContas, MovimentoReceitaCaixa
 * and VigenciaDoVinculoDoPlanoDeContas.
 */
using GaldeZa.DI.DAOQueries.Dml.Operators;
using GaldeZa.DI.DAOQueries.Dql;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Repository.Recife;
using GaldeZa.DI.Repository.Sql;
using GaldeZa.DI.Repository.Sql.Operation;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using GaldeZa.Dominio.SpedEcf.SpedContabil;
using TaxOne.Tipos.Banners;
using TaxOne.Tipos.ExceptionCustomizada;
using TaxOne.Tipos.Extensao;
using LinqToDB;
using LinqToDB.SqlQuery;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Ordem;
using GaldeZa.DI.DAOQueries.Settings;
using GaldeZa.DI.Repository.Dto;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore : IContribStore
    {
        /// <summary>
        /// Obter plano de contas para aplicação registros C050, C650, C170, C175, C550 e F550
        /// </summary>
        private void LoadPlanoContas()
        {
            _log.Info("Inicio do Carregamento do Plano de Contas");

            if (PlanoContas == null)
            {
                PlanoContas = new List<PlanoConta>();
            }

            // MovimentoReceitaCaixa must be a list here because the cash predicate and the later
            // RemoveAll both use it.
            if (MovimentoReceitaCaixa == null)
            {
                MovimentoReceitaCaixa = new List<MovimentoReceitaCaixa>();
            }

            // Overwrites PlanoContas with every account of the entity; the filter below then
            // shrinks it to the accounts that are actually used.
            PlanoContas = _planoContaRepository.GetAll(EntidadeId);

            // Carregando as contas que estão nos movimentos para pesquisar, para isso movimentoContribs esta sendo Agrupado.
            var accountCodesFromMovimento = Movimentos.GroupBy(c => new { c.Entidade, c.AccountCode })
                .ToArray();

            // The M225, M625, M215, M615, 1011, I200 and I300 results are fetched once here, so
            // each predicate below reuses the same results for every account instead of calling
            // these methods again.
            var registrosM225 = ObterDetalheAjustesPISFeitosManualmente();

            var registrosM625 = ObterDetalheAjustesCofinsFeitosManualmente();

            var registrosM215 = ObterRegistrosM215();

            var registrosM615 = ObterRegistrosM615();

            var registros1011 = ObterRegistros1011();

            var registrosI200 = ObterRegistrosI200();

            var registrosI300 = ObterRegistroI300();

            // Matches on AccountCode only, so an account found under any Entidade in the grouped
            // movements counts as used.
            Func<PlanoConta, bool> planoQueEstaNoMovimento = (plano) => accountCodesFromMovimento.Any(m => m.Key.AccountCode == plano.CodigoConta);

            Func<PlanoConta, bool> planoQueEstaNoRegistrsoF100 = (plano) => F100Records.Any(f => f.ContaContabil == plano.CodigoConta);

            Func<PlanoConta, bool> planoQueEstaNoRegistrsoF120 = (conta) => F120Records.Any(f => f.ContaContabil == conta.CodigoConta);

            Func<PlanoConta, bool> planoQueEstaNoRegistrsoF130 = (conta) => F130Records.Any(f => f.ContaContabil == conta.CodigoConta);

            Func<PlanoConta, bool> planoQueEstaNoRegistrsoF150 = (conta) => F150Records.Any(f => f.ContaContabil == conta.CodigoConta);

            Func<PlanoConta, bool> planoQueEstaNoMovimentoCaixa = (conta) => MovimentoReceitaCaixa.Any(f => f.AcctCode == conta.CodigoConta);

            Func<PlanoConta, bool> planoContasRegistrosF550LCM = (conta) => MovimentosF550PorLCM.Any(f => f.AccountCode == conta.CodigoConta);

            Func<PlanoConta, bool> planoContasRegistros1900 = (conta) => ConsolidacaoContabil.Any(f => f.AcctCode == conta.CodigoConta);

            Func<PlanoConta, bool> planoContasRegistrosM225Manualmente = conta => registrosM225.Any(f => f.ContaContabil == conta.CodigoConta);

            Func<PlanoConta, bool> planoContasRegistrosM625Manualmente = conta => registrosM625.Any(f => f.ContaContabil == conta.CodigoConta);

            Func<PlanoConta, bool> planoContasGeradosRegistrosM220_M660 = conta => MovimentosDevolucaoRegistrosM220_M620.Any(f => f.AcctCode == conta.CodigoConta);

            Func<PlanoConta, bool> planoContasGeradosRegistrosM215_M615 = conta => MovimentosRegistrosM215_M615.Any(c => c.AcctCode == conta.CodigoConta);

            Func<PlanoConta, bool> planoContasRegistroM215 = conta => registrosM215.Any(f => f.CodigoDaContaAnalitica == conta.CodigoConta);

            Func<PlanoConta, bool> planoContasRegistroM615 = conta => registrosM615.Any(f => f.CodigoDaContaAnalitica == conta.CodigoConta);

            Func<PlanoConta, bool> planoContasRegistro1011 = conta => registros1011.Any(f => f.ContaAnaliticaContabil == conta.CodigoConta);

            Func<PlanoConta, bool> planoContasRegistroI200 = conta => registrosI200.Any(f => f.ContaContabil == conta.CodigoConta);

            Func<PlanoConta, bool> planoContasRegistroI300 = conta => registrosI300.Any(f => f.ContaContabil == conta.CodigoConta);

            // Keeps an account if any source references its code, and the || stops at the first
            // source that does; for example, an account found only in F120Records is kept, and one
            // found in no source is dropped. AsParallel does not preserve the repository order
            // unless AsOrdered is used, so the resulting list may come back in any order.
            var planoContasComMovimentoConta = PlanoContas.AsParallel().Where(conta =>
                                                                            planoQueEstaNoMovimento(conta)

                                                                            || planoQueEstaNoRegistrsoF100(conta)

                                                                            || planoQueEstaNoRegistrsoF120(conta)

                                                                            || planoQueEstaNoRegistrsoF130(conta)

                                                                            || planoQueEstaNoRegistrsoF150(conta)

                                                                            || planoQueEstaNoMovimentoCaixa(conta)

                                                                            || planoContasRegistrosF550LCM(conta)

                                                                            || planoContasRegistros1900(conta)

                                                                            || planoContasRegistrosM225Manualmente(conta)

                                                                            || planoContasRegistrosM625Manualmente(conta)

                                                                            || planoContasGeradosRegistrosM220_M660(conta)

                                                                            || planoContasRegistroM215(conta)

                                                                            || planoContasRegistroM615(conta)

                                                                            || planoContasGeradosRegistrosM215_M615(conta)

                                                                            || planoContasRegistro1011(conta)

                                                                            || planoContasRegistroI200(conta)

                                                                            || planoContasRegistroI300(conta));

            // Materializing into a List is required because RemoveAll and ForEach below exist only
            // on List.
            PlanoContas = planoContasComMovimentoConta.ToList();

            if (IsRegimeCaixa())
            {
                // Compensation accounts are looked for only after filtering, so only accounts that
                // are actually referenced can be removed.
                if (PlanoContas.Any(c => c.IsContaConsRegCaixaCompensacao()))
                {
                    // Buscando Codigos de contas registo de Caixa
                    IEnumerable<string> contasRegCaixaParaRemover = PlanoContas.Where(p => p.IsContaConsRegCaixaCompensacao()).Select(v => v.CodigoConta);

                    // Movements are pruned first, while PlanoContas still holds the accounts that
                    // the code sequence is drawn from. The removal also stops these movements from
                    // appearing in cash-regime output.
                    MovimentoReceitaCaixa.RemoveAll(m => contasRegCaixaParaRemover.Contains(m.AcctCode));

                    // Removes the same compensation accounts from the plan, so the account list
                    // and the cash movements stay consistent.
                    PlanoContas.RemoveAll(p => contasRegCaixaParaRemover.Contains(p.CodigoConta));
                }
            }

            // Se data Alteração for maior que Data Final de Output, faz-se a correção para evitar inconsistências no plano de contas
            PlanoContas.ForEach(c =>
            {
                // Caps the change date at DataFinal: a change dated after the period end is set to
                // DataFinal, and a date on or before it is kept unchanged.
                c.DataAlteracao = c.DataAlteracao > DataFinal ? DataFinal : c.DataAlteracao;
            });

            // Logs the number of accounts left after filtering, the cash-regime removal and the
            // date cap.
            _log.InfoFormat($"Fim do Carregamento do Plano de Contas : Linhas {PlanoContas.Count()}");
        }

        /// <summary>
        /// Carregando vigência do Plano de Contas Referencial
        /// </summary>
        private void LoadVigenciaPlanoDeContas()
        {
            // Carregando última vigência do plano referencial para gerar o bloco M210
            var vigenciaDoPlano = _vigenciaDoPlanoDeContasRepository.GetVigencias(EntidadeId)
                                                           .OrderByDescending(x => x.DataDaVigencia.Date)
                                                           .FirstOrDefault(c => c.DataDaVigencia.Date <= DataInicio.Date)
                                                           ?? new VigenciaDoVinculoDoPlanoDeContas();

            // The validity above is the most recent one dated on or before DataInicio, comparing
            // dates only; for example, with validities in January and July and a March start, the
            // January one is picked. When none qualifies, a new default object is used, and a
            // Codigo of 0 marks it as missing.
            if (vigenciaDoPlano.Codigo == 0)
            {
                // Only a warning is logged; loading still continues below with code 0.
                _log.Warn($" Não foi Definido Plano Referencial com vigência menor ou igual a Data Inicial Sped Contábil");
            }

            // Replaces the shared link list with the links for the chosen validity code, which the
            // M210 generation relies on.
            VigenciaDoVinculoDoPlanoDeContas = ObterContasVinculas(vigenciaDoPlano.Codigo);
        }

        /// <summary>
        /// Obter as Contas de Receita vinculadas com as suas respectivas Entidades conforme Plano de Contas Referencial. 
        /// </summary>
        private List<VinculoDoPlanoReceitaComPlanoEntidade> ObterContasVinculas(int codigo)
        {
            // Materializes the repository result so that callers get a list they can enumerate
            // repeatedly and modify.
            return _vinculoDoPlanoReceitaComPlanoEntidadeRepository.GetContasVinculadas(codigo).ToList();
        }


    }
}
