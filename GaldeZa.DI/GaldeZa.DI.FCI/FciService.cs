/*
 * Computes the values of an FCI file item. It reads invoice, credit-note and purchase-invoice
 * lines from the SAP Business One database, using SQL built by FciQueryService, and turns each row
 * into an ArquivoFciItemHistorico. From those it derives the interstate sale value, the imported
 * parcel, the import-content percentage and a product-source code. For an item with a structure,
 * it expands the tree recursively into leaf components with cumulative quantities. The tree comes
 * from CalroTro routings, the TX_VW views or the standard SAP tree. Each component is costed and
 * written as a MemoriaCalculoFCI row. Nearly every intermediate value lives on the shared
 * ParametrosFCIService, so AtualizaValoresFciDoItem runs its steps in a fixed order, and
 * ZeraValoresTemporariosDoItem clears that state.
 */
using FileHelpers;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Administrations;
using Obberel.DI.B1.ChartOfAccounts;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Itens;
using Obberel.DI.B1.ProductTrees;
using Obberel.DI.B1.Warehouses;
using Obberel.DI.SqlDialects;
using Obberel.Framework;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;
using GaldeZa.DI.BaseConhecimentoFrete;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Enumeradores;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Sped;
using GaldeZa.Dominio.CalroTro;
using GaldeZa.Dominio.Interface.CalroTro;
using GaldeZa.Dominio.Interface.Sbo;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.Produtos;
using GaldeZa.Ecf.UI;
using Log = Obberel.DI.Log;
using Item = Obberel.DI.B1.Itens.Item;

namespace GaldeZa.DI.FCI
{
    /// <summary>
    /// Apart from the entity, the query builder and the two repositories fixed at construction, the
    /// class keeps no per-item state; every computed value is written to the ParametrosFCIService
    /// or ArquivoFciItem passed in.
    /// </summary>
    public class FciService
    {
        /// <summary>
        /// Product-type filter passed to ITodosOsProdutosDeEstruturaDoSap.ObterPor by
        /// BuscarProdutosDoTipoItem when extra structure lines are loaded.
        /// </summary>
        private const int _tipoProdutoItem = 4;

        /// <summary>
        /// Unit quantity with three uses: the starting production quantity of the tree expansion,
        /// the threshold above which purchase totals are divided per unit, and the sold quantity
        /// assumed in price-list mode when net sales are zero or less.
        /// </summary>
        private const decimal QUANTIDADE_UM = 1M;

        /// <summary>
        /// Source of CalroTro structures, looked up by routing code in
        /// ObterItemEstruturaCalroTroPorCodigoRoteiro.
        /// </summary>
        private readonly ITodasAsEstruturasDeItens _todasAsEstruturasDeItens;
        /// <summary>
        /// Read once from the entity in the constructor. When true, every structure lookup (top
        /// level and recursive) goes through CalroTro routings instead of the custom views or the
        /// standard SAP tree.
        /// </summary>
        private readonly bool _usarCalroTroNaFCI;
        private readonly bool _isHana;
        /// <summary>
        /// Its CompanyDb selects the database for Item, ItemPrice, Warehouse, Administration,
        /// BusinessPlace and ItemWareHouse lookups, and its BusinessPlaceId selects the branch in
        /// ObterFilial.
        /// </summary>
        private Entidade _entidade;
        /// <summary>
        /// Builds the SQL text for the history and last-movement queries, for the same entity id as
        /// this service.
        /// </summary>
        private FciQueryService _queryService;
        /// <summary>
        /// Supplies the extra tree lines of the configured product type that are appended to
        /// standard SAP trees.
        /// </summary>
        private readonly ITodosOsProdutosDeEstruturaDoSap _todosOsProdutosDeEstruturaDoSap;

        /// <summary>
        /// Either repository may be passed in; a null argument is replaced by container resolution
        /// through Resolve. The entity is loaded by key before its flag and the query service are
        /// set up, because both read from it.
        /// </summary>
        public FciService(int idEntidade, ITodasAsEstruturasDeItens todasAsEstruturasDeItens = null, ITodosOsProdutosDeEstruturaDoSap todosOsProdutosDeEstruturaDoSap = null)
        {
            _todasAsEstruturasDeItens = todasAsEstruturasDeItens ?? this.Resolve<ITodasAsEstruturasDeItens>();
            _todosOsProdutosDeEstruturaDoSap = todosOsProdutosDeEstruturaDoSap ?? this.Resolve<ITodosOsProdutosDeEstruturaDoSap>();
            _entidade = DBGaldeZa.GetByKey<Entidade>(idEntidade);
            _usarCalroTroNaFCI = _entidade.UsarCalroTroNaFCI;
            _queryService = new FciQueryService(idEntidade);
        }

        /// <summary>
        /// Leaves _entidade, _queryService and both repositories null. Only members that touch none
        /// of them can work on such an instance, such as the configuration, history-removal,
        /// return-file and last-FCI methods.
        /// </summary>
        public FciService() { }

        #region METODOS PUBLICOS

        /// <summary>
        /// Atualuza os valores presente no FCI do Item
        /// </summary>
        /// <param name="parametro"></param>
        public void AtualizaValoresFciDoItem(ParametrosFCIService parametro, ArquivoFciItem arquivoFciItem)
        {
            // Configuration lines are loaded when either the sale or the entry CFOP list is empty,
            // so they are present before any history query below is built.
            if (parametro.ConfiguracaoFCI.ConfiguracaoFCICfopVendaLista.IsEmpty() || parametro.ConfiguracaoFCI.ConfiguracaoFCICfopEntradaLista.IsEmpty())
                parametro.ConfiguracaoFCI.LoadLines();

            // The item's old history rows are flagged for deletion and removed first, so a
            // recalculation starts from an empty history instead of adding to the rows of an
            // earlier run.
            RemoveHistoricosDoItem(arquivoFciItem);

            // Invoices go through the fallback search of ObterHistoricoDeSaidasDoItem, which also
            // sets the item's consulted sale window. Credit notes are read once with all CFOPs.
            var _historicoSaida13 = ObterHistoricoDeSaidasDoItem(parametro, eDocumentObjectType.dot_Invoice);
            var _historicoSaida14 = ObterHistoricoDoItemPorTipoDocumento(parametro, eDocumentObjectType.dot_CreditNotes);
            // Both lists must be in the item's history before the parcel calculation, because
            // ObterQuantidadeVendidaDoItem reads invoice and credit-note quantities from that
            // history.
            AdicionaHistoricoCasoNaoExista(arquivoFciItem, _historicoSaida13);
            AdicionaHistoricoCasoNaoExista(arquivoFciItem, _historicoSaida14);

            // The sale value is rounded to two places before it is used as the divisor in
            // DefinirFonteEConteudoDeImportacao. For example, 1234.567 becomes 1234.57.
            arquivoFciItem.ValorSaidaInterestadual = ObtemValorDeVendaPeloHistorico(parametro, _historicoSaida13, _historicoSaida14);
            arquivoFciItem.ValorSaidaInterestadual = Math.Round(arquivoFciItem.ValorSaidaInterestadual, 2);

            // Depends on the history added above and on DataFinalConsultadaDeVenda. The last
            // purchase of the item or component is searched up to that date.
            arquivoFciItem.ValorParcelaImportada = ObterValorParcelaImportadaItem(parametro);
            arquivoFciItem.ValorParcelaImportada = Math.Round(arquivoFciItem.ValorParcelaImportada, 2);

            // Runs after ObtemValorDeVendaPeloHistorico. If an invoice line with a CFOP starting
            // with "6" exists, or one starting with "5" while internal sales are enabled, the
            // origin set here replaces the ListaPreco origin that method may have set.
            DefineOrigemCalculoDeVendas(parametro, _historicoSaida13);

            // Needs both rounded values set above, so it must stay the last step.
            DefinirFonteEConteudoDeImportacao(parametro);
        }

        /// <summary>
        /// Resets the per-item state on the shared parameters. Consulted dates go back to
        /// DateTime.MinValue, and the purchase-history readers then return nothing for purchase
        /// invoices until a window is set again. Accumulators go to zero, tree references to null,
        /// and the collections are emptied. TotalSaida, CustoDoItem, ItemCode and PercentualFonte
        /// are not touched here.
        /// </summary>
        public void ZeraValoresTemporariosDoItem(ParametrosFCIService parametro)
        {
            // A MinValue sale start also makes DefineOrigemCalculoDeVendas fall back to
            // DataInicial unless the window is set again.
            parametro.ArquivoFciItem.DataInicialConsultadaDeVenda = DateTime.MinValue;
            parametro.ArquivoFciItem.DataFinalConsultadaDeVenda = DateTime.MinValue;

            parametro.ArquivoFciItem.DataInicialConsultadaDeCompra = DateTime.MinValue;
            parametro.ArquivoFciItem.DataFinalConsultadaDeCompra = DateTime.MinValue;

            parametro.QuantidadeVendidaDoItem = 0;
            parametro.ValorImportacao = 0;
            parametro.ValorMedioSaidas = 0;
            parametro.QuantidadeAquisicao = 0;
            parametro.QuantidadeComponentesProducao = 0;
            parametro.PrecoMedio = 0;
            parametro.ValorMedioEntrada = 0;
            parametro.ValorPardelaUsandoMedia = 0;
            parametro.ValorParcelaImportada = 0;

            parametro.ItemPai = null;
            parametro.ItemFilho = null;
            parametro.EstruturaDoItem = null;
            // ItensSubEstruturas must be empty before the next structured item.
            // BuscarItensSubEstruturas adds into it with Dictionary.Add, which throws on an equal
            // key.
            parametro.ItensEstruturados.Clear();

            parametro.EstruturaItensEstrangeiros.Clear();
            parametro.ItensSubEstruturas.Clear();
            // The default pair has a null Key and a zero Value.
            parametro.ItemSubEstrutura = new KeyValuePair<ProductTreeLine, decimal>();

            // Replaced with a new dictionary rather than cleared; it maps component codes to
            // CalroTro routing codes and is filled during the expansion.
            parametro.ItemECodigoRoteiro = new Dictionary<string, string>();
        }
        #endregion

