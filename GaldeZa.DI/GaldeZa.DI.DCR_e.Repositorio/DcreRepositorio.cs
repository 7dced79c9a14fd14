/*
 * Builds DCR-e records for a finished product by expanding its production structure into component
 * items and attaching each component's latest qualifying purchase invoice, unit cost and import
 * data. The component load starts in CarregarDCREItensFilhosENotasEntradas. It loads the entity
 * into _entidade, flattens nested structures into summed quantities, and splits components by
 * ProductSrc into national and imported lists. National items are processed first and imported
 * items second, and both share the line counters. Invoice lookup goes through a query-builder
 * search of purchase invoices, then the fiscal movement repository, and for imports an
 * authorization check. The class also offers query builders, transactional save, update and
 * delete, and raw SQL helpers that branch between HANA and SQL Server syntax.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Administrations;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Itens;
using Item = Obberel.DI.B1.Itens.Item;
using Obberel.DI.B1.ProductTrees;
using Obberel.DI.SqlDialects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.DCR_e.Dominio;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.ModelosFiscais;
using GaldeZa.DI.Script;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;

namespace GaldeZa.DI.DCR_e.Repositorio
{
    /// <summary>
    /// Holds per-load state in lineNumNacional, lineNumImportado and _entidade.
    /// CarregarDCREItensFilhosENotasEntradas resets this state on each call, so one instance should
    /// not run two loads at the same time.
    /// </summary>
    public class DcreRepositorio : IDcreRepositorio
    {
        #region Variaveis de Controle de Fonte Produtos
        /// <summary>
        /// The ProductSrc codes 1, 2, 6 and 7 mark foreign origin. Only 1 and 6 are used by
        /// DefinirImportacaoDireta; the list filters and the query builder use literal numbers with
        /// the same values.
        /// </summary>
        private const int fonteProdutoEstrangeiroDireta = 1;
        private const int fonteProdutoEstrangeiroMercado = 2;
        private const int fonteProdutoEstrangeiroSimilarNacional = 6;
        private const int fonteProdutoEstrangeiroListaResolucaoCA = 7;
        /// <summary>
        /// The ProductSrc codes 0, 3, 4, 5 and 8 mark national origin. Any other code belongs to
        /// neither list, so such a component is dropped from the load.
        /// </summary>
        private const int fonteNacional = 0;
        private const int fonteNacionalMercado = 3;
        private const int fonteNacionalProducao = 4;
        private const int fonteNacionalMercadoria = 5;
        private const int fonteNacionalMercadoriaConteudoImportado70 = 8;
        #endregion

        #region [ String Fix]
        /// <summary>
        /// The maximum length kept for the import document number. For example, a 12-character
        /// value is cut to its first 10 characters, and a value of 10 characters or fewer is kept
        /// whole.
        /// </summary>
        private const int tamMaxDi = 10;
        /// <summary>
        /// This is compared with the invoice line's Currency to decide whether the line price is in
        /// reais and must be divided by the dollar rate.
        /// </summary>
        private const string simboloReal = "R$";
        /// <summary>
        /// This is compared with the movement's Estado to send foreign-state purchases to the
        /// customized-price procedure when the entity enables it.
        /// </summary>
        private const string exterior = "EX";
        #endregion

        /// <summary>
        /// These are the running line numbers for the national and imported child lists. Both start
        /// at 1 for each load and are shared by the two Definir methods, so an item reclassified in
        /// the national pass consumes an imported number.
        /// </summary>
        private int lineNumNacional;
        private int lineNumImportado;

        /// <summary>
        /// This holds the fiscal entity of the current load, set by
        /// CarregarDCREItensFilhosENotasEntradas. DefinirCustoUnitario and ObterCotacaoDolarPeloDia
        /// read it to decide on the customized price, and ObterCotacaoDolarPeloDia also uses it to
        /// decide whether a missing rate throws. The constructor creates an empty one so those
        /// reads never see null.
        /// </summary>
        private Entidade _entidade;

        private string folder = @"C:\Temp\";
        private string fileName = "DCREProcedureLog.txt";

        #region Propriedades Globals

        public DCREItemPai dcreItemPai { get; set; }
        public decimal quantLinhasRegistro { get; set; }
        #endregion

        /// <summary>
        /// This repository supplies the fiscal entry movements whose invoice, supplier, CST and
        /// import fields fill each child item.
        /// </summary>
        private MovimentoRepositorio _movimentoRepositorio = new MovimentoRepositorio();

        #region Construtor Default

        /// <summary>
        /// This starts the counter at zero and creates an empty entity, so methods that read
        /// _entidade do not dereference null before a load runs.
        /// </summary>
        public DcreRepositorio()
        {
            quantLinhasRegistro = decimal.Zero;
            _entidade = new Entidade();
        }

        #endregion

        #region [/*----------------------------- GETS -----------------------------*/]

        /// <summary>
        /// Loads every header and resolves its company name with one entity lookup per record, so
        /// the cost grows with the number of headers.
        /// </summary>
        public List<DCREItemPai> ObterTodosDCREItemPais()
        {
            try
            {
                var dcreItemPais = DBTaxOne.GetAll<DCREItemPai>();
                foreach (var dcreItemPai in dcreItemPais)
                {
                    // EntidadeID is copied into a fresh entity before GetByKey, which reads by the
                    // key set on the object. The resulting RazaoSocial fills the display field.
                    var entidade = DBTaxOne.CreateObject<Entidade>();
                    entidade.ID = dcreItemPai.EntidadeID;
                    entidade.GetByKey();
                    dcreItemPai.Entidade = entidade.RazaoSocial;
                }
                return dcreItemPais;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Retorna um objeto TableQuery que obtem os dados de item.
        /// </summary>
        public TableQuery ObterTableQueryDCREItemPai(string companyDB)
        {
            // Three table objects on the same company database give the item, NCM and product-tree
            // tables with aliases T0, T2 and T3.
            Item item = new Item(companyDB);
            NCMCode itemNCM = new NCMCode(companyDB);
            ProductTree productTree = new ProductTree(companyDB);

            // The selected fields come from the item and NCM tables only. The product-tree join
            // serves just as a filter.
            TableQuery tableQueryItem = new TableQuery(item, false, "T0");
            TableQuery tableQueryNCM = new TableQuery(itemNCM, false, "T2");
            TableQuery tableQueryProductTree = new TableQuery(productTree, false, "T3");
            tableQueryItem.Fields.Add(item.Collumns[Item.FieldsName.ItemCode]);
            tableQueryItem.Fields.Add(item.Collumns[Item.FieldsName.ItemName]);
            tableQueryItem.Fields.Add(itemNCM.Collumns[NCMCode.FieldsName.NcmCode]);
            tableQueryItem.Fields.Add(item.Collumns[Item.FieldsName.SalUnitMsr]);
            tableQueryItem.Fields.Add(item.Collumns[Item.FieldsName.SWeight1]);

            // This joins the item's NCMCode column to the NCM table's AbsEntry, which turns the
            // numeric key into the readable NCM code.
            QueryParam queryParamNCMCode = new QueryParam(item.Collumns[Item.FieldsName.NCMCode]);
            queryParamNCMCode.Value1Column = new QueryParam(itemNCM.Collumns[NCMCode.FieldsName.AbsEntry]);
            queryParamNCMCode.Relationship = eRelationship.And;

            // This joins ItemCode to the product tree's Code, which matches items that are
            // themselves the parent of a structure.
            QueryParam queryParamTreeType = new QueryParam(item.Collumns[Item.FieldsName.ItemCode]);
            queryParamTreeType.Value1Column = new QueryParam(productTree.Collumns[ProductTree.FieldsName.Code]);
            queryParamTreeType.Relationship = eRelationship.And;

            // The NCM join is left, so items without an NCM still appear with an empty code. The
            // structure join is inner, so only items that have a production structure are
            // returned.
            Join joinCFOPItem = new Join(tableQueryNCM, new WhereCollection(queryParamNCMCode));
            joinCFOPItem.RelationShip = eJoinRelationShip.Left;
            Join joinTreeType = new Join(tableQueryProductTree, new WhereCollection(queryParamTreeType));
            joinTreeType.RelationShip = eJoinRelationShip.Inner;

            tableQueryItem.Joins.Add(joinCFOPItem);
            tableQueryItem.Joins.Add(joinTreeType);

            // There is a single condition, keeping only inventory items flagged 'Y'. The Or
            // relationship has no second condition to combine with.
            tableQueryItem.Where.Add(new QueryParam(item.Collumns[Item.FieldsName.InvntItem], eCondition.Equal, (object)'Y') { Relationship = eRelationship.Or });
            return tableQueryItem;
        }

        /// <summary>
        /// Obtem a entidade dos parametros fiscais.
        /// </summary>
        /// <param name="entidadeId"></param>
        /// <returns></returns>
        private Entidade ObterEntidade(int entidadeId)
        {
            // The entity is loaded by key and its lines are filled before use, so later reads such
            // as PrecoCustomizadoDCRE and CompanyDb see complete data.
            var entidade = DBTaxOne.GetByKey<Entidade>(entidadeId, "Entidade");
            entidade.FillLines();
            return entidade;
        }

        /// <summary>
        /// Carrega os itens do DCRE-Item Pai filho que pertence a estrutura da produção.
        /// </summary>
        /// <param name="dcreEItemPai"></param>
        /// <param name="companyDB"></param>
        /// <param name="itemCode"></param>
        public void CarregarDCREItensFilhosENotasEntradas(DCREItemPai dcreEItemPai, string companyDB, string itemCode)
        {
            // The product tree is loaded by the finished item's code. Its Lines are the direct
            // components, and each one is either a leaf item or a sub-structure that needs
            // expanding.
            try
            {
                // If the item has no structure, GetByKey's result is ignored here, Lines
                // contributes nothing and the parent gets no children. VerificarSeItemEEstrutura
                // is the separate check that rejects such items.
                ProductTree itemEstrutura = new ProductTree(companyDB);
                itemEstrutura.GetByKey(itemCode);

                List<Item> itensFilhos = new List<Item>();

                Dictionary<string, decimal> itensSubEstruturasFilhos = new Dictionary<string, decimal>();

                // The entity must be set before the Definir methods run, because the cost and
                // exchange-rate steps read _entidade.
                _entidade = ObterEntidade(dcreEItemPai.EntidadeID);

                // A component that is itself a structure is expanded recursively into summed leaf
                // quantities. A leaf component is loaded as an Item and kept only when it exists.
                foreach (var componenteEstrutura in itemEstrutura.Lines)
                {
                    ProductTree itemSubEstrutura = new ProductTree(companyDB);
                    var temItemSubEstrutura = itemSubEstrutura.GetByKey(componenteEstrutura.Code);

                    if (temItemSubEstrutura)
                    {
                        // The parent line quantity is passed as the multiplier, so nested
                        // quantities are scaled by it. For example, 2 of a sub-assembly with 3 of
                        // X each gives X = 6.
                        itensSubEstruturasFilhos = BuscarItensSubEstruturas(itensSubEstruturasFilhos, itemSubEstrutura, componenteEstrutura.Quantity, companyDB);
                    }
                    else
                    {
                        // Direct leaf components keep their own structure line quantity later,
                        // through DefinirQuantidadeComponente, rather than a dictionary entry.
                        Item itemPai = new Item(companyDB);
                        var itemPaiExiste = itemPai.GetByKey(componenteEstrutura.Code);
                        if (itemPaiExiste)
                            itensFilhos.Add(itemPai);
                    }
                }

                // Leaves reached through sub-structures are loaded as Items in dictionary order. A
                // code that is also a direct component is added a second time.
                foreach (var item in itensSubEstruturasFilhos)
                {
                    Item itemPai = new Item(companyDB);
                    var itemPaiExiste = itemPai.GetByKey(item.Key);
                    if (itemPaiExiste)
                        itensFilhos.Add(itemPai);
                }

                #region [Itens|ProductScr]
                /* PRODUCTSRC: é uma propriedade que identifica se um item é Nacional ou Estrangeiro.
                 * NACIONAL = --> 0
                 * NACIONAL MERCADO = --> 3
                 * NACIONAL PRODUCAO = --> 4
                 * NACIONAL MERC. M -> 5
                 * NACIONAL CONTEUDO IMPORTADO 70 -> 8*/
                var itensFilhosNacionais = (from c in itensFilhos where c.ProductSrc == 0 || c.ProductSrc == 3 || c.ProductSrc == 4 || c.ProductSrc == 5 || c.ProductSrc == 8 select c).ToList();
                // This partition is by ProductSrc code. An item whose code is in neither set, for
                // example 9, goes to neither list and produces no child line.
                var itensFilhosImportados = (from c in itensFilhos where c.ProductSrc == 1 || c.ProductSrc == 2 || c.ProductSrc == 6 || c.ProductSrc == 7 select c).ToList();
                #endregion

                // The counters reset per load. Nationals run first so that any national item
                // reclassified as imported takes imported numbers before the true imported items,
                // which then continue from there.
                lineNumNacional = 1;
                lineNumImportado = 1;
                DefinirItensFilhosNacionaisENotasEntradas(dcreEItemPai, itensFilhosNacionais, itemEstrutura, companyDB, itensSubEstruturasFilhos);
                DefinirItensFilhosImportadosENotasEntradas(dcreEItemPai, itensFilhosImportados, itemEstrutura, companyDB, itensSubEstruturasFilhos);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Registrar um item e sua ultima nota de entrada de acordo com filtros.
        /// </summary>
        /// <param name="dcreEItemPai"></param>
        /// <param name="itensFilhosNacionais"></param>
        /// <param name="itemEstrutura"></param>
        /// <param name="companyDB"></param>
        /// <param name="itensSubEstruturasFilhos"></param>
        private void DefinirItensFilhosNacionaisENotasEntradas(DCREItemPai dcreEItemPai, List<Item> itensFilhosNacionais, ProductTree itemEstrutura, string companyDB, Dictionary<string, decimal> itensSubEstruturasFilhos)
        {
            // Each national component becomes one child line. A line with no qualifying invoice is
            // still added, but with only its code, description, NCM and quantity.
            foreach (var itemNacional in itensFilhosNacionais)
            {
                var itemFilho = DBTaxOne.CreateObject<DCREItemFilho>();
                // A direct structure line is found by code. For leaves reached through
                // sub-structures this is null, and the quantity then comes from the dictionary.
                var componenteEstrutura = itemEstrutura.Lines.Where(c => c.Code == itemNacional.ItemCode).FirstOrDefault();

                // This is the newest non-cancelled model 55 purchase invoice for the item up to
                // the parent's DataFinal, resolved to its fiscal movement.
                var ultimaNotaEntrada = ObterUltimaNotaDeEntradaPor(itemNacional.ItemCode, companyDB, dcreEItemPai.EntidadeID, dcreEItemPai.DataFinal);

                itemFilho.CodigoItem = itemNacional.ItemCode;
                itemFilho.DescricaoItem = itemNacional.ItemName;
                itemFilho.NCM = ObterNCMPorCodigo(companyDB, itemNacional.NCMCode);
                // For example, a direct line with quantity 2.5 yields 2.5, and a sub-structure
                // leaf summed to 6 yields 6.
                itemFilho.QuantidadeUtilizada = DefinirQuantidadeComponente(componenteEstrutura, itemNacional, itensSubEstruturasFilhos);
                itemFilho.TipoItem = (int)TipoItemFilhoEnum.Nacional;
                itemFilho.LineNum = lineNumNacional;
                lineNumNacional++;

                // A null result or DocEntry zero both mean no invoice was found, so no invoice
                // fields or DCRENotaEntrada are attached.
                if (ultimaNotaEntrada == null || ultimaNotaEntrada.DocEntry == decimal.Zero)
                {
                    dcreEItemPai.DCREItensFilhos.Add(itemFilho);
                }
                else
                {
                    // The rate is read for the invoice date. If none exists and the entity lacks
                    // the customized price, this throws and the whole load fails.
                    var cotacaoDolarDia = ObterCotacaoDolarPeloDia(ultimaNotaEntrada.DocDoc, companyDB);

                    itemFilho.NumNotaFiscalEntrada = ultimaNotaEntrada.Serial;
                    itemFilho.NumSerieNFE = ultimaNotaEntrada.SeriesStr;
                    itemFilho.CNPJFornecedor = ultimaNotaEntrada.Cnpj;
                    itemFilho.InscricaoEstadualFornecedor = ultimaNotaEntrada.InscrEstadual;
                    itemFilho.DataEmissaoNFE = ultimaNotaEntrada.DocDoc;
                    itemFilho.UnidadeCompra = ultimaNotaEntrada.UnitMsr;
                    // The national cost uses the invoice line Price, not StockSum as in the
                    // imported path.
                    itemFilho.CustoUnitario = ObterCustoUnitarioNacional(ultimaNotaEntrada, cotacaoDolarDia, companyDB);
                    itemFilho.ItemEmpresaColigada = false;

                    // A supplier flagged as an affiliated company turns this national item into an
                    // imported line with empty DI fields and the affiliated flag set.
                    if (VerificarNotaEmpresaColigada(companyDB, ultimaNotaEntrada.CardCode))
                    {
                        // Direct import is derived from ProductSrc. For the national codes 0, 3,
                        // 4, 5 and 8 it always yields "N".
                        itemFilho.TipoItem = (int)TipoItemFilhoEnum.Importado;
                        itemFilho.NumDI = string.Empty;
                        itemFilho.NumAdicaoDI = string.Empty;
                        itemFilho.IndicadorImpDireta = DefinirImportacaoDireta(itemNacional);
                        itemFilho.IndicadorUtilizacaoComSuspensao = GetIndicadorUtilizacaoComSuspensao(ultimaNotaEntrada);
                        itemFilho.IndicadorReducaoII = "N";
                        itemFilho.NumComponenteImportado = string.Empty;
                        itemFilho.ItemEmpresaColigada = true;
                        // The line number is switched to the imported sequence. The national
                        // counter, already incremented above, is decremented back, so the next
                        // national item reuses the freed number. For example, national 3 becoming
                        // imported 1 leaves the next national item at 3.
                        itemFilho.LineNum = lineNumImportado;
                        lineNumImportado++;
                        lineNumNacional--;
                    }

                    var dcreeNotaEntrada = DBTaxOne.CreateObject<DCRENotaEntrada>();
                    dcreeNotaEntrada.DocEntry = ultimaNotaEntrada.DocEntry;
                    dcreeNotaEntrada.CardCode = ultimaNotaEntrada.CardCode;
                    dcreeNotaEntrada.CardName = ultimaNotaEntrada.CardName;
                    dcreeNotaEntrada.DocDate = ultimaNotaEntrada.DocDoc;
                    dcreeNotaEntrada.Serial = ultimaNotaEntrada.Serial;
                    dcreeNotaEntrada.NomeItem = ultimaNotaEntrada.Item;
                    dcreeNotaEntrada.DescricacaoItem = ultimaNotaEntrada.Descricao;
                    dcreeNotaEntrada.Quantidade = ultimaNotaEntrada.Qtd;
                    // The price is the movement value divided by its quantity, so a Qtd of zero
                    // makes the decimal division throw DivideByZeroException.
                    dcreeNotaEntrada.PrecoUnit = ultimaNotaEntrada.ValorMercadoria / ultimaNotaEntrada.Qtd;
                    itemFilho.DCRENotasEntradas.Add(dcreeNotaEntrada);

                    dcreEItemPai.DCREItensFilhos.Add(itemFilho);
                }
            }
        }

        /// <summary>
        /// Obtem o custo unitario do item, realiza a divisão do rateio / quantidade em nota para a consultar o custo unitario em reais.
        /// </summary>
        /// <param name="ultimaNotaEntrada"></param>
        /// <param name="cotacaoDolarDia"></param>
        /// <param name="companyDB"></param>
        /// <returns></returns>
        private decimal ObterCustoUnitarioNacional(Movimento ultimaNotaEntrada, decimal cotacaoDolarDia, string companyDB)
        {
            Obberel.DI.B1.Documents.Line notaEntradaLinha = new Line(companyDB, eDocumentObjectType.PurchaseInvoices);
            notaEntradaLinha.GetByKey(ultimaNotaEntrada.DocEntry, ultimaNotaEntrada.LineNum - 1);

            // A zero line Price falls back to the movement value per unit multiplied by the rate.
            // For example, 100 / 4 × 5 gives 125.
            if (notaEntradaLinha.Price == decimal.Zero)
            {
                return (ultimaNotaEntrada.ValorMercadoria / ultimaNotaEntrada.Qtd) * cotacaoDolarDia;
            }
            else
            {
                // A line priced in reais is divided by the rate. For example, Price 50 at rate 5
                // gives 10.
                if (notaEntradaLinha.Currency.Equals(simboloReal))
                {
                    // A zero rate is replaced by 1, so Price 50 returns 50 instead of dividing by
                    // zero.
                    cotacaoDolarDia = cotacaoDolarDia == decimal.Zero ? decimal.One : cotacaoDolarDia;
                    return notaEntradaLinha.Price / cotacaoDolarDia;
                }
                else
                {
                    // Other currencies divide the movement value by the line quantity and then by
                    // the rate. For example, 100 / 4 / 5 gives 5, and here a zero rate is not
                    // replaced.
                    return (ultimaNotaEntrada.ValorMercadoria / notaEntradaLinha.Quantity) / cotacaoDolarDia;
                }
            }
        }

        /// <summary>
        /// Valida se o parceiro de negocio e coligado para realizar o registro da nota fiscal de entrada.
        /// </summary>
        /// <param name="companyDB"></param>
        /// <param name="cardCode"></param>
        /// <returns></returns>
        private bool VerificarNotaEmpresaColigada(string companyDB, string cardCode)
        {
            string queryCount;
            string result;
            bool resultado;

            try
            {
                // The same lookup is written twice because HANA needs quoted identifiers and
                // "schema".table, while SQL Server uses db..table.
                if (Connection.Instance.IsHana)
                {
                    queryCount = "select \"U_TX_DCReEmpColigada\" from " +
                        "\"" + companyDB + "\".OCRD where \"CardCode\" = '" + EscaparSql(cardCode) + "'";
                    result = Connection.Instance.SqlExecuteScalar<string>(queryCount);

                    // Any non-empty value other than "N" counts as affiliated. For example, "Y"
                    // gives true, while "N", empty or a missing row give false.
                    if (result != null && result != string.Empty && !(result.Equals("N")))
                    {
                        resultado = true;
                    }
                    else
                    {
                        resultado = false;
                    }
                }
                else
                {
                    // The card code goes through EscaparSql, which doubles single quotes before it
                    // is placed in the literal.
                    queryCount = "select U_TX_DCReEmpColigada from " +
                            companyDB + "..OCRD where CardCode = '" + EscaparSql(cardCode) + "'";
                    result = Connection.Instance.SqlExecuteScalar<string>(queryCount);

                    if (result != null && result != string.Empty && !(result.Equals("N")))
                    {
                        resultado = true;
                    }
                    else
                    {
                        resultado = false;
                    }
                }

            }
            catch (Exception)
            {
                // Any query or conversion error makes the supplier count as not affiliated, so the
                // item keeps its national classification.
                resultado = false;
            }

            return resultado;
        }

        /// <summary>
        /// Defini a quantidade utilizada pelo componente no produto acabado.
        /// </summary>
        /// <param name="componenteEstrutura"></param>
        /// <param name="itemB1"></param>
        /// <param name="itensSubEstruturasFilhos"></param>
        /// <returns></returns>
        private decimal DefinirQuantidadeComponente(ProductTreeLine componenteEstrutura, Item itemB1, Dictionary<string, decimal> itensSubEstruturasFilhos)
        {
            // A direct structure line wins. Only leaves found through sub-structures read the
            // summed dictionary quantity.
            if (componenteEstrutura != null)
            {
                return componenteEstrutura.Quantity;
            }
            else
            {
                // FirstOrDefault on a missing key returns a default KeyValuePair, so an item found
                // in neither place gets quantity 0 instead of an error.
                var itemSubEstrutura = itensSubEstruturasFilhos.Where(c => c.Key.Equals(itemB1.ItemCode)).FirstOrDefault();
                return itemSubEstrutura.Value;
            }
        }

        /// <summary>
        /// Registrar um item e sua ultima nota de entrada por importação direta se for o caso de acordo com filtros.
        /// </summary>
        /// <param name="dcreEItemPai"></param>
        /// <param name="itensFilhosImportados"></param>
        /// <param name="itemEstrutura"></param>
        /// <param name="companyDB"></param>
        /// <param name="itensSubEstruturasFilhos"></param>
        private void DefinirItensFilhosImportadosENotasEntradas(DCREItemPai dcreEItemPai, List<Item> itensFilhosImportados, ProductTree itemEstrutura, string companyDB, Dictionary<string, decimal> itensSubEstruturasFilhos)
        {
            // Each imported component becomes one child line numbered in the imported sequence,
            // continuing after any national items that were reclassified in the earlier pass.
            foreach (var itemImportado in itensFilhosImportados)
            {
                var itemFilho = DBTaxOne.CreateObject<DCREItemFilho>();
                var componenteEstrutura = itemEstrutura.Lines.Where(c => c.Code == itemImportado.ItemCode).FirstOrDefault();

                // Unlike the national path, this searches up to 15 recent invoices and skips
                // import-CFOP invoices that are not authorized.
                var ultimaNotaEntrada = ObterUltimaNotaDeEntradaExportacao(itemImportado.ItemCode, companyDB, dcreEItemPai.EntidadeID, dcreEItemPai.DataFinal);

                itemFilho.CodigoItem = itemImportado.ItemCode;
                itemFilho.DescricaoItem = itemImportado.ItemName;
                itemFilho.NCM = ObterNCMPorCodigo(companyDB, itemImportado.NCMCode);
                itemFilho.QuantidadeUtilizada = DefinirQuantidadeComponente(componenteEstrutura, itemImportado, itensSubEstruturasFilhos);
                itemFilho.TipoItem = (int)TipoItemFilhoEnum.Importado;
                // The increment happens before the invoice check, so lines without an invoice
                // still consume a number.
                itemFilho.LineNum = lineNumImportado;
                lineNumImportado++;
                
                // As in the national path, a missing invoice leaves the line with only item data
                // and no nested invoice.
                if (ultimaNotaEntrada == null || ultimaNotaEntrada.DocEntry == decimal.Zero)
                {
                    dcreEItemPai.DCREItensFilhos.Add(itemFilho);
                }
                else
                {
                    var cotacaoDolarDia = ObterCotacaoDolarPeloDia(ultimaNotaEntrada.DocDoc, companyDB);

                    itemFilho.NumNotaFiscalEntrada = ultimaNotaEntrada.Serial;
                    itemFilho.NumSerieNFE = ultimaNotaEntrada.SeriesStr;
                    itemFilho.CNPJFornecedor = ultimaNotaEntrada.Cnpj;
                    itemFilho.InscricaoEstadualFornecedor = ultimaNotaEntrada.InscrEstadual;
                    itemFilho.DataEmissaoNFE = ultimaNotaEntrada.DocDoc;
                    itemFilho.UnidadeCompra = ultimaNotaEntrada.UnitMsr;
                    // The cost is set on itemFilho directly. Under the customized price this can
                    // also fill freight, insurance, weight and FOB fields.
                    DefinirCustoUnitario(ultimaNotaEntrada, cotacaoDolarDia, companyDB, itemFilho, dcreEItemPai);

                    // The import document number is cut to tamMaxDi. NumeroDocumentoImportacao
                    // must not be null here, since Length is read.
                    itemFilho.NumDI = ultimaNotaEntrada.NumeroDocumentoImportacao.Length >= tamMaxDi ? ultimaNotaEntrada.NumeroDocumentoImportacao.Substring(0, tamMaxDi) : ultimaNotaEntrada.NumeroDocumentoImportacao;
                    itemFilho.NumAdicaoDI = ultimaNotaEntrada.NumeroDI;
                    // This gives "S" only for ProductSrc 1 or 6. Codes 2 and 7 give "N".
                    itemFilho.IndicadorImpDireta = DefinirImportacaoDireta(itemImportado);
                    // The suspension indicator is read from the CST, for example "0050" gives "S".
                    itemFilho.IndicadorUtilizacaoComSuspensao = GetIndicadorUtilizacaoComSuspensao(ultimaNotaEntrada);
                    itemFilho.IndicadorReducaoII = "N";
                    // The addition sequence is looked up only when an import document number
                    // exists. Otherwise the field is left empty.
                    itemFilho.NumComponenteImportado = (decimal)(ultimaNotaEntrada.NumeroDocumentoImportacao.Length) > decimal.Zero ? ObterNumeroDIItem(ultimaNotaEntrada.DocEntry, ultimaNotaEntrada.LineNum - 1, companyDB) : string.Empty;
                    itemFilho.ItemEmpresaColigada = false;

                    var dcreeNotaEntrada = DBTaxOne.CreateObject<DCRENotaEntrada>();
                    dcreeNotaEntrada.DocEntry = ultimaNotaEntrada.DocEntry;
                    dcreeNotaEntrada.CardCode = ultimaNotaEntrada.CardCode;
                    dcreeNotaEntrada.CardName = ultimaNotaEntrada.CardName;
                    dcreeNotaEntrada.DocDate = ultimaNotaEntrada.DocDoc;
                    dcreeNotaEntrada.Serial = ultimaNotaEntrada.Serial;
                    dcreeNotaEntrada.NomeItem = ultimaNotaEntrada.Item;
                    dcreeNotaEntrada.DescricacaoItem = ultimaNotaEntrada.Descricao;
                    dcreeNotaEntrada.Quantidade = ultimaNotaEntrada.Qtd;
                    dcreeNotaEntrada.PrecoUnit = ultimaNotaEntrada.ValorMercadoria / ultimaNotaEntrada.Qtd;
                    itemFilho.DCRENotasEntradas.Add(dcreeNotaEntrada);
                    dcreEItemPai.DCREItensFilhos.Add(itemFilho);
                }
            }
        }

        /// <summary>
        /// Define se a nota de entrada e um tipo de cst baseado em suspensão.
        /// </summary>
        /// <param name="ultimaNotaEntrada"></param>
        /// <returns></returns>
        private string GetIndicadorUtilizacaoComSuspensao(Movimento ultimaNotaEntrada)
        {
            // CSTs shorter than four characters cannot hold the two-character code at positions
            // 2–3, so they give "N". For example, "000" gives "N".
            if (ultimaNotaEntrada.CstIcms.Length < 4)
            {
                return "N";
            }

            // Characters at index 2 and 3 are compared. For example, "0050" yields "50" and gives
            // "S", while "0000" gives "N".
            if (ultimaNotaEntrada.CstIcms.Substring(2, 2).Equals("50"))
            {
                return "S";
            }
            else
            {
                return "N";
            }
        }

        /// <summary>
        /// Recupera os valores da nota de entrada de acordo com o query.
        /// A procedure 'sp0053_DCReCustomizadoTaxOne' obtem os dados da nota entrada detalhados e realiza os calculos para o registro DCRE.
        /// </summary>
        /// <param name="ultimaNotaEntrada"></param>
        /// <param name="cotacaoDolarDia"></param>
        /// <param name="companyDB"></param>
        /// <param name="dCREItemFilho"></param>
        /// <param name="dcreEItemPai"></param>
        private void DefinirCustoUnitario(Movimento ultimaNotaEntrada, decimal cotacaoDolarDia, string companyDB, DCREItemFilho dCREItemFilho, DCREItemPai dcreEItemPai)
        {
            // The invoice line is loaded with the movement's LineNum minus one. Its DocEntry,
            // LineNum and ItemCode feed the procedure, and its StockSum, Quantity and Currency
            // feed the fallback formula.
            Obberel.DI.B1.Documents.Line notaEntradaLinha = new Line(companyDB, eDocumentObjectType.PurchaseInvoices);
            notaEntradaLinha.GetByKey(ultimaNotaEntrada.DocEntry, ultimaNotaEntrada.LineNum - 1);

            // The procedure path needs both the entity flag and a foreign-state supplier. A
            // domestic supplier under a customized entity still uses the formula below.
            if (_entidade != null && _entidade.PrecoCustomizadoDCRE && ultimaNotaEntrada.Estado.Equals(exterior)) // Procedure que calcula o valor unitatio de acordo com o novo calculo.
            {
                var sp0053_PrecoCustomizadoDCRE = DBTaxOne.CreateObject<sp0053_PrecoCustomizadoDCRE>();

                sp0053_PrecoCustomizadoDCRE.CompanyDB = companyDB;
                sp0053_PrecoCustomizadoDCRE.DocEntry = notaEntradaLinha.DocEntry;
                sp0053_PrecoCustomizadoDCRE.Entidade = dcreEItemPai.EntidadeID;
                sp0053_PrecoCustomizadoDCRE.LineNum = notaEntradaLinha.LineNum;
                sp0053_PrecoCustomizadoDCRE.ItemCode = notaEntradaLinha.ItemCode;
                sp0053_PrecoCustomizadoDCRE.Execute(true);

                // If the procedure returns no rows, the cost fields stay unset, and the formula
                // path is not tried.
                if (sp0053_PrecoCustomizadoDCRE.Result.Rows.Count > 0)
                {
                    // Each row overwrites the same fields, so with several rows the last one wins.
                    foreach( DataRow company in sp0053_PrecoCustomizadoDCRE.Result.Rows)
                    {
                        // A conversion failure abandons the rest of that row silently. Fields
                        // assigned before the failing column keep their new values.
                        try
                        {
                            dCREItemFilho.CustoUnitario = Convert.ToDecimal(company["ValorUnitario"]);
                            dCREItemFilho.ValorUnitario = Convert.ToDecimal(company["ValorUnitario"]);
                            dCREItemFilho.ValorTotalFreteDI = Convert.ToDecimal(company["ValorTotalFreteDI"]);
                            dCREItemFilho.ValorTotalSeguroDI = Convert.ToDecimal(company["ValorTotalSeguroDI"]);
                            dCREItemFilho.PesoLiquidoTotalDI = Convert.ToDecimal(company["PesoLiquidoTotalDI"]);
                            dCREItemFilho.PesoLiquidoAdicao = Convert.ToDecimal(company["PesoLiquidoAdicao"]);
                            dCREItemFilho.QuantTotalItensAdicao = Convert.ToDecimal(company["QuantTotalItensAdicao"]);
                            dCREItemFilho.ValorFobUnitItem = Convert.ToDecimal(company["ValorFobUnitItem"]);
                            dCREItemFilho.ValorFreteUnitItem = Convert.ToDecimal(company["ValorFreteUnitItem"]);
                            dCREItemFilho.ValorSeguroUnitItem = Convert.ToDecimal(company["ValorSeguroUnitItem"]);
                        }
                        catch (Exception)
                        {
                        }                       
                    }
                }
            }
            else
            {
                // A zero StockSum falls back to the movement value per unit times the rate. For
                // example, 100 / 4 × 5 gives 125.
                if (notaEntradaLinha.StockSum == decimal.Zero)
                {
                    dCREItemFilho.CustoUnitario = (ultimaNotaEntrada.ValorMercadoria / ultimaNotaEntrada.Qtd) * cotacaoDolarDia;
                }
                else
                {
                    // A line in reais divides StockSum per unit by the rate. For example, 200 / 4
                    // / 5 gives 10, and unlike the national path a zero rate is not replaced here.
                    if (notaEntradaLinha.Currency.Equals(simboloReal))
                    {
                        dCREItemFilho.CustoUnitario = (notaEntradaLinha.StockSum / notaEntradaLinha.Quantity) / cotacaoDolarDia;
                    }
                    else
                    {
                        // Other currencies use the movement value over the line quantity divided
                        // by the rate. For example, 100 / 4 / 5 gives 5.
                        dCREItemFilho.CustoUnitario = (ultimaNotaEntrada.ValorMercadoria / notaEntradaLinha.Quantity) / cotacaoDolarDia;
                    }
                }
            }
        }

        /// <summary>
        /// Defini se e por importação direta caso seja estrangeiro.
        /// </summary>
        /// <param name="itemImportado"></param>
        /// <returns></returns>
        private string DefinirImportacaoDireta(Item itemImportado)
        {
            // The "S"/"N" flag is true only for the direct foreign code 1 or the similar-national
            // code 6.
            return itemImportado.ProductSrc == fonteProdutoEstrangeiroDireta || itemImportado.ProductSrc == fonteProdutoEstrangeiroSimilarNacional ? "S" : "N";
        }

        /// <summary>
        /// Obter a descrição da NCM por código.
        /// </summary>
        /// <param name="companyDB"></param>
        /// <param name="absEntry"></param>
        /// <returns></returns>
        private string ObterNCMPorCodigo(string companyDB, int absEntry)
        {
            // The AbsEntry key is set before GetByKey, so the returned NcmCode is the text code
            // for that numeric entry.
            NCMCode ncm = new NCMCode(companyDB);
            ncm.AbsEntry = absEntry;
            ncm.GetByKey();
            return ncm.NcmCode;
        }

        /// <summary>
        /// Obtem o valor do dolar por dia de acordo com o filtro. Cotação do dolar-USD , BRL-R$
        /// </summary>
        /// <param name="dataNotaEntrada"></param>
        /// <param name="companyDB"></param>
        /// <returns></returns>
        private decimal ObterCotacaoDolarPeloDia(DateTime dataNotaEntrada, string companyDB)
        {
            // The USD rate is read for the exact invoice date from the company database set in
            // DBName.
            var currencyRate = new CurrencyRate();
            currencyRate.DBName = companyDB;

            // When no rate exists for the date, the method throws unless the entity uses the
            // customized price. In that case it returns 1, so costs are not converted.
            if (currencyRate.GetByKey(dataNotaEntrada, "USD"))
                return currencyRate.Rate;
            else
                if(!_entidade.PrecoCustomizadoDCRE)
                    throw new Exception(string.Format("Não foi encontrado cotação do dolar na data {0}.", dataNotaEntrada));
                return decimal.One;
        }

        /// <summary>
        /// Retorna um objeto TableQuery que obtem os dados de item nacional ou importado de acordo com o tipo informado.
        /// </summary>
        public TableQuery ObterTableQueryItens(string companyDB, TipoItemFilhoEnum tipoItem)
        {
            // Unlike the structure query, this adds ProductSrc and has no product-tree join, so
            // any item of the requested origin qualifies.
            Item item = new Item(companyDB);
            NCMCode itemNCM = new NCMCode(companyDB);

            TableQuery tableQueryItem = new TableQuery(item, false, "T0");
            TableQuery tableQueryNCM = new TableQuery(itemNCM, false, "T1");
            tableQueryItem.Fields.Add(item.Collumns[Item.FieldsName.ItemCode]);
            tableQueryItem.Fields.Add(item.Collumns[Item.FieldsName.ItemName]);
            tableQueryItem.Fields.Add(itemNCM.Collumns[NCMCode.FieldsName.NcmCode]);
            tableQueryItem.Fields.Add(item.Collumns[Item.FieldsName.SalUnitMsr]);
            tableQueryItem.Fields.Add(item.Collumns[Item.FieldsName.SWeight1]);
            // ProductSrc is selected so callers can see the origin code used by the filter below.
            tableQueryItem.Fields.Add(item.Collumns[Item.FieldsName.ProductSrc]);

            QueryParam queryParamNCMCode = new QueryParam(item.Collumns[Item.FieldsName.NCMCode]);
            queryParamNCMCode.Value1Column = new QueryParam(itemNCM.Collumns[NCMCode.FieldsName.AbsEntry]);
            queryParamNCMCode.Relationship = eRelationship.And;

            Join joinCFOPItem = new Join(tableQueryNCM, new WhereCollection(queryParamNCMCode));
            joinCFOPItem.RelationShip = eJoinRelationShip.Left;


            // The conditions are joined by Or, one per origin code, matching the national codes 0,
            // 3, 4, 5 and 8. Only the first states eCondition.Equal; the rest set just Value1.
            if (tipoItem == TipoItemFilhoEnum.Nacional)
            {
                tableQueryItem.Where.Add(new QueryParam(item.Collumns[Item.FieldsName.ProductSrc], eCondition.Equal, (object)0) { Relationship = eRelationship.Or });
                tableQueryItem.Where.Add(new QueryParam(item.Collumns[Item.FieldsName.ProductSrc]) { Value1 = 3, Relationship = eRelationship.Or });
                tableQueryItem.Where.Add(new QueryParam(item.Collumns[Item.FieldsName.ProductSrc]) { Value1 = 4, Relationship = eRelationship.Or });
                tableQueryItem.Where.Add(new QueryParam(item.Collumns[Item.FieldsName.ProductSrc]) { Value1 = 5, Relationship = eRelationship.Or });
                tableQueryItem.Where.Add(new QueryParam(item.Collumns[Item.FieldsName.ProductSrc]) { Value1 = 8, Relationship = eRelationship.Or });
            }
            else
            {
                // Any value other than Nacional selects the foreign codes 1, 2, 6 and 7.
                tableQueryItem.Where.Add(new QueryParam(item.Collumns[Item.FieldsName.ProductSrc], eCondition.Equal, (object)1) { Relationship = eRelationship.Or });
                tableQueryItem.Where.Add(new QueryParam(item.Collumns[Item.FieldsName.ProductSrc]) { Value1 = 2, Relationship = eRelationship.Or });
                tableQueryItem.Where.Add(new QueryParam(item.Collumns[Item.FieldsName.ProductSrc]) { Value1 = 6, Relationship = eRelationship.Or });
                tableQueryItem.Where.Add(new QueryParam(item.Collumns[Item.FieldsName.ProductSrc]) { Value1 = 7, Relationship = eRelationship.Or });
            }
            tableQueryItem.Joins.Add(joinCFOPItem);
            return tableQueryItem;
        }

        #endregion

        #region Métodos CRUD

        public void SalvarDCREItemPai(DCREItemPai dcreEItemPai)
        {
            try
            {
                // Complete is reached only after Add succeeds. An exception skips it, leaves the
                // scope uncompleted and is rethrown to the caller.
                using (var scope = TransManager.GetTrans("default", true))
                {
                    // The server date stamps the record. ObterDcreItemPaiPor sorts by this field
                    // to pick the most recent record per item and entity.
                    dcreEItemPai.DataDocumento = DataBaseAdapter.GetServerDate();
                    dcreEItemPai.Add();

                    // Every write path follows the same order: change the record, then Complete,
                    // inside a "default" scope.
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void AtualizarDCREItemPai(DCREItemPai dcreEItemPai)
        {
            try
            {
                using (var scope = TransManager.GetTrans("default", true))
                {
                    dcreEItemPai.Update();
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void RemoverDCREItemPai(DCREItemPai dcreEItemPai)
        {
            try
            {
                using (var scope = TransManager.GetTrans("default", true))
                {
                    // The state is set to osDelete before Remove inside the scope, and Complete
                    // follows only if Remove succeeds.
                    dcreEItemPai.StateRecord = eState.osDelete;
                    dcreEItemPai.Remove();
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        #endregion

        #region Métodos Privados

        public void VerificarSeItemEEstrutura(string companyDB, string itemCode)
        {
            // The existence check loads the item's product tree. Without a tree the component list
            // cannot be generated automatically.
            ProductTree itemEstrutura = new ProductTree(companyDB);
            var existeEstrutura = itemEstrutura.GetByKey(itemCode);

            // Callers use this exception to tell the user to enter components manually.
            if (!existeEstrutura)
            {
                throw new Exception("O item " + itemCode + " não é uma estrutra. Informe os componentes manualmente.");
            }
        }

        /// <summary>
        /// Método recursivo que insere todos os componentes da sub estrutura
        /// </summary>
        /// <param name="itens"></param>
        /// <param name="itemEstrutura"></param>
        /// <param name="quantidadeProducao"></param>
        /// <param name="companyDb"></param>
        /// <returns></returns>
        private Dictionary<string, decimal> BuscarItensSubEstruturas(Dictionary<string, decimal> itens, ProductTree itemEstrutura, decimal quantidadeProducao, string companyDb)
        {
            // itens is both an input and an output. Recursive calls add to the same dictionary, so
            // the return value is the object that was passed in.
            foreach (var itemEstruturaLinha in itemEstrutura.Lines)
            {
                var quantidadeTotal = itemEstruturaLinha.Quantity * quantidadeProducao;

                ProductTree itemSubEstrutura = new ProductTree(companyDb);
                var temItemSubEstrutura = itemSubEstrutura.GetByKey(itemEstruturaLinha.Code);

                // Nested structures recurse with the multiplied quantity, and only leaves are
                // stored, so sub-assembly codes never appear as keys.
                if (temItemSubEstrutura)
                {
                    BuscarItensSubEstruturas(itens, itemSubEstrutura, quantidadeTotal, companyDb);
                }
                else
                {
                    // A leaf reached by several paths has its quantities summed. For example, 6
                    // found earlier plus 4 now gives 10; the entry is removed and re-added with
                    // the total.
                    if (itens.Any(c => c.Key == itemEstruturaLinha.Code))
                    {
                        var itemRemover = itens.Where(c => c.Key == itemEstruturaLinha.Code).FirstOrDefault();
                        var quantDuplicada = itemRemover.Value;
                        itens.Remove(itemEstruturaLinha.Code);
                        itens.Add(itemEstruturaLinha.Code, quantidadeTotal + quantDuplicada);
                    }
                    else
                    {
                        itens.Add(itemEstruturaLinha.Code, quantidadeTotal);
                    }
                }
            }
            return itens;
        }

        public List<DCREItemPai> ObterTodosDCREItemPaisPor(DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                var dcreItemPai = DBTaxOne.CreateObject<DCREItemPai>();

                // The filter is on DataInicial only, including both ends, so a record qualifies
                // when its start date lies within the range, whatever its DataFinal.
                TableQuery tableQueryDCREItemPai = new TableQuery(dcreItemPai, false);
                tableQueryDCREItemPai.Where.Add(new QueryParam(dcreItemPai.Collumns[DCREItemPai.FieldsName.DataInicial], eCondition.BiggerOrEqual, (object)dataInicial));
                tableQueryDCREItemPai.Where.Add(new QueryParam(dcreItemPai.Collumns[DCREItemPai.FieldsName.DataInicial], eCondition.SmallerOrEqual, (object)dataFinal));

                return dcreItemPai.FillCollection<DCREItemPai>(tableQueryDCREItemPai).ToList();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /*
         * Busca notas de entrada para os documentos do tipo NFe a partir dos documentos do OPCH
         * 
         * Documentos NFe de modelo padrão 55
         */
        private List<Document> ObterNotaEntradaPorItemCode(string itemCode, Entidade entidade, DateTime dataFinal, bool umaNota = true)
        {
            // Nota de Entrada de Compra.
            Document purchaseInvoice = new Document(entidade.CompanyDb, eDocumentObjectType.PurchaseInvoices);
            // Nota de Entrada de Compra Linha.
            Line purchaseInvoiceLine = new Line(entidade.CompanyDb, eDocumentObjectType.PurchaseInvoices);
            // Modelo Fiscal.
            var modelFiscalReferencia = DBTaxOne.CreateObject<ModeloFiscalReferencia>();
            // Localiza Nota de Entrada de Compra.
            TableQuery tableQueryPurchaseInvoice = new TableQuery(purchaseInvoice, true, "T0");
            // Localiza Nota de Entrada de Compra Linha.
            TableQuery tableQueryPurchaseInvoiceLine = new TableQuery(purchaseInvoiceLine, false, "T1");
            // Localiza Modelo Fiscal
            TableQuery tableQueryModelFiscal = new TableQuery(modelFiscalReferencia, false, "T2");

            // Documento Nota de Entrada por Entrada de Linha.
            QueryParam queryParamPurchaseInvoiceLine = new QueryParam(purchaseInvoice.Collumns[Document.FieldsName.DocEntry]);
            // The header's DocEntry is joined to the line's DocEntry so that line columns such as
            // ItemCode can be filtered.
            queryParamPurchaseInvoiceLine.Value1Column = new QueryParam(purchaseInvoiceLine.Collumns[Line.FieldsName.DocEntry]);
            queryParamPurchaseInvoiceLine.Relationship = eRelationship.And;
            // Registra Documento de Nota de Entrada por Entrada de Linha.
            Join joinPurchaseInvoiceLine = new Join(tableQueryPurchaseInvoiceLine, new WhereCollection(queryParamPurchaseInvoiceLine));
            tableQueryPurchaseInvoice.Joins.Add(joinPurchaseInvoiceLine);

            // Documento Nota de Entrada por Modelo Fiscal Referencia.
            QueryParam queryParamModelFiscal = new QueryParam(purchaseInvoice.Collumns[Document.FieldsName.Model]);
            // The document Model is joined to the fiscal model reference, so the filter on
            // ModeloFiscal "55" can be applied.
            queryParamModelFiscal.Value1Column = new QueryParam(modelFiscalReferencia.Collumns[ModeloFiscalReferencia.FieldsName.Referencia]);
            queryParamModelFiscal.Relationship = eRelationship.And;
            // Registra Documento de Nota de Entrada por Modelo Fiscal Referencia.
            Join joinModelFiscal = new Join(tableQueryModelFiscal, new WhereCollection(queryParamModelFiscal));
            tableQueryPurchaseInvoice.Joins.Add(joinModelFiscal);

            // Filtro por Código Item.
            tableQueryPurchaseInvoice.Where.Add(new QueryParam(purchaseInvoiceLine.Collumns[Line.FieldsName.ItemCode], eCondition.Equal, itemCode));
            // Filtro por Data Anterior à Data Final.
            tableQueryPurchaseInvoice.Where.Add(new QueryParam(purchaseInvoice.Collumns[Document.FieldsName.DocDate], eCondition.SmallerOrEqual, dataFinal));
            // Filtro por Documentos Do tipo NFe Padrão - 55
            tableQueryPurchaseInvoice.Where.Add(new QueryParam(modelFiscalReferencia.Collumns[ModeloFiscalReferencia.FieldsName.ModeloFiscal], eCondition.Equal, "55"));
            // Filtro por nota de estorno.
            tableQueryPurchaseInvoice.Where.Add(new QueryParam(purchaseInvoice.Collumns[Document.FieldsName.CANCELED], eCondition.Equal, "N"));
            // Ordena a data do documento da última nota de entrada.
            tableQueryPurchaseInvoice.OrderBy.Add(new OrderBy(new QueryParam(purchaseInvoice.Collumns[Document.FieldsName.DocDate]), eOrder.Desc));

            // Top 1 gives only the newest invoice by DocDate. Top 15 gives the candidate list that
            // ObterUltimaNotaDeEntradaExportacao walks through.
            if (umaNota)
            {
                tableQueryPurchaseInvoice.Top = 1;
            }
            else
            {
                tableQueryPurchaseInvoice.Top = 15;
            }

            // The administration record with Code 1 tells whether the company uses multiple
            // branches.
            var administracao = new Administration(entidade.CompanyDb);
            administracao.Code = 1;
            administracao.GetByKey();

            // With branches enabled, invoices are limited to the entity's BusinessPlaceId.
            // Otherwise every branch's invoices qualify.
            if (administracao.MltpBrnchs == eYesNo.Yes)
            {
                tableQueryPurchaseInvoice.Where.Add(new QueryParam(purchaseInvoice.Collumns[Document.FieldsName.BPLId], eCondition.Equal, entidade.BusinessPlaceId));
            }

            // This is added after Top and OrderBy but before execution, so the branch filter still
            // applies.
            return purchaseInvoice.FillCollection<Document>(tableQueryPurchaseInvoice).ToList();
        }

        /// <summary>
        /// Método que obtem uma lista de movimentos baseada na data final para fazer o filtro e identificar as notas que possuem o
        /// item de exportação.
        /// </summary>
        /// <param name="itemCode"></param>
        /// <param name="companyDB"></param>
        /// <param name="entidadeId"></param>
        /// <param name="dataFinal"></param>
        /// <returns></returns>
        private Movimento ObterUltimaNotaDeEntradaPor(string itemCode, string companyDB, int entidadeId, DateTime dataFinal)
        {
            // The entity is loaded without FillLines. It is needed only for CompanyDb and
            // BusinessPlaceId.
            var entidade = DBTaxOne.GetByKey<Entidade>(entidadeId, "Entidade");
            var purchaseInvoices = ObterNotaEntradaPorItemCode(itemCode, entidade, dataFinal, true);
            // With Top 1 there is at most one document, so this picks it. On an empty list the
            // lambda never runs and the result is null.
            var documento = purchaseInvoices.Where(c => c.DocEntry == purchaseInvoices.Max(d => d.DocEntry)).FirstOrDefault();

            // Callers treat a missing document as no invoice by checking for null or a DocEntry of
            // zero.
            if (documento == null)
            {
                return new Movimento();
            }

            // The movements are the entity's entries for the invoice's date only, so an invoice is
            // matched through its DocDate range.
            var listaMovimentos = _movimentoRepositorio.GetAll(entidadeId, IndicadorOperacaoEnum.Entrada, documento.DocDate, documento.DocDate);

            var listaMovimentoPorItem = listaMovimentos.Where(c => c.Item == itemCode).ToList();

            // The movement with the highest DocEntry for the item on that date is returned. It can
            // belong to another invoice of the same day, and if none matches the result is null.
            return listaMovimentoPorItem.Where(c => c.DocEntry == listaMovimentoPorItem.Max(d => d.DocEntry)).FirstOrDefault();
        }

        /*
         * Busca notas de entrada para os documentos do tipo NFe a partir dos documentos do OPCH
         * *Procedimento criado para obter a nota de entrada de acordo com o navegador de notas de entrada.
         * *Não utilizar para outros fins.
         * 
         * Documentos NFe de modelo padrão 55
         */
        private Movimento ObterUltimaNotaDeEntradaExportacao(string itemCode, string companyDB, int entidadeId, DateTime dataFinal)
        {
            // The entity supplies CompanyDb and branch, and up to 15 invoices are requested
            // instead of one.
            var entidade = DBTaxOne.GetByKey<Entidade>(entidadeId, "Entidade");
            var purchaseInvoices = ObterNotaEntradaPorItemCode(itemCode, entidade, dataFinal, false);

            // An empty list returns an empty movement, which the caller's DocEntry check treats as
            // no invoice.
            if (!purchaseInvoices.Any())
            {
                return new Movimento();
            }

            // Invoices are walked newest first, and the first acceptable one ends the search. For
            // example, if the newest has an import CFOP and is unauthorized, the next one is
            // tried.
            foreach (var item in purchaseInvoices.OrderByDescending(c => c.DocDate)) // Lista as ultimas compras realizadas.
            {
                item.TableName = "OPCH";
                // The table name is set before FillLines so that the purchase invoice lines are
                // loaded and the item's line can be found.
                item.FillLines(true);

                // Only the first line for the item is examined. Invoices without it are skipped.
                var notaEntradaLinha = item.Lines.FirstOrDefault(c => c.ItemCode == itemCode);

                if (notaEntradaLinha != null)
                {
                    // A non-import CFOP is accepted at once, with no authorization check.
                    if (!notaEntradaLinha.CFOPCode.StartsWith("3")) // Valida se o CFOP da nota de entrada não é de importação (iniciado por 3)
                    {
                        return ObterMovimentoFiscalEntrada(entidadeId, itemCode, item);
                    }

                    // An import-CFOP invoice is accepted only when its process status is
                    // Authorized. Otherwise the loop moves to the next older invoice.
                    if (VerificarNfeAutorizada(item.DocEntry, companyDB, entidadeId))
                    {
                        return ObterMovimentoFiscalEntrada(entidadeId, itemCode, item);
                    }
                }
            }
            // Reached when no invoice in the list qualifies, and the caller treats it as no
            // invoice.
            return new Movimento();
        }

        private Movimento ObterMovimentoFiscalEntrada(int entidadeId, string itemCode, Document notaEntrada)
        {
            // Movements of the invoice date are fetched and narrowed to this item and this exact
            // DocEntry.
            var movimentoErp = _movimentoRepositorio.GetAll(entidadeId, IndicadorOperacaoEnum.Entrada, notaEntrada.DocDate, notaEntrada.DocDate);
            // Unlike ObterUltimaNotaDeEntradaPor, this ties the movement to the chosen invoice, so
            // a same-day invoice with a higher DocEntry is not picked.
            var movimento = movimentoErp.Where(c => c.Item == itemCode).ToList().Where(c => c.DocEntry == notaEntrada.DocEntry).FirstOrDefault();

            if (movimento == null)
            {
                return new Movimento();
            }

            return movimento;
        }

        /// <summary>
        /// Obter o numero da DI no item de acordo com o item e a linha da tebela de partidas. Obs: Verificar sempre a versão no genericFunction3
        /// </summary>
        /// <param name="docEntry"></param>
        /// <param name="lineNum"></param>
        /// <param name="companyDB"></param>
        /// <returns></returns>
        private string ObterNumeroDIItem(int docEntry, int lineNum, string companyDB)
        {
            string queryCount = "";
            string result = "";
            string db = "";
            string resultado = "";

            try
            {
                // Both branches do the same work: choose DBInvOne if it exists, otherwise the
                // company database, then read NumberSeq.
                if (Connection.Instance.IsHana)
                {
                    // A schema count of 1 or more switches the lookup to DBInvOne.
                    queryCount = @"select count(*) from ""SYS"".P_SCHEMAS_ WHERE NAME = 'DBInvOne'";

                    var existSchema = Connection.Instance.SqlExecuteScalar<int>(queryCount);
                    db = string.Empty;

                    if (existSchema >= 1)
                    {
                        db = @"DBInvOne";
                    }
                    else
                    {
                        db = companyDB;
                    }

                    // docEntry and lineNum are integers placed directly in the text. ObjType 18
                    // and the line key select the importer row for this invoice line.
                    queryCount = @"select 	T0.""NumberSeq"" from """ + db + @""".""ImporterAddition"" T0 inner join """ + db + @""".""Importer"" T1 on T1.""Id"" = T0.""ImporterId"" " +
                        $"where T1.\"DocEntry\" = {docEntry} and T1.\"ObjType\" = 18 and T1.\"LineNum\" = {lineNum} ";

                    result = Connection.Instance.SqlExecuteScalar<string>(queryCount);

                    // A missing or empty sequence becomes "0", which then fills
                    // NumComponenteImportado.
                    if (result == null || result == string.Empty)
                    {
                        resultado = decimal.Zero.ToString();
                    }
                    else
                    {
                        resultado = result;
                    }
                }
                else
                {
                    // On SQL Server the database list is checked instead of the HANA schema view.
                    queryCount = @"select count(*) From sys.sysdatabases Where name='DBInvOne'";

                    var existSchema = Connection.Instance.SqlExecuteScalar<int>(queryCount);
                    db = string.Empty;

                    if (existSchema >= 1)
                    {
                        db = @"DBInvOne";
                    }
                    else
                    {
                        db = companyDB;
                    }

                    // The database name is in brackets with the .. form, which is the SQL Server
                    // counterpart of the HANA query.
                    queryCount = $@"
                    select 

	                    T0.NumberSeq

                    from [{db}]..ImporterAddition T0
                    inner join [{db}]..[Importer] T1 on T1.Id = T0.ImporterId
                    where T1.DocEntry = {docEntry} and T1.ObjType = 18 and T1.LineNum = {lineNum}
                    ";

                    result = Connection.Instance.SqlExecuteScalar<string>(queryCount);

                    if (result == null || result == string.Empty)
                    {
                        resultado = decimal.Zero.ToString();
                    }
                    else
                    {
                        resultado = result;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, such as a missing table, yields "0" rather than an exception.
                resultado = decimal.Zero.ToString();
            }

            return resultado;

        }

        /// <summary>
        /// Método para atualizar o campo userField do item.
        /// </summary>
        /// <param name="companyDB"></param>
        /// <param name="itemCode"></param>
        /// <param name="numeroDCRE"></param>
        public void AtualizarNumeroDCREItem(string companyDB, string itemCode, string numeroDCRE)
        {
            try
            {
                // Errors anywhere in this method are swallowed, so a failed update leaves the item
                // unchanged without telling the caller.
                var isHana = Connection.Instance.IsHana;

                // A null or empty number skips the update, so an existing value is never cleared
                // from here.
                if (numeroDCRE == string.Empty || numeroDCRE == null)
                {
                    return;
                }

                if (isHana)
                {
                    // The update runs only if the user field TX_NDCRE is registered for OITM, so
                    // databases without it are left alone.
                    if (ExistUserField("OITM", "TX_NDCRE", companyDB))
                    {
                        var query = "update \"" + companyDB + "\".OITM " +
                            "set " +
                            "\"U_TX_NDCRE\" = '" + EscaparSql(numeroDCRE) + "' " +
                            "where " +
                            "\"ItemCode\" = '" + EscaparSql(itemCode) + "'";

                        Connection.Instance.SqlServerExecute(query);
                    }
                }
                else
                {
                    if (ExistUserField("OITM", "TX_NDCRE", companyDB))
                    {
                        // Both values are escaped by EscaparSql before being placed in the quoted
                        // literals.
                        var query = "update " + companyDB + "..OITM " +
                           "set " +
                           "U_TX_NDCRE = '" + EscaparSql(numeroDCRE) + "' " +
                           "where " +
                           "ItemCode = '" + EscaparSql(itemCode) + "'";

                        Connection.Instance.SqlServerExecute(query);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public bool ExistUserField(string pTableName, string pName, string companyDB)
        {
            // The dialect generator supplies quoting and the full table name, so one query text
            // serves both databases.
            var generator = SqlDialectFactory.Generator;

            var tableName = generator.MakeFullTableName(companyDB, "CUFD");

            // One is added to FieldID so a field whose ID is 0 still returns a non-zero value, and
            // 0 can then be read as no match.
            var Query = "Select " + generator.SetQuote("FieldID") + " + 1 " +
                "From " + tableName + " " +
                "Where " + generator.SetQuote("TableID") + " = '" + EscaparSql(pTableName) + "' " +
                " And " + generator.SetQuote("AliasID") + " = '" + EscaparSql(pName) + "'";

            var result = Connection.Instance.SqlExecuteScalar<int>(Query);

            // The result is true when the scalar is non-zero. For example, FieldID 0 returns 1 and
            // gives true.
            return result != 0;
        }

        /// <summary>
        /// Checks whether any header exists for this item code and entity, without regard to dates.
        /// </summary>
        public bool VerificarExisteDcrePor(string codigoItem, int entidadeId)
        {
            var dcreItemPai = DBTaxOne.CreateObject<DCREItemPai>();

            var tableQueryDcreItemPai = new TableQuery(dcreItemPai, false);

            tableQueryDcreItemPai.Where.Add(new QueryParam(dcreItemPai.Collumns[DCREItemPai.FieldsName.CodigoItem], eCondition.Equal, codigoItem));
            tableQueryDcreItemPai.Where.Add(new QueryParam(dcreItemPai.Collumns[DCREItemPai.FieldsName.EntidadeID], eCondition.Equal, entidadeId));

            return dcreItemPai.FillCollection<DCREItemPai>(tableQueryDcreItemPai).ToList().Any();
        }

        /// <summary>
        /// Loads the headers for the item and entity and returns the one with the latest
        /// DataDocumento.
        /// </summary>
        public DCREItemPai ObterDcreItemPaiPor(string codigoItem, int entidadeId)
        {
            try
            {
                var dcreItemPai = DBTaxOne.CreateObject<DCREItemPai>();

                var tableQueryDcreItemPai = new TableQuery(dcreItemPai, false);
                tableQueryDcreItemPai.Where.Add(new QueryParam(dcreItemPai.Collumns[DCREItemPai.FieldsName.CodigoItem], eCondition.Equal, codigoItem));
                tableQueryDcreItemPai.Where.Add(new QueryParam(dcreItemPai.Collumns[DCREItemPai.FieldsName.EntidadeID], eCondition.Equal, entidadeId));

                // Sorting happens in memory after all matches are loaded. DataDocumento is stamped
                // at save time, so the newest save comes first.
                var dcreItemPaiRetorno = dcreItemPai.FillCollection<DCREItemPai>(tableQueryDcreItemPai).ToList()
                    .OrderByDescending(c => c.DataDocumento).FirstOrDefault();

                // With no match, the empty created object is returned instead of null, so callers
                // always get an instance.
                if (dcreItemPaiRetorno == null)
                {
                    return dcreItemPai;
                }

                return dcreItemPaiRetorno;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns true only when the process row's status equals ProcessStatus.Authorized. A
        /// missing row, another status or any error gives false.
        /// </summary>
        public bool VerificarNfeAutorizada(int docEntry, string companyDb, int entidadeId)
        {
            try
            {

                // Hosted environments keep the process table in the company database. Otherwise it
                // sits in DBInvOne.
                var db = Connection.Instance.ConnectionParameter.IsHostedEnvironment
                        ? companyDb
                        : "DBInvOne";

                // isnull turns a null status into 0. DocType 18 and the entity id narrow the row
                // to this document's process.
                var query = $@"
                select

                    isnull([StatusId], 0)

                from [{db}]..[Process]
                where [DocEntry] = {docEntry} and [CompanyId] = {entidadeId} and [DocType] = 18


                ".ConvertSql();

                var isValid = Connection.Instance.SqlExecuteScalar<int>(query);

                // Only an exact match with Authorized passes. Any other status rejects the
                // import-CFOP invoice.
                return isValid == (int)ProcessStatus.Authorized;
            }
            catch (Exception)
            {
                // Errors count as not authorized, so the export search moves on to the next older
                // invoice.
                return false;
            }

        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal. For example,
        /// A'B becomes A''B, and null is returned unchanged.
        /// </summary>
        private static string EscaparSql(string valor)
        {
            return valor == null ? valor : valor.Replace("'", "''");
        }
        #endregion
    }
}
