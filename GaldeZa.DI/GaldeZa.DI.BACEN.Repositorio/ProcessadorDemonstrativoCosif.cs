/*
 * Builds the COSIF financial statement rows for one BACEN period calculation (apuração) and hands
 * them to a configuration object that knows the statement type. Processar is the entry point. It
 * clears earlier rows, loads the statement definition and its COSIF plan, and sums ledger
 * movements per SAP account. It then maps each SAP account to a COSIF account, both directly and
 * by walking the SAP account hierarchy, and rolls the values up the COSIF tree. Finally it creates
 * one row per statement account, with values taken from earlier periods attached. Processar stores
 * the entity and the list of its apurações in fields that the later steps read.
 */
using Obberel.DI;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using GaldeZa.Dominio.SpedEcf.SaldosContabeis;
using GaldeZa.DI.BACEN.Dominio.Interfaces;
using GaldeZa.DI.BACEN.Enumeradores;
using GaldeZa.DI.BACEN.Repositorio;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using DBTaxOne = Obberel.DI.DBQuery;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.BACEN.Dominio;
using TaxOne.Tipos;

namespace GaldeZa.DI.BACEN.Repositorio
{
    /// <summary>
    /// State in _entidade and _apuracoesPorEntidade is overwritten on every Processar call, so one
    /// instance holds the context of only the latest call.
    /// </summary>
    public class ProcessadorDemonstrativoCosif
    {
        private readonly BacenServico _bacenServico;
        private readonly ConfiguracaoDemonstrativo _config;
        private readonly IMovimentoContabilRepository _movimentoContabilRepository;
        private readonly IPlanoDeContasRepository _planoDeContasRepository;
        /// <summary>
        /// Created here rather than passed to the constructor, so every instance uses its own
        /// DemonstrativoCosifServico.
        /// </summary>
        private readonly IDemonstrativoCosifServico _demonstrativoCosifServico = new DemonstrativoCosifServico();
        private Entidade _entidade;
        private List<BacenApuracao> _apuracoesPorEntidade;

        public ProcessadorDemonstrativoCosif(BacenServico bacenServico, ConfiguracaoDemonstrativo config,
            IMovimentoContabilRepository movimentoContabilRepository, IPlanoDeContasRepository planoDeContasRepository)
        {
            _bacenServico = bacenServico;
            _config = config;
            _movimentoContabilRepository = movimentoContabilRepository;
            _planoDeContasRepository = planoDeContasRepository;
        }

        /// <summary>
        /// apuracoesPorEntidade must contain the related earlier apurações, and their rows must
        /// already be in the configuration lists; otherwise AdicionarPeriodosRelacionados finds
        /// nothing to attach for them.
        /// </summary>
        public void Processar(BacenApuracao bacenApuracao, Entidade entidade, List<BacenApuracao> apuracoesPorEntidade)
        {
            _entidade = entidade;
            _apuracoesPorEntidade = apuracoesPorEntidade;

            // Clearing runs before the definition lookup, so a missing definition still leaves
            // this apuração with an empty row list.
            LimparDemonstrativosAnteriores(bacenApuracao);

            var demonstrativo = ObterDemonstrativo(bacenApuracao.DemonstrativoCosifPeriodo);
            if (demonstrativo == null)
                return;

            var planosCosift = ObterEstruturaPlanoCosif(demonstrativo.PeriodoPlanoCosifId);

            var resultado = CalcularMovimentos(bacenApuracao, planosCosift);

            ProcessarContas(bacenApuracao, demonstrativo, planosCosift, resultado);
        }

        private void LimparDemonstrativosAnteriores(BacenApuracao bacenApuracao)
        {
            // Each existing row is removed first, and then the list is replaced with a new empty
            // one.
            _config.ObterListaDemonstrativo(bacenApuracao).ForEach(c => c.Remove());
            _config.LimparListaDemonstrativo(bacenApuracao, new List<TableAdapter>());
        }

        private DemonstrativoCosif ObterDemonstrativo(int demonstrativoId)
        {
            var demonstrativos = _demonstrativoCosifServico.ObterDemonstrativoPor(demonstrativoId);
            return demonstrativos;
        }