        /// <summary>
        /// Appends a whole list unless it seems already present. The fingerprint is taken from the
        /// rows with the highest DocEntry: the maxima of item code, ObjType and ValorConsiderado
        /// among them. The list is skipped only if one existing row matches all four. For example,
        /// rows of DocEntry 10 and 12, with values 50 and 80 for DocEntry 12, give (12, code, type,
        /// 80).
        /// </summary>
        private void AdicionaHistoricoCasoNaoExista(ArquivoFciItem arquivoFciItem, List<ArquivoFciItemHistorico> novaListaHistorico)
        {
            // An empty list returns early; Max on an empty sequence would throw
            // InvalidOperationException.
            if (novaListaHistorico.IsEmpty()) return;

            var docEntry = novaListaHistorico.Max(v => v.DocEntry);
            // The three maxima are taken separately, so they may come from different rows of that
            // same document.
            var itemCode = novaListaHistorico.Where(v => v.DocEntry == docEntry).Max(v => v.CodigoMercadoria);
            var objType = novaListaHistorico.Where(v => v.DocEntry == docEntry).Max(v => v.ObjType);
            var valorConsiderado = novaListaHistorico.Where(v => v.DocEntry == docEntry).Max(v => v.ValorConsiderado);

            // The check is all or nothing: rows repeated inside the new list, or lists that
            // overlap only in part, are appended in full.
            if (!arquivoFciItem.Historicos.Any(v => v.DocEntry == docEntry && v.CodigoMercadoria == itemCode && v.ObjType == objType && v.ValorConsiderado == valorConsiderado))
                arquivoFciItem.Historicos.AddRange(novaListaHistorico);
        }

        /// <summary>
        /// Sets OrigemCalculo from the invoice CFOPs and PeriodoSaida from the sale window. A CFOP
        /// starting with "6" gives Interestadual. Otherwise, with internal sales enabled, a CFOP
        /// starting with "5" gives Estadual. In every other case OrigemCalculo keeps its earlier
        /// value.
        /// </summary>
        private static void DefineOrigemCalculoDeVendas(ParametrosFCIService parametro, List<ArquivoFciItemHistorico> vendasItem)
        {
            if (vendasItem.Any(v => v.CFOP.StartsWith("6")))
            {
                parametro.ArquivoFciItem.OrigemCalculo = (int)eOrigemCalculoFCI.Interestadual;
            }
            else
            {
                if (parametro.ConfiguracaoFCI.ConsiderarVendasInternas)
                {
                    if (vendasItem.Any(v => v.CFOP.StartsWith("5")))
                        parametro.ArquivoFciItem.OrigemCalculo = (int)eOrigemCalculoFCI.Estadual;
                }
            }

            // Only dates are compared. If the last-month fallback moved the window, the period is
            // the month of that window as MM/yyyy; otherwise it is the month of the requested
            // start date.
            if (parametro.ArquivoFciItem.DataInicialConsultadaDeVenda.Date != parametro.DataInicial.Date)
            {
                parametro.ArquivoFciItem.PeriodoSaida = parametro.ArquivoFciItem.DataInicialConsultadaDeVenda.ToString("MM/yyyy");
            }
            else
            {
                parametro.ArquivoFciItem.PeriodoSaida = parametro.DataInicial.ToString("MM/yyyy");
            }
        }

        /// <summary>
        /// Has three modes. With ConsiderarListaPreco and invoice total exactly zero, it returns
        /// the price-list price. In unit mode, it returns the net value divided by the net
        /// quantity. Otherwise it returns the net value, floored at zero. TotalSaida is assigned
        /// only in the last mode; in the other two it keeps whatever value it already had.
        /// </summary>
        private decimal ObtemValorDeVendaPeloHistorico(ParametrosFCIService parametros, List<ArquivoFciItemHistorico> vendasItem, List<ArquivoFciItemHistorico> devolucoesItem)
        {
            var totalVendas = vendasItem.Sum(v => v.ValorConsiderado);
            var totalDevolucoes = devolucoesItem.Sum(v => v.ValorConsiderado);

            // Only an exact zero switches to the price list. Credit notes are not considered here,
            // and the origin is set to ListaPreco before returning.
            if (parametros.ConfiguracaoFCI.ConsiderarListaPreco && totalVendas == decimal.Zero)
            {
                var valorVendaListaPreco = ObterValorVendasAPatirDaListaDePreco(parametros);
                parametros.ArquivoFciItem.OrigemCalculo = (int)eOrigemCalculoFCI.ListaPreco;
                return valorVendaListaPreco;
            }

            if (parametros.ConfiguracaoFCI.ConsiderarValoresUnitarios)
            {
                var quantidadeVendida = vendasItem.Sum(v => v.Quantidade);
                var quantidadeDevolvida = devolucoesItem.Sum(v => v.Quantidade);

                // Example: invoices of 1000 for 10 units and credit notes of 100 for 1 unit give
                // VPAC 900 and QPAC 9, so 100.00 is returned.
                var VPAC = totalVendas - totalDevolucoes;
                var QPAC = quantidadeVendida - quantidadeDevolvida;

                // A zero on either side returns zero; this avoids a DivideByZeroException when the
                // net quantity is zero.
                if (VPAC == decimal.Zero || QPAC == decimal.Zero) return decimal.Zero;

                return Math.Round(VPAC / QPAC, 2);
            }

            // TotalSaida is the same net value as the return below, never below zero.
            // ObterCustoItemEstrutura divides it by the component quantity to get
            // ValorMedioSaidas.
            parametros.TotalSaida = Math.Max(vendasItem.Sum(v => v.ValorConsiderado) - devolucoesItem.Sum(v => v.ValorConsiderado), decimal.Zero);

            if (totalVendas - totalDevolucoes >= decimal.Zero)
                return totalVendas - totalDevolucoes;

            return decimal.Zero;
        }

        /// <summary>
        /// Returns the latest sale or entry date of the item up to dataFinal, narrowed by the CFOP
        /// prefix for sales; entries pass the default 0.
        /// </summary>
        public DateTime ObterUltimaDataMovimentadaDoItem(ParametrosFCIService parametros, string codigoItem, IndicadorOperacaoEnum operacao, DateTime dataFinal, int prefixoCfop = 0)
        {
            var query = _queryService.GetQueryUltimaDataDeVendaOuEntradaFciItem(parametros, codigoItem, prefixoCfop, operacao, dataFinal);

            var ultimaDataVendaOuEntrada = DateTime.MinValue;

            // Any exception from the query leaves DateTime.MinValue. Each caller here tests the
            // result with > DateTime.MinValue and reads MinValue as no movement found.
            try
            {
                ultimaDataVendaOuEntrada = Connection.Instance.SqlExecuteScalar<DateTime>(query);
            }
            catch { }

            return ultimaDataVendaOuEntrada;
        }

        /// <summary>
        /// Searches invoice history in this order and returns the first non-empty result. First
        /// interstate CFOPs in the requested period, then internal ones if enabled. Then, if
        /// ConsiderarUltimoMesDeVendas is set, the month of the last interstate sale, then the
        /// month of the last internal sale. If all are empty, the last empty list is returned. The
        /// consulted window stays at the last window tried, even when that search found nothing.
        /// </summary>
        public List<ArquivoFciItemHistorico> ObterHistoricoDeSaidasDoItem(ParametrosFCIService parametro, eDocumentObjectType tipoDoc, string itemCodeFilho = "")
        {
            // The consulted sale window starts as the requested period; only the last-month
            // branches below move it.
            parametro.ArquivoFciItem.DataInicialConsultadaDeVenda = parametro.DataInicial;
            parametro.ArquivoFciItem.DataFinalConsultadaDeVenda = parametro.DataFinal;

            var query = _queryService.GetQueryHistoricoDoMovimentoDeVendaOuDevolucaoFciItem(parametro, tipoDoc, (int)eCfopVendasParaFci.Interestadual);

            var historicoDeVenda = PreencheListaDeHistoricoDoItemAPartirDaQuery(parametro, tipoDoc, query);

            if (historicoDeVenda.Any()) return historicoDeVenda;

            if (parametro.ConfiguracaoFCI.ConsiderarVendasInternas)
            {
                query = _queryService.GetQueryHistoricoDoMovimentoDeVendaOuDevolucaoFciItem(parametro, tipoDoc, (int)eCfopVendasParaFci.Estadual);
                historicoDeVenda = PreencheListaDeHistoricoDoItemAPartirDaQuery(parametro, tipoDoc, query);

                if (historicoDeVenda.Any()) return historicoDeVenda;
            }

            if (parametro.ConfiguracaoFCI.ConsiderarUltimoMesDeVendas)
            {
                // The last sale is searched up to DataFinal of the request, not up to the end of
                // the window already tried.
                var ultimaDataVenda = ObterUltimaDataMovimentadaDoItem(parametro, parametro.ArquivoFciItem.CodigoMercadoria, IndicadorOperacaoEnum.Saida, parametro.DataFinal, (int)eCfopVendasParaFci.Interestadual);

                if (ultimaDataVenda > DateTime.MinValue)
                {
                    // The window widens to the whole calendar month of the last sale, so every
                    // sale of that month is read, not only the one found.
                    parametro.ArquivoFciItem.DataInicialConsultadaDeVenda = ultimaDataVenda.FirstDayOfMonth();
                    parametro.ArquivoFciItem.DataFinalConsultadaDeVenda = ultimaDataVenda.LastDayOfMonth();

                    query = _queryService.GetQueryHistoricoDoMovimentoDeVendaOuDevolucaoFciItem(parametro, tipoDoc, (int)eCfopVendasParaFci.Interestadual);
                    historicoDeVenda = PreencheListaDeHistoricoDoItemAPartirDaQuery(parametro, tipoDoc, query);

                    if (historicoDeVenda.Any()) return historicoDeVenda;
                }

                // Reached even when the interstate last-month search found rows' dates but no
                // history lines, so the window may be moved a second time.
                if (parametro.ConfiguracaoFCI.ConsiderarVendasInternas)
                {
                    ultimaDataVenda = ObterUltimaDataMovimentadaDoItem(parametro, parametro.ArquivoFciItem.CodigoMercadoria, IndicadorOperacaoEnum.Saida, parametro.DataFinal, (int)eCfopVendasParaFci.Estadual);

                    if (ultimaDataVenda > DateTime.MinValue)
                    {
                        parametro.ArquivoFciItem.DataInicialConsultadaDeVenda = ultimaDataVenda.FirstDayOfMonth();
                        parametro.ArquivoFciItem.DataFinalConsultadaDeVenda = ultimaDataVenda.LastDayOfMonth();

                        query = _queryService.GetQueryHistoricoDoMovimentoDeVendaOuDevolucaoFciItem(parametro, tipoDoc, (int)eCfopVendasParaFci.Estadual);
                        historicoDeVenda = PreencheListaDeHistoricoDoItemAPartirDaQuery(parametro, tipoDoc, query);

                        if (historicoDeVenda.Any()) return historicoDeVenda;
                    }
                }
            }

            return historicoDeVenda;
        }

