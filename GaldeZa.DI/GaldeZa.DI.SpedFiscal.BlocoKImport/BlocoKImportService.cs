/*
 * Builds and saves the Bloco K period for one entity and date range, and converts spreadsheet
 * sheets into the same Bloco K entities. Import reads production, consumption, stock and
 * correction data from a repository, reuses or creates the period, and appends stock, disassembly,
 * own and third-party production, corrections and other movements. It then saves the period once.
 * The ObterKxxxDasLinhasExcel iterators turn DataRow collections into entities, look up item and
 * partner names in code-to-name dictionaries, and collect per-row errors instead of throwing.
 * PreencherLinhasPorRegistroExcel picks a sheet by name and links child sheets to parent rows by
 * spreadsheet Id, and AdicionarExemplosAoExportador writes one sample row per sheet.
 */
using LinqToDB;
using LinqToDB.Common;
using LinqToDB.Reflection;
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Excel;
using GaldeZa.DI.Producao;
using GaldeZa.DI.Script;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio.Sbo.Parceiros;
using GaldeZa.Dominio.Sbo.Produtos;
using TaxOne.DominioLegado.Sbo;
using TaxOne.Ecf.UI;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    /// <summary>
    /// Import sets the fields below, and the private helpers it calls read them, so those helpers
    /// only make sense after Import has assigned them. The spreadsheet methods use no field except
    /// the error template, so they work on an instance that never ran Import.
    /// </summary>
    public class BlocoKImportService
    {
        /// <summary>
        /// Entity loaded at the start of Import. Its ConsiderarBlocoK250Customizado flag chooses
        /// the K250 path and its GerarK220 flag turns on K220 loading. Its ID filters both the K220
        /// procedure and the K220 table query.
        /// </summary>
        private Entidade _entidade;
        /// <summary>
        /// Period being filled by the current import. ObterMovimentoCustomizadoDeTerceiros reads
        /// its date range from this field, so it must be assigned before the custom K250 path runs.
        /// </summary>
        private BlocoKPeriodo _blocoKPeriodo;
        /// <summary>
        /// Source of the production, consumption, reversal, disassembly, stock and correction lists
        /// for the current import. It is built with the same entity, date range and stock-only flag
        /// that were passed to Import.
        /// </summary>
        private MovimentoProducaoRepositorioNovo _repositorio;

        private readonly int _entidadeId;
        /// <summary>
        /// Template for per-row spreadsheet errors: {0} is the sheet name, {1} is the raw item-code
        /// cell (the Id cell for K290 and K300), and {2} is the exception message. Example: a bad
        /// date in a K230 row with code ITM0001 gives "Registro: K230 [ITM0001] - " followed by the
        /// parse message.
        /// </summary>
        private string _mensagemDeErro = "Registro: {0} [{1}] - {2}";

        /// <summary>
        /// Runs one import for entidadeId between dataInicio and dataFim. Stock (K200) is always
        /// gathered. With somenteEstoque true every other step is skipped and the period is saved
        /// with only the stock appended. Each list is appended with AddRange only when it is
        /// non-empty. DBTaxOne.Save is the last call, so an exception in any earlier step means
        /// this call never saves the period.
        /// </summary>
        public void Import(int entidadeId, DateTime dataInicio, DateTime dataFim, bool somenteEstoque)
        {
            // Loaded first because the K250 and K220 branches below read its flags.
            _entidade = DBTaxOne.GetByKey<Entidade>(entidadeId);
            // Built once here; every later step reads its lists instead of querying again.
            _repositorio = new MovimentoProducaoRepositorioNovo(entidadeId, dataInicio, dataFim, somenteEstoque);
            // Reuses a period with the same entity and exactly the same start and end dates, or
            // creates a new open one. Every step below appends into this object.
            _blocoKPeriodo = ObterBlocoPeriodo(entidadeId, dataInicio, dataFim);
            // The helper adds the stock entries straight into blocoKPeriodo.EstoquesEscriturados
            // instead of returning them.
            ObterEstoqueEscriturado(dataFim, _repositorio.EstoqueEscriturado, _blocoKPeriodo);
            if (!somenteEstoque)
            {
                // K210 origin entries, each already carrying its K215 destination children.
                var desmontagem = ObterDesmontagem(_repositorio);
                if (desmontagem.Any())
                {
                    _blocoKPeriodo.DesmontagemMercadoriaOrigem.AddRange(desmontagem);
                }

                // K230 own-production orders, each carrying its K235 consumed inputs.
                var productionItems = GetItensProduzidos(_repositorio);
                if (productionItems.Any())
                {
                    _blocoKPeriodo.ItensProduzidos.AddRange(productionItems);
                }

                // The custom path reads previously stored K250/K255 rows by the date range of
                // _blocoKPeriodo, which is why the period must be set above. The standard path
                // groups third-party rows from the repository.
                var productionThirdItems = _entidade.ConsiderarBlocoK250Customizado ?
                    GetIndTerItensProduzidosProcedureCustomizada(_repositorio) :
                    GetIndTerItensProduzidos(_repositorio);

                if (productionThirdItems.Any())
                {
                    _blocoKPeriodo.IndTerItensProduzidos.AddRange(productionThirdItems);
                }
                // K270 corrections already arrive from the repository as entities and are appended
                // without conversion.
                if (_repositorio.BlocoKCorrecaoDeApontamentoK270s.Any())
                {
                    _blocoKPeriodo.CorrecaoDeApontamento.AddRange(_repositorio.BlocoKCorrecaoDeApontamentoK270s);
                }
                // K220 is loaded only when the entity flag is on; no repository-based K220 path
                // exists.
                if (_entidade.GerarK220)
                {
                    // Receives the period whose Id is passed to the procedure. For a period
                    // created in this call, that Id is whatever the object holds before the Save
                    // below.
                    var movimento = CarregarOutrasMovimentosCustomizada(_blocoKPeriodo);
                    if (movimento.Any())
                    {
                        _blocoKPeriodo.OutrasMovimentacoes.AddRange(movimento);
                    }
                }
            }
            // One save for the whole period graph. A reused period was switched to modify state in
            // ObterBlocoPeriodo before anything was appended.
            DBTaxOne.Save(_blocoKPeriodo);
        }

        /// <summary>
        /// Fills K220 in two steps. First it runs the custom stored procedure with the entity,
        /// period start and end, and period Id. Then it reads the custom K220 table filtered by
        /// those same four values, with dates inclusive at both ends, and maps the rows to
        /// BlocoKOutrasMovimentacoes. The read comes after Execute, so it sees the table as the
        /// procedure left it.
        /// </summary>
        private List<BlocoKOutrasMovimentacoes> CarregarOutrasMovimentosCustomizada(BlocoKPeriodo blocoKPeriodo)
        {
            var procedureOutrasMovimentacoes = DBTaxOne.CreateObject<sp_1352_Blocok220_Customizado>();
            procedureOutrasMovimentacoes.Entidade = _entidade.ID;
            procedureOutrasMovimentacoes.DataInicial = blocoKPeriodo.DataInicio;
            procedureOutrasMovimentacoes.DataFinal = blocoKPeriodo.DataFim;
            procedureOutrasMovimentacoes.BlocoKPeriodoId = blocoKPeriodo.Id;
            procedureOutrasMovimentacoes.Execute(true);

            var blockOutrasMovimentacoesList = DBTaxOne.CreateObject<Blocok220_Customizado>();
            var queryOutrasMovimentacoes = new TableQuery(blockOutrasMovimentacoesList);

            // All four conditions go into the same Where list, so a row must match the entity,
            // both date bounds and the period Id to be read.
            queryOutrasMovimentacoes.Where.Add(new QueryParam(blockOutrasMovimentacoesList.Collumns[Blocok220_Customizado.FieldsName.Entidade], eCondition.Equals, _entidade.ID));

            queryOutrasMovimentacoes.Where.Add(new QueryParam(blockOutrasMovimentacoesList.Collumns[Blocok220_Customizado.FieldsName.DataMovimentacao],
                                                      eCondition.GreaterOrEquals, blocoKPeriodo.DataInicio));

            queryOutrasMovimentacoes.Where.Add(new QueryParam(blockOutrasMovimentacoesList.Collumns[Blocok220_Customizado.FieldsName.DataMovimentacao],
                                                      eCondition.LessOrEquals, blocoKPeriodo.DataFim));

            queryOutrasMovimentacoes.Where.Add(new QueryParam(blockOutrasMovimentacoesList.Collumns[Blocok220_Customizado.FieldsName.BlocoKPeriodoId],
                                                     eCondition.Equals, blocoKPeriodo.Id));

            // The FillCollection result is materialized so the converter receives a list.
            var outrasMovimentacoes = blockOutrasMovimentacoesList.FillCollection(queryOutrasMovimentacoes).ToList();

            return ConverterParaBlockOutrasMovimentacaoes(outrasMovimentacoes);
        }

        /// <summary>
        /// Copies fields one to one, and QtdMovimentadaItemOrigem becomes QuantidadeMovimentada.
        /// Item names are not filled here, unlike in the spreadsheet K220 reader, which looks them
        /// up. An empty input gives an empty list.
        /// </summary>
        private List<BlocoKOutrasMovimentacoes> ConverterParaBlockOutrasMovimentacaoes(List<Blocok220_Customizado> blockCustomizado)
        {
            var wBlockOutrasMovimentacoes = blockCustomizado.Select(item =>
                 new BlocoKOutrasMovimentacoes
                 {
                     DataMovimentacao = item.DataMovimentacao,
                     CodigoItemOrigem = item.CodigoItemOrigem,
                     CodigoItemDestino = item.CodigoItemDestino,
                     QuantidadeMovimentada = item.QtdMovimentadaItemOrigem,
                     QtdMovimentadaItemDestino = item.QtdMovimentadaItemDestino,
                     BlocoKPeriodoId = item.BlocoKPeriodoId,
                     DocEntry = item.DocEntry,
                     ObjType = item.ObjType
                 });
            return wBlockOutrasMovimentacoes.ToList();
        }

        /// <summary>
        /// Builds one K210 per entry in DesmonstagemOrigem and attaches, as K215, every
        /// DesmonstagemDestino entry with the same NumeroOP. Example: an origin for order 12 plus
        /// two destination entries for order 12 give one K210 with two K215 children. Destination
        /// entries whose order has no origin are not used. Two origin entries with the same order
        /// each receive the same destinations.
        /// </summary>
        private List<BlocoKDesmontagemMercadoriaOrigem> ObterDesmontagem(MovimentoProducaoRepositorioNovo movimentoList)
        {
            var desmontagemMercadoriaOrigem = new List<BlocoKDesmontagemMercadoriaOrigem>();
            foreach (var item in movimentoList.DesmonstagemOrigem)
            {
                var blocoKDesmontagemMercadoriaOrigem = new BlocoKDesmontagemMercadoriaOrigem
                {
                    CodIndentOrdemDeServico = item.NumeroOP.To<string>(),
                    CodItemOrigem = item.ItemCode,
                    NomeItemOrigem = item.ItemName,
                    InicioDaOrdemDeServico = item.DataInicioOP,
                };
                // DateTime.MinValue marks an order with no end date. In that case
                // ConclusaoDaOrdemDeServico keeps its default instead of receiving MinValue.
                if (item.DataFimOP != DateTime.MinValue)
                {
                    blocoKDesmontagemMercadoriaOrigem.ConclusaoDaOrdemDeServico = item.DataFimOP;
                }
                blocoKDesmontagemMercadoriaOrigem.QuantidadeItem = item.QtdSaida;
                // Scans all destinations for each origin. ToList takes the matching set before the
                // child entities are created.
                var movimento = movimentoList.DesmonstagemDestino.Where(c => c.NumeroOP == item.NumeroOP).ToList();
                foreach (var itemMovimento in movimento)
                {
                    var blocoKDesmontagemMercadoriaDestino = new BlocoKDesmontagemMercadoriaDestino();
                    blocoKDesmontagemMercadoriaDestino.CodItemDestino = itemMovimento.ItemCode;
                    blocoKDesmontagemMercadoriaDestino.NomeItemDestino = itemMovimento.ItemName;
                    blocoKDesmontagemMercadoriaDestino.QtdDestino = itemMovimento.QtdEntrada;
                    blocoKDesmontagemMercadoriaOrigem.DesmontagemMercadoriaDestino.Add(blocoKDesmontagemMercadoriaDestino);
                }

                desmontagemMercadoriaOrigem.Add(blocoKDesmontagemMercadoriaOrigem);
            }

            return desmontagemMercadoriaOrigem;
        }
        /// <summary>
        /// Looks up the period by entity and exact start and end dates. A found period is switched
        /// to modify state and returned. Otherwise a new, unsaved period is created with these keys
        /// and status Aberto.
        /// </summary>
        private BlocoKPeriodo ObterBlocoPeriodo(int entidadeId, DateTime dataInicio, DateTime dataFim)
        {
            var result = GetBlocoKPeriodoOrNull(entidadeId, dataInicio, dataFim);
            if (result != null)
            {
                result.SetModifyState();
                return result;
            }
            result = DBTaxOne.CreateObject<BlocoKPeriodo>();
            result.EntidadeId = entidadeId;
            result.DataInicio = dataInicio;
            result.DataFim = dataFim;
            result.StatusEnum = StatusPeriodoEnum.Aberto;
            return result;
        }

        /// <summary>
        /// Adds one K200 entry per stock row that has an ItemCodeSaldo; rows with a null or empty
        /// code are skipped. Every entry is dated at dataFim, whatever dates the row carries. The
        /// name is the input (insumo) name, or the produced-item name when the input name is null
        /// or empty. Participant and address fields are copied as they come, except the participant
        /// code, which passes through NoSimbols.
        /// </summary>
        private void ObterEstoqueEscriturado(DateTime dataFim, List<MovimentoProducao> estoqueEscriturado, BlocoKPeriodo blocoKPeriodo)
        {
            foreach (MovimentoProducao estoqueItem in estoqueEscriturado.Where(c => !string.IsNullOrEmpty(c.ItemCodeSaldo)).ToList())
            {
                var estoque = new BlocoKEstoqueEscriturado
                {
                    DataEstoqueFinal = dataFim,
                    CodigoItem = estoqueItem.ItemCodeSaldo,
                    NomeItem = !string.IsNullOrEmpty(estoqueItem.ItemNameInsumo) ? estoqueItem.ItemNameInsumo : estoqueItem.ItemNameProduzido,
                    QuantidadeEstoque = estoqueItem.SaldoItem,
                    IndicadorEstoqueEnum = estoqueItem.IndicadorEstoque,
                    CodigoParticipante = estoqueItem.CodigoParticipante.NoSimbols(),
                    DescricaoParticipante = estoqueItem.NomeParticipante,
                    CNPJ = estoqueItem.Cnpj,
                    CPF = estoqueItem.BPCPF,
                    SUFRAMA = estoqueItem.SUFRAMA,
                    IE = estoqueItem.InscricaoEstadual,
                    UF = estoqueItem.UF,
                    PkAddres = estoqueItem.PkAddres,
                    Municipio = estoqueItem.Municipio,
                    Endereco = estoqueItem.Endereco,
                    Numero = estoqueItem.Numero,
                    Complemento = estoqueItem.Complemento,
                    Bairro = estoqueItem.Bairro,
                    Cep = estoqueItem.Cep,
                    Pais = estoqueItem.Pais,
                    CodIBGE = estoqueItem.CodIBGE,
                    BPCode = estoqueItem.BPCode,
                };
                blocoKPeriodo.EstoquesEscriturados.Add(estoque);
            }
        }

        /// <summary>
        /// Standard K250/K255 path. It takes the third-party produced groups (one per order and
        /// date) and attaches the matching consumed inputs. Consumptions match by order number and
        /// by a DataSaidaInsumo equal to the group's DataProducao. They are then grouped by order,
        /// input code, name and date, so repeated lines collapse into one K255. Example: two lines
        /// of input A for order 5 on the same date, 3 and 4, give one K255 with 7.
        /// </summary>
        private List<BlocoKIndTerItensProduzidos> GetIndTerItensProduzidos(MovimentoProducaoRepositorioNovo movimento)
        {
            var result = new List<BlocoKIndTerItensProduzidos>();
            var movimentoAgrupados = ObterMovimetnoAgrupadoTerceiros(movimento);

            foreach (var ordemProducao in movimentoAgrupados)
            {
                var ordemProducaoItens = movimentoAgrupados.FirstOrDefault(v => !string.IsNullOrWhiteSpace(v.CodigoItem));
                if (ordemProducaoItens != null)
                {
                    // Date equality is exact, so a consumption whose DataSaidaInsumo differs from
                    // the production date, even only in time of day, is not attached.
                    var insumosConsumidos = movimento.ItensConsumidos.Where(c => c.NumeroOP == ordemProducao.NumeroOP
                            && c.DataSaidaInsumo == ordemProducao.DataProducao)
                        .GroupBy(g => new { g.NumeroOP, g.ItemCodeInsumo, g.ItemNameInsumo, g.DataSaidaInsumo }).Select(s => new BlocoKIndTerInsumosConsumidos
                        {
                            DataConsumo = s.Key.DataSaidaInsumo,
                            CodigoItem = s.Key.ItemCodeInsumo,
                            NomeItem = s.Key.ItemNameInsumo,
                            QuantidadeConsumo = s.Sum(x => x.QtdConsumida),
                            CodigoInsumoSubstituido = s.Max(x => x.CodItemSub),
                            ItemCodeProduzido = ordemProducao.CodigoItem,
                            NumeroOP = ordemProducao.NumeroOP
                        }).ToList();

                    ordemProducao.InsumosConsumidos.AddRange(insumosConsumidos);
                    result.Add(ordemProducao);
                }
            }

            return result;
        }
        /// <summary>
        /// Own-production K230/K235 path. For each grouped order, consumed lines whose NumeroOP
        /// equals the order code are grouped by order, input code and name. Each group's quantity
        /// is its sum minus the reversed quantity for the same order and input. Its date is the
        /// latest DataSaidaInsumo, and its substitute code is the greatest in the group by default
        /// string ordering. Example: consumptions 10 and 4 with a reversal of 3 give 11.
        /// </summary>
        private List<BlocoKItensProduzidos> GetItensProduzidos(MovimentoProducaoRepositorioNovo movimento)
        {
            var result = new List<BlocoKItensProduzidos>();
            var movimentoAgrupados = ObterMovimetnoAgrupado(movimento);

            foreach (var ordemProducao in movimentoAgrupados)
            {
                var ordemProducaoItens = movimentoAgrupados.FirstOrDefault(v => !string.IsNullOrWhiteSpace(v.CodigoItem));
                if (ordemProducaoItens != null)
                {
                    var insumosConsumidos = movimento.ItensConsumidos.Where(c => c.NumeroOP == ordemProducao.CodigoOrdemProducao)
                        .GroupBy(g => new { g.NumeroOP, g.ItemCodeInsumo, g.ItemNameInsumo }).Select(s =>
                        {
                            // Reversals match on order and input code only, not on name, and are
                            // summed per consumption group. With no reversal the sum is zero and
                            // the consumed total stands. No lower bound is applied, so a reversal
                            // larger than the consumption gives a negative quantity.
                            var totalEstornado = movimento.ItensConsumidosEstornados.Where(e => e.NumeroOP == s.Key.NumeroOP && e.ItemCodeInsumo == s.Key.ItemCodeInsumo).Sum(e => e.QtdConsumida);

                            return new BlocoKInsumosConsumidos
                            {
                                DataSaida = s.Max(x => x.DataSaidaInsumo),
                                CodigoItem = s.Key.ItemCodeInsumo,
                                NomeItem = s.Key.ItemNameInsumo,
                                QuantidadeConsumida = s.Sum(x => x.QtdConsumida) - totalEstornado,
                                CodigoInsumoSubstituido = s.Max(x => x.CodItemSub),
                            };
                        }).ToList();

                    // Consumptions are appended to the group's own child list before the group
                    // joins the result.
                    ordemProducao.InsumosConsumidos.AddRange(insumosConsumidos);
                    result.Add(ordemProducao);
                }
            }

            return result;
        }
        /// <summary>
        /// Groups own-production rows by order number into one K230 each: TipoOp Propria, no
        /// ItemCodeInsumo, and BlocoK Sim or unset. The start date is the latest DataInicioOP in
        /// the group. The end date is the latest DataFimOP, or null when every row carries
        /// DateTime.MinValue. Item code and name take the greatest value in the group by default
        /// string ordering, so a group with a single code keeps that code.
        /// </summary>
        private static List<BlocoKItensProduzidos> ObterMovimetnoAgrupado(MovimentoProducaoRepositorioNovo movimento)
        {
            var movimentosAgrupados = movimento.ItensProduzidos.Where(v => v.TipoOp == TipoOrdemProducaoEnum.Propria
                                                                           && string.IsNullOrEmpty(v.ItemCodeInsumo)
                                                                           && (v.BlocoK == BlocoKEnum.Sim || !v.BlocoK.HasValue))
                                                               .GroupBy(v => new { v.NumeroOP })
                                                               .ToList();

            var movimentosAgrupadosNovo = new List<BlocoKItensProduzidos>();
            foreach (var movimentoAgrupado in movimentosAgrupados)
            {
                var movimentoAgrupadoNovo = new BlocoKItensProduzidos();
                movimentoAgrupadoNovo.DataInicioOrdemProducao = movimentoAgrupado.Max(x => x.DataInicioOP);

                // Max gives MinValue only when every row in the group has MinValue, so one dated
                // row is enough to set an end date.
                if (movimentoAgrupado.Max(x => x.DataFimOP) == DateTime.MinValue)
                {
                    movimentoAgrupadoNovo.DataFimOrdemProducao = null;
                }
                else
                {
                    movimentoAgrupadoNovo.DataFimOrdemProducao = movimentoAgrupado.Max(x => x.DataFimOP);
                }

                // The order number is stored as text; GetItensProduzidos compares consumed lines'
                // NumeroOP against this string.
                movimentoAgrupadoNovo.CodigoOrdemProducao = movimentoAgrupado.Key.NumeroOP.ToString();
                movimentoAgrupadoNovo.CodigoItem = movimentoAgrupado.Max(x => x.ItemCodeProduzido);
                movimentoAgrupadoNovo.NomeItem = movimentoAgrupado.Max(x => x.ItemNameProduzido);
                // The quantity is summed over ItensProduzidos again. Rows match the order through
                // its text form and the Propria and BlocoK filters, but the empty-ItemCodeInsumo
                // condition used for grouping is not applied here. Example: two rows of order 7
                // with 10 and 5 give 15.
                movimentoAgrupadoNovo.QuantidadeProducaoAcabada = movimento.ItensProduzidos.Where(v => v.TipoOp == TipoOrdemProducaoEnum.Propria
                                                                                                  && v.NumeroOP.To<String>() == movimentoAgrupadoNovo.CodigoOrdemProducao
                                                                                                  && (v.BlocoK == BlocoKEnum.Sim || !v.BlocoK.HasValue)).Sum(x => x.QtdProduzida);
                // Takes the group's maximum MovimentoFechato value.
                movimentoAgrupadoNovo.MovimentoFechado = movimentoAgrupado.Max(x => x.MovimentoFechato);

                movimentosAgrupadosNovo.Add(movimentoAgrupadoNovo);
            }

            return movimentosAgrupadosNovo;
        }
        /// <summary>
        /// Groups third-party rows (TipoOp Terceiros, no ItemCodeInsumo) by order number and
        /// DataSaidaInsumo, so one order produced on two dates gives two K250 entries. Unlike the
        /// own-production grouping, no BlocoK filter applies. The production date is the group's
        /// DataSaidaInsumo key, item code and name are group maxima, and the quantity is the group
        /// sum. Example: order 3 with rows of 2 and 5 on one date and 1 on another gives entries of
        /// 7 and 1.
        /// </summary>
        private static List<BlocoKIndTerItensProduzidos> ObterMovimetnoAgrupadoTerceiros(MovimentoProducaoRepositorioNovo movimento)
        {
            var movimentosAgrupados = movimento.ItensProduzidos
                                               .Where(v => v.TipoOp == TipoOrdemProducaoEnum.Terceiros
                                                    && string.IsNullOrEmpty(v.ItemCodeInsumo))
                                               .GroupBy(v => new { v.NumeroOP, v.DataSaidaInsumo })
                                               .ToList();

            var movimentosAgrupadosNovo = new List<BlocoKIndTerItensProduzidos>();
            foreach (var movimentoAgrupado in movimentosAgrupados)
            {
                var movimentoAgrupadoNovo = new BlocoKIndTerItensProduzidos();
                if (movimentoAgrupado.Max(x => x.DataSaidaInsumo) != DateTime.MinValue)
                {
                    movimentoAgrupadoNovo.DataProducao = movimentoAgrupado.Key.DataSaidaInsumo;
                }
                else
                {
                    movimentoAgrupadoNovo.DataProducao = movimentoAgrupado.Key.DataSaidaInsumo;
                }
                movimentoAgrupadoNovo.NumeroOP = movimentoAgrupado.Key.NumeroOP;
                movimentoAgrupadoNovo.CodigoItem = movimentoAgrupado.Max(x => x.ItemCodeProduzido);
                movimentoAgrupadoNovo.NomeItem = movimentoAgrupado.Max(x => x.ItemNameProduzido);
                movimentoAgrupadoNovo.QuantidadeProduzida = movimentoAgrupado.Sum(c => c.QtdProduzida);

                movimentosAgrupadosNovo.Add(movimentoAgrupadoNovo);
            }

            return movimentosAgrupadosNovo;
        }

        /// <summary>
        /// Returns the first period whose entity, start and end all match exactly, or null. A
        /// period that overlaps but has other bounds is not found, so Import creates a new one for
        /// it.
        /// </summary>
        public BlocoKPeriodo GetBlocoKPeriodoOrNull(int entidadeId, DateTime dataInicio, DateTime dataFim)
        {
            return DBTaxOne.GetAll<BlocoKPeriodo>(new KeyValuePair<string, object>(BlocoKPeriodo.FieldsName.EntidadeId, entidadeId),
                                                  new KeyValuePair<string, object>(BlocoKPeriodo.FieldsName.DataInicio, dataInicio),
                                                  new KeyValuePair<string, object>(BlocoKPeriodo.FieldsName.DataFim, dataFim))
                                .FirstOrDefault();
        }
        /// <summary>
        /// Returns the item code-to-name dictionary for companyDb from the registered
        /// ITodosOsProdutosDoSap service. PreencherLinhasPorRegistroExcel fetches it once and
        /// passes it to the sheet readers.
        /// </summary>
        public Dictionary<string, string> ObterMapeamentoItens(string companyDb)
        {
            var mapeamentoItens = AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                               .ObterMapeamentoItens(companyDb);

            return mapeamentoItens;
        }
        /// <summary>
        /// Returns the partner code-to-name dictionary for companyDb. The K200 and K280 readers use
        /// it to fill participant descriptions.
        /// </summary>
        public Dictionary<string, string> ObterMapeamentoParceiros(string companyDb)
        {
            var mapeamentoParceiros = AppExtentions.Resolve<ITodosOsParceirosDoSap>(this)
                                                   .ObterMapeamentoParceiros(companyDb);

            return mapeamentoParceiros;
        }
        /// <summary>
        /// Reads an optional field whose requirement is conditional. When
        /// somenteObterValorCampoQuando is false the getter is not called and default(T) is
        /// returned. Otherwise the value is returned, unless it is null or an empty string while
        /// obrigatorioTerInformacaoQuando returns true; then an exception carrying the
        /// required-message text reaches the caller. Any other exception, including one thrown by
        /// the getter or the predicate, is swallowed and default(T) is returned.
        /// </summary>
        private T ObrigatorioSeHouverInformacao<T>(Func<T> obterValorCampo, Func<bool> obrigatorioTerInformacaoQuando, bool somenteObterValorCampoQuando = true)
        {
            try
            {
                if (!somenteObterValorCampoQuando)
                {
                    // Works as a jump to the catch-all below, which turns it into default(T)
                    // without reading the field.
                    throw new Exception("Não preencher Valor");
                }
                var value = obterValorCampo.Invoke();
                // The predicate runs after the getter, so its result applies to the value just
                // read.
                var isRequired = obrigatorioTerInformacaoQuando.Invoke();
                if (value == null && isRequired)
                {
                    throw new Exception("Não tem informação, mas é obrigatório");
                }
                // An empty string counts as missing only for string values; other types are
                // checked against null alone.
                if (value is string valorString && string.IsNullOrEmpty(valorString) && isRequired)
                {
                    throw new Exception("Não tem informação, mas é obrigatório");
                }
                
                return value;
            }
            catch (Exception ex) when (ex.Message == "Não tem informação, mas é obrigatório")
            {
                // Only the required-field exception is rethrown, and the filter recognizes it by
                // its exact message text. Changing either copy of that message without the other
                // breaks the filter.
                throw;
            }
            catch
            {
                // Everything else, including the skip signal above, becomes default(T).
                return default(T);
            }
        }
        /// <summary>
        /// Lazy iterator over K200 rows. Nothing runs, not even the dictionary lookup, until the
        /// result is enumerated, and erros is only appended to during enumeration. A row that
        /// throws during conversion is reported through _mensagemDeErro and skipped; valid rows are
        /// yielded in sheet order. Null or empty input yields nothing.
        /// </summary>
        public IEnumerable<BlocoKEstoqueEscriturado> ObterK200DasLinhasExcel(string companyDb, DataRowCollection linhasExcel,
            Dictionary<string, string> mapeamentoItens = null, Dictionary<string, string> mapeamentoParceiros = null, List<string> erros = null)
        {
            // The null case covers a missing sheet, which callers pass as a null ?.Rows.
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            // The dictionaries are fetched only when the caller did not supply them; ??= stores
            // the result back into the parameter, which the loop then uses.
            mapeamentoItens ??= AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                             .ObterMapeamentoItens(companyDb);
            mapeamentoParceiros ??= AppExtentions.Resolve<ITodosOsParceirosDoSap>(this)
                                                 .ObterMapeamentoParceiros(companyDb);

            foreach (DataRow linha in linhasExcel)
            {
                // valido becomes true only after every field has converted, so any exception
                // leaves the row out. The yield stays outside the try because C# forbids yield
                // return inside a try block that has a catch clause.
                var valido = false;
                BlocoKEstoqueEscriturado estoque = new BlocoKEstoqueEscriturado();
                try
                {
                    var codigoItem = linha.ObterValorString(BlocoKEstoqueEscriturado.FieldsDescription.CodigoItem);
                    
                    estoque.IndicadorEstoque = linha.ObterStringParaInt(BlocoKEstoqueEscriturado.FieldsDescription.IndicadorEstoque);
                    var codigoParticipante = linha.ObterValorString(BlocoKEstoqueEscriturado.FieldsDescription.CodigoParticipante) ?? string.Empty;
                    // DateTime.Parse throws on null or unparseable text. The catch below reports
                    // that for this row.
                    estoque.DataEstoqueFinal = DateTime.Parse(linha.ObterValorString(BlocoKEstoqueEscriturado.FieldsDescription.DataEstoqueFinal));
                    estoque.CodigoItem = codigoItem ?? string.Empty;
                    // A code missing from the dictionary gives an empty name, not an error.
                    estoque.NomeItem = mapeamentoItens.TryGetValue(codigoItem, out var nomeItem) ? nomeItem : string.Empty;
                    estoque.QuantidadeEstoque = linha.ObterValorDecimal(BlocoKEstoqueEscriturado.FieldsDescription.QuantidadeEstoque);
                    estoque.CodigoParticipante = codigoParticipante;
                    estoque.DescricaoParticipante = mapeamentoParceiros.TryGetValue(codigoParticipante, out var descricaoParticipante) ? descricaoParticipante : string.Empty;
                    valido = true;
                }
                catch (Exception ex)
                {
                    // The raw cell of the item-code column is read again with Field<object>, so
                    // the message still shows it when the conversion failed.
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName, linha.Field<object>(BlocoKEstoqueEscriturado.FieldsDescription.CodigoItem), ex.Message));
                }
                if (!valido)
                {
                    continue;
                }
                yield return estoque;
            }
        }
        /// <summary>
        /// Reads K210 origin rows. The spreadsheet Id stays on the entity so
        /// PreencherLinhasPorRegistroExcel can attach the K215 rows whose IdDesmontagemOrigem
        /// equals it. It is cleared afterwards.
        /// </summary>
        public IEnumerable<BlocoKDesmontagemMercadoriaOrigem> ObterK210DasLinhasExcel(string companyDb, DataRowCollection linhasExcel, 
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            // A supplied dictionary is preferred; the service is resolved only when none is
            // passed.
            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoKDesmontagemMercadoriaOrigem blocoKDesmontagemMercadoriaOrigem = new BlocoKDesmontagemMercadoriaOrigem();

                try
                {
                    var codItemOrigem = linha.ObterValorString(BlocoKDesmontagemMercadoriaOrigem.FieldsDescription.CodItemOrigem);
                    var conclusaoDaOrdemDeServico = linha.ObterValorString(BlocoKDesmontagemMercadoriaOrigem.FieldsDescription.ConclusaoDaOrdemDeServico);

                    blocoKDesmontagemMercadoriaOrigem.Id = linha.ObterStringParaInt(BlocoKDesmontagemMercadoriaOrigem.FieldsDescription.Id);
                    blocoKDesmontagemMercadoriaOrigem.InicioDaOrdemDeServico = DateTime.Parse(linha.ObterValorString(BlocoKDesmontagemMercadoriaOrigem.FieldsDescription.InicioDaOrdemDeServico));
                    // An empty or null cell leaves ConclusaoDaOrdemDeServico at its default. Any
                    // other text must parse, or the row is rejected.
                    blocoKDesmontagemMercadoriaOrigem.ConclusaoDaOrdemDeServico = conclusaoDaOrdemDeServico.IsNullOrEmpty() ? default : DateTime.Parse(conclusaoDaOrdemDeServico);
                    blocoKDesmontagemMercadoriaOrigem.CodIndentOrdemDeServico = linha.ObterValorString(BlocoKDesmontagemMercadoriaOrigem.FieldsDescription.CodIndentOrdemDeServico);
                    blocoKDesmontagemMercadoriaOrigem.CodItemOrigem = codItemOrigem;
                    // If the origin code is null, Dictionary.TryGetValue throws
                    // ArgumentNullException. The catch below reports it as a row error.
                    blocoKDesmontagemMercadoriaOrigem.NomeItemOrigem = itens.TryGetValue(codItemOrigem, out var nomeItemOrigem) ? nomeItemOrigem : string.Empty;
                    blocoKDesmontagemMercadoriaOrigem.QuantidadeItem = linha.ObterValorDecimal(BlocoKDesmontagemMercadoriaOrigem.FieldsDescription.QuantidadeItem);
                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName, linha.Field<object>(BlocoKDesmontagemMercadoriaOrigem.FieldsDescription.CodItemOrigem), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }
                yield return blocoKDesmontagemMercadoriaOrigem;
            }
        }
        /// <summary>
        /// Reads K215 destination rows. IdDesmontagemOrigem holds the spreadsheet Id of the parent
        /// K210 row and is kept as read, so it survives when the Ids are cleared.
        /// </summary>
        public IEnumerable<BlocoKDesmontagemMercadoriaDestino> ObterK215DasLinhasExcel(string companyDb, DataRowCollection linhasExcel, 
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoKDesmontagemMercadoriaDestino blocoKDesmontagemMercadoriaDestino = new BlocoKDesmontagemMercadoriaDestino();
                try
                {
                    var codItemDestino = linha.ObterValorString(BlocoKDesmontagemMercadoriaDestino.FieldsDescription.CodItemDestino);

                    blocoKDesmontagemMercadoriaDestino.IdDesmontagemOrigem = linha.ObterStringParaInt(BlocoKDesmontagemMercadoriaDestino.FieldsDescription.IdDesmontagemOrigem);
                    blocoKDesmontagemMercadoriaDestino.CodItemDestino = codItemDestino;
                    // An unknown destination code gives an empty name.
                    blocoKDesmontagemMercadoriaDestino.NomeItemDestino = itens.TryGetValue(codItemDestino, out var nomeItemDestino) ? nomeItemDestino : string.Empty;
                    blocoKDesmontagemMercadoriaDestino.QtdDestino = linha.ObterValorDecimal(BlocoKDesmontagemMercadoriaDestino.FieldsDescription.QtdDestino);

                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName, linha.Field<object>(BlocoKDesmontagemMercadoriaDestino.FieldsDescription.CodItemDestino), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoKDesmontagemMercadoriaDestino;
            }
        }
        /// <summary>
        /// Reads K220 rows. Origin and destination codes are both looked up in the same item
        /// dictionary, and each falls back to an empty name. K220 has no child sheet; it links only
        /// to the period.
        /// </summary>
        public IEnumerable<BlocoKOutrasMovimentacoes> ObterK220DasLinhasExcel(string companyDb, DataRowCollection linhasExcel, 
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoKOutrasMovimentacoes blocoKOutrasMovimentacoes = new BlocoKOutrasMovimentacoes();
                try
                {
                    var codItemOrigem = linha.ObterValorString(BlocoKOutrasMovimentacoes.FieldsDescription.CodigoItemOrigem);
                    var codItemDestino = linha.ObterValorString(BlocoKOutrasMovimentacoes.FieldsDescription.CodigoItemDestino);

                    blocoKOutrasMovimentacoes.DataMovimentacao = DateTime.Parse(linha.ObterValorString(BlocoKOutrasMovimentacoes.FieldsDescription.DataMovimentacao));
                    blocoKOutrasMovimentacoes.CodigoItemOrigem = codItemOrigem;
                    blocoKOutrasMovimentacoes.NomeItemOrigem = itens.TryGetValue(codItemOrigem, out var nomeItemOrigem) ? nomeItemOrigem : string.Empty;
                    blocoKOutrasMovimentacoes.CodigoItemDestino = codItemDestino;
                    blocoKOutrasMovimentacoes.NomeItemDestino = itens.TryGetValue(codItemDestino, out var nomeItemDestino) ? nomeItemDestino : string.Empty;
                    // Both quantities must convert for the row to be kept.
                    blocoKOutrasMovimentacoes.QuantidadeMovimentada = linha.ObterValorDecimal(BlocoKOutrasMovimentacoes.FieldsDescription.QuantidadeMovimentada);
                    blocoKOutrasMovimentacoes.QtdMovimentadaItemDestino = linha.ObterValorDecimal(BlocoKOutrasMovimentacoes.FieldsDescription.QtdMovimentadaItemDestino);

                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoKDesmontagemMercadoriaOrigem.FieldsDescription.CodItemOrigem), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoKOutrasMovimentacoes;
            }
        }
        /// <summary>
        /// Reads K230 rows. An empty end-date cell gives a null DataFimOrdemProducao, the same null
        /// the repository grouping uses for open orders. The spreadsheet Id links K235 rows through
        /// BlocoKItensProduzidosId.
        /// </summary>
        public IEnumerable<BlocoKItensProduzidos> ObterK230DasLinhasExcel(string companyDb, DataRowCollection linhasExcel, 
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoKItensProduzidos blocoKItensProduzidos = new BlocoKItensProduzidos();
                try
                {
                    var codItem = linha.ObterValorString(BlocoKItensProduzidos.FieldsDescription.CodigoItem);
                    var dataFimOrdemProducao = linha.ObterValorString(BlocoKItensProduzidos.FieldsDescription.DataFimOrdemProducao);

                    blocoKItensProduzidos.Id = linha.ObterStringParaInt(BlocoKItensProduzidos.FieldsDescription.Id);
                    blocoKItensProduzidos.DataInicioOrdemProducao = DateTime.Parse(linha.ObterValorString(BlocoKItensProduzidos.FieldsDescription.DataInicioOrdemProducao));
                    // The DateTime? cast lets the conditional yield null instead of a default
                    // date.
                    blocoKItensProduzidos.DataFimOrdemProducao = dataFimOrdemProducao.IsNullOrEmpty() ? (DateTime?)null : DateTime.Parse(dataFimOrdemProducao);
                    blocoKItensProduzidos.CodigoOrdemProducao = linha.ObterValorString(BlocoKItensProduzidos.FieldsDescription.CodigoOrdemProducao);
                    blocoKItensProduzidos.CodigoItem = codItem;
                    blocoKItensProduzidos.NomeItem = itens.TryGetValue(codItem, out var nomeItem) ? nomeItem : string.Empty;
                    blocoKItensProduzidos.QuantidadeProducaoAcabada = linha.ObterValorDecimal(BlocoKItensProduzidos.FieldsDescription.QuantidadeProducaoAcabada);

                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoKItensProduzidos.FieldsDescription.CodigoItem), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoKItensProduzidos;
            }
        }
        /// <summary>
        /// Reads K235 rows. The substitute-input column is read and required only when DataSaida
        /// falls before the cutoff built below. For later dates it is not read and becomes an empty
        /// string. Example: an earlier date with an empty substitute cell raises the required-field
        /// exception, which the catch reports, and the row is skipped. A later date with substitute
        /// text still gives an empty CodigoInsumoSubstituido.
        /// </summary>
        public IEnumerable<BlocoKInsumosConsumidos> ObterK235DasLinhasExcel(string companyDb, DataRowCollection linhasExcel, 
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoKInsumosConsumidos blocoKInsumosConsumidos = new BlocoKInsumosConsumidos();
                try
                {
                    // DataSaida is parsed first because the cutoff test below depends on it.
                    blocoKInsumosConsumidos.DataSaida = DateTime.Parse(linha.ObterValorString(BlocoKInsumosConsumidos.FieldsDescription.DataSaida));
                    var antesDe2022 = blocoKInsumosConsumidos.DataSaida < new DateTime(2022, 01, 01);
                    // antesDe2022 is passed both as the requirement and as the read switch, so the
                    // field is read and required together. When it is false the helper returns
                    // null without calling the getter, and ?? turns that into an empty string.
                    var codigoInsumoSubstituido = ObrigatorioSeHouverInformacao(() => linha.ObterValorString(BlocoKInsumosConsumidos.FieldsDescription.CodigoInsumoSubstituido),
                        () => antesDe2022, antesDe2022) ?? string.Empty;
                    var codigoItem = linha.ObterValorString(BlocoKInsumosConsumidos.FieldsDescription.CodigoItem);

                    // Holds the parent K230's spreadsheet Id, which is used for linking and kept
                    // after Ids are cleared.
                    blocoKInsumosConsumidos.BlocoKItensProduzidosId = linha.ObterStringParaInt(BlocoKInsumosConsumidos.FieldsDescription.BlocoKItensProduzidosId);
                    blocoKInsumosConsumidos.CodigoItem = codigoItem;
                    blocoKInsumosConsumidos.NomeItem = itens.TryGetValue(codigoItem, out var nomeItem) ? nomeItem : string.Empty;
                    blocoKInsumosConsumidos.QuantidadeConsumida = linha.ObterValorDecimal(BlocoKInsumosConsumidos.FieldsDescription.QuantidadeConsumida);
                    blocoKInsumosConsumidos.CodigoInsumoSubstituido = codigoInsumoSubstituido;
                    blocoKInsumosConsumidos.NomeInsumoSubstituido = itens.TryGetValue(codigoInsumoSubstituido, out var insumoSubstituido) ? insumoSubstituido : string.Empty;

                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoKInsumosConsumidos.FieldsDescription.CodigoItem), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoKInsumosConsumidos;
            }
        }
        /// <summary>
        /// Reads K250 rows. NumeroOP stays text, and the spreadsheet Id links K255 rows through
        /// their BlocoKIndTerItensProduzidos column.
        /// </summary>
        public IEnumerable<BlocoKIndTerItensProduzidos> ObterK250DasLinhasExcel(string companyDb, DataRowCollection linhasExcel, 
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoKIndTerItensProduzidos blocoKIndTerItensProduzidos = new BlocoKIndTerItensProduzidos();
                try
                {
                    var codItem = linha.ObterValorString(BlocoKIndTerItensProduzidos.FieldsDescription.CodigoItem);

                    blocoKIndTerItensProduzidos.Id = linha.ObterStringParaInt(BlocoKIndTerItensProduzidos.FieldsDescription.Id);
                    blocoKIndTerItensProduzidos.DataProducao = DateTime.Parse(linha.ObterValorString(BlocoKIndTerItensProduzidos.FieldsDescription.DataProducao));
                    blocoKIndTerItensProduzidos.CodigoItem = codItem;
                    blocoKIndTerItensProduzidos.NomeItem = itens.TryGetValue(codItem, out var nomeItem) ? nomeItem : string.Empty;
                    blocoKIndTerItensProduzidos.QuantidadeProduzida = linha.ObterValorDecimal(BlocoKIndTerItensProduzidos.FieldsDescription.QuantidadeProduzida);
                    blocoKIndTerItensProduzidos.NumeroOP = linha.ObterValorString(BlocoKIndTerItensProduzidos.FieldsDescription.NumeroOP);
                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoKIndTerItensProduzidos.FieldsDescription.CodigoItem), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoKIndTerItensProduzidos;
            }
        }
        /// <summary>
        /// Reads K255 rows. Unlike K235, the substitute code is always read and never required; a
        /// null becomes an empty string. BlocoKIndTerItensProduzidos holds the parent K250's
        /// spreadsheet Id.
        /// </summary>
        public IEnumerable<BlocoKIndTerInsumosConsumidos> ObterK255DasLinhasExcel(string companyDb, DataRowCollection linhasExcel, 
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoKIndTerInsumosConsumidos blocoKIndTerInsumosConsumidos = new BlocoKIndTerInsumosConsumidos();
                try
                {
                    var codItem = linha.ObterValorString(BlocoKIndTerInsumosConsumidos.FieldsDescription.CodigoItem);
                    var codigoInsumoSubstituido = linha.ObterValorString(BlocoKIndTerInsumosConsumidos.FieldsDescription.CodigoInsumoSubstituido) ?? string.Empty;
                    
                    blocoKIndTerInsumosConsumidos.BlocoKIndTerItensProduzidos = linha.ObterStringParaInt(BlocoKIndTerInsumosConsumidos.FieldsDescription.BlocoKIndTerItensProduzidos);
                    blocoKIndTerInsumosConsumidos.DataConsumo = DateTime.Parse(linha.ObterValorString(BlocoKIndTerInsumosConsumidos.FieldsDescription.DataConsumo));
                    blocoKIndTerInsumosConsumidos.CodigoItem = codItem;
                    blocoKIndTerInsumosConsumidos.NomeItem = itens.TryGetValue(codItem, out var nomeItem) ? nomeItem : string.Empty;
                    blocoKIndTerInsumosConsumidos.QuantidadeConsumo = linha.ObterValorDecimal(BlocoKIndTerInsumosConsumidos.FieldsDescription.QuantidadeConsumo);
                    blocoKIndTerInsumosConsumidos.CodigoInsumoSubstituido = codigoInsumoSubstituido;
                    blocoKIndTerInsumosConsumidos.NomeInsumoSubstituido = itens.TryGetValue(codigoInsumoSubstituido, out var insumoSubstituido) ? insumoSubstituido : string.Empty;
                    // The order number is kept as text, as on the K250 side.
                    blocoKIndTerInsumosConsumidos.NumeroOP = linha.ObterValorString(BlocoKIndTerInsumosConsumidos.FieldsDescription.NumeroOP);
                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoKIndTerInsumosConsumidos.FieldsDescription.CodigoItem), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoKIndTerInsumosConsumidos;
            }
        }

        /// <summary>
        /// Reads K260 rows. The return-date cell is read before the try block, so only the parse of
        /// that text below falls under the row error handling. The spreadsheet Id links K265 rows.
        /// </summary>
        public IEnumerable<BlocoKReprocessamentoReparoDeProdutoInsumo> ObterK260DasLinhasExcel(string companyDb, DataRowCollection linhasExcel,
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoKReprocessamentoReparoDeProdutoInsumo blocoKReprocessamentoReparoDeProdutoInsumo = new BlocoKReprocessamentoReparoDeProdutoInsumo();
                string dataRetorno = linha.ObterValorString(BlocoKReprocessamentoReparoDeProdutoInsumo.FieldsDescription.DataRetorno);
                try
                {
                    blocoKReprocessamentoReparoDeProdutoInsumo.Id = linha.ObterStringParaInt(BlocoKReprocessamentoReparoDeProdutoInsumo.FieldsDescription.Id);
                    blocoKReprocessamentoReparoDeProdutoInsumo.CodIndOrdem = linha.ObterValorString(BlocoKReprocessamentoReparoDeProdutoInsumo.FieldsDescription.CodIndOrdem);
                    blocoKReprocessamentoReparoDeProdutoInsumo.CodItem = linha.ObterValorString(BlocoKReprocessamentoReparoDeProdutoInsumo.FieldsDescription.CodItem);
                    blocoKReprocessamentoReparoDeProdutoInsumo.NomeItem = itens.TryGetValue(blocoKReprocessamentoReparoDeProdutoInsumo.CodItem, out var nomeItem) ? nomeItem : string.Empty;
                    blocoKReprocessamentoReparoDeProdutoInsumo.DataSaida = DateTime.Parse(linha.ObterValorString(BlocoKReprocessamentoReparoDeProdutoInsumo.FieldsDescription.DataSaida));
                    blocoKReprocessamentoReparoDeProdutoInsumo.QtdSaida = linha.ObterValorDecimal(BlocoKReprocessamentoReparoDeProdutoInsumo.FieldsDescription.QtdSaida);
                    // An empty return date leaves DataRetorno at its default.
                    blocoKReprocessamentoReparoDeProdutoInsumo.DataRetorno = dataRetorno.IsNullOrEmpty() ? default : DateTime.Parse(dataRetorno);
                    blocoKReprocessamentoReparoDeProdutoInsumo.QtdRetorno = linha.ObterValorDecimal(BlocoKReprocessamentoReparoDeProdutoInsumo.FieldsDescription.QtdRetorno);
                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoKReprocessamentoReparoDeProdutoInsumo.FieldsDescription.CodItem), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoKReprocessamentoReparoDeProdutoInsumo;
            }
        }
        /// <summary>
        /// Reads K265 rows. ReprocessamentoProdutoInsumoId holds the parent K260's spreadsheet Id;
        /// it is used for linking and kept after Ids are cleared.
        /// </summary>
        public IEnumerable<BlocoKReprocessamentoMercadoriaConsumida> ObterK265DasLinhasExcel(string companyDb, DataRowCollection linhasExcel, 
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoKReprocessamentoMercadoriaConsumida blocoKReprocessamentoMercadoriaConsumida = new BlocoKReprocessamentoMercadoriaConsumida();
                try
                {
                    blocoKReprocessamentoMercadoriaConsumida.ReprocessamentoProdutoInsumoId = linha.ObterStringParaInt(BlocoKReprocessamentoMercadoriaConsumida.FieldsDescription.ReprocessamentoProdutoInsumoId);
                    blocoKReprocessamentoMercadoriaConsumida.CodItem = linha.ObterValorString(BlocoKReprocessamentoMercadoriaConsumida.FieldsDescription.CodItem);
                    blocoKReprocessamentoMercadoriaConsumida.NomeItem = itens.TryGetValue(blocoKReprocessamentoMercadoriaConsumida.CodItem, out var nomeItem) ? nomeItem : string.Empty;
                    blocoKReprocessamentoMercadoriaConsumida.QtdConsumida = linha.ObterValorDecimal(BlocoKReprocessamentoMercadoriaConsumida.FieldsDescription.QtdConsumida);
                    // Both the consumed and the returned quantities must convert for the row to be
                    // kept.
                    blocoKReprocessamentoMercadoriaConsumida.QtdRetornada = linha.ObterValorDecimal(BlocoKReprocessamentoMercadoriaConsumida.FieldsDescription.QtdRetornada);
                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoKReprocessamentoMercadoriaConsumida.FieldsDescription.CodItem), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoKReprocessamentoMercadoriaConsumida;
            }
        }

        /// <summary>
        /// Reads K270 rows. Both apuration bounds are required dates, the positive and negative
        /// corrections are decimals, and DocBase and OrigemCorrecaoId are integers. The spreadsheet
        /// Id links K275 rows through CorrecaoK270Id.
        /// </summary>
        public IEnumerable<BlocoKCorrecaoDeApontamentoK270> ObterK270DasLinhasExcel(string companyDb, DataRowCollection linhasExcel, 
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoKCorrecaoDeApontamentoK270 blocoKCorrecaoDeApontamentoK270 = new BlocoKCorrecaoDeApontamentoK270();
                try
                {
                    var codItem = linha.ObterValorString(BlocoKCorrecaoDeApontamentoK270.FieldsDescription.CodItem);

                    blocoKCorrecaoDeApontamentoK270.Id = linha.ObterStringParaInt(BlocoKCorrecaoDeApontamentoK270.FieldsDescription.Id);
                    blocoKCorrecaoDeApontamentoK270.DataInicialApuracao = DateTime.Parse(linha.ObterValorString(BlocoKCorrecaoDeApontamentoK270.FieldsDescription.DataInicialApuracao));
                    blocoKCorrecaoDeApontamentoK270.DocBase = linha.ObterStringParaInt(BlocoKCorrecaoDeApontamentoK270.FieldsDescription.DocBase);
                    blocoKCorrecaoDeApontamentoK270.DataFinalApuracao = DateTime.Parse(linha.ObterValorString(BlocoKCorrecaoDeApontamentoK270.FieldsDescription.DataFinalApuracao));
                    blocoKCorrecaoDeApontamentoK270.CodOrdemProducao = linha.ObterValorString(BlocoKCorrecaoDeApontamentoK270.FieldsDescription.CodOrdemProducao);
                    blocoKCorrecaoDeApontamentoK270.CodItem = codItem;
                    blocoKCorrecaoDeApontamentoK270.NomeItem = itens.TryGetValue(codItem, out var nomeItem) ? nomeItem : string.Empty;
                    blocoKCorrecaoDeApontamentoK270.QtdCorrecaoPositiva = linha.ObterValorDecimal(BlocoKCorrecaoDeApontamentoK270.FieldsDescription.QtdCorrecaoPositiva);
                    blocoKCorrecaoDeApontamentoK270.QtdCorrecaoNegativa = linha.ObterValorDecimal(BlocoKCorrecaoDeApontamentoK270.FieldsDescription.QtdCorrecaoNegativa);
                    blocoKCorrecaoDeApontamentoK270.OrigemCorrecaoId = linha.ObterStringParaInt(BlocoKCorrecaoDeApontamentoK270.FieldsDescription.OrigemCorrecaoId);
                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoKCorrecaoDeApontamentoK270.FieldsDescription.CodItem), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoKCorrecaoDeApontamentoK270;
            }
        }
        /// <summary>
        /// Reads K275 rows; CorrecaoK270Id points at the parent K270's spreadsheet Id.
        /// </summary>
        public IEnumerable<BlocoKCorrecaoDeApontamentoK275> ObterK275DasLinhasExcel(string companyDb, DataRowCollection linhasExcel, 
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                     .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoKCorrecaoDeApontamentoK275 blocoKCorrecaoDeApontamentoK275 = new BlocoKCorrecaoDeApontamentoK275();
                try
                {
                    var codItem = linha.ObterValorString(BlocoKCorrecaoDeApontamentoK275.FieldsDescription.CodItem);

                    blocoKCorrecaoDeApontamentoK275.CorrecaoK270Id = linha.ObterStringParaInt(BlocoKCorrecaoDeApontamentoK275.FieldsDescription.CorrecaoK270Id);
                    blocoKCorrecaoDeApontamentoK275.CodItem = codItem;
                    blocoKCorrecaoDeApontamentoK275.NomeItem = itens.TryGetValue(codItem, out var nomeItem) ? nomeItem : string.Empty;
                    blocoKCorrecaoDeApontamentoK275.DocBase = linha.ObterStringParaInt(BlocoKCorrecaoDeApontamentoK275.FieldsDescription.DocBase);
                    blocoKCorrecaoDeApontamentoK275.QtdCorrecaoPositiva = linha.ObterValorDecimal(BlocoKCorrecaoDeApontamentoK275.FieldsDescription.QtdCorrecaoPositiva);
                    blocoKCorrecaoDeApontamentoK275.QtdCorrecaoNegativa = linha.ObterValorDecimal(BlocoKCorrecaoDeApontamentoK275.FieldsDescription.QtdCorrecaoNegativa);
                    // The substitute code is stored as read, with no name lookup.
                    blocoKCorrecaoDeApontamentoK275.CodInsumoSubstituido = linha.ObterValorString(BlocoKCorrecaoDeApontamentoK275.FieldsDescription.CodInsumoSubstituido);
                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoKCorrecaoDeApontamentoK275.FieldsDescription.CodItem), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoKCorrecaoDeApontamentoK275;
            }
        }
        /// <summary>
        /// Reads K280 rows using both dictionaries: NomeItem comes from the item code and CardName
        /// from the participant code. A null participant cell is treated as empty text.
        /// </summary>
        public IEnumerable<BlocoKCorrecaoDeApontamentoEstoqueEscriturado> ObterK280DasLinhasExcel(string companyDb, DataRowCollection linhasExcel,
            Dictionary<string, string> mapeamentoItens = null, Dictionary<string, string> mapeamentoParceiros = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            mapeamentoItens ??= AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                             .ObterMapeamentoItens(companyDb);
            mapeamentoParceiros ??= AppExtentions.Resolve<ITodosOsParceirosDoSap>(this)
                                                 .ObterMapeamentoParceiros(companyDb);

            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoKCorrecaoDeApontamentoEstoqueEscriturado blocoKCorrecaoDeApontamentoEstoqueEscriturado = new BlocoKCorrecaoDeApontamentoEstoqueEscriturado();
                try
                {
                    var codItem = linha.ObterValorString(BlocoKCorrecaoDeApontamentoEstoqueEscriturado.FieldsDescription.CodItem);
                    // The ?? keeps the partner lookup below from receiving a null key.
                    var codigoParticipante = linha.ObterValorString(BlocoKCorrecaoDeApontamentoEstoqueEscriturado.FieldsDescription.CodParticipante) ?? string.Empty;

                    blocoKCorrecaoDeApontamentoEstoqueEscriturado.DataEstoqueFinal = DateTime.Parse(linha.ObterValorString(BlocoKCorrecaoDeApontamentoEstoqueEscriturado.FieldsDescription.DataEstoqueFinal));
                    blocoKCorrecaoDeApontamentoEstoqueEscriturado.CodItem = codItem;
                    blocoKCorrecaoDeApontamentoEstoqueEscriturado.NomeItem = mapeamentoItens.TryGetValue(codItem, out var nomeItem) ? nomeItem : string.Empty;
                    blocoKCorrecaoDeApontamentoEstoqueEscriturado.QtdCorrecaoPositiva = linha.ObterValorDecimal(BlocoKCorrecaoDeApontamentoEstoqueEscriturado.FieldsDescription.QtdCorrecaoPositiva);
                    blocoKCorrecaoDeApontamentoEstoqueEscriturado.QtdCorrecaoNegativa = linha.ObterValorDecimal(BlocoKCorrecaoDeApontamentoEstoqueEscriturado.FieldsDescription.QtdCorrecaoNegativa);
                    blocoKCorrecaoDeApontamentoEstoqueEscriturado.IndTipoEstoqueId = linha.ObterStringParaInt(BlocoKCorrecaoDeApontamentoEstoqueEscriturado.FieldsDescription.IndTipoEstoqueId);
                    blocoKCorrecaoDeApontamentoEstoqueEscriturado.CodParticipante = codigoParticipante;
                    blocoKCorrecaoDeApontamentoEstoqueEscriturado.CardName = mapeamentoParceiros.TryGetValue(codigoParticipante, out var nomeParceiro) ? nomeParceiro : string.Empty;
                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoKCorrecaoDeApontamentoEstoqueEscriturado.FieldsDescription.CodItem), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoKCorrecaoDeApontamentoEstoqueEscriturado;
            }
        }
        /// <summary>
        /// Reads K290 joint-production orders. No name lookup is needed, so no dictionary is taken,
        /// and errors cite the Id cell. The end-date cell is read before the try block, and when
        /// empty it leaves DataFimOp at its default.
        /// </summary>
        public IEnumerable<BlocoK290ProdConjOrdemDeProducao> ObterK290DasLinhasExcel(string companyDb, DataRowCollection linhasExcel, 
            List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoK290ProdConjOrdemDeProducao blocoK290ProdConjOrdemDeProducao = new BlocoK290ProdConjOrdemDeProducao();
                string dataFimOp = linha.ObterValorString(BlocoK290ProdConjOrdemDeProducao.FieldsDescription.DataFimOp);
                try
                {
                    blocoK290ProdConjOrdemDeProducao.Id = linha.ObterStringParaInt(BlocoK290ProdConjOrdemDeProducao.FieldsDescription.Id);
                    blocoK290ProdConjOrdemDeProducao.DataInicioOp = DateTime.Parse(linha.ObterValorString(BlocoK290ProdConjOrdemDeProducao.FieldsDescription.DataInicioOp));
                    blocoK290ProdConjOrdemDeProducao.DataFimOp = dataFimOp.IsNullOrEmpty() ? default : DateTime.Parse(dataFimOp);
                    blocoK290ProdConjOrdemDeProducao.CodigoIndOp = linha.ObterValorString(BlocoK290ProdConjOrdemDeProducao.FieldsDescription.CodigoIndOp);
                   
                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoK290ProdConjOrdemDeProducao.FieldsDescription.Id), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoK290ProdConjOrdemDeProducao;
            }
        }
        /// <summary>
        /// Reads K291 items produced by a joint-production order; BlocoK290Id holds the parent
        /// K290's spreadsheet Id.
        /// </summary>
        public IEnumerable<BlocoK291ProdConjItensProduzidos> ObterK291DasLinhasExcel(string companyDb, DataRowCollection linhasExcel,
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoK291ProdConjItensProduzidos blocoK291ProdConjItensProduzidos = new BlocoK291ProdConjItensProduzidos();
                try
                {
                    var codItem = linha.ObterValorString(BlocoK291ProdConjItensProduzidos.FieldsDescription.ItemCode);

                    blocoK291ProdConjItensProduzidos.BlocoK290Id = linha.ObterStringParaInt(BlocoK291ProdConjItensProduzidos.FieldsDescription.BlocoK290Id);
                    blocoK291ProdConjItensProduzidos.ItemCode = codItem;
                    blocoK291ProdConjItensProduzidos.ItemName = itens.TryGetValue(codItem, out var nomeItem) ? nomeItem : string.Empty;
                    blocoK291ProdConjItensProduzidos.Quantidade = linha.ObterValorDecimal(BlocoK291ProdConjItensProduzidos.FieldsDescription.Quantidade);
                   
                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoK291ProdConjItensProduzidos.FieldsDescription.ItemCode), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoK291ProdConjItensProduzidos;
            }
        }

        /// <summary>
        /// Reads K292 inputs consumed by a joint-production order, linked to K290 through
        /// BlocoK290Id just like K291.
        /// </summary>
        public IEnumerable<BlocoK292ProdConjIsnumosConsumidos> ObterK292DasLinhasExcel(string companyDb, DataRowCollection linhasExcel,
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoK292ProdConjIsnumosConsumidos blocoK292ProdConjIsnumosConsumidos = new BlocoK292ProdConjIsnumosConsumidos();
                try
                {
                    var codItem = linha.ObterValorString(BlocoK292ProdConjIsnumosConsumidos.FieldsDescription.ItemCode);

                    blocoK292ProdConjIsnumosConsumidos.BlocoK290Id = linha.ObterStringParaInt(BlocoK292ProdConjIsnumosConsumidos.FieldsDescription.BlocoK290Id);
                    blocoK292ProdConjIsnumosConsumidos.ItemCode = codItem;
                    blocoK292ProdConjIsnumosConsumidos.ItemName = itens.TryGetValue(codItem, out var nomeItem) ? nomeItem : string.Empty;
                    blocoK292ProdConjIsnumosConsumidos.Quantidade = linha.ObterValorDecimal(BlocoK292ProdConjIsnumosConsumidos.FieldsDescription.Quantidade);

                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoK292ProdConjIsnumosConsumidos.FieldsDescription.ItemCode), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoK292ProdConjIsnumosConsumidos;
            }
        }

        /// <summary>
        /// Reads K300 third-party joint-production headers, which carry only an Id and a production
        /// date. Errors cite the Id cell.
        /// </summary>
        public IEnumerable<BlocoK300ProducaoConjuntaPorTerceiros> ObterK300DasLinhasExcel(string companyDb, DataRowCollection linhasExcel, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }
            
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoK300ProducaoConjuntaPorTerceiros blocoK300ProducaoConjuntaPorTerceiros = new BlocoK300ProducaoConjuntaPorTerceiros();
                try
                {
                    blocoK300ProducaoConjuntaPorTerceiros.Id = linha.ObterStringParaInt(BlocoK300ProducaoConjuntaPorTerceiros.FieldsDescription.Id);
                    blocoK300ProducaoConjuntaPorTerceiros.DataProducao = DateTime.Parse(linha.ObterValorString(BlocoK300ProducaoConjuntaPorTerceiros.FieldsDescription.DataProducao));
                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoK300ProducaoConjuntaPorTerceiros.FieldsDescription.Id), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoK300ProducaoConjuntaPorTerceiros;
            }
        }

        /// <summary>
        /// Reads K301 items produced under a K300 header, linked by BlocoK300Id.
        /// </summary>
        public IEnumerable<BlocoK301ItemProduzido> ObterK301DasLinhasExcel(string companyDb, DataRowCollection linhasExcel,
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoK301ItemProduzido blocoK301ItemProduzido = new BlocoK301ItemProduzido();
                try
                {
                    blocoK301ItemProduzido.BlocoK300Id = linha.ObterStringParaInt(BlocoK301ItemProduzido.FieldsDescription.BlocoK300Id);
                    blocoK301ItemProduzido.ItemCode = linha.ObterValorString(BlocoK301ItemProduzido.FieldsDescription.ItemCode);
                    blocoK301ItemProduzido.ItemName = itens.TryGetValue(blocoK301ItemProduzido.ItemCode, out var nomeItem) ? nomeItem : string.Empty;
                    blocoK301ItemProduzido.Quantidade = linha.ObterValorDecimal(BlocoK301ItemProduzido.FieldsDescription.Quantidade);
                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoK301ItemProduzido.FieldsDescription.ItemCode), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoK301ItemProduzido;
            }
        }
        /// <summary>
        /// Reads K302 inputs consumed under a K300 header, linked by BlocoK300Id.
        /// </summary>
        public IEnumerable<BlocoK302InsumoConsumido> ObterK302DasLinhasExcel(string companyDb, DataRowCollection linhasExcel, 
            Dictionary<string, string> mapeamentoItens = null, List<string> erros = null)
        {
            if (linhasExcel == null || linhasExcel.Count == 0)
            {
                yield break;
            }

            var itens = mapeamentoItens ?? AppExtentions.Resolve<ITodosOsProdutosDoSap>(this)
                                                        .ObterMapeamentoItens(companyDb);
            foreach (DataRow linha in linhasExcel)
            {
                var valido = false;
                BlocoK302InsumoConsumido blocoK302InsumoConsumido = new BlocoK302InsumoConsumido();
                try
                {
                    var codItem = linha.ObterValorString(BlocoK302InsumoConsumido.FieldsDescription.ItemCode);

                    blocoK302InsumoConsumido.BlocoK300Id = linha.ObterStringParaInt(BlocoK302InsumoConsumido.FieldsDescription.BlocoK300Id);
                    blocoK302InsumoConsumido.ItemCode = codItem;
                    blocoK302InsumoConsumido.ItemName = itens.TryGetValue(codItem, out var nomeItem) ? nomeItem : string.Empty;
                    blocoK302InsumoConsumido.Quantidade = linha.ObterValorDecimal(BlocoK302InsumoConsumido.FieldsDescription.Quantidade);
                    valido = true;
                }
                catch (Exception ex)
                {
                    erros?.Add(string.Format(_mensagemDeErro, linha.Table.TableName,
                            linha.Field<object>(BlocoK302InsumoConsumido.FieldsDescription.ItemCode), ex.Message));
                }

                if (!valido)
                {
                    continue;
                }

                yield return blocoK302InsumoConsumido;
            }
        }
        /// <summary>
        /// Converts one sheet, chosen by its TableName, into entities in the parametros lists and
        /// reports failed rows in erros. Parent sheets also fetch their child sheets from
        /// FolhaComTodosRegistrosExcel. A child sheet passed in directly matches no case and adds
        /// nothing, and so does an unknown name. In each case the children are read in full first,
        /// each parent gets the children whose parent-Id column equals its spreadsheet Id, every
        /// parent is tagged with the period Id, and then the Ids are cleared.
        /// </summary>
        public void PreencherLinhasPorRegistroExcel(ParametroLinhasGridsBlocoK parametros, DataTable registro, out List<string> erros)
        {
            // A fresh list per call. The iterator readers fill it while they are enumerated inside
            // this method.
            erros = new List<string>();

            var nomeAba = registro.TableName;
            // Both dictionaries are fetched once per call, even for sheets that use no partners,
            // and handed to each reader.
            var mapeamentoItens = ObterMapeamentoItens(parametros.CompanyDb);
            var mapeamentoParceiros = ObterMapeamentoParceiros(parametros.CompanyDb);

            switch (nomeAba)
            {
                case "K200":
                    var estoqueEscriturados = ObterK200DasLinhasExcel(parametros.CompanyDb, registro.Rows, mapeamentoItens, mapeamentoParceiros, erros);
                    foreach (var fk200 in estoqueEscriturados)
                    {
                        // The entity is added to the list before its Id is cleared. The list holds
                        // the same object, so it sees the cleared Id.
                        fk200.BlocoKPeriodoId = parametros.BlocoKPeriodo.Id;
                        parametros.K200LinhasEstoqueEscriturado.Add(fk200);
                        // The spreadsheet Id is set back to its default once nothing needs it for
                        // linking.
                        fk200.Id = default;
                    }
                    break;
                case "K210":
                    var desmontagensOrigem = ObterK210DasLinhasExcel(parametros.CompanyDb, registro.Rows, mapeamentoItens, erros);
                    // Children are materialized with ToList so the filter below can scan them for
                    // every parent and the same objects can later go into the K215 list. Without a
                    // K215 sheet, ?.Rows gives null and the reader yields nothing.
                    var desmontagensDestino = ObterK215DasLinhasExcel(parametros.CompanyDb, parametros.FolhaComTodosRegistrosExcel.FirstOrDefault(x => x.TableName.Equals("K215"))?.Rows, mapeamentoItens, erros).ToList();
                    // The K210 iterator first runs here, so its row errors come after all K215
                    // errors in erros.
                    foreach (var fk210 in desmontagensOrigem)
                    {
                        fk210.BlocoPeriodoId = parametros.BlocoKPeriodo.Id;
                        // Linking must happen before fk210.Id is cleared below. Clearing first
                        // would match only children whose IdDesmontagemOrigem equals the default.
                        fk210.DesmontagemMercadoriaDestino = desmontagensDestino.Where(x => x.IdDesmontagemOrigem == fk210.Id).ToList();
                        parametros.K210LinhasDesmontagemMercadoriaOrigem.Add(fk210);
                        fk210.Id = default;
                    }
                    // Child Ids are cleared only after every parent is linked, and
                    // IdDesmontagemOrigem stays as read. The same child objects sit both in their
                    // parent's list and in K215LinhasDesmontagemMercadoriaDestino.
                    foreach (var fk215 in desmontagensDestino)
                    {
                        parametros.K215LinhasDesmontagemMercadoriaDestino.Add(fk215);
                        fk215.Id = default;
                    }
                    break;
                case "K220":
                    var outrasMovimentacoes = ObterK220DasLinhasExcel(parametros.CompanyDb, registro.Rows, mapeamentoItens, erros);
                    foreach (var fk220 in outrasMovimentacoes)
                    {
                        fk220.BlocoKPeriodoId = parametros.BlocoKPeriodo.Id;
                        parametros.K220LinhasOutrasMovimentacoes.Add(fk220);
                        fk220.Id = default;
                    }
                    break;
                case "K230":
                    var itensProduzidos = ObterK230DasLinhasExcel(parametros.CompanyDb, registro.Rows, mapeamentoItens, erros);
                    // K235 rows link to K230 parents through BlocoKItensProduzidosId, following
                    // the K210/K215 pattern. A K235 row whose parent Id matches no K230 row still
                    // goes into K235LinhasInsumosConsumidos but is attached to no parent.
                    var insumosConsumidos = ObterK235DasLinhasExcel(parametros.CompanyDb, parametros.FolhaComTodosRegistrosExcel.FirstOrDefault(x => x.TableName.Equals("K235"))?.Rows, mapeamentoItens, erros).ToList();
                    foreach (var fk230 in itensProduzidos)
                    {
                        fk230.BlocoKPeriodoId = parametros.BlocoKPeriodo.Id;
                        // Filtered before the parent's Id is cleared; the link relies on the Id as
                        // read from the sheet.
                        fk230.InsumosConsumidos = insumosConsumidos.Where(x => x.BlocoKItensProduzidosId == fk230.Id).ToList();
                        parametros.K230LinhasItensProduzidos.Add(fk230);
                        fk230.Id = default;
                    }
                    foreach (var fk235 in insumosConsumidos)
                    {
                        parametros.K235LinhasInsumosConsumidos.Add(fk235);
                        fk235.Id = default;
                    }
                    break;
                case "K250":
                    var itensProduzidosTerceiros = ObterK250DasLinhasExcel(parametros.CompanyDb, registro.Rows, mapeamentoItens, erros);
                    // K255 rows link to K250 parents through their BlocoKIndTerItensProduzidos
                    // column.
                    var insumosConsumidosTerceiros = ObterK255DasLinhasExcel(parametros.CompanyDb, parametros.FolhaComTodosRegistrosExcel.FirstOrDefault(x => x.TableName.Equals("K255"))?.Rows, mapeamentoItens, erros).ToList();
                    foreach (var fk250 in itensProduzidosTerceiros)
                    {
                        fk250.BlocoKPeriodoId = parametros.BlocoKPeriodo.Id;
                        fk250.InsumosConsumidos = insumosConsumidosTerceiros.Where(x => x.BlocoKIndTerItensProduzidos == fk250.Id).ToList();
                        parametros.K250LinhasIndTerItensProduzidos.Add(fk250);
                        fk250.Id = default;
                    }
                    foreach (var fk255 in insumosConsumidosTerceiros)
                    {
                        parametros.K255LinhasIndTerInsumosConsumidos.Add(fk255);
                        fk255.Id = default;
                    }
                    break;
                case "K260":
                    var reprocessamentoReparoProdutoInsumo = ObterK260DasLinhasExcel(parametros.CompanyDb, registro.Rows, mapeamentoItens, erros);
                    // K265 rows link to K260 parents through ReprocessamentoProdutoInsumoId.
                    var reprocessamentoMercadoriaConsumida = ObterK265DasLinhasExcel(parametros.CompanyDb, parametros.FolhaComTodosRegistrosExcel.FirstOrDefault(x => x.TableName.Equals("K265"))?.Rows, mapeamentoItens, erros).ToList();
                    foreach (var fk260 in reprocessamentoReparoProdutoInsumo)
                    {
                        fk260.BlocoPeriodoId = parametros.BlocoKPeriodo.Id;
                        fk260.ReprocessamentoMercadoriaConsumida = reprocessamentoMercadoriaConsumida.Where(x => x.ReprocessamentoProdutoInsumoId == fk260.Id).ToList();
                        parametros.K260LinhasReproReparoProdutoInsumo.Add(fk260);
                        fk260.Id = default;
                    }
                    foreach (var fk265 in reprocessamentoMercadoriaConsumida)
                    {
                        parametros.K265LinhasReproMercConsumida.Add(fk265);
                        fk265.Id = default;
                    }
                    break;
                case "K270":
                    var correcaoDeApontamentoK270 = ObterK270DasLinhasExcel(parametros.CompanyDb, registro.Rows, mapeamentoItens, erros);
                    // K275 rows link to K270 parents through CorrecaoK270Id.
                    var correcaoDeApontamentoK275 = ObterK275DasLinhasExcel(parametros.CompanyDb, parametros.FolhaComTodosRegistrosExcel.FirstOrDefault(x => x.TableName.Equals("K275"))?.Rows, mapeamentoItens, erros).ToList();
                    foreach (var fk270 in correcaoDeApontamentoK270)
                    {
                        fk270.BlocoPeriodoId = parametros.BlocoKPeriodo.Id;
                        fk270.CorrecaoDeApontamentoK275 = correcaoDeApontamentoK275.Where(x => x.CorrecaoK270Id == fk270.Id).ToList();
                        parametros.K270LinhasCorrecaoApontamentoK270.Add(fk270);
                        fk270.Id = default;
                    }
                    foreach (var fk275 in correcaoDeApontamentoK275)
                    {
                        parametros.K275LinhasCorrecaoApontamentoK275.Add(fk275);
                        fk275.Id = default;
                    }
                    break;
                case "K280":
                    // Like K200, K280 has no child sheet; participant names come from the partner
                    // dictionary fetched above.
                    var correcaoDeApontamentoEstoqueEscriturado = ObterK280DasLinhasExcel(parametros.CompanyDb, registro.Rows, mapeamentoItens, mapeamentoParceiros, erros);
                    foreach (var fk280 in correcaoDeApontamentoEstoqueEscriturado)
                    {
                        fk280.BlocoPeriodoId = parametros.BlocoKPeriodo.Id;
                        parametros.K280LinhasCorrecaoApontamentoEstoqueEscriturado.Add(fk280);
                        fk280.Id = default;
                    }
                    break;
                case "K290":
                    // K290 has two child sheets, K291 and K292, both linked through BlocoK290Id,
                    // so each parent receives two filtered lists.
                    var producaoConjuntaOrdemProducao = ObterK290DasLinhasExcel(parametros.CompanyDb, registro.Rows, erros);
                    var producaoConjuntaItensProduzidos = ObterK291DasLinhasExcel(parametros.CompanyDb, parametros.FolhaComTodosRegistrosExcel.FirstOrDefault(x => x.TableName.Equals("K291"))?.Rows, mapeamentoItens, erros).ToList();
                    var producaoConjuntaInsumosConsumidos = ObterK292DasLinhasExcel(parametros.CompanyDb, parametros.FolhaComTodosRegistrosExcel.FirstOrDefault(x => x.TableName.Equals("K292"))?.Rows, mapeamentoItens, erros).ToList();
                    foreach (var fk290 in producaoConjuntaOrdemProducao)
                    {
                        fk290.BlocoPeriodoId = parametros.BlocoKPeriodo.Id;
                        fk290.BlocoK291ProdConjItensProduzidosLista = producaoConjuntaItensProduzidos.Where(x => x.BlocoK290Id == fk290.Id).ToList();
                        fk290.BlocoK292ProdConjIsnumosConsumidosLista = producaoConjuntaInsumosConsumidos.Where(x => x.BlocoK290Id == fk290.Id).ToList();
                        parametros.K290LinhasprodConjOrdemProducao.Add(fk290);
                        fk290.Id = default;
                    }
                    foreach (var fk291 in producaoConjuntaItensProduzidos)
                    {
                        parametros.K291LinhasProdConjItensProduzidos.Add(fk291);
                        fk291.Id = default;
                    }
                    foreach (var fk292 in producaoConjuntaInsumosConsumidos)
                    {
                        parametros.K292LinhasProdConjIsnumosConsumidos.Add(fk292);
                        fk292.Id = default;
                    }
                    break;
                case "K300":
                    // K300 has two child sheets, K301 and K302, both linked through BlocoK300Id.
                    var producaoConjuntaPorTerceiros = ObterK300DasLinhasExcel(parametros.CompanyDb, registro.Rows, erros);
                    var producaoConjuntaItensProduzidosTerceiros = ObterK301DasLinhasExcel(parametros.CompanyDb, parametros.FolhaComTodosRegistrosExcel.FirstOrDefault(x => x.TableName.Equals("K301"))?.Rows, mapeamentoItens, erros).ToList();
                    var producaoConjuntaInsumosConsumidosTerceiros = ObterK302DasLinhasExcel(parametros.CompanyDb, parametros.FolhaComTodosRegistrosExcel.FirstOrDefault(x => x.TableName.Equals("K302"))?.Rows, mapeamentoItens, erros).ToList();
                    foreach (var fk300 in producaoConjuntaPorTerceiros)
                    {
                        fk300.BlocoPeriodoId = parametros.BlocoKPeriodo.Id;
                        fk300.BlocoK301ItensProduzidos = producaoConjuntaItensProduzidosTerceiros.Where(x => x.BlocoK300Id == fk300.Id).ToList();
                        fk300.BlocoK302InsumosConsumidos = producaoConjuntaInsumosConsumidosTerceiros.Where(x => x.BlocoK300Id == fk300.Id).ToList();
                        parametros.K300LinhasProducaoConjuntaPorTerceiros.Add(fk300);
                        fk300.Id = default;
                    }
                    foreach (var fk301 in producaoConjuntaItensProduzidosTerceiros)
                    {
                        parametros.K301LinhasItemProduzidos.Add(fk301);
                        fk301.Id = default;
                    }
                    foreach (var fk302 in producaoConjuntaInsumosConsumidosTerceiros)
                    {
                        parametros.K302LinhasInsumosConsumidos.Add(fk302);
                        fk302.Id = default;
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes one sample row per sheet, parents before children, under the same sheet names
        /// that PreencherLinhasPorRegistroExcel dispatches on. Parent and child samples share Ids
        /// (K210 and K215 use 90, K230 and K235 use 50, K250 and K255 33, K260 and K265 44, K270
        /// and K275 100, K290 family 100, K300 family 47). Re-importing the template therefore
        /// links each child to its parent. Dated fields use the first day of ano.
        /// </summary>
        public void AdicionarExemplosAoExportador(ExportadorParaExcel exportador, int ano)
        {
            ExportarK200ComExemplo(exportador, ano);
            ExportarK210ComExemplo(exportador, ano);
            ExportarK215ComExemplo(exportador);
            ExportarK220ComExemplo(exportador, ano);
            ExportarK230ComExemplo(exportador, ano);
            ExportarK235ComExemplo(exportador);
            ExportarK250ComExemplo(exportador, ano);
            ExportarK255ComExemplo(exportador, ano);
            ExportarK260ComExemplo(exportador, ano);
            ExportarK265ComExemplo(exportador);
            ExportarK270ComExemplo(exportador, ano);
            ExportarK275ComExemplo(exportador);
            ExportarK280ComExemplo(exportador, ano);
            ExportarK290EFilhosComExemplos(exportador, ano);
            ExportarK300EFilhosComExemplos(exportador, ano);
        }
        /// <summary>
        /// K200 sample. On import its participant code is looked up in the partner dictionary, and
        /// an unknown code gives an empty description.
        /// </summary>
        private static void ExportarK200ComExemplo(ExportadorParaExcel exportador, int ano)
        {
            BlocoKEstoqueEscriturado estoqueLinha = new BlocoKEstoqueEscriturado
            {
                DataEstoqueFinal = new DateTime(ano, 1, 1),
                CodigoItem = "EXMP001",
                QuantidadeEstoque = 1000.99m,
                IndicadorEstoque = 1,
                CodigoParticipante = "F000001",
            };
            // The columns come from the entity's ObterColunasParaExcel, and the last argument
            // names the sheet.
            exportador.Adicionar<BlocoKEstoqueEscriturado>(new List<BlocoKEstoqueEscriturado> { estoqueLinha }, BlocoKEstoqueEscriturado.ObterColunasParaExcel(), "K200");
        }
        /// <summary>
        /// K210 sample; Id 90 is the link key repeated in the K215 sample.
        /// </summary>
        private static void ExportarK210ComExemplo(ExportadorParaExcel exportador, int ano)
        {
            BlocoKDesmontagemMercadoriaOrigem blocoKDesmontagemMercadoriaOrigemLinha = new BlocoKDesmontagemMercadoriaOrigem
            {
                Id = 90,
                InicioDaOrdemDeServico = new DateTime(ano, 1, 1),
                ConclusaoDaOrdemDeServico = new DateTime(ano, 1, 1),
                CodIndentOrdemDeServico = "ISR0001",
                CodItemOrigem = "EXMP001",
                QuantidadeItem = 1000m,
            };
            exportador.Adicionar<BlocoKDesmontagemMercadoriaOrigem>(new List<BlocoKDesmontagemMercadoriaOrigem> { blocoKDesmontagemMercadoriaOrigemLinha }, BlocoKDesmontagemMercadoriaOrigem.ObterColunasParaExcel(), "K210");
        }
        /// <summary>
        /// K215 sample; IdDesmontagemOrigem 90 ties it to the K210 sample.
        /// </summary>
        private static void ExportarK215ComExemplo(ExportadorParaExcel exportador)
        {
            BlocoKDesmontagemMercadoriaDestino blocoKDesmontagemMercadoriaDestinoLinha = new BlocoKDesmontagemMercadoriaDestino
            {
                IdDesmontagemOrigem = 90,
                CodItemDestino = "EXMP001",
                QtdDestino = 744m,
            };
            exportador.Adicionar<BlocoKDesmontagemMercadoriaDestino>(new List<BlocoKDesmontagemMercadoriaDestino> { blocoKDesmontagemMercadoriaDestinoLinha }, BlocoKDesmontagemMercadoriaDestino.ObterColunasParaExcel(), "K215");
        }
        /// <summary>
        /// K220 sample with no Id and no child; origin and destination codes differ.
        /// </summary>
        private static void ExportarK220ComExemplo(ExportadorParaExcel exportador, int ano)
        {
            BlocoKOutrasMovimentacoes blocoKOutrasMovimentacoesLinha = new BlocoKOutrasMovimentacoes
            {
                DataMovimentacao = new DateTime(ano, 1, 1),
                CodigoItemOrigem = "ITM0001",
                CodigoItemDestino = "ITM000001",
                QuantidadeMovimentada = 100m,
                QtdMovimentadaItemDestino = 100m,
            };
            exportador.Adicionar<BlocoKOutrasMovimentacoes>(new List<BlocoKOutrasMovimentacoes> { blocoKOutrasMovimentacoesLinha }, BlocoKOutrasMovimentacoes.ObterColunasParaExcel(), "K220");
        }
        /// <summary>
        /// K230 sample; its Id 50 is referenced by the K235 sample through BlocoKItensProduzidosId.
        /// </summary>
        private static void ExportarK230ComExemplo(ExportadorParaExcel exportador, int ano)
        {
            BlocoKItensProduzidos blocoKItensProduzidosLinha = new BlocoKItensProduzidos
            {
                Id = 50,
                DataInicioOrdemProducao = new DateTime(ano, 1, 1),
                DataFimOrdemProducao = new DateTime(ano, 1, 1),
                CodigoOrdemProducao = "CODOP00001",
                CodigoItem = "ITM0001",
                QuantidadeProducaoAcabada = 874m,
            };
            exportador.Adicionar<BlocoKItensProduzidos>(new List<BlocoKItensProduzidos> { blocoKItensProduzidosLinha }, BlocoKItensProduzidos.ObterColunasParaExcel(), "K230");
        }
        /// <summary>
        /// K235 sample, linked to the K230 sample by BlocoKItensProduzidosId 50.
        /// </summary>
        private static void ExportarK235ComExemplo(ExportadorParaExcel exportador)
        {
            BlocoKInsumosConsumidos blocoKInsumosConsumidosLinha = new BlocoKInsumosConsumidos
            {
                BlocoKItensProduzidosId = 50,
                CodigoItem = "ITM0001",
                QuantidadeConsumida = 451m,
                CodigoInsumoSubstituido = "EXMP001",
            };
            exportador.Adicionar<BlocoKInsumosConsumidos>(new List<BlocoKInsumosConsumidos> { blocoKInsumosConsumidosLinha }, BlocoKInsumosConsumidos.ObterColunasParaExcel(), "K235");
        }
        /// <summary>
        /// K250 sample; Id 33 links the K255 sample, and NumeroOP is text, as in the importer.
        /// </summary>
        private static void ExportarK250ComExemplo(ExportadorParaExcel exportador, int ano)
        {
            BlocoKIndTerItensProduzidos blocoKIndTerItensProduzidosLinha = new BlocoKIndTerItensProduzidos
            {
                Id = 33,
                DataProducao = new DateTime(ano, 1, 1),
                CodigoItem = "ITM0001",
                QuantidadeProduzida = 874m,
                NumeroOP = "1",
            };
            exportador.Adicionar<BlocoKIndTerItensProduzidos>(new List<BlocoKIndTerItensProduzidos> { blocoKIndTerItensProduzidosLinha }, BlocoKIndTerItensProduzidos.ObterColunasParaExcel(), "K250");
        }
        /// <summary>
        /// K255 sample, a child of the K250 sample through BlocoKIndTerItensProduzidos 33, with the
        /// same NumeroOP.
        /// </summary>
        private static void ExportarK255ComExemplo(ExportadorParaExcel exportador, int ano)
        {
            BlocoKIndTerInsumosConsumidos blocoKIndTerInsumosConsumidosLinha = new BlocoKIndTerInsumosConsumidos
            {
                BlocoKIndTerItensProduzidos = 33,
                DataConsumo = new DateTime(ano, 1, 1),
                CodigoItem = "ITM0001",
                QuantidadeConsumo = 114m,
                CodigoInsumoSubstituido = "EXMP001",
                NumeroOP = "1",
            };
            exportador.Adicionar<BlocoKIndTerInsumosConsumidos>(new List<BlocoKIndTerInsumosConsumidos> { blocoKIndTerInsumosConsumidosLinha }, BlocoKIndTerInsumosConsumidos.ObterColunasParaExcel(), "K255");
        }
        /// <summary>
        /// K260 sample; Id 44 links the K265 sample.
        /// </summary>
        private static void ExportarK260ComExemplo(ExportadorParaExcel exportador, int ano)
        {
            BlocoKReprocessamentoReparoDeProdutoInsumo blocoKReprocessamentoReparoDeProdutoInsumoLinha = new BlocoKReprocessamentoReparoDeProdutoInsumo
            {
                Id = 44,
                CodIndOrdem = "COD0001",
                CodItem = "ITM0001",
                DataSaida = new DateTime(ano, 1, 1),
                QtdSaida = 100m,
                DataRetorno = new DateTime(ano, 1, 1),
                QtdRetorno = 100m,
            };
            exportador.Adicionar<BlocoKReprocessamentoReparoDeProdutoInsumo>(new List<BlocoKReprocessamentoReparoDeProdutoInsumo> { blocoKReprocessamentoReparoDeProdutoInsumoLinha }, BlocoKReprocessamentoReparoDeProdutoInsumo.ObterColunasParaExcel(), "K260");
        }
        /// <summary>
        /// K265 sample, a child of the K260 sample through ReprocessamentoProdutoInsumoId 44.
        /// </summary>
        private static void ExportarK265ComExemplo(ExportadorParaExcel exportador)
        {
            BlocoKReprocessamentoMercadoriaConsumida blocoKReprocessamentoMercadoriaConsumidaLinha = new BlocoKReprocessamentoMercadoriaConsumida
            {
                ReprocessamentoProdutoInsumoId = 44,
                CodItem = "ITM0001",
                QtdConsumida = 55m,
                QtdRetornada = 60m,
            };
            exportador.Adicionar<BlocoKReprocessamentoMercadoriaConsumida>(new List<BlocoKReprocessamentoMercadoriaConsumida> { blocoKReprocessamentoMercadoriaConsumidaLinha }, BlocoKReprocessamentoMercadoriaConsumida.ObterColunasParaExcel(), "K265");
        }
        /// <summary>
        /// K270 sample. Id 100 links the K275 sample, and both apuration bounds are set because the
        /// K270 reader parses both.
        /// </summary>
        private static void ExportarK270ComExemplo(ExportadorParaExcel exportador, int ano)
        {
            BlocoKCorrecaoDeApontamentoK270 blocoKCorrecaoDeApontamentoK270Linha = new BlocoKCorrecaoDeApontamentoK270
            {
                Id = 100,
                DataInicialApuracao = new DateTime(ano, 1, 1),
                DocBase = 4417,
                DataFinalApuracao = new DateTime(ano, 1, 1),
                CodOrdemProducao = "COD0001",
                CodItem = "ITM0001",
                QtdCorrecaoPositiva = 88m,
                QtdCorrecaoNegativa = 60m,
                OrigemCorrecaoId = 7,
            };
            exportador.Adicionar<BlocoKCorrecaoDeApontamentoK270>(new List<BlocoKCorrecaoDeApontamentoK270> { blocoKCorrecaoDeApontamentoK270Linha }, BlocoKCorrecaoDeApontamentoK270.ObterColunasParaExcel(), "K270");
        }
        /// <summary>
        /// K275 sample, a child of the K270 sample through CorrecaoK270Id 100.
        /// </summary>
        private static void ExportarK275ComExemplo(ExportadorParaExcel exportador)
        {
            BlocoKCorrecaoDeApontamentoK275 blocoKCorrecaoDeApontamentoK275Linha = new BlocoKCorrecaoDeApontamentoK275
            {
                CorrecaoK270Id = 100,
                CodItem = "ITM0001",
                DocBase = 7458,
                QtdCorrecaoPositiva = 100m,
                QtdCorrecaoNegativa = 99m,
                CodInsumoSubstituido = "COD0001",
            };
            exportador.Adicionar<BlocoKCorrecaoDeApontamentoK275>(new List<BlocoKCorrecaoDeApontamentoK275> { blocoKCorrecaoDeApontamentoK275Linha }, BlocoKCorrecaoDeApontamentoK275.ObterColunasParaExcel(), "K275");
        }
        /// <summary>
        /// K280 sample with both correction quantities and a participant code for the partner
        /// lookup.
        /// </summary>
        private static void ExportarK280ComExemplo(ExportadorParaExcel exportador, int ano)
        {
            BlocoKCorrecaoDeApontamentoEstoqueEscriturado blocoKCorrecaoDeApontamentoEstoqueEscriturado = new BlocoKCorrecaoDeApontamentoEstoqueEscriturado
            {
                DataEstoqueFinal = new DateTime(ano, 1, 1),
                CodItem = "ITM0001",
                QtdCorrecaoNegativa = 100m,
                QtdCorrecaoPositiva = 88m,
                IndTipoEstoqueId = 1,
                CodParticipante = "F000001",
            };
            exportador.Adicionar<BlocoKCorrecaoDeApontamentoEstoqueEscriturado>(new List<BlocoKCorrecaoDeApontamentoEstoqueEscriturado> { blocoKCorrecaoDeApontamentoEstoqueEscriturado }, BlocoKCorrecaoDeApontamentoEstoqueEscriturado.ObterColunasParaExcel(), "K280");
        }
        /// <summary>
        /// Writes K290 and its two children, all linked by Id 100. K270 uses the same number, but
        /// linking happens per sheet case, so the two never cross.
        /// </summary>
        private static void ExportarK290EFilhosComExemplos(ExportadorParaExcel exportador, int ano)
        {
            BlocoK290ProdConjOrdemDeProducao blocoK290ProdConjOrdemDeProducao = new BlocoK290ProdConjOrdemDeProducao
            {
                Id = 100,
                DataInicioOp = new DateTime(ano, 1, 1),
                DataFimOp = new DateTime(ano, 1, 1),
                CodigoIndOp = "COD0001",
            };
            exportador.Adicionar<BlocoK290ProdConjOrdemDeProducao>(new List<BlocoK290ProdConjOrdemDeProducao> { blocoK290ProdConjOrdemDeProducao }, BlocoK290ProdConjOrdemDeProducao.ObterColunasParaExcel(), "K290");

            BlocoK291ProdConjItensProduzidos blocoK291ProdConjItensProduzidosLinha = new BlocoK291ProdConjItensProduzidos
            {
                BlocoK290Id = 100,
                ItemCode = "ITM0001",
                Quantidade = 100.99m,
            };
            exportador.Adicionar<BlocoK291ProdConjItensProduzidos>(new List<BlocoK291ProdConjItensProduzidos> { blocoK291ProdConjItensProduzidosLinha }, BlocoK291ProdConjItensProduzidos.ObterColunasParaExcel(), "K291");

            BlocoK292ProdConjIsnumosConsumidos blocoK292ProdConjIsnumosConsumidosLinha = new BlocoK292ProdConjIsnumosConsumidos
            {
                BlocoK290Id = 100,
                ItemCode = "ITM0001",
                Quantidade = 121m,
            };
            exportador.Adicionar<BlocoK292ProdConjIsnumosConsumidos>(new List<BlocoK292ProdConjIsnumosConsumidos> { blocoK292ProdConjIsnumosConsumidosLinha }, BlocoK292ProdConjIsnumosConsumidos.ObterColunasParaExcel(), "K292");
        }
        /// <summary>
        /// Writes K300 and its children K301 and K302, linked by Id 47.
        /// </summary>
        private static void ExportarK300EFilhosComExemplos(ExportadorParaExcel exportador, int ano)
        {
            BlocoK300ProducaoConjuntaPorTerceiros blocoK300ProducaoConjuntaPorTerceiros = new BlocoK300ProducaoConjuntaPorTerceiros
            {
                Id = 47,
                DataProducao = new DateTime(ano, 1, 1),
            };
            exportador.Adicionar<BlocoK300ProducaoConjuntaPorTerceiros>(new List<BlocoK300ProducaoConjuntaPorTerceiros> { blocoK300ProducaoConjuntaPorTerceiros }, BlocoK300ProducaoConjuntaPorTerceiros.ObterColunasParaExcel(), "K300");

            BlocoK301ItemProduzido blocoK301ItemProduzido = new BlocoK301ItemProduzido
            {
                BlocoK300Id = 47,
                ItemCode = "ITM0001",
                Quantidade = 100,
            };
            exportador.Adicionar<BlocoK301ItemProduzido>(new List<BlocoK301ItemProduzido> { blocoK301ItemProduzido }, BlocoK301ItemProduzido.ObterColunasParaExcel(), "K301");

            BlocoK302InsumoConsumido blocoK302InsumoConsumido = new BlocoK302InsumoConsumido
            {
                BlocoK300Id = 47,
                ItemCode = "ITM0001",
                Quantidade = 100,
            };
            exportador.Adicionar<BlocoK302InsumoConsumido>(new List<BlocoK302InsumoConsumido> { blocoK302InsumoConsumido }, BlocoK302InsumoConsumido.ObterColunasParaExcel(), "K302");
        }

        /// <summary>
        /// Custom K250/K255 path. It loads stored K250 rows in the period's date range and drops
        /// those without an item code. It then loads stored K255 rows whose order number and
        /// consumption date both appear among those parents. Each parent keeps only consumptions
        /// with its own order and exact date, grouped by order, code, name and date with summed
        /// quantity. With no parents it returns an empty list without querying K255.
        /// </summary>
        private List<BlocoKIndTerItensProduzidos> GetIndTerItensProduzidosProcedureCustomizada(MovimentoProducaoRepositorioNovo movimento)
        {
            var result = new List<BlocoKIndTerItensProduzidos>();
            var movimentoAgrupados = ObterMovimentoCustomizadoDeTerceiros(movimento)
                .Where(v => !string.IsNullOrWhiteSpace(v.CodigoItem))
                .ToList();
            if (!movimentoAgrupados.Any())
            {
                return result;
            }

            // The two In filters pair any order with any date. Example: parents (OP 1, day A) and
            // (OP 2, day B) give the lists {1, 2} and {A, B}, so the query can return OP 1 on day
            // B; the per-parent filter below drops it.
            var ordemProducaoList = movimentoAgrupados.Select(o => o.NumeroOP).Distinct().ToList();
            var dateProducaoList = movimentoAgrupados.Select(o => o.DataProducao).Distinct().ToList();

            BlocoKIndTerInsumosConsumidos insumosConsumidosList = DBTaxOne.CreateObject<BlocoKIndTerInsumosConsumidos>();
            TableQuery queryInsumosConsumidos = new TableQuery(insumosConsumidosList);

            queryInsumosConsumidos.Where.Add(new QueryParam(insumosConsumidosList.Collumns[BlocoKIndTerInsumosConsumidos.FieldsName.NumeroOP], eCondition.In, ordemProducaoList));
            queryInsumosConsumidos.Where.Add(new QueryParam(insumosConsumidosList.Collumns[BlocoKIndTerInsumosConsumidos.FieldsName.DataConsumo], eCondition.In, dateProducaoList));

            var insumosData = insumosConsumidosList.FillCollection(queryInsumosConsumidos).ToList();

            foreach (var ordemProducao in movimentoAgrupados)
            {
                // Each loaded row is switched to eState.New before being attached to the period.
                ordemProducao.StateRecord = eState.New;
                // Grouping collapses repeated K255 lines of the same input. The substitute code is
                // the greatest in the group, and DBName is copied from the parent.
                var insumosConsumidos = insumosData.Where(c => c.NumeroOP == ordemProducao.NumeroOP
                     && c.DataConsumo == ordemProducao.DataProducao)
                 .GroupBy(g => new { g.NumeroOP, g.CodigoItem, g.NomeItem, g.DataConsumo }).Select(s => new BlocoKIndTerInsumosConsumidos
                 {
                     DataConsumo = s.Key.DataConsumo,
                     CodigoItem = s.Key.CodigoItem,
                     NomeItem = s.Key.NomeItem,
                     QuantidadeConsumo = s.Sum(x => x.QuantidadeConsumo),
                     CodigoInsumoSubstituido = s.Max(x => x.CodigoInsumoSubstituido),
                     ItemCodeProduzido = ordemProducao.CodigoItem,
                     NumeroOP = ordemProducao.NumeroOP,
                     StateRecord = eState.New,
                     DBName = ordemProducao.DBName
                 }).ToList();

                // A loaded entity may arrive without a child list, so one is created before
                // adding.
                if (ordemProducao.InsumosConsumidos == null)
                {
                    ordemProducao.InsumosConsumidos = new List<BlocoKIndTerInsumosConsumidos>();
                }

                ordemProducao.InsumosConsumidos.AddRange(insumosConsumidos);
                result.Add(ordemProducao);
            }

            return result;
        }
        
        /// <summary>
        /// Reads stored K250 rows whose DataProducao lies inside the current period, both bounds
        /// inclusive. The two dates are the only filters. The period comes from the _blocoKPeriodo
        /// field, so Import must have set it before this runs.
        /// </summary>
        private List<BlocoKIndTerItensProduzidos> ObterMovimentoCustomizadoDeTerceiros(MovimentoProducaoRepositorioNovo movimento)
        {
            BlocoKIndTerItensProduzidos lista = DBTaxOne.CreateObject<BlocoKIndTerItensProduzidos>();
            TableQuery query = new TableQuery(lista);
            query.Where.Add(new QueryParam(lista.Collumns[BlocoKIndTerItensProduzidos.FieldsName.DataProducao], eCondition.GreaterOrEquals, _blocoKPeriodo.DataInicio));
            query.Where.Add(new QueryParam(lista.Collumns[BlocoKIndTerItensProduzidos.FieldsName.DataProducao], eCondition.LessOrEquals, _blocoKPeriodo.DataFim));
            
            return lista.FillCollection(query).ToList();
        }
    }
}