        private List<PlanoContasCosifPadrao> ObterEstruturaPlanoCosif(int periodoPlanoCosifId)
        {
            // The result is sorted by level, deepest first. The hierarchy builder does not depend
            // on this order, because consolidation regroups the accounts by level itself.
            return DBTaxOne.GetAll<PlanoContasCosifPadrao>(
                    new KeyValuePair<string, object>(PlanoContasCosifPadrao.FieldsName.PlanoContasCosifPeriodoId, periodoPlanoCosifId)
                ).ToList()
                .OrderByDescending(p => p.Nivel.To<int>())
                .ToList();
        }

        private List<MovimentoDemonstrativoResult> CalcularMovimentos(
            BacenApuracao bacenApuracao, List<PlanoContasCosifPadrao> planosCosif)
        {
            // With an empty plan the ledger queries are skipped, and ProcessarContas then matches
            // no results for any statement account.
            if (!planosCosif.Any())
                return new List<MovimentoDemonstrativoResult>();

            var vinculos = ObterVinculosContasSAPCOSIF(planosCosif);

            var movimentos = _movimentoContabilRepository
                .GetAll(bacenApuracao.EntidadeId, _entidade.MatrizConsolidadora,
                        bacenApuracao.DataInicial, bacenApuracao.DataFinal, "1", "99999999")
                .ToList();

            // Only the two income-statement types drop movements whose TransType is "-3". Every
            // other type keeps them.
            if (_config.TipoDemonstrativoEnum == TipoDemonstrativoEnum.DemonstrativoResultado ||
                _config.TipoDemonstrativoEnum == TipoDemonstrativoEnum.DemonstrativoResultadoAbrangente)
            {
                movimentos = movimentos.Where(c => c.TransType != "-3").ToList();
            }

            // Collapses the movements to one row per SAP account. For example, debits of 100 and
            // 50 on the same account become Debito 150.
            var movConta = movimentos
                .GroupBy(m => m.Account)
                .Select(g => new MovContab
                {
                    Account = g.Key,
                    Debito = g.Sum(x => x.Debit),
                    Credito = g.Sum(x => x.Credit)
                })
                .ToList();

            var planoDeContas = _planoDeContasRepository.GetPlanoDeContasConsolidado(bacenApuracao.EntidadeId).ToList();
            // ToDictionary throws if CodigoConta repeats in the consolidated plan, so account
            // codes must be unique there.
            var saldosAnteriores = planoDeContas.ToDictionary(p => p.CodigoConta, p => p.SaldoInicial);

            var hierarquia = ConstruirHierarquiaCosif(planosCosif, vinculos, movConta, saldosAnteriores,
                bacenApuracao.DataInicial, bacenApuracao.DataFinal, bacenApuracao.EntidadeId);

            ConsolidarHierarquiaBottomUp(hierarquia);

            return ConverterParaResultado(hierarquia, bacenApuracao.DataInicial, bacenApuracao.DataFinal, planoDeContas);
        }

        private List<VinculoPlanoContas> ObterVinculosContasSAPCOSIF(List<PlanoContasCosifPadrao> planosCosif)
        {
            var vinculos = new List<VinculoPlanoContas>();
            foreach (var planoCosif in planosCosif)
            {
                // PreencherVinculos must run before VinculosContas is read, or the links of that
                // plan account would be missing.
                planoCosif.PreencherVinculos();
                vinculos.AddRange(planoCosif.VinculosContas);
            }
            return vinculos;
        }