        /// <summary>
        /// Purchase invoices use the entry query, which receives the component code. Every other
        /// document type uses the sale and credit-note query with all CFOPs. A non-blank
        /// itemCodeFilho also tags each row with that component.
        /// </summary>
        public List<ArquivoFciItemHistorico> ObterHistoricoDoItemPorTipoDocumento(ParametrosFCIService parametro, eDocumentObjectType tipoDoc, string itemCodeFilho = "")
        {
            var query = tipoDoc == eDocumentObjectType.dot_PurchaseInvoice
                    ? _queryService.GetQueryHistoricoDoMovimentoDeEntradaFciItem(parametro, tipoDoc, itemCodeFilho)
                    : _queryService.GetQueryHistoricoDoMovimentoDeVendaOuDevolucaoFciItem(parametro, tipoDoc, (int)eCfopVendasParaFci.Todos);

            if (!string.IsNullOrWhiteSpace(itemCodeFilho))
                return PreencheListaDeHistoricoDoItemAPartirDaQuery(parametro, tipoDoc, query, itemCodeFilho);

            return PreencheListaDeHistoricoDoItemAPartirDaQuery(parametro, tipoDoc, query);
        }

        /// <summary>
        /// Maps each result row to a history record tagged with the component code. The query must
        /// return CFOPCode, DocEntry, Serial, DocDate, StockPrice, Quantity, WhsCode, Despesa,
        /// LineTotal and ValorIcms, and, for purchase invoices with the DI option, QuantidadeFCI
        /// and ValorAduaneiroFCI.
        /// </summary>
        private List<ArquivoFciItemHistorico> PreencheListaDeHistoricoDoItemAPartirDaQuery(ParametrosFCIService parametro, eDocumentObjectType tipoDoc, string query, string itemCodeFilho)
        {
            var retorno = new List<ArquivoFciItemHistorico>();

            // For purchase invoices, a MinValue start of the purchase window means no purchase
            // month was chosen, so no query runs and an empty list is returned. Callers set the
            // window from UltimaDataDeCompra first.
            if (tipoDoc == eDocumentObjectType.dot_PurchaseInvoice && parametro.ArquivoFciItem.DataInicialConsultadaDeCompra == DateTime.MinValue)
            {
                return retorno;
            }

            var table = Connection.Instance.SqlServerQuery(query);

            foreach (DataRow rows in table.Rows)
            {
                var hist = new ArquivoFciItemHistorico
                {
                    CodigoMercadoria = parametro.ArquivoFciItem.CodigoMercadoria,
                    DescricaoItem = parametro.ArquivoFciItem.DescricaoItem,
                    ItemFilho = itemCodeFilho,
                    CFOP = rows["CFOPCode"].ToString(),
                    ObjType = (int)tipoDoc,
                    DocEntry = rows["DocEntry"].To<int>(),
                    NumNF = rows["Serial"].To<int>(),
                    DataNF = rows["DocDate"].To<DateTime>(),
                    CustoUnitarioNF = rows["StockPrice"].To<decimal>(),
                    Quantidade = rows["Quantity"].To<decimal>(),
                    Deposito = rows["WhsCode"].ToString(),
                    ValorDespesa = rows["Despesa"].To<decimal>(),
                    ValorMercadoria = rows["LineTotal"].To<decimal>(),
                    ValorIcms = rows["ValorIcms"].To<decimal>()
                };

                // The DI quantity and customs value replace the line values only when both are
                // positive. For example, 0 and 500 leave the invoice line values as they are.
                if (tipoDoc == eDocumentObjectType.dot_PurchaseInvoice && parametro.ConfiguracaoFCI.ConsiderarQuantidadeDIValorAduaneiro)
                {
                    var quantidadeFCI = rows["QuantidadeFCI"].To<decimal>();
                    var valorAduaneiroFCI = rows["ValorAduaneiroFCI"].To<decimal>();

                    if (quantidadeFCI > 0.00M && valorAduaneiroFCI > 0.00M)
                    {
                        hist.Quantidade = quantidadeFCI;
                        hist.ValorMercadoria = valorAduaneiroFCI;
                        hist.ValorCustomizadoDI = true;
                    }
                }

                // Example: goods 1000, expense 50 and ValorIcms 180 give a considered value of
                // 870. Every sum of ValorConsiderado in this class uses this figure.
                hist.ValorConsiderado = hist.ValorMercadoria + hist.ValorDespesa - hist.ValorIcms;

                retorno.Add(hist);
            }

            return retorno;
        }

        /// <summary>
        /// Builds a structure from the TX_VW_OITT header and the TX_VW_ITT1 lines of the given
        /// parent. It returns null when no header row exists. TreeType is always set to Assembly
        /// whatever the view holds, and the header quantity is read from the column "Qauntity".
        /// </summary>
        public ProductTree RetornaProductTreeCustomizado(string codigoItemPai)
        {
            // Single quotes in the code are doubled so the value can sit inside the quoted literal
            // of both queries.
            var codigoItemPaiSql = codigoItemPai?.Replace("'", "''");

            string sql = $@"Select ""Code"", ""TreeType"", ""Qauntity"" 
                           From TX_VW_OITT 
                           Where ""Code"" = '{codigoItemPaiSql}'";

            ProductTree productTree;
            using (var resultado = Connection.Instance.SqlServerQuery(sql))
            {
                // Callers treat null as no structure. In ObterValorParcelaImportadaItem this means
                // the finished-item path; in the recursion it means a leaf component.
                if (resultado == null || resultado?.Rows?.Count < 1)
                    return null;

                productTree = new ProductTree
                {
                    Code = codigoItemPai,
                    TreeType = ItemTreeType.Assembly,
                    Quantity = resultado.Rows[0]["Qauntity"].To<decimal>()
                };
            }

            sql = $@"Select ""Father"", ""Code"", ""Quantity"", ""Warehouse"" 
                       From TX_VW_ITT1 
                       Where ""Father"" = '{codigoItemPaiSql}'";
            // A header with no line rows still returns a tree. In BuscarItensSubEstruturas such a
            // component is expanded into nothing, so it adds no leaf.
            using (var resultado = Connection.Instance.SqlServerQuery(sql))
            {
                foreach (DataRow linha in resultado.Rows)
                {
                    productTree.Lines.Add(new ProductTreeLine
                    {
                        Father = linha["Father"].ToString(),
                        Code = linha["Code"].ToString(),
                        Quantity = linha["Quantity"].To<decimal>(),
                        Warehouse = linha["Warehouse"].ToString()
                    });
                }
            }

            return productTree;
        }

        /// <summary>
        /// Same mapping and purchase-window rule as the overload above, without tagging a component
        /// code.
        /// </summary>
        private List<ArquivoFciItemHistorico> PreencheListaDeHistoricoDoItemAPartirDaQuery(ParametrosFCIService parametro, eDocumentObjectType tipoDoc, string query)
        {
            var retorno = new List<ArquivoFciItemHistorico>();

            if (tipoDoc == eDocumentObjectType.dot_PurchaseInvoice && parametro.ArquivoFciItem.DataInicialConsultadaDeCompra == DateTime.MinValue)
            {
                return retorno;
            }

            var table = Connection.Instance.SqlServerQuery(query);

            foreach (DataRow rows in table.Rows)
            {
                var hist = new ArquivoFciItemHistorico
                {
                    CodigoMercadoria = parametro.ArquivoFciItem.CodigoMercadoria,
                    DescricaoItem = parametro.ArquivoFciItem.DescricaoItem,
                    CFOP = rows["CFOPCode"].ToString(),
                    ObjType = (int)tipoDoc,
                    DocEntry = rows["DocEntry"].To<int>(),
                    NumNF = rows["Serial"].To<int>(),
                    CustoUnitarioNF = rows["StockPrice"].To<decimal>(),
                    Quantidade = rows["Quantity"].To<decimal>(),
                    Deposito = rows["WhsCode"].ToString(),
                    ValorDespesa = rows["Despesa"].To<decimal>(),
                    ValorMercadoria = rows["LineTotal"].To<decimal>(),
                    ValorIcms = rows["ValorIcms"].To<decimal>(),
                    DataNF = rows["DocDate"].To<DateTime>(),
                };

                if (tipoDoc == eDocumentObjectType.dot_PurchaseInvoice && parametro.ConfiguracaoFCI.ConsiderarQuantidadeDIValorAduaneiro)
                {
                    var quantidadeFCI = rows["QuantidadeFCI"].To<decimal>();
                    var valorAduaneiroFCI = rows["ValorAduaneiroFCI"].To<decimal>();

                    if (quantidadeFCI > 0.00M && valorAduaneiroFCI > 0.00M)
                    {
                        hist.Quantidade = quantidadeFCI;
                        hist.ValorMercadoria = valorAduaneiroFCI;
                        hist.ValorCustomizadoDI = true;
                    }
                }

                hist.ValorConsiderado = hist.ValorMercadoria + hist.ValorDespesa - hist.ValorIcms;

                retorno.Add(hist);
            }

            return retorno;
        }

        /// <summary>
        /// The import content is parcel divided by sale value times 100, rounded to two places. It
        /// then picks a source code: 0 gives "0", up to 40 gives "5", up to 70 gives "3", above 70
        /// gives "8". For example, 300 over 1000 gives 30.00 and "5"; 750 over 1000 gives 75.00 and
        /// "8".
        /// </summary>
        private void DefinirFonteEConteudoDeImportacao(ParametrosFCIService parametro)
        {
            parametro.ArquivoFciItem.ConteudoImportacao = 0.00M;

            // With a sale value of zero or less, the content stays 0 and neither FonteDoProduto
            // nor FonteDoProdutoAtual is changed, so they keep earlier values.
            if (parametro.ArquivoFciItem.ValorSaidaInterestadual > 0.00M)
            {
                parametro.ArquivoFciItem.ConteudoImportacao = (parametro.ArquivoFciItem.ValorParcelaImportada / parametro.ArquivoFciItem.ValorSaidaInterestadual) * 100;
                parametro.ArquivoFciItem.ConteudoImportacao = Math.Round(parametro.ArquivoFciItem.ConteudoImportacao, 2);

                if (parametro.ArquivoFciItem.ConteudoImportacao == 0) parametro.ArquivoFciItem.FonteDoProduto = "0";
                else if (parametro.ArquivoFciItem.ConteudoImportacao <= 40M) parametro.ArquivoFciItem.FonteDoProduto = "5";
                else if (parametro.ArquivoFciItem.ConteudoImportacao <= 70M) parametro.ArquivoFciItem.FonteDoProduto = "3";
                else if (parametro.ArquivoFciItem.ConteudoImportacao > 70M) parametro.ArquivoFciItem.FonteDoProduto = "8";

                // The item's current ProductSrc in SAP is recorded next to the computed code; it
                // is read only when a percentage was computed.
                var itemPai = new Item(parametro.CompanyDb);
                itemPai.GetByKey(parametro.ArquivoFciItem.CodigoMercadoria);

                parametro.ArquivoFciItem.FonteDoProdutoAtual = itemPai.ProductSrc.ToString();
            }
        }