        private List<ContaCosifHierarquica> ConstruirHierarquiaCosif(
    List<PlanoContasCosifPadrao> planosCosif,
    List<VinculoPlanoContas> vinculos,
    List<MovContab> movimentos,
    Dictionary<string, decimal> saldosAnteriores,
    DateTime dataInicial,
    DateTime dataFinal,
    int entidadeId)
        {
            // Keyed by plan Id, so duplicate Ids throw. Each node starts with zero amounts, the
            // DocType of the current statement type and Reversal "N".
            var contasCosifDict = planosCosif.ToDictionary(p => p.Id, p =>
            {
                var novaConta = new ContaCosifHierarquica
                {
                    Id = p.Id,
                    ContaCosif = p.ContaContabil,
                    DescricaoConta = p.DescricaoContaContabil,
                    Nivel = p.Nivel.To<int>(),
                    ContaPai = p.ContaPai,
                    Amount00 = 0,
                    Amount01 = 0,
                    Amount02 = 0,
                    DocType = ObterDocType(),
                    Reversal = "N",
                    ContasSAPVinculadas = new List<string>()
                };

                // Directly linked SAP codes are trimmed, blanks are dropped and duplicates are
                // removed. These codes also seed the cascade expansion below.
                novaConta.ContasSAPVinculadas.AddRange(vinculos
                    .Where(v => v.PlanoContasCosifPadraoId == p.Id)
                    .Select(v => (v.ContaSAPCodigo ?? "").Trim())
                    .Where(x => x.Length > 0)
                    .Distinct()
                    .ToList());

                return novaConta;
            });

            // When one SAP code is linked to several COSIF accounts, the first link wins. Keys are
            // the codes exactly as stored, without trimming.
            var mapVinculoSapParaCosifId = vinculos
                .Where(v => v.ContaSAPCodigo != null)
                .GroupBy(v => v.ContaSAPCodigo)
                .ToDictionary(g => g.Key, g => g.First().PlanoContasCosifPadraoId);

            // Holds every SAP account of the entity by code, keeping the first entry of any
            // duplicate code. Both the cascade and the upward resolver walk this map.
            var planoSapCompleto = _planoDeContasRepository.ObterTodosPlanosDeContaPorEntidade(entidadeId)
                .GroupBy(p => p.CodigoConta)
                .ToDictionary(g => g.Key, g => g.First());

            // Must run before the resolver is used, because it adds descendant SAP codes to the
            // map the resolver reads.
            ExpandirMapeamentoSapParaCosifEmCascata(contasCosifDict, mapVinculoSapParaCosifId, planoSapCompleto);

            // Shared by the movement loop and the plan loop, and stores misses as null so an
            // unmapped account is walked only once.
            var cacheSapParaCosifId = new Dictionary<string, int?>();

            // Walks up the CodigoContaReferencia chain until it reaches a linked code. For
            // example, if 3 references 2, 2 references 1 and 1 is linked to COSIF id 7, then 3
            // resolves to 7.
            int? mapearSapParaCosifId(string contaSapBusca)
            {
                if (string.IsNullOrEmpty(contaSapBusca))
                    return null;

                if (cacheSapParaCosifId.TryGetValue(contaSapBusca, out var idEmCache))
                    return idEmCache;

                var contaAtual = contaSapBusca;
                int? idEncontrado = null;
                var contasPercorridas = new HashSet<string>();

                // The loop stops on an empty reference, on a code already seen (which breaks
                // cycles), or on a code missing from the SAP plan.
                while (!string.IsNullOrEmpty(contaAtual) && contasPercorridas.Add(contaAtual))
                {
                    if (mapVinculoSapParaCosifId.TryGetValue(contaAtual, out var idVinculado))
                    {
                        idEncontrado = idVinculado;
                        break;
                    }

                    if (!planoSapCompleto.TryGetValue(contaAtual, out var planoConta))
                        break;

                    contaAtual = planoConta.CodigoContaReferencia;
                }

                cacheSapParaCosifId[contaSapBusca] = idEncontrado;
                return idEncontrado;
            }

            // Movements whose account resolves to no COSIF node in this plan are skipped and
            // contribute to no total.
            foreach (var mov in movimentos)
            {
                var idCosif = mapearSapParaCosifId(mov.Account);
                if (!idCosif.HasValue || !contasCosifDict.TryGetValue(idCosif.Value, out var contaCosif))
                    continue;

                // movConta has one row per account, so the opening balance of each moved account
                // is added to its COSIF node only once here.
                if (saldosAnteriores.TryGetValue(mov.Account, out var saldoAnterior))
                {
                    contaCosif.Amount00 += saldoAnterior;
                }

                contaCosif.Amount01 += mov.Debito;
                contaCosif.Amount02 += mov.Credito;

                if (contaCosif.ContasSAPVinculadas == null)
                    contaCosif.ContasSAPVinculadas = new List<string>();
                // Records the source account so that AccountSAP and NatAccount can list or use it
                // later.
                if (!contaCosif.ContasSAPVinculadas.Contains(mov.Account))
                    contaCosif.ContasSAPVinculadas.Add(mov.Account);
            }

            // Incluir TODAS as contas do plano SAP mapeadas, mesmo sem movimento no período.
            // Contas sem movimento devem participar do balanço se a filha tiver saldo anterior.
            foreach (var contaSapPlano in planoSapCompleto.Values)
            {
                var contaSap = (contaSapPlano.CodigoConta ?? "").Trim();
                if (string.IsNullOrEmpty(contaSap))
                    continue;

                var idCosif = mapearSapParaCosifId(contaSap);
                if (!idCosif.HasValue || !contasCosifDict.TryGetValue(idCosif.Value, out var contaCosif))
                    continue;

                if (contaCosif.ContasSAPVinculadas == null)
                    contaCosif.ContasSAPVinculadas = new List<string>();

                if (!contaCosif.ContasSAPVinculadas.Contains(contaSap))
                    contaCosif.ContasSAPVinculadas.Add(contaSap);

                // Injetar saldo anterior das contas SAP sem movimento no período.
                var temMovimento = movimentos.Any(m => (m.Account ?? "").Trim() == contaSap);
                if (!temMovimento && saldosAnteriores.TryGetValue(contaSap, out var saldoAnt))
                {
                    // A zero balance changes nothing, so it is skipped.
                    if (saldoAnt != 0)
                        contaCosif.Amount00 += saldoAnt;
                }
            }

            // Parents are found by matching the ContaPai code against ContaCosif, not by Id. A
            // node whose parent code matches nothing stays a root, and its ContaPaiId stays unset.
            foreach (var conta in contasCosifDict.Values.Where(x => !string.IsNullOrEmpty(x.ContaPai)))
            {
                var contaPai = contasCosifDict.Values.FirstOrDefault(c => c.ContaCosif == conta.ContaPai);
                if (contaPai != null)
                {
                    contaPai.AdicionarFilha(conta);
                    conta.ContaPaiId = contaPai.Id;
                }
            }

            return contasCosifDict.Values.ToList();
        }

        /// <summary>
        /// Does a breadth-first walk of the SAP children under each COSIF node's linked codes. Each
        /// descendant maps to that node unless it already has a mapping, so direct links win over
        /// cascaded ones. Example: if COSIF 7 is linked to "1", and "1.1" references "1", then
        /// "1.1" and its children map to 7.
        /// </summary>
        private void ExpandirMapeamentoSapParaCosifEmCascata(
            Dictionary<int, ContaCosifHierarquica> contasCosifDict,
            Dictionary<string, int> mapSapParaCosifId,
            Dictionary<string, PlanoDeConta> planoSapCompleto)
        {
            // The lookup is keyed by the trimmed parent code. A parent with no children yields an
            // empty sequence, not an exception.
            var filhosPorPai = planoSapCompleto.Values
                .Where(p => !string.IsNullOrWhiteSpace(p.CodigoContaReferencia))
                .ToLookup(p => p.CodigoContaReferencia.Trim(), p => p.CodigoConta.Trim());

            foreach (var contaCosif in contasCosifDict.Values)
            {
                var inicio = contaCosif.ContasSAPVinculadas
                    .Where(x => !string.IsNullOrWhiteSpace(x))
                    .Select(x => x.Trim())
                    .Distinct()
                    .ToList();

                if (!inicio.Any())
                    continue;

                var fila = new Queue<string>(inicio);
                // Tracking visited codes stops a cycle in the SAP references from looping forever,
                // and stops a shared child from being queued twice.
                var visitados = new HashSet<string>(inicio);

                while (fila.Count > 0)
                {
                    var paiAtual = fila.Dequeue();
                    var filhos = filhosPorPai[paiAtual];
                    foreach (var filho in filhos)
                    {
                        if (!visitados.Add(filho))
                            continue;

                        if (!mapSapParaCosifId.ContainsKey(filho))
                            mapSapParaCosifId[filho] = contaCosif.Id;

                        // Every descendant is listed on the node, even one that is already mapped
                        // to another COSIF account.
                        if (!contaCosif.ContasSAPVinculadas.Contains(filho))
                            contaCosif.ContasSAPVinculadas.Add(filho);

                        fila.Enqueue(filho);
                    }
                }
            }
        }