        /// <summary>
        /// Chooses where the item's structure comes from: CalroTro routings when that flag is on,
        /// else the custom views, else the standard SAP tree with the extra typed lines. Then it
        /// fills ItensEstruturados and returns the structured or the finished-item parcel.
        /// </summary>
        private decimal ObterValorParcelaImportadaItem(ParametrosFCIService parametro)
        {
            // Starts from an empty tree, so in the custom path EstruturaDoItem is never null. The
            // standard path reassigns it from FirstOrDefault and may leave it null.
            parametro.EstruturaDoItem = new ProductTree(parametro.CompanyDb);
            var estaComEstrutura = false;

            if (_usarCalroTroNaFCI)
            {
                string codigoRoteiro = string.Empty;
                try
                {
                    codigoRoteiro = BuscarRoteiroCalroTro(parametro.ArquivoFciItem.CodigoMercadoria);
                    parametro.EstruturaDoItem = ObterItemEstruturaCalroTroPorCodigoRoteiro(parametro, codigoRoteiro);
                    // A CalroTro structure counts only when it has lines. RetornaProductTree
                    // returns an empty tree when the routing has no structure.
                    estaComEstrutura = parametro.EstruturaDoItem.Lines.Count() > 0;
                }
                catch (Exception)
                {
                    // The message carries the routing code found so far, which is still empty if
                    // BuscarRoteiroCalroTro itself failed.
                    throw new Exception($"Erro ao montar estrutura do item buscando do CalroTro. Roteiro [{codigoRoteiro}]");
                }
            }
            else if (parametro.ConfiguracaoFCI.EstruturaCustomizada)
            {
                var itemEstrutura = RetornaProductTreeCustomizado(parametro.ArquivoFciItem.CodigoMercadoria);
                if (itemEstrutura != null)
                    parametro.EstruturaDoItem = itemEstrutura;

                estaComEstrutura = itemEstrutura != null;
            }
            else
            {
                var empresaDoSap = new EmpresaDoSap
                {
                    CompanyDb = parametro.CompanyDb
                };
                // Loads the SAP tree whose Code equals the item code; no row leaves
                // EstruturaDoItem null and the item is priced as finished.
                TableQuery query = new TableQuery(parametro.EstruturaDoItem);
                query.Where.Add(new QueryParam(parametro.EstruturaDoItem.Collumns["Code"], eCondition.Equal, parametro.ArquivoFciItem.CodigoMercadoria));
                parametro.EstruturaDoItem = parametro.EstruturaDoItem
                    .FillCollection<ProductTree>(query).FirstOrDefault();

                // Lines from BuscarProdutosDoTipoItem are appended to whatever Lines the loaded
                // tree already holds.
                if (parametro.EstruturaDoItem != null)
                    parametro.EstruturaDoItem.Lines
                        .AddRange(BuscarProdutosDoTipoItem(empresaDoSap, parametro.ArquivoFciItem.CodigoMercadoria));

                estaComEstrutura = parametro.EstruturaDoItem != null;
            }

            // Rebuilt for every item: one SAP item per direct line of the top-level tree. It is
            // not recursive and not de-duplicated.
            parametro.ItensEstruturados.Clear();
            if (parametro.EstruturaDoItem != null)
                foreach (var linha in parametro.EstruturaDoItem.Lines)
                {
                    var itemDoSapB1 = new Item(parametro.CompanyDb);
                    itemDoSapB1.GetByKey(linha.Code);

                    parametro.ItensEstruturados.Add(itemDoSapB1);

                }

            // CalroTro and custom trees are always Assembly, so only a standard SAP tree of
            // another type goes to the finished-item path despite having a structure.
            if (estaComEstrutura && parametro.EstruturaDoItem.TreeType == ItemTreeType.Assembly)
            {
                return ObterValorParcelaItemDeEstrutura(parametro);
            }
            else
            {
                return ObterValorParcelaItemAcabado(parametro);
            }
        }

        /// <summary>
        /// Obtem os dados do item pai que não possui estrutura, meramente o próprio.
        /// </summary>
        /// <param name="parametro"></param>
        /// <returns></returns>
        private decimal ObterValorParcelaItemAcabado(ParametrosFCIService parametro)
        {
            // The last purchase is searched up to the end of the consulted sale window. When one
            // exists, all purchase invoices of that calendar month are read and added to the
            // history.
            parametro.ItemCode = parametro.ArquivoFciItem.CodigoMercadoria;
            parametro.ArquivoFciItem.UltimaDataDeCompra = ObterUltimaDataMovimentadaDoItem(parametro, parametro.ArquivoFciItem.CodigoMercadoria, IndicadorOperacaoEnum.Entrada, parametro.ArquivoFciItem.DataFinalConsultadaDeVenda);
            var historicoEntradas = new List<ArquivoFciItemHistorico>();

            if (parametro.ArquivoFciItem.UltimaDataDeCompra > DateTime.MinValue)
            {
                parametro.ArquivoFciItem.DataInicialConsultadaDeCompra = parametro.ArquivoFciItem.UltimaDataDeCompra.FirstDayOfMonth();
                parametro.ArquivoFciItem.DataFinalConsultadaDeCompra = parametro.ArquivoFciItem.UltimaDataDeCompra.LastDayOfMonth();

                historicoEntradas = ObterHistoricoDoItemPorTipoDocumento(parametro, eDocumentObjectType.dot_PurchaseInvoice);

                AdicionaHistoricoCasoNaoExista(parametro.ArquivoFciItem, historicoEntradas);
            }

            // Example: purchases of 2000 for 100 units. In unit mode the value becomes 2000 / 100
            // = 20 per unit. Otherwise it stays 2000 and is scaled by the sold quantity further
            // down.
            if (historicoEntradas.Any())
            {
                parametro.QuantidadeAquisicao = historicoEntradas.Sum(v => v.Quantidade);
                var valorTotalEntradas = historicoEntradas.Sum(v => v.ValorConsiderado);

                // The division applies only above one unit. A quantity of exactly 1 already equals
                // its unit value, and fractional quantities below 1 are left undivided.
                if (parametro.ConfiguracaoFCI.ConsiderarValoresUnitarios && parametro.QuantidadeAquisicao > QUANTIDADE_UM)
                {
                    valorTotalEntradas = valorTotalEntradas / parametro.QuantidadeAquisicao;
                }

                parametro.ValorImportacao = valorTotalEntradas;

                // This sums purchase quantities, the same figure as QuantidadeAquisicao.
                var totalQuantidadeSaida = historicoEntradas.Sum(v => v.Quantidade);

                if (valorTotalEntradas > decimal.Zero && totalQuantidadeSaida > decimal.Zero)
                    parametro.CustoDoItem = valorTotalEntradas;
                else
                    parametro.CustoDoItem = decimal.Zero;

                // The cost origin is ValorCustomizado when any purchase row used the DI values,
                // and CustoBrutoNota otherwise.
                parametro.ArquivoFciItem.OrigemCusto = historicoEntradas.Any(v => v.ValorCustomizadoDI) ? (int)eOrigemCustoFCI.ValorCustomizado : (int)eOrigemCustoFCI.CustoBrutoNota;
            }
            else
            {
                // Without purchases only CustoDoItem is set, from the branch or warehouse cost.
                // The value returned below comes from ValorImportacao, which this branch leaves as
                // it was.
                var itemB1 = ObterItemSAP(parametro.ArquivoFciItem.CodigoMercadoria);

                parametro.CustoDoItem = ObterCustoDoItemDaFilial(parametro.ArquivoFciItem, itemB1, parametro.ArquivoFci);
            }

            parametro.QuantidadeVendidaDoItem = ObterQuantidadeVendidaDoItem(parametro);

            // Totals mode turns the purchase total into the cost of what was sold. For example,
            // 2000 for 100 units with 30 units sold gives 2000 / 100 * 30 = 600.
            if (!parametro.ConfiguracaoFCI.ConsiderarValoresUnitarios && parametro.QuantidadeVendidaDoItem > decimal.Zero && parametro.QuantidadeAquisicao > decimal.Zero)
            {
                parametro.ValorImportacao = (parametro.ValorImportacao / parametro.QuantidadeAquisicao) * parametro.QuantidadeVendidaDoItem;
            }

            return Math.Round(parametro.ValorImportacao, 2);
        }