        /// <summary>
        /// Consolidation starts from the deepest level, and the Processada flag ensures each parent
        /// adds its children's totals only once.
        /// </summary>
        private void ConsolidarHierarquiaBottomUp(List<ContaCosifHierarquica> hierarquia)
        {
            // Niveis mais profundos primeiro.
            var niveisOrdenados = hierarquia
                .GroupBy(c => c.Nivel)
                .OrderByDescending(g => g.Key)
                .ToList();

            foreach (var grupoNivel in niveisOrdenados)
            {
                foreach (var conta in grupoNivel.ToList())
                {
                    if (conta.ContaPaiReferencia == null || conta.ContaPaiReferencia.Processada)
                        continue;

                    ConsolidarValoresContaPai(conta.ContaPaiReferencia);
                }
            }
        }

        /// <summary>
        /// Consolida recursivamente os valores de filhos na conta pai
        /// Regra: Pai.Valor += SUM(FilhosToda_Subarvore.Valor)
        /// </summary>
        private void ConsolidarValoresContaPai(ContaCosifHierarquica contaPai)
        {
            if (contaPai == null || contaPai.Processada)
                return;

            // A node with no children keeps its own amounts and is only marked as done.
            if (!contaPai.ContasFilhas.Any())
            {
                contaPai.Processada = true;
                return;
            }

            // Processar filhos primeiro (recursivo)
            foreach (var filho in contaPai.ContasFilhas)
            {
                if (!filho.Processada)
                    ConsolidarValoresContaPai(filho);
            }

            // Only direct children are summed. Deeper levels are already included in those
            // children's totals.
            contaPai.Amount00 += contaPai.ContasFilhas.Sum(f => f.Amount00);
            contaPai.Amount01 += contaPai.ContasFilhas.Sum(f => f.Amount01);
            contaPai.Amount02 += contaPai.ContasFilhas.Sum(f => f.Amount02);

            contaPai.Processada = true;
        }

        private List<MovimentoDemonstrativoResult> ConverterParaResultado(
            List<ContaCosifHierarquica> hierarquia, DateTime dataInicial, DateTime dataFinal, List<PlanoDeConta> planoDeContas)
        {
            var resultados = new List<MovimentoDemonstrativoResult>();

            // Rows come out ordered by level and then by COSIF code, and ProcessarContas keeps
            // that order when it filters them.
            foreach (var conta in hierarquia.OrderBy(c => c.Nivel).ThenBy(c => c.ContaCosif))
            {
                var accountSAPString = string.Join(", ", conta.ContasSAPVinculadas);
                // Over 4000 characters, the string is cut at the last comma at or before index
                // 4000, so no code is split. For example, length 4010 with its last comma at 3995
                // keeps 3995 characters. With no comma at all, the result is empty.
                var accountSAP = accountSAPString.Length > 4000
                    ? accountSAPString.Substring(0, Math.Max(0, accountSAPString.LastIndexOf(',', 4000)))
                    : accountSAPString;

                var resultado = new MovimentoDemonstrativoResult
                {
                    PlanoContasCosifPadraoId = conta.Id,
                    ContaCosif = conta.ContaCosif,
                    DescricaoConta = conta.DescricaoConta,
                    Nivel = conta.Nivel,
                    ContaPai = conta.ContaPai,
                    ContaPaiId = conta.ContaPaiId,
                    Amount00 = conta.Amount00,
                    Amount01 = conta.Amount01,
                    Amount02 = conta.Amount02,
                    DocType = conta.DocType,
                    Reversal = conta.Reversal,
                    EhContaSintetica = conta.EhContaSintetica(),
                    AccountSAP = accountSAP,
                    NatAccount = planoDeContas.FirstOrDefault(p => p.CodigoConta == conta.ContasSAPVinculadas.FirstOrDefault())?.NatAccount ?? string.Empty,
                    DataInicial = dataInicial,
                    DataFinal = dataFinal
                };

                // Must run after the three amounts are copied. CriarDemonstrativoComValores later
                // sums the Amount it sets.
                resultado.CalcularAmount();
                resultados.Add(resultado);
            }

            return resultados;
        }

        /// <summary>
        /// Each statement account of the current type, in IDConta order, gathers itself and all its
        /// descendants. It then collects their linked COSIF plan Ids, turns them into COSIF codes,
        /// and sums the consolidated results for those codes into one row.
        /// </summary>
        private void ProcessarContas(BacenApuracao bacenApuracao, DemonstrativoCosif demonstrativo,
            List<PlanoContasCosifPadrao> planosCosif, List<MovimentoDemonstrativoResult> resultados)
        {
            var ordem = 1;

            var periodosRelacionados = ObterPeriodosRelacionados(bacenApuracao);
            // ToDictionary throws if apuracoesPorEntidade repeats an Id.
            var apuracoesDict = _apuracoesPorEntidade.ToDictionary(x => x.Id);

            var contasDemonstrativo = demonstrativo.ContasDemonstrativoCosif
                .Where(x => x.TipoDemonstrativo == (int)_config.TipoDemonstrativoEnum)
                .ToList();

            // Links are filled for every account up front, because an account's pass reads the
            // links of all its descendants.
            contasDemonstrativo.ForEach(c => c.PreencherVinculos());

            var lookupPorPai = contasDemonstrativo.ToLookup(x => x.ContaPaiId);

            foreach (var contaDemonstrativo in contasDemonstrativo.OrderBy(c => c.IDConta))
            {
                contaDemonstrativo.PreencherVinculos();

                // Seeding the set with the account itself stops a reference cycle from leading
                // back to it.
                var visitados = new HashSet<int> { contaDemonstrativo.IDConta };
                var filhos = ObterFilhos(contaDemonstrativo.IDConta, lookupPorPai, visitados);
                
                var contasParaIncluir = new List<ContaDemonstrativoCosif> { contaDemonstrativo };
                contasParaIncluir.AddRange(filhos);

                var planosIds = contasParaIncluir.SelectMany(c => c.VinculosContasCosif.Select(v => v.PlanoContasCosifPadraoId)).Distinct().ToList();
                // Results are matched by COSIF code, so any result whose code equals a linked
                // plan's code is included.
                var codigosCosifVinculados = planosCosif.Where(p => planosIds.Contains(p.Id)).Select(p => p.ContaContabil).Distinct().ToList();
                
                var resultado = resultados.Where(r => codigosCosifVinculados.Contains(r.ContaCosif)).ToList();

                var demonstrativoObj = CriarDemonstrativoComValores(bacenApuracao, contaDemonstrativo, demonstrativo, resultado, ordem);
                AdicionarPeriodosRelacionados(bacenApuracao, demonstrativoObj, contaDemonstrativo, periodosRelacionados, apuracoesDict);

                // ordem only increases here, so the rows are numbered 1, 2, 3 and so on in IDConta
                // order.
                _config.AdicionarNaLista(bacenApuracao, demonstrativoObj);
                ordem++;
            }
        }

        /// <summary>
        /// A recursive depth-first search that returns descendants in pre-order. It skips an
        /// account listed as its own parent and any account already visited.
        /// </summary>
        private List<ContaDemonstrativoCosif> ObterFilhos(int idContaPai,
            ILookup<int, ContaDemonstrativoCosif> lookupPorPai, HashSet<int> visitados)
        {
            var filhos = new List<ContaDemonstrativoCosif>();
            foreach (var contaCosif in lookupPorPai[idContaPai])
            {
                if (contaCosif.IDConta != idContaPai && visitados.Add(contaCosif.IDConta))
                {
                    filhos.Add(contaCosif);
                    filhos.AddRange(ObterFilhos(contaCosif.IDConta, lookupPorPai, visitados));
                }
            }
            return filhos;
        }