        /// <summary>
        /// Loads the CalroTro structure of a routing and records each input's item code against
        /// that routing in ItemECodigoRoteiro. ObterCustoItemEstrutura later reads that map to find
        /// the routing warehouse of a component. The result is converted by RetornaProductTree.
        /// </summary>
        private ProductTree ObterItemEstruturaCalroTroPorCodigoRoteiro(ParametrosFCIService parametro, string codigoRoteiro)
        {
            try
            {
                var estruturaDeItem = _todasAsEstruturasDeItens.ObterPorCodigoRoteiro(codigoRoteiro);

                // With no structure the map is left alone, and RetornaProductTree returns an empty
                // tree.
                if (estruturaDeItem != null)
                foreach (var insumo in estruturaDeItem?.Insumos)
                {
                    // Remove then Add keeps the latest routing for a repeated input code instead
                    // of throwing on a duplicate key.
                    if (parametro.ItemECodigoRoteiro.ContainsKey(insumo.U_UPItmCod))
                    {
                        parametro.ItemECodigoRoteiro.Remove(insumo.U_UPItmCod);
                    }
                    parametro.ItemECodigoRoteiro.Add(insumo.U_UPItmCod, codigoRoteiro);
                }

                return RetornaProductTree(estruturaDeItem, parametro);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception with the same message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Maps the CalroTro inputs to tree lines: U_UPItmCod to Code, U_UPRecQtd to Quantity and
        /// U_UPWhsCod to Warehouse, with the structure's own U_UPItmCod as Father. The header
        /// quantity comes from U_UPQtdade. A null structure yields a new tree with no code and no
        /// lines.
        /// </summary>
        private ProductTree RetornaProductTree(EstruturaDeItem estruturaDeItem, ParametrosFCIService parametro)
        {
            var productTree = new ProductTree();

            if (estruturaDeItem != null)
            {
                var linhas = estruturaDeItem.Insumos
                        .Select(i => new ProductTreeLine()
                        {
                            Code = i.U_UPItmCod,
                            Quantity = i.U_UPRecQtd,
                            Father = estruturaDeItem.U_UPItmCod,
                            Warehouse = i.U_UPWhsCod
                        })
                       .ToList();
                if (linhas != null)
                    productTree.Lines = linhas;

                // The header quantity becomes the divisor in BuscarItensSubEstruturas, so a zero
                // U_UPQtdade makes the expansion throw DivideByZeroException.
                productTree.Code = estruturaDeItem.U_UPItmCod;
                productTree.Quantity = estruturaDeItem.U_UPQtdade;
                productTree.TreeType = ItemTreeType.Assembly;
            }

            return productTree;
        }

        /// <summary>
        /// Obtem os dados do item pai que possui estrutura, são os itens filhos da estrutura, e seus respectivos dados fiscais.
        /// </summary>
        /// <param name="parametro"></param>
        /// <returns></returns>
        private decimal ObterValorParcelaItemDeEstrutura(ParametrosFCIService parametro)
        {
            // Flattens the tree into leaf components keyed by their tree line, each with the
            // quantity needed for one unit of the parent. It adds into the existing dictionary,
            // which ZeraValoresTemporariosDoItem empties between items.
            parametro.ItensSubEstruturas = BuscarItensSubEstruturas(parametro, parametro.ItensSubEstruturas, parametro.EstruturaDoItem, QUANTIDADE_UM, parametro.CompanyDb);
            parametro.EstruturaItensEstrangeiros = ObterItensEstrangeiros(parametro);
            parametro.QuantidadeVendidaDoItem = ObterQuantidadeVendidaDoItem(parametro);

            // Returns before the old calculation memory is deleted, so earlier memory rows stay
            // when nothing was sold.
            if (parametro.QuantidadeVendidaDoItem <= decimal.Zero)
                return decimal.Zero;

            // With a custom structure the FCI item code is used, because in that mode the
            // expansion can replace EstruturaDoItem with the last sub-tree it found.
            // CalcularMemoriaFCI uses the same rule.
            var parceiroDeNegocio = parametro.ConfiguracaoFCI.EstruturaCustomizada
                ? parametro.ArquivoFciItem.CodigoMercadoria
                : parametro.EstruturaDoItem.Code;

            var memoria = new MemoriaCalculoRepositorio();
            // Deletes the previous memory rows for this key in the calendar month of the file's
            // creation date, the same Data that CalcularMemoriaFCI writes.
            memoria.DeletarUltimoCalculoPeriodo(parceiroDeNegocio, parametro.ArquivoFci.DataCriacao.FirstDayOfMonth(), parametro.ArquivoFci.DataCriacao.LastDayOfMonth());
            decimal valorImportacao = default(decimal);

            foreach (var itemEstrutura in parametro.ItensSubEstruturas)
            {
                parametro.ItemPai = ObterItemSAP(parametro.EstruturaDoItem.Code);
                parametro.ItemFilho = ObterItemSAP(itemEstrutura.Key.Code);
                parametro.ItemSubEstrutura = itemEstrutura;
                // Must be set before the cost lookup; ObterCustoItemEstrutura divides by it and
                // returns zero when it is zero. Example: 0.5 per unit with 200 units sold gives
                // 100 units.
                parametro.QuantidadeComponentesProducao = itemEstrutura.Value * parametro.QuantidadeVendidaDoItem;
                parametro.ItemCode = itemEstrutura.Key.Code;
                // The component's last purchase date, up to the end of the sale window, decides
                // which month of purchases ObterCustoItemEstrutura averages.
                parametro.ArquivoFciItem.UltimaDataDeCompra = ObterUltimaDataMovimentadaDoItem(parametro, parametro.ItemFilho.ItemCode, IndicadorOperacaoEnum.Entrada, parametro.ArquivoFciItem.DataFinalConsultadaDeVenda);

                decimal custoItem = ObterCustoItemEstrutura(parametro);

                parametro.PrecoMedio = custoItem;

                // Example: a cost of 4 gives a parcel of 4 * 0.5 = 2 in unit mode, or 4 * 100 =
                // 400 in totals mode.
                parametro.ValorParcelaImportada = parametro.ConfiguracaoFCI.ConsiderarValoresUnitarios
                    ? (parametro.PrecoMedio * itemEstrutura.Value)
                    : (parametro.PrecoMedio * parametro.QuantidadeComponentesProducao);

                // A component whose ProductSrc has no configured source gets Fonte -1 and 0
                // percent. Its parcel becomes zero and no memory row is written.
                var configFonte = parametro.ConfiguracaoFCI.ConfiguracaoFCIFonteLista
                    .FirstOrDefault(v => v.Fonte == parametro.ItemFilho.ProductSrc) ?? new ConfiguracaoFCIFonte { Fonte = -1, Percentual = decimal.Zero };

                parametro.PercentualFonte = configFonte.Percentual;

                //Valor da parcela importada da fonte específica
                if (configFonte.Percentual != 100)
                {
                    // Example: a 60 percent source turns a parcel of 400 into 240. Exactly 100
                    // leaves the parcel unchanged.
                    parametro.ValorParcelaImportada = (parametro.ValorParcelaImportada * configFonte.Percentual) / 100;
                }

                // Written before the reset below, so the row holds this component's cost and
                // quantities.
                if (configFonte.Fonte >= 0) CalcularMemoriaFCI(parametro);

                valorImportacao += parametro.ValorParcelaImportada;

                // Only PrecoMedio, QuantidadeComponentesProducao and ValorImportacao are cleared.
                // QuantidadeAquisicao and the averages keep their values until the next component
                // overwrites them.
                ZerarValoresParametroEMemoriaDeCalculo(parametro);
            }
            return valorImportacao;
        }

        private static void ZerarValoresParametroEMemoriaDeCalculo(ParametrosFCIService parametro)
        {
            parametro.PrecoMedio = 0.00M;
            parametro.QuantidadeComponentesProducao = decimal.Zero;
            parametro.ValorImportacao = 0.00M;
        }

        /// <summary>
        /// Tries cost sources in order and returns the first positive price. First comes the
        /// average of purchase invoices in the month of the component's last purchase, when that
        /// option is on. Then comes a warehouse cost, chosen by DepositoItemEstruturaEnum: the
        /// component's branch or default warehouse, or the warehouse of the structure line. If
        /// nothing is positive, it returns zero.
        /// </summary>
        private decimal ObterCustoItemEstrutura(ParametrosFCIService parametro)
        {
            if (parametro.QuantidadeComponentesProducao == decimal.Zero)
                return decimal.Zero;

            // Both averages use TotalSaida and ValorImportacao as they stand on entry, before the
            // purchase lookup below. For example, TotalSaida 1000 over 100 units gives 10. The
            // percentage is set only when both averages are positive.
            parametro.ValorMedioSaidas = parametro.TotalSaida / parametro.QuantidadeComponentesProducao;
            parametro.ValorMedioEntrada = parametro.ValorImportacao / parametro.QuantidadeComponentesProducao;
            if (parametro.ValorMedioEntrada > decimal.Zero && parametro.ValorMedioSaidas > decimal.Zero)
                parametro.ValorPardelaUsandoMedia = (parametro.ValorMedioEntrada / parametro.ValorMedioSaidas) * 100;

            // This option is read from the file's configuration, while the warehouse option below
            // is read from parametro.ConfiguracaoFCI.
            if (parametro.ArquivoFci.ConfiguracaoFCI.ConsiderarCustoMedioDasEntradasDoItem)
            {
                if (parametro.ArquivoFciItem.UltimaDataDeCompra > DateTime.MinValue)
                {
                    parametro.ArquivoFciItem.DataInicialConsultadaDeCompra = parametro.ArquivoFciItem.UltimaDataDeCompra.FirstDayOfMonth();
                    parametro.ArquivoFciItem.DataFinalConsultadaDeCompra = parametro.ArquivoFciItem.UltimaDataDeCompra.LastDayOfMonth();

                    // The rows are tagged with the component code and appended without the
                    // duplicate check used for sales.
                    var historicoEntradas = ObterHistoricoDoItemPorTipoDocumento(parametro, eDocumentObjectType.dot_PurchaseInvoice, parametro.ItemFilho.ItemCode);

                    parametro.ArquivoFciItem.Historicos.AddRange(historicoEntradas);

                    parametro.QuantidadeAquisicao = historicoEntradas.Sum(v => v.Quantidade);
                    parametro.ValorImportacao = historicoEntradas.Sum(v => v.ValorConsiderado);
                }
                else
                {
                    // With no purchase date, both totals are zeroed and the warehouse branch
                    // becomes the only source.
                    parametro.QuantidadeAquisicao = 0.00M;
                    parametro.ValorImportacao = 0.00M;
                }

                if (parametro.ValorImportacao > decimal.Zero && parametro.QuantidadeAquisicao > decimal.Zero)
                {
                    // Example: purchases of 1200 for 40 units give an average of 30.
                    parametro.PrecoMedio = parametro.ValorImportacao / parametro.QuantidadeAquisicao;
                    // The check runs over the whole item history, so DI rows from an earlier
                    // component also count.
                    parametro.ArquivoFciItem.OrigemCusto = parametro.ArquivoFciItem.Historicos.Any(v => v.ValorCustomizadoDI)
                        ? (int)eOrigemCustoFCI.ValorCustomizado
                        : (int)eOrigemCustoFCI.CustoBrutoNota;

                    if (parametro.PrecoMedio > decimal.Zero) return parametro.PrecoMedio;
                }
            }

            if (parametro.ConfiguracaoFCI.ConsiderarCustoDepositoItemEstrutura)
            {
                if (parametro.ArquivoFci.ConfiguracaoFCI.DepositoItemEstruturaEnum == DepositoItemEstruturaEnum.ItemFilho)
                {
                    parametro.PrecoMedio = ObterCustoDoItemDaFilial(parametro.ArquivoFciItem, parametro.ItemFilho, parametro.ArquivoFci);

                    if (parametro.PrecoMedio > decimal.Zero) return parametro.PrecoMedio;
                }

                if (parametro.ArquivoFci.ConfiguracaoFCI.DepositoItemEstruturaEnum == DepositoItemEstruturaEnum.Estrutura)
                {

                    // For CalroTro, the warehouse comes from the routing line of the component.
                    // Otherwise it comes from the first flattened tree line with the same code,
                    // and a blank warehouse becomes an empty code.
                    if (_usarCalroTroNaFCI && parametro.ItemECodigoRoteiro.ContainsKey(parametro.ItemFilho.ItemCode))
                    {
                        var codigoRoteiro = parametro.ItemECodigoRoteiro[parametro.ItemFilho.ItemCode];
                        parametro.DepositoDaEstruturaDoItem = _queryService.ObtemDepositoLinhaEstruturaCalroTro(parametro.CompanyDb, codigoRoteiro, parametro.ItemFilho.ItemCode);
                    }
                    else
                    {
                        var itemDaEstrutura = parametro.ItensSubEstruturas.FirstOrDefault(v => v.Key.Code == parametro.ItemFilho.ItemCode);

                        if (!string.IsNullOrWhiteSpace(itemDaEstrutura.Key.Warehouse))
                        {
                            parametro.DepositoDaEstruturaDoItem = itemDaEstrutura.Key.Warehouse;
                        }
                        else
                        {
                            parametro.DepositoDaEstruturaDoItem = string.Empty;
                        }
                    }

                    parametro.PrecoMedio = ObterCustoDoDepositoEstrutura(parametro.ArquivoFciItem, parametro.ItemFilho, parametro.DepositoDaEstruturaDoItem);
                    // This assignment takes precedence over the CustoMercadoria origin that
                    // ObterCustoDoDepositoEstrutura sets when the company does not use PriceSys.
                    parametro.ArquivoFciItem.OrigemCusto = (int)eOrigemCustoFCI.CustoDepositoEstrutura;
                    if (parametro.PrecoMedio > decimal.Zero) return parametro.PrecoMedio;
                }
            }

            return decimal.Zero;
        }

        /// <summary>
        /// If the company's PriceSys is tNO, the item's own AvgPrice is used. Otherwise the average
        /// price of the item in the given warehouse is used, and that warehouse is recorded as the
        /// cost origin.
        /// </summary>
        private decimal ObterCustoDoDepositoEstrutura(ArquivoFciItem arquivoFciItem, Item itemB1, string depositoDaEstruturaDoItem)
        {
            var empresa = ObterDetalhesDaEmpresa();

            if (empresa.PriceSys == eYesNo.tNO)
            {
                arquivoFciItem.OrigemCusto = (int)eOrigemCustoFCI.CustoMercadoria;
                return itemB1.AvgPrice;
            }

            arquivoFciItem.OrigemCusto = (int)eOrigemCustoFCI.CustoDepositoEstrutura;
            arquivoFciItem.OrigemDeposito = depositoDaEstruturaDoItem;

            return ObterCustoDoItemPeloDeposito(itemB1.ItemCode, depositoDaEstruturaDoItem);
        }

        /// <summary>
        /// Net sold quantity is invoice quantities minus credit-note quantities in the item's
        /// history; purchase rows are left out by the type filter. For example, 120 sold and 20
        /// returned give 100.
        /// </summary>
        private decimal ObterQuantidadeVendidaDoItem(ParametrosFCIService parametro)
        {
            var quantidadeSaida = parametro.ArquivoFciItem.Historicos.Where(v => v.ObjTypeEnum == eDocumentObjectType.dot_Invoice).Sum(v => v.Quantidade);

            var quantidadeDevolucao = parametro.ArquivoFciItem.Historicos.Where(v => v.ObjTypeEnum == eDocumentObjectType.dot_CreditNotes).Sum(v => v.Quantidade);

            decimal quantidadeTotal = quantidadeSaida - quantidadeDevolucao;

            // In price-list mode, a net quantity of zero or less becomes one, so the list price is
            // treated as the price of one unit.
            if (quantidadeTotal <= decimal.Zero && parametro.ArquivoFci.ConfiguracaoFCI.ConsiderarListaPreco)
            {
                return QUANTIDADE_UM;
            }

            return quantidadeTotal;
        }

        /// <summary>
        /// Reloads the configuration lines once if the source list is empty, and throws if it is
        /// still empty. Otherwise it returns every configured source code, whatever its percentage.
        /// </summary>
        public int[] ObterFonteDeItens(ParametrosFCIService parametro)
        {
            if (parametro.ConfiguracaoFCI.ConfiguracaoFCIFonteLista.IsEmpty())
            {
                parametro.ConfiguracaoFCI.LoadLines();

                if (parametro.ConfiguracaoFCI.ConfiguracaoFCIFonteLista.IsEmpty())
                    throw new Exception("A Fonte de Itens não foi configurada. Acesso as configurações do FCI para definir.");
            }

            return parametro.ConfiguracaoFCI.ConfiguracaoFCIFonteLista.Select(v => v.Fonte).ToArray();
        }

        /// <summary>
        /// Same reload-then-throw rule for material types. Only selected entries are returned, so
        /// the array may be empty even when types are configured.
        /// </summary>
        public int[] ObterTipoDeMaterialDeItens(ParametrosFCIService parametro)
        {
            if (parametro.ConfiguracaoFCI.ConfiguracaoFCITipoMaterialLista.IsEmpty())
            {
                parametro.ConfiguracaoFCI.LoadLines();

                if (parametro.ConfiguracaoFCI.ConfiguracaoFCITipoMaterialLista.IsEmpty())
                    throw new Exception("A Fonte de Itens não foi configurada. Acesso as configurações do FCI para definir.");
            }

            return parametro.ConfiguracaoFCI.ConfiguracaoFCITipoMaterialLista.Where(v => v.Selecionado).Select(v => v.TipoMaterial).ToArray();
        }

        /// <summary>
        /// Keeps the leaf components whose SAP ProductSrc is among the configured sources. It
        /// throws through ObterFonteDeItens when no source is configured.
        /// </summary>
        private List<Item> ObterItensEstrangeiros(ParametrosFCIService parametro)
        {
            var fonteItens = new List<Item>();

            var codFonteItens = ObterFonteDeItens(parametro);

            foreach (var subEstrutura in parametro.ItensSubEstruturas)
            {
                var item = new Item(_entidade.CompanyDb);
                item.GetByKey(subEstrutura.Key.Code);

                if (codFonteItens.Contains(item.ProductSrc))
                {
                    fonteItens.Add(item);
                }
            }

            return fonteItens;
        }

        /// <summary>
        /// Writes one MemoriaCalculoFCI row from the current parameter values of one component. Any
        /// exception while building or adding the row is swallowed, so the parcel calculation goes
        /// on without that row.
        /// </summary>
        private void CalcularMemoriaFCI(ParametrosFCIService parametro)
        {
            try
            {
                var memoriaCalculo = DBGaldeZa.CreateObject<MemoriaCalculoFCI>();

                // ItemPai.ItemName is read even in custom mode, where both parent fields are then
                // overwritten.
                memoriaCalculo.ItemCodePai = parametro.EstruturaDoItem.Code;
                memoriaCalculo.ItemNamePai = parametro.ItemPai.ItemName;

                if (parametro.ConfiguracaoFCI.EstruturaCustomizada)
                {
                    memoriaCalculo.ItemCodePai = parametro.ArquivoFciItem.CodigoMercadoria;
                    memoriaCalculo.ItemNamePai = parametro.ArquivoFciItem.DescricaoItem;
                }

                memoriaCalculo.ItemCodeFilho = parametro.ItemCode;
                memoriaCalculo.ItemNameFilho = parametro.ItemFilho.ItemName;
                memoriaCalculo.FonteDoProduto = parametro.ItemFilho.ProductSrc.ToString();
                memoriaCalculo.QuantidadeItemVenda = parametro.QuantidadeVendidaDoItem;
                // Both quantity fields receive the same net sold quantity.
                memoriaCalculo.QuantidadeItemVendaProducao = parametro.QuantidadeVendidaDoItem;
                // This is the component's purchase total when the average-cost branch ran, not the
                // parcel, which is stored separately.
                memoriaCalculo.ValorImportacao = parametro.ValorImportacao;
                memoriaCalculo.QuantidadeAquisicao = parametro.QuantidadeAquisicao;
                memoriaCalculo.PrecoMedio = parametro.PrecoMedio;
                memoriaCalculo.ValorParcelaImportada = parametro.ValorParcelaImportada;
                memoriaCalculo.ValorMedioSaidas = parametro.ValorMedioSaidas;
                memoriaCalculo.ValorMedioEntrada = parametro.ValorMedioEntrada;
                memoriaCalculo.ValorPardelaUsandoMedia = parametro.ValorPardelaUsandoMedia;
                memoriaCalculo.Data = parametro.ArquivoFci.DataCriacao;
                memoriaCalculo.QuantidadeEstrutura = parametro.ItemSubEstrutura.Value;
                memoriaCalculo.QuantidadeComponentesProducao = parametro.QuantidadeComponentesProducao;

                memoriaCalculo.PercentualFonte = parametro.PercentualFonte;

                memoriaCalculo.OrigemDeposito = parametro.ArquivoFciItem.OrigemDeposito;
                memoriaCalculo.OrigemCusto = parametro.ArquivoFciItem.OrigemCusto;

                memoriaCalculo.Add();
            }
            catch { }
        }

        /// <summary>
        /// Método recursivo que busca informações a respeito dos itens de estrutura e a quantidade de produção e insere em um dicionário
        /// </summary>
        /// <param name="parametro"></param>
        /// <param name="itens"></param>
        /// <param name="itemEstrutura"></param>
        /// <param name="quantidadeProducao"></param>
        /// <param name="companyDb"></param>
        /// <returns></returns>
        private Dictionary<ProductTreeLine, decimal> BuscarItensSubEstruturas
            (
                ParametrosFCIService parametro,
                Dictionary<ProductTreeLine, decimal> itens,
                ProductTree itemEstrutura,
                decimal quantidadeProducao,
                string companyDb
            )
        {
            // The tree source for each line follows the same priority as
            // ObterValorParcelaImportadaItem: CalroTro, then the custom views, then the standard
            // SAP tree.
            var empresaDoSap = new EmpresaDoSap
            {
                CompanyDb = companyDb
            };

            foreach (var linha in itemEstrutura.Lines)
            {
                // Quantity per parent unit, carried down the levels. For example, a header of 2
                // with a line of 4, under a parent quantity of 1, gives 2. A sub-tree of header 1
                // with a line of 3 then gives 6. A header quantity of zero throws
                // DivideByZeroException.
                var quantity = linha.Quantity / itemEstrutura.Quantity * quantidadeProducao;
                ProductTree nextProductTree = new ProductTree(companyDb);

                bool temSubEstrutura;
                if (_usarCalroTroNaFCI)
                {
                    var codigoRoteiro = BuscarRoteiroCalroTro(linha.Code);

                    if (!string.IsNullOrEmpty(codigoRoteiro))
                    {
                        // Same remove-then-add as in ObterItemEstruturaCalroTroPorCodigoRoteiro,
                        // so the latest routing wins for a repeated code.
                        _ = parametro.ItemECodigoRoteiro.ContainsKey(linha.Code) ? parametro.ItemECodigoRoteiro.Remove(linha.Code) : true;
                        parametro.ItemECodigoRoteiro.Add(linha.Code, codigoRoteiro);
                        nextProductTree = ObterItemEstruturaCalroTroPorCodigoRoteiro(parametro, codigoRoteiro);
                        temSubEstrutura = nextProductTree.Lines.Count() > 0;
                    }
                    else
                    {
                        temSubEstrutura = false;
                    }
                }
                else if (parametro.ConfiguracaoFCI.EstruturaCustomizada)
                {
                    var itemEstruturaCustomizada = RetornaProductTreeCustomizado(linha.Code);
                    temSubEstrutura = itemEstruturaCustomizada != null;
                    if (itemEstruturaCustomizada != null)
                    {
                        // Also replaces parametro.EstruturaDoItem with this sub-tree, which is why
                        // the custom mode keys the memory by the FCI item code.
                        parametro.EstruturaDoItem = itemEstruturaCustomizada;
                        nextProductTree = itemEstruturaCustomizada;
                    }
                }
                else
                {
                    TableQuery query = new TableQuery(nextProductTree);
                    query.Where.Add(new QueryParam(nextProductTree.Collumns["Code"], eCondition.Equal, linha.Code));

                    nextProductTree = nextProductTree
                                        .FillCollection<ProductTree>(query)
                                        .FirstOrDefault();

                    if (nextProductTree != null)
                    {
                        nextProductTree.Lines
                            .AddRange(BuscarProdutosDoTipoItem(empresaDoSap, linha.Code));
                    }

                    // Any standard tree row counts as a sub-structure even with no lines, so such
                    // a component is expanded into nothing and adds no leaf.
                    temSubEstrutura = nextProductTree != null;
                }

                // Sub-trees are expanded with the same dictionary and this line's cumulative
                // quantity. Leaves are added with Dictionary.Add, which throws ArgumentException
                // if an equal key is already present.
                if (temSubEstrutura)
                {
                    BuscarItensSubEstruturas(parametro, itens, nextProductTree, quantity, companyDb);
                }
                else
                {
                    itens.Add(linha, quantity);
                }
            }
            return itens;
        }

        /// <summary>
        /// Converts the repository rows of the configured product type under a parent into tree
        /// lines, keeping Father, ChildNum, Code, Quantity and Warehouse.
        /// </summary>
        private List<ProductTreeLine> BuscarProdutosDoTipoItem(IEmpresaDoSap empresaDoSap, string codigoDoProdutoPai)
        {
            var produtos = new List<ProductTreeLine>();

            foreach (var produtoDoSap in _todosOsProdutosDeEstruturaDoSap.ObterPor(empresaDoSap, codigoDoProdutoPai, _tipoProdutoItem))
            {
                var tipoProduto = new ProductTreeLine
                {
                    Father = produtoDoSap.Father,
                    ChildNum = produtoDoSap.ChildNum,
                    Code = produtoDoSap.Code,
                    Quantity = produtoDoSap.Quantity,
                    Warehouse = produtoDoSap.Warehouse
                };
                produtos.Add(tipoProduto);
            }

            return produtos;
        }

        /// <summary>
        /// Copies the hash and the validation and reception dates from the returned file. Each
        /// local item takes the upper-cased FCI code of the first returned item with the same code
        /// and is marked modified. Unmatched items are left alone, and the file itself is always
        /// marked modified.
        /// </summary>
        public void ProcessaRetornoArquivoFci(ArquivoFci pArquivoFci, ArquivoFci pArquivoFciReturn)
        {
            pArquivoFci.HashCode = pArquivoFciReturn.HashCode;
            pArquivoFci.DataValidacao = pArquivoFciReturn.DataValidacao;
            pArquivoFci.DataRecepcao = pArquivoFciReturn.DataRecepcao;

            foreach (var arquivoFciItem in pArquivoFci.Items)
            {
                var arquivoFciItemReturn = pArquivoFciReturn.Items.FirstOrDefault(v => v.CodigoMercadoria == arquivoFciItem.CodigoMercadoria);

                if (arquivoFciItemReturn != null)
                {
                    // A null CodigoFci on the returned item makes ToUpper throw
                    // NullReferenceException.
                    arquivoFciItem.CodigoFci = arquivoFciItemReturn.CodigoFci.ToUpper();
                    arquivoFciItem.SetModifyState();
                }
            }

            pArquivoFci.SetModifyState();
        }

        /// <summary>
        /// Writes each item's computed FonteDoProduto to ProductSource through the DI API Items
        /// object. It throws on the first item not found or the first failed Update, and updates
        /// already made stay in place.
        /// </summary>
        public void AtualizarFonteProdutoItens(List<ArquivoFciItem> arquivoFciItems, Company company)
        {
            foreach (var fciItem in arquivoFciItems)
            {
                var itemB1 = company.GetBusinessObject(BoObjectTypes.oItems) as Items;

                if (!itemB1.GetByKey(fciItem.CodigoMercadoria))
                {
                    throw new Exception($"Não foi encontrado o item com o código {fciItem.CodigoMercadoria} no SAP.");
                }

                // A blank source skips the item. A non-numeric one makes int.Parse throw
                // FormatException.
                if (!string.IsNullOrWhiteSpace(fciItem.FonteDoProduto))
                {
                    itemB1.ProductSource = int.Parse(fciItem.FonteDoProduto);
                    if (itemB1.Update() != 0)
                    {
                        throw new Exception($"Não foi possível atualizar a fonte do produto do item {fciItem.CodigoMercadoria} no SAP: {company.GetLastErrorDescription()}");
                    }
                }
            }
        }

        /// <summary>
        /// Reads the item's price in the list whose number is ListNum in the file's configuration.
        /// </summary>
        private decimal ObterValorVendasAPatirDaListaDePreco(ParametrosFCIService parametros)
        {
            var itemPreco = new ItemPrice(_entidade.CompanyDb);
            itemPreco.GetByKey(parametros.ArquivoFciItem.CodigoMercadoria, parametros.ArquivoFci.ConfiguracaoFCI.ListNum);

            return itemPreco.Price;
        }

        /// <summary>
        /// Chooses the cost source in three steps. If PriceSys is tNO, it uses the item's AvgPrice.
        /// With multiple branches, it uses the average in the branch's default warehouse. Otherwise
        /// it uses the average in the item's default warehouse. OrigemCusto and, for warehouses,
        /// OrigemDeposito record the choice.
        /// </summary>
        private decimal ObterCustoDoItemDaFilial(ArquivoFciItem arquivoFciItem, Item itemB1, ArquivoFci arquivoFci)
        {
            var empresa = ObterDetalhesDaEmpresa();

            if (empresa.PriceSys == eYesNo.tNO)
            {
                arquivoFciItem.OrigemCusto = (int)eOrigemCustoFCI.CustoMercadoria;
                return itemB1.AvgPrice;
            }

            if (empresa.MltpBrnchs == eYesNo.tYES)
            {
                return ObterCustoMultiFilial(arquivoFciItem, itemB1, arquivoFci);
            }

            arquivoFciItem.OrigemCusto = (int)eOrigemCustoFCI.CustoDepositoItem;
            arquivoFciItem.OrigemDeposito = itemB1.DfltWH;

            return ObterCustoDoItemPeloDeposito(itemB1.ItemCode, itemB1.DfltWH);
        }

        /// <summary>
        /// Uses the default warehouse of the entity's branch and records it as the cost origin.
        /// </summary>
        private decimal ObterCustoMultiFilial(ArquivoFciItem arquivoFciItem, Item itemB1, ArquivoFci arquivoFci)
        {
            var filial = ObterFilial();

            arquivoFciItem.OrigemCusto = (int)eOrigemCustoFCI.CustoDepositoFilial;
            arquivoFciItem.OrigemDeposito = filial.DflWhs;

            return ObterCustoDoItemPeloDeposito(itemB1.ItemCode, filial.DflWhs);
        }

        /// <summary>
        /// Uses the item's default warehouse when that warehouse belongs to the entity's branch;
        /// otherwise it uses the branch's default warehouse. The origin fields are set to match.
        /// </summary>
        private decimal ObterCustoDepositoPadraoDoItem(ArquivoFciItem arquivoFciItem, Item itemB1, ArquivoFci arquivoFci)
        {
            var filial = ObterFilial();

            var depositoDoItem = ObterDeposito(itemB1.DfltWH);

            if (depositoDoItem.BPLid == filial.BPLId)
            {
                var custoDeposito = ObterCustoDoItemPeloDeposito(itemB1.ItemCode, itemB1.DfltWH);

                arquivoFciItem.OrigemCusto = (int)eOrigemCustoFCI.CustoDepositoItem;
                arquivoFciItem.OrigemDeposito = itemB1.DfltWH;

                return custoDeposito;
            }

            arquivoFciItem.OrigemCusto = (int)eOrigemCustoFCI.CustoDepositoFilial;
            arquivoFciItem.OrigemDeposito = filial.DflWhs;

            return ObterCustoDoItemPeloDeposito(itemB1.ItemCode, filial.DflWhs);
        }

        /// <summary>
        /// The key is set on the object before GetByKey loads it.
        /// </summary>
        private Warehouse ObterDeposito(string codigoDeposito)
        {
            Warehouse deposito = new Warehouse(_entidade.CompanyDb);

            deposito.WhsCode = codigoDeposito;
            deposito.GetByKey();

            return deposito;
        }

        /// <summary>
        /// Takes the first Administration row. With no row, the unloaded model object is returned,
        /// and its PriceSys and MltpBrnchs values then decide the cost branches.
        /// </summary>
        private Administration ObterDetalhesDaEmpresa()
        {
            Administration admin = new Administration(_entidade.CompanyDb);

            TableQuery query = new TableQuery(admin);

            var retorno = admin.FillCollection<Administration>(query).FirstOrDefault();

            if (retorno == null) retorno = admin;

            return retorno;
        }

        private Item ObterItemSAP(string itemCode)
        {
            Item itemB1 = new Item(_entidade.CompanyDb);

            itemB1.GetByKey(itemCode);

            return itemB1;
        }

        /// <summary>
        /// Reads AvgPrice of the item-warehouse row matching both codes. With no row, the unloaded
        /// model object's AvgPrice is returned.
        /// </summary>
        private decimal ObterCustoDoItemPeloDeposito(string itemCode, string deposito)
        {
            var itemWareHouse = new ItemWareHouse(_entidade.CompanyDb);

            TableQuery query = new TableQuery(itemWareHouse);
            query.Where.Add(new QueryParam(itemWareHouse.Collumns[ItemWareHouse.FieldsName.ItemCode], eCondition.Equal, itemCode));
            query.Where.Add(new QueryParam(itemWareHouse.Collumns[ItemWareHouse.FieldsName.WhsCode], eCondition.Equal, deposito));

            var retorno = itemWareHouse.FillCollection<ItemWareHouse>(query)
                .FirstOrDefault();

            if (retorno == null) retorno = itemWareHouse;

            return retorno.AvgPrice;
        }

        /// <summary>
        /// Looks up the branch by the entity's BusinessPlaceId. With no row, the unloaded model
        /// object is returned, and its DflWhs is then used as the warehouse.
        /// </summary>
        private BusinessPlace ObterFilial()
        {
            var bPlace = new BusinessPlace(_entidade.CompanyDb);
            TableQuery query = new TableQuery(bPlace);
            query.Where.Add(new QueryParam(bPlace.Collumns[BusinessPlace.FieldsName.BPLId], eCondition.Equal, _entidade.BusinessPlaceId));

            var filial = bPlace.FillCollection<BusinessPlace>(query)
                .FirstOrDefault();

            if (filial == null) filial = bPlace;

            return filial;
        }

        #region ASPECTS DO ADDON

        /// <summary>
        /// Every loaded configuration is set to the browser state.
        /// </summary>
        public List<ConfiguracaoFCI> ObterConfiguracoesFCI()
        {
            var lista = DBGaldeZa.GetAll<ConfiguracaoFCI>().ToList();

            lista.ForEach(c =>
            {
                c.StateRecord = eState.browser;
            });

            return lista;
        }

        /// <summary>
        /// Validation must pass before saving. Afterwards the record is reloaded by key, so the
        /// instance reflects what was stored.
        /// </summary>
        public void SalvarConfiguracao(ConfiguracaoFCI configuracaoFCI)
        {
            ValidarConfiguracaoFCI(configuracaoFCI);

            DBGaldeZa.Save(configuracaoFCI);

            configuracaoFCI.GetByKey();
        }

        public void ValidarConfiguracaoFCI(ConfiguracaoFCI configuracaoFCI)
        {
            // An existing configuration for the entity blocks only new records; edits of the
            // existing one pass. The existence query runs before the zero-entity check.
            if (ExisteConfiguracaoParaEntidade(configuracaoFCI) && configuracaoFCI.StateRecord == eState.New)
            {
                throw new Exception("Já existe uma configuração para esta entidade.");
            }
            if (configuracaoFCI.EntidadeId == 0)
            {
                throw new Exception("Informe uma entidade.");
            }
        }

        /// <summary>
        /// Any configuration with the same EntidadeId counts, including the record itself when it
        /// is being edited.
        /// </summary>
        private bool ExisteConfiguracaoParaEntidade(ConfiguracaoFCI configuracaoFCI)
        {
            var model = DBGaldeZa.CreateObject<ConfiguracaoFCI>();

            var query = new TableQuery(model);
            query.Where.Add(new QueryParam(model.Collumns[ConfiguracaoFCI.FieldsName.EntidadeId], eCondition.Equal, configuracaoFCI.EntidadeId));

            var lista = model.FillCollection<ConfiguracaoFCI>(query).ToList();

            return lista.Any();
        }

        /// <summary>
        /// With no configuration for the entity, a new unsaved instance is returned instead of
        /// null.
        /// </summary>
        public ConfiguracaoFCI ObterConfiguracaoPorEntidade(int entidadeId)
        {
            var model = DBGaldeZa.CreateObject<ConfiguracaoFCI>();

            var query = new TableQuery(model);
            query.Where.Add(new QueryParam(model.Collumns[ConfiguracaoFCI.FieldsName.EntidadeId], eCondition.Equal, entidadeId));

            var retorno = model.FillCollection<ConfiguracaoFCI>(query).FirstOrDefault();

            return retorno ?? new ConfiguracaoFCI();
        }
        #endregion

        /// <summary>
        /// Reads the routing field U_UPRotCod of the item from OITM through a three-part name in
        /// the chosen database. isnull turns a null field into a string, and callers test the
        /// result with string.IsNullOrEmpty. Quotes in the item code are doubled, and ConvertSql is
        /// applied to the text before it runs.
        /// </summary>
        public string BuscarRoteiroCalroTro(string itemCode)
        {
            try
            {
                //busca o nome do banco de dados do campo CompanyDB para incluir na query abaixo
                var databaseCalroTro = _entidade.CompanyDb;

                //verifica se a entidade usa conexão direta
                if (AuxiliarConexaoBanco.EhBancoCCC(_entidade.CompanyDb))
                {
                    // When EhBancoCCC is true for the company database, the entity's DBName is
                    // queried instead.
                    databaseCalroTro = _entidade.DBName;
                }
                string sql = $@"
                    select isnull([U_UPRotCod], '')
                    from [{databaseCalroTro}]..[OITM]
                    where [ItemCode] = '{itemCode?.Replace("'", "''")}'
                ".ConvertSql();

                var retorno = Connection.Instance.SqlExecuteScalar<string>(sql);

                return retorno;
            }
            catch(Exception ex)
            {
                throw ex;
            }
           
        }

        /// <summary>
        /// Every item is marked modified. Items with a code and history have their rows flagged
        /// with eState.delete and dropped from the list; no Remove call is made here.
        /// </summary>
        public void RemoveHistoricos(ArquivoFci arquivoFci)
        {
            foreach (var item in arquivoFci.Items)
            {
                item.SetModifyState();
                if (!string.IsNullOrWhiteSpace(item.CodigoMercadoria) && item.Historicos.Any())
                {
                    item.Historicos.ForEach(i => i.StateRecord = eState.delete);
                    item.Historicos.Clear();
                }
            }
        }

        /// <summary>
        /// The history is loaded first when the list is empty, so rows already stored are also
        /// flagged, removed one by one and then cleared.
        /// </summary>
        public void RemoveHistoricosDoItem(ArquivoFciItem arquivoFciItem)
        {
            if (arquivoFciItem.Historicos.IsEmpty())
                arquivoFciItem.CarregarHistorico();

            arquivoFciItem.Historicos.ForEach(i => i.StateRecord = eState.delete);
            arquivoFciItem.Historicos.ForEach(v => v.Remove());
            arquivoFciItem.Historicos.Clear();
        }

        /// <summary>
        /// Returns the FCI code from the most recent file of the entity for each given item code.
        /// Codes go in batches of 1000 per IN list. For example, 2500 codes give three subqueries
        /// of 1000, 1000 and 500, joined with UNION ALL.
        /// </summary>
        public List<ArquivoFciItem> ObterUltimaFCICadastradoPorEntidade(int entidadeId, List<ArquivoFciItem> itensOriginais)
        {
            var arquivoFciItem = DBGaldeZa.CreateObject<ArquivoFciItem>();
            var arquivoFci = DBGaldeZa.CreateObject<ArquivoFci>();

            var listaDeCodMercadorias = itensOriginais.Select(x => x.CodigoMercadoria).ToList();

            // SetQuote quotes each identifier for the current SQL dialect, so the same text serves
            // every supported database.
            ISqlQueryGenerator generator = SqlDialectFactory.Generator;
            int tamanhoDoLote = 1000;
            List<string> queries = new List<string>();

            for (int i = 0; i < listaDeCodMercadorias.Count; i += tamanhoDoLote)
            {
                var lote = listaDeCodMercadorias.Skip(i).Take(tamanhoDoLote);
                // Quotes inside item codes are doubled before the codes are joined into the quoted
                // IN list.
                var listaDeCodMercadoriasString = "('" + string.Join("','", lote.Select(codigo => codigo?.Replace("'", "''"))) + "')";

                // Rows are grouped by item and file creation date, taking MAX of the code within a
                // date. Then they are numbered per item, newest date first, so row 1 is the latest
                // file.
                queries.Add($@"
                    SELECT
                        ROW_NUMBER() OVER (PARTITION BY t0.{generator.SetQuote(ArquivoFciItem.FieldsName.CodigoMercadoria)} ORDER BY t1.{generator.SetQuote(ArquivoFci.FieldsName.DataCriacao)} DESC) AS {generator.SetQuote("RowNum")},
                        t0.{generator.SetQuote(ArquivoFciItem.FieldsName.CodigoMercadoria)},
                        MAX({generator.SetQuote(ArquivoFciItem.FieldsName.CodigoFci)}) as {generator.SetQuote(ArquivoFciItem.FieldsName.CodigoFci)}
                    FROM
                        {generator.SetQuote(arquivoFciItem.TableName)} t0
                    INNER JOIN
                        {generator.SetQuote(arquivoFci.TableName)} t1 ON t0.{generator.SetQuote(ArquivoFciItem.FieldsName.ArquivoFciId)} = t1.{generator.SetQuote(ArquivoFci.FieldsName.Id)}
                    WHERE
                        t0.{generator.SetQuote(ArquivoFciItem.FieldsName.CodigoMercadoria)} IN {listaDeCodMercadoriasString}
                        AND t1.{generator.SetQuote(ArquivoFci.FieldsName.EntidadeId)} = {entidadeId}
                    GROUP BY
                        t0.{generator.SetQuote(ArquivoFciItem.FieldsName.CodigoMercadoria)}, t1.{generator.SetQuote(ArquivoFci.FieldsName.DataCriacao)}
                ");                
            }

            // Keeps only row 1 of each item. MIN picks one code if the same item reached row 1 in
            // more than one batch, which happens when a code appears twice in the input list.
            string resultadoCodFci = $@"
            WITH {generator.SetQuote("RankedData")} AS (
                {string.Join(" UNION ALL ", queries)}
            )
            SELECT
                MIN({generator.SetQuote("RowNum")}),
                {generator.SetQuote(ArquivoFciItem.FieldsName.CodigoMercadoria)},
                MIN({generator.SetQuote(ArquivoFciItem.FieldsName.CodigoFci)}) as {generator.SetQuote(ArquivoFciItem.FieldsName.CodigoFci)}
            FROM
                {generator.SetQuote("RankedData")}
            WHERE
                {generator.SetQuote("RowNum")} = 1
            GROUP BY
                {generator.SetQuote(ArquivoFciItem.FieldsName.CodigoMercadoria)};
            ";

            // The rows are mapped to ArquivoFciItem objects holding the item code and its latest
            // FCI code.
            return Connection.Instance.Select<ArquivoFciItem>(resultadoCodFci);
        }
    }
}