        private object CriarDemonstrativoComValores(
            BacenApuracao bacenApuracao, ContaDemonstrativoCosif contaDemonstrativo,
            DemonstrativoCosif demonstrativo, List<MovimentoDemonstrativoResult> resultado, int ordem)
        {
            var newDemonstrativo = _config.CriarDemonstrativo();

            _config.SetarOrdem(newDemonstrativo, ordem);
            _config.SetarBacenApuracaoId(newDemonstrativo, bacenApuracao.Id);

            var configValores = new ConfiguracaoValores
            {
                CodigoConta = contaDemonstrativo.CodigoConta,
                DescricaoConta = contaDemonstrativo.DescricaoConta,
                Nivel = contaDemonstrativo.Nivel.ToString(),
                ContaPai = contaDemonstrativo?.ContaPaiId.ToString() ?? string.Empty,
                IdNotas = contaDemonstrativo.IdNota,
                Notas = contaDemonstrativo?.DescNotaExplicativa?.Substring(0,
                    Math.Min(1000, contaDemonstrativo.DescNotaExplicativa?.Length ?? 0)) ?? string.Empty
            };

            if (resultado != null)
            {
                // Each AccountSAP was already cut to 4000 characters. The joined string is cut
                // again with the same comma rule below.
                var accountSAPString = string.Join(", ", resultado.Select(r => r.AccountSAP));
                
                // Trunca em 4000 caracteres no maximo de itens possiveis (cortando a ultima virgula + espaco)
                var accountSAP = accountSAPString.Length > 4000 
                    ? accountSAPString.Substring(0, Math.Max(0, accountSAPString.LastIndexOf(',', 4000))) 
                    : accountSAPString;

                // A unit of zero or less falls back to 1, so the division below always has a
                // positive divisor.
                int unidadeMedida = bacenApuracao.UnidadeMedida <= 0 ? 1 : bacenApuracao.UnidadeMedida;

                configValores.Valor = resultado.Sum(c => c.Amount);
                // Example: a sum of 1234500 with a unit of 1000 gives 1234.5, which rounds to
                // 1235. A sum of -1234500 gives -1235.
                configValores.ValorApresentado = Math.Round(resultado.Sum(c => c.Amount) / unidadeMedida, 0, MidpointRounding.AwayFromZero);
                configValores.TipoConta = _config.RegraContaTotalizadora(
                    contaDemonstrativo.Nivel,
                    contaDemonstrativo.Nivel) ? "T" : "D";
                // The nature comes from the first matched result only, or from null when nothing
                // matched.
                configValores.NaturezaConta = DeterminarNaturezaConta(resultado.FirstOrDefault()?.NatAccount);
                configValores.ContaContabil = accountSAP;
            }
            else
            {
                configValores.Valor = 0;
                configValores.ValorApresentado = 0;
                configValores.TipoConta = _config.RegraContaTotalizadora(
                    contaDemonstrativo.Nivel,
                    contaDemonstrativo.Nivel) ? "T" : "D";
                configValores.NaturezaConta = _bacenServico.ObterNaturezaConta(contaDemonstrativo.CodigoConta);
                configValores.ContaContabil = string.Empty;
            }

            // The inversion rule is optional and changes only ValorApresentado. Valor keeps its
            // original sign.
            if (_config.RegraInversaoSinal != null && _config.RegraInversaoSinal(configValores.NaturezaConta))
            {
                configValores.ValorApresentado *= -1;
            }

            _config.PreencherValores(newDemonstrativo, configValores);

            return newDemonstrativo;
        }

        private int DeterminarNaturezaConta(string natAccount)
        {
            return _bacenServico.ObterNaturezaContaNovoFluxo(natAccount);
        }

        /// <summary>
        /// Only periods of the current statement type are kept. AdicionarPeriodosRelacionados
        /// re-sorts them in ascending order.
        /// </summary>
        private List<PeriodoDemonstracaoFinanceira> ObterPeriodosRelacionados(BacenApuracao bacenApuracao)
        {
            return bacenApuracao.PeriodosDemonstracoesFinanceiras
                .Where(x => x.TipoDemonstrativoId == (int)_config.TipoDemonstrativoEnum)
                .OrderByDescending(x => x.DataBase)
                .ToList();
        }

        private void AdicionarPeriodosRelacionados(
            BacenApuracao bacenApuracao, object demonstrativoObj,
            ContaDemonstrativoCosif contaDemonstrativo, List<PeriodoDemonstracaoFinanceira> periodos,
            Dictionary<int, BacenApuracao> apuracoesDict)
        {
            // Suffixes start at 2 and advance only when a related row is actually added, so
            // skipped periods leave no gap in the numbering.
            var index = 2;
            foreach (var periodo in periodos.OrderBy(p => p.DataBase))
            {
                if (!apuracoesDict.TryGetValue(periodo.BacenApuracaoIdRelacionado, out var apuracaoAnterior))
                    continue;

                // This reads rows that an earlier Processar call left for that apuração. If that
                // apuração has not been processed, the list is empty and the period is skipped.
                var lista = _config.ObterListaDemonstrativo(apuracaoAnterior);
                if (lista.Count == 0)
                    continue;

                var itemAnterior = EncontrarItemAnterior(lista, contaDemonstrativo.CodigoConta);
                if (itemAnterior == null)
                    continue;

                var demonstrativoRelacionado = _config.CriarRelacionado($"{_config.PrefixoDataBase}DtBase{index}");
                PreencherRelacionado(demonstrativoRelacionado, bacenApuracao, apuracaoAnterior, itemAnterior, index);
                _config.AdicionarRelacionado(demonstrativoObj, demonstrativoRelacionado);
                index++;
            }
        }

        /// <summary>
        /// Uses reflection, because the rows are TableAdapter objects of the configured type. It
        /// returns the first row whose CodigoConta text equals the code, or null when none matches
        /// or the type has no such property.
        /// </summary>
        private object EncontrarItemAnterior(List<TableAdapter> lista, string codigoConta)
        {
            foreach (var item in lista)
            {
                var prop = item.GetType().GetProperty("CodigoConta");
                if (prop != null && prop.GetValue(item)?.ToString() == codigoConta)
                {
                    return item;
                }
            }
            return null;
        }

        private void PreencherRelacionado(object relacionado, BacenApuracao bacenApuracao, BacenApuracao apuracaoAnterior, object itemAnterior, int index)
        {
            // Properties the related type does not have are silently skipped because of the
            // null-conditional calls.
            var type = relacionado.GetType();
            type.GetProperty("BacenApuracaoId")?.SetValue(relacionado, bacenApuracao.Id);
            // DataBase is PeriodoApuracao followed by the month and four-digit year of the earlier
            // apuração's end date.
            type.GetProperty("DataBase")?.SetValue(relacionado, $"{apuracaoAnterior.PeriodoApuracao}{apuracaoAnterior.DataFinal:MMyyyy}");
            type.GetProperty("DataBaseDescricao")?.SetValue(relacionado, $"{_config.PrefixoDataBase}DtBase{index}");
            // Copies the earlier row's presented value, which already carries that row's rounding
            // and sign inversion.
            type.GetProperty("Valor")?.SetValue(relacionado, _config.ObterValorApresentado(itemAnterior));
            type.GetProperty("ValorDescricao")?.SetValue(relacionado, $"{_config.PrefixoDataBase}ValorDtBase{index}");
        }

        private string ObterDocType()
        {
            // Any statement type not listed here gets "O".
            return _config.TipoDemonstrativoEnum switch
            {
                TipoDemonstrativoEnum.BalancoPatriomonial => "B",
                TipoDemonstrativoEnum.DemonstrativoResultado => "P",
                TipoDemonstrativoEnum.DemonstrativoResultadoAbrangente => "A",
                TipoDemonstrativoEnum.DemonstrativoFluxosCaixa => "F",
                TipoDemonstrativoEnum.DemonstrativoMutuacoesPatrimonio => "M",
                _ => "O"
            };
        }
    }
}
