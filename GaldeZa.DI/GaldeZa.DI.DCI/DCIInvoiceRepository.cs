/*
 * Builds DCI invoice records for one entity and date range from its outgoing fiscal movements.
 * GetDCIInvoices stores the entity, company database and dates in fields, loads and filters
 * outgoing movements and the entity's items, then groups movements by item code into one invoice
 * with one aggregated line per item. Each invoice then gets its CFOP, ALC flag and destination
 * code, and each line is classified as foreign, national, produced with DCRE or produced without
 * DCRE. For foreign items, and for the components of produced items without DCRE, purchase
 * invoices are walked newest first from the last sale date, and the used quantity is spread over
 * those entry documents with unit values converted to dollars. Most private helpers read the
 * fields set at the start of GetDCIInvoices, so they only work after that call has set them.
 */
using Newtonsoft.Json;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Administrations;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Itens;
using Obberel.DI.B1.ProductTrees;
using Obberel.DI.SqlDialects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.DCR_e.Dominio;
using GaldeZa.DI.DCR_e.Repositorio;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Extentions;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Script;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Repositories;
using Item = GaldeZa.DI.Sped.Item;

namespace GaldeZa.DI.DCI
{
    /// <summary>
    /// Per-call state is held in instance fields, so a second GetDCIInvoices call on the same
    /// instance replaces the entity, dates and loaded movements of the first.
    /// </summary>
    public class DCIInvoiceRepository
    {
        /// <summary>
        /// Product source values that ObterDocumentoEntrada treats as national: an entry for such
        /// an item under a line without DCRE gets DecretoLei false, and every other case gets true.
        /// </summary>
        private static int[] ProdutosNacionais = { 0, 3, 4, 5, 8 };
        private const string itemTableName = "OITM";
        /// <summary>
        /// Alias looked up in the user-field table by ExistUserField; the column actually read in
        /// GetDecretoLei carries the "U_" prefix.
        /// </summary>
        private const string decretoFieldName = "TX_BenefDL288_67";
        private string _companyDB;
        /// <summary>
        /// Stored as the product, freight and insurance currency of import entry documents.
        /// </summary>
        private const int CodMoedaDolar = 220;
        /// <summary>
        /// FillLine and AlocateItem both require this ItemClass; items of any other class produce
        /// no line or no classification.
        /// </summary>
        private const int ClasseItemMaterial = 2;
        /// <summary>
        /// Only purchase invoices whose document model has this code are searched as entry
        /// documents.
        /// </summary>
        private const string ModeloNfe55 = "55";
        /// <summary>
        /// Municipal code that marks an entry as coming from abroad; ObterDocumentoEntrada fills
        /// the import (DI) fields only for it.
        /// </summary>
        private const string parceiroExterior = "9999999";

        /// <summary>
        /// Item master of the entity, loaded by GetItens and searched by code in FillLine and
        /// CarregaInsumos.
        /// </summary>
        private List<Item> itens { get; set; }
        private List<DCREItemPai> _dcreItensPais { get; set; }

        /// <summary>
        /// Outgoing movements left after GetMovFiscais filters them; grouped into invoices and also
        /// searched again by SetCFOP.
        /// </summary>
        private List<Movimento> movimentosSaida { get; set; } = new List<Movimento>();
        /// <summary>
        /// Situation codes removed from the outgoing movements through SomenteSituacoesDiferentes.
        /// </summary>
        private string[] situacoesCancelamento = { "02", "03", "04", "05" };
        private readonly IDcreRepositorio _dcreRepositorio = new DcreRepositorio();
        private MovimentoRepositorio _movimentoRepository { get; set; }
        private ItemRepository _itemRepositorio { get; set; }

        public DCIInvoiceRepository()
        {
            _movimentoRepository = new MovimentoRepositorio();
            _itemRepositorio = new ItemRepository();
        }

        /// <summary>
        /// Loaded from the entity key in GetDCIInvoices; the helpers dereference it without null
        /// checks.
        /// </summary>
        private Entidade Entidade { get; set; }
        private DateTime dataInicial { get; set; }
        private DateTime dataFinal { get; set; }

        #region Methods publics
        /// <summary>
        /// The entity is looked up before ValidateValues runs, and the movements must be loaded
        /// before the items and grouping, since FillLine reads both lists. Inside the loop, lines
        /// with the same product code are merged into invoice.Itens by adding their commercial and
        /// statistical quantities, e.g. two lines of code A with 5 and 3 end as one line with 8.
        /// </summary>
        public List<DCIInvoice> GetDCIInvoices(int entidade, DateTime dataInicial, DateTime dataFinal, string companyDB)
        {
            Entidade = DBTaxOne.GetByKey<Entidade>(entidade);
            this.dataInicial = dataInicial;
            this.dataFinal = dataFinal;
            _companyDB = companyDB;

            ValidateValues(entidade, dataInicial, dataFinal);
            GetMovFiscais(dataInicial, dataFinal);
            GetItens(dataInicial, dataFinal);

            var notasPorItens = ObterNotarPorItensAgrupados();
            foreach (var notaPorItens in notasPorItens)
            {
                var invoice = notaPorItens.Key;
                // Drops null lines, which FillLine returns for items that are missing or not of
                // the material class.
                var itensDaNota = notaPorItens.Value.Where(c => c != null).ToList();

                foreach (var line in itensDaNota)
                {
                    var linhaJaInserida = invoice.Itens.Where(c => c.CodigoProduto == line.CodigoProduto).FirstOrDefault();
                    if (linhaJaInserida == null)
                    {
                        invoice.Itens.Add(line);
                    }
                    else
                    {
                        linhaJaInserida.QuantidadeComercial += line.QuantidadeComercial;
                        linhaJaInserida.QuantidadeEstatistica += line.QuantidadeEstatistica;
                    }
                }

                // Invoice-level values are set once the lines are merged; SetLine then works on
                // the same line objects that were added to invoice.Itens, so the flags, entry
                // documents and components it sets show through the invoice.
                SetInvoice(invoice);
                itensDaNota.ForEach(c => SetLine(c, invoice));
            }

            return notasPorItens.Select(c => c.Key).ToList();
        }

        /// <summary>
        /// One invoice per item code: the header comes from the first movement of the group, and
        /// the group's only line is built by FillLine. A group whose line is null is left out, so
        /// items that are unknown or not material yield no invoice. Example: movements of item X
        /// with quantities 2 and 3 give one invoice carrying the first movement's DocEntry and
        /// QuantidadeComercial 5.
        /// </summary>
        private Dictionary<DCIInvoice, List<DCIInvoiceItem>> ObterNotarPorItensAgrupados()
        {
            var notasPorItens = new Dictionary<DCIInvoice, List<DCIInvoiceItem>>();

            // The anonymous-type key compares by value, so movements with equal item codes fall
            // into the same group regardless of document.
            var movimentosAgrupados = movimentosSaida.GroupBy(c => new { c.Item });

            foreach (var movimento in movimentosAgrupados)
            {
                var invoice = FillInvoice(movimento.First());

                var itensDoMovimento = new List<DCIInvoiceItem>();

                var line = FillLine(movimento);

                itensDoMovimento.Add(line);

                var first = itensDoMovimento.First();
                if (first != null)
                {
                    invoice.QuantidadeComercial = itensDoMovimento.Sum(c => c.QuantidadeComercial);
                    notasPorItens.Add(invoice, itensDoMovimento);
                }

            }

            return notasPorItens;
        }

        /// <summary>
        /// Rejects a non-positive entity id and a start date after the end date; equal dates are
        /// accepted.
        /// </summary>
        private void ValidateValues(int entidade, DateTime dataInicial, DateTime dataFinal)
        {
            if (entidade <= 0)
            {
                throw new Exception("Selecione uma entidade!");
            }
            if (dataInicial > dataFinal)
            {
                throw new Exception("Data inicial não pode ser maior que a data final!");
            }
        }

        /// <summary>
        /// CFOP and usage are each checked against the full list of the entity's DCI output
        /// configurations, so a movement passes when its CFOP matches one configuration and its
        /// usage matches any configuration. With no configuration both lists are empty and every
        /// movement is dropped.
        /// </summary>
        private void GetMovFiscais(DateTime dataInicial, DateTime dataFinal)
        {
            var configuracoesDci = DBTaxOne.GetAll<DCIConfiguracaoSaidas>(value: Entidade.ID, fieldName: DCIConfiguracaoSaidas.FieldsName.EntidadeId).ToList();
            var cfops = configuracoesDci.Select(c => c.Cfop).ToList();
            var utilizacoes = configuracoesDci.Select(c => c.Utilizacao).ToList();
            movimentosSaida = _movimentoRepository.GetAll(Entidade.ID, IndicadorOperacaoEnum.Saida, dataInicial, dataFinal);
            movimentosSaida = movimentosSaida.SomenteSituacoesDiferentes(situacoesCancelamento).ToList();
            movimentosSaida = movimentosSaida.Where(c => cfops.Contains(c.Cfop)).ToList();
            movimentosSaida = movimentosSaida.Where(c => utilizacoes.Contains(c.Utilizacao)).ToList();
        }

        private void GetItens(DateTime dataInicial, DateTime dataFinal)
        {
            itens = _itemRepositorio.GetAll(Entidade.ID);
        }

        private void GetDCRE(DateTime dataInicial, DateTime dataFinal)
        {
            _dcreItensPais = _dcreRepositorio.ObterTodosDCREItemPaisPor(dataInicial, dataFinal); ;
        }
        #endregion

        #region Methods privates
        /// <summary>
        /// The entity's CNPJ goes through ToInt64OnlyDigits and falls back to 0, while the IE
        /// digits go straight to Convert.ToInt64, which throws a FormatException when the digit
        /// string is empty.
        /// </summary>
        private DCIInvoice FillInvoice(Movimento movimento)
        {

            var invoice = new DCIInvoice
            {
                CNPJInternador = ToInt64OnlyDigits(Entidade.CNPJ),
                CNPJInternadorAlfa = Constantes.NormalizarCnpjParaArquivo(Entidade.CNPJ),
                IEInternador = Convert.ToInt64(Entidade.IE.OnlyDigits()),
                DocEntry = movimento.DocEntry,
                CardCode = movimento.CardCode,
                CardName = movimento.CardName,
                Serial = movimento.Serial,
                Serie = movimento.SeriesStr,
                SubSerie = movimento.SubStr,
                DataEmissao = movimento.DocDoc,
                DataSaida = movimento.DocLanc,
                CNPJ = ToInt64OnlyDigits(movimento.Cnpj),
                CNPJAlfa = Constantes.NormalizarCnpjParaArquivo(movimento.Cnpj),
                CPF = ToInt64OnlyDigits(movimento.Cpf),
                UF = movimento.Estado,
                CodIBGE = movimento.CodigoIbgeMunicipio,
                ObjType = movimento.ObjType,
                CodigoProduto = movimento.Item,
                DescricaoProduto = movimento.Descricao,

            };

            return invoice;
        }

        /// <summary>
        /// Returns null when the item code is not in the master list (the null-conditional gives
        /// null, which differs from the material class) or the class is not material. Quantities
        /// and taxes are summed over the group, and the unit value is a plain average of
        /// per-movement unit values. Example: 2 units at 10 and 8 units at 20 give quantity 10 and
        /// unit value 15.
        /// </summary>
        private DCIInvoiceItem FillLine(IGrouping<object, Movimento> movimento)
        {
            var itemMovimento = itens.Where(c => c.Codigo.Equals(movimento.First().Item)).FirstOrDefault();

            if (itemMovimento?.ItemClass != ClasseItemMaterial)
                return null;

            var invoiceItem = new DCIInvoiceItem
            {
                DescricaoProduto = movimento.First().Descricao,
                LineNum = movimento.First().LineNum,
                UnidadeComercial = movimento.First().UnitMsr,
                QuantidadeComercial = movimento.Sum(c => c.Qtd),
                ValorUnitario = movimento.Average(c => c.ValorUnitario),
                QuantidadeEstatistica = movimento.Sum(c => c.Qtd),
                UnidadeEstatistica = movimento.First().UnitMsr,
                IPIDestacado = movimento.Sum(c => c.ValorIpi),
                ValorPIS = movimento.Sum(c => c.ValorPis),
                ValorCOFINS = movimento.Sum(c => c.ValorCofins),
                NCM = Convert.ToInt32(itemMovimento != null ? itemMovimento.CodigoNcm.OnlyDigits() : "0"),
                DescricaoNCM = itemMovimento?.NcmDescription ?? string.Empty,
                Fonte = itemMovimento?.Fonte ?? string.Empty,
                CodigoProduto = itemMovimento?.Codigo ?? string.Empty,
                TipoItem = itemMovimento != null ? itemMovimento.TipoItem.ToString() : string.Empty,
                ItemClass = itemMovimento != null ? itemMovimento.ItemClass : 0,
                DocEntry = movimento.First().DocEntry,
                QuantidadeTotalUsada = movimento.Sum(c => c.Qtd)
            };

            // Spreads the quantity over destination buckets and records the latest issue date,
            // which later bounds the purchase-invoice search.
            DefinirQuantidadeDestino(invoiceItem, movimento);
            invoiceItem.UltimaDataVenda = ObterUltimaDataVenda(movimento);

            return invoiceItem;
        }

        /// <summary>
        /// Starts from DateTime.MinValue, so an empty sequence would return that value; a GroupBy
        /// group always holds at least one movement.
        /// </summary>
        private DateTime ObterUltimaDataVenda(IGrouping<object, Movimento> movimento)
        {
            DateTime ultimaDataVenda = new DateTime();
            foreach (var mov in movimento)
            {
                if (mov.DocDoc > ultimaDataVenda)
                    ultimaDataVenda = mov.DocDoc;
            }
            return ultimaDataVenda;
        }

        /// <summary>
        /// Each step writes its own invoice field, so the three calls don't depend on one another.
        /// </summary>
        public void SetInvoice(DCIInvoice invoice)
        {
            SetCFOP(invoice);
            SetALC(invoice);
            SetCodDestino(invoice);
        }

        /// <summary>
        /// Picks the CFOP that occurs most often among the outgoing movements of the invoice's
        /// item; OrderByDescending is stable, so a tie goes to the CFOP met first. Example: 5101,
        /// 5101, 6101 gives 5101. A missing CFOP becomes 0, and a non-numeric one makes Int32.Parse
        /// throw.
        /// </summary>
        public void SetCFOP(DCIInvoice invoice)
        {
            var cfop = movimentosSaida.Where(line => line.Item == invoice.CodigoProduto).GroupBy(line => line.Cfop).OrderByDescending(line => line.Count()).Select(line => line.Key).FirstOrDefault();
            if (cfop == null)
                cfop = "0";
            invoice.CFOP = Int32.Parse(cfop);
        }

        /// <summary>
        /// ALC is true only for the listed municipal codes, matched as exact strings.
        /// </summary>
        private void SetALC(DCIInvoice invoice)
        {
            switch (invoice.CodIBGE)
            {
                case "1100106":
                case "1200104":
                case "1200203":
                case "1600303":
                case "1400159":
                case "1304062":
                case "1200252":
                case "1400100":
                    invoice.ALC = true;
                    break;
                default:
                    invoice.ALC = false;
                    break;
            }
        }

        /// <summary>
        /// Starts from the state (1 for AM, AC, RO, RR, otherwise 2), then a municipal code in the
        /// first list overrides it with 3 and one further code with 4. The destination-3 list holds
        /// six of the eight ALC codes, so an ALC invoice can still have destination 1 or 2.
        /// </summary>
        public void SetCodDestino(DCIInvoice invoice)
        {
            if (invoice.UF == "AM" || invoice.UF == "AC" || invoice.UF == "RO" || invoice.UF == "RR")
            {
                invoice.CodDestino = 1;
            }
            else
            {
                invoice.CodDestino = 2;
            }

            if (invoice.CodIBGE == "1100106" || invoice.CodIBGE == "1400100" ||
                invoice.CodIBGE == "1400159" ||
                invoice.CodIBGE == "1200252" ||
                invoice.CodIBGE == "1200203" ||
                invoice.CodIBGE == "1304062")
            {
                invoice.CodDestino = 3;
                return;
            }

            if (invoice.CodIBGE == "1600600")
            {
                invoice.CodDestino = 4;
            }
        }

        /// <summary>
        /// Each movement adds its quantity to QtdDest1 or QtdDest2 by state, and additionally to
        /// QtdDest3 or QtdDest4 by municipal code, so one movement can be counted in two buckets.
        /// Example: 5 units sent to AM with a code from the third list add 5 to both QtdDest1 and
        /// QtdDest3.
        /// </summary>
        public void DefinirQuantidadeDestino(DCIInvoiceItem dciInvoiceItem, IGrouping<object, Movimento> movimentosAgrupados)
        {
            foreach (var movimento in movimentosAgrupados)
            {
                if (movimento.Estado == "AM" || movimento.Estado == "AC" || movimento.Estado == "RO" || movimento.Estado == "RR")
                {
                    dciInvoiceItem.QtdDest1 += movimento.Qtd;
                }
                else
                {
                    dciInvoiceItem.QtdDest2 += movimento.Qtd;
                }

                if (movimento.CodigoIbgeMunicipio == "1100106" || movimento.CodigoIbgeMunicipio == "1400100" || movimento.CodigoIbgeMunicipio == "1400159" || movimento.CodigoIbgeMunicipio == "1200252" || movimento.CodigoIbgeMunicipio == "1200203" || movimento.CodigoIbgeMunicipio == "1304062")
                {
                    dciInvoiceItem.QtdDest3 += movimento.Qtd;
                }

                if (movimento.CodigoIbgeMunicipio == "1600600")
                {
                    dciInvoiceItem.QtdDest4 += movimento.Qtd;
                }
            }
        }

        /// <summary>
        /// Components are loaded only for produced items, which AlocateItem flags with PIComPPB or
        /// PISemPPB.
        /// </summary>
        public void SetLine(DCIInvoiceItem line, DCIInvoice invoice)
        {
            AlocateItem(line, invoice);
            if (line.PIComPPB || line.PISemPPB)
            {
                CarregaInsumos(line);
            }
        }

        /// <summary>
        /// A product tree decides the branch: without one the item is bought, and its Fonte marks
        /// it foreign (1, 2, 6, 7, with entry documents attached) or national (0, 3, 4, 5, 8);
        /// other Fonte values set neither flag. With a tree, an existing DCRE gives PIComPPB with
        /// TipoItem 2 and zero PIS and COFINS, otherwise PISemPPB with TipoItem 3. TipoItem lives
        /// on the invoice, which holds one item, so it reflects this line.
        /// </summary>
        public void AlocateItem(DCIInvoiceItem line, DCIInvoice invoice)
        {
            //Caso o item for diferente da classe "material" não trazer informações
            if (line.ItemClass != ClasseItemMaterial)
                return;

            // The boolean result of the tree lookup is what separates produced items from bought
            // ones below.
            var productB1 = new ProductTree(_companyDB).GetByKey(line.CodigoProduto);

            if (!productB1)
            {
                if (line.Fonte == "1" || line.Fonte == "2" || line.Fonte == "6" || line.Fonte == "7")
                {
                    line.ProdutoEstrangeiro = true;
                    invoice.TipoItem = 1;

                    Obberel.DI.B1.Itens.Item itemB1 = new Obberel.DI.B1.Itens.Item(Entidade.CompanyDb);

                    if (itemB1.GetByKey(line.CodigoProduto))
                    {
                        // Entries come from the newest purchase invoices first, enough of them to
                        // cover QuantidadeTotalUsada.
                        var entradas = GetLastPurchaseInvoiceByItemCode(itemB1.ItemCode, _companyDB, line);

                        decimal quant = line.QuantidadeTotalUsada;

                        // One group per item, entry document and import sequence, so each group
                        // becomes one entry document on the line.
                        var entradasAgrup = entradas.GroupBy(c => new { c.Item, c.DocEntry, c.NumberSeq });


                        foreach (var entrada in entradasAgrup)
                        {
                            // quant is the quantity still to allocate; ObterDocumentoEntrada caps
                            // each entry at it. Example: 10 used, entries of 6 and 5: the first
                            // takes 6 and leaves 4, the second takes 4 and leaves -1, and the loop
                            // stops.
                            if (quant < 0)
                                break;

                            var documentoDeEntrada = ObterDocumentoEntrada(entrada, itemB1, line, quant);
                            line.DocumentosDeEntada.Add(documentoDeEntrada);

                            quant -= entrada.Sum(c => c.InvQty);
                        }
                    }
                }
            }

            // Checked for every material line, but the result only matters when the item has a
            // product tree.
            var decreExiste = _dcreRepositorio.VerificarExisteDcrePor(line.CodigoProduto, Entidade.ID);


            if (productB1 && decreExiste)
            {
                line.PIComPPB = true;
                invoice.TipoItem = 2;
                line.ValorPIS = 0;
                line.ValorCOFINS = 0;
            }

            if (productB1 && !decreExiste)
            {
                line.PISemPPB = true;
                invoice.TipoItem = 3;
            }

            if (!productB1)
            {
                if (line.Fonte == "0" || line.Fonte == "3" || line.Fonte == "4" || line.Fonte == "5" || line.Fonte == "8")
                {
                    line.Nacional = true;
                    invoice.TipoItem = 4;
                }
            }

        }
        #region Insumos
        /// <summary>
        /// Expands the product tree into leaf components with quantities per parent unit and builds
        /// one component line for each that is found in the master list and in the item table. For
        /// produced items without DCRE, the component's purchase invoices are allocated the same
        /// way as a foreign item in AlocateItem before the component is added to Insumos.
        /// </summary>
        private void CarregaInsumos(DCIInvoiceItem dciItem)
        {
            //Buscar todos os produtos que compõe no item especificado
            ProductTree itemEstrutura = new ProductTree(Entidade.CompanyDb)
            {
                Code = dciItem.CodigoProduto
            };

            itemEstrutura.GetByKey();

            if (dciItem.PIComPPB)
            {
                // PIComPPB is only set when VerificarExisteDcrePor found a DCRE for this item and
                // entity, which is why the result is dereferenced directly. An empty DCRE number
                // is stored as 0, otherwise its digits are converted.
                var dcre = _dcreRepositorio.ObterDcreItemPaiPor(dciItem.CodigoProduto, Entidade.ID);
                dciItem.NumeroDCRE = Convert.ToInt64(dcre.NumDCRE == string.Empty ? "0" : dcre.NumDCRE.OnlyDigits());
                dciItem.TipoDocumentoReducao = 1;
                dciItem.DCREItemPaiId = dcre.ID;
            }

            // Starts with an empty dictionary and a production quantity of 1, so every value is
            // the component quantity needed for one unit of the parent.
            var itemList = BuscarItensSubEstruturas(new Dictionary<string, decimal>(), itemEstrutura, 1, Entidade.CompanyDb);
            foreach (var item in itemList)
            {
                var movimento = itens.Where(c => c.Codigo == item.Key).FirstOrDefault();

                if (movimento != null)
                {
                    Obberel.DI.B1.Itens.Item itemB1 = new Obberel.DI.B1.Itens.Item(Entidade.CompanyDb);

                    if (itemB1.GetByKey(movimento.Codigo))
                    {
                        var dciInsumo = new DCIInvoiceItem
                        {
                            //Informações do item do movimento
                            NCM = Convert.ToInt32(movimento != null ? movimento.CodigoNcm.OnlyDigits() : "0"),
                            DescricaoNCM = movimento?.NcmDescription ?? string.Empty,
                            Fonte = movimento?.Fonte ?? string.Empty,
                            TipoItem = movimento != null ? movimento.TipoItem.ToString() : string.Empty,
                            ItemClass = movimento != null ? movimento.ItemClass : 0,

                            //Informações do item da estrutura
                            CodigoProduto = itemB1.ItemCode,
                            DescricaoProduto = itemB1.ItemName,
                            QuantidadePorProduto = item.Value,
                            UnidadeComercial = itemB1.SalUnitMsr,
                            UnidadeEstatistica = itemB1.SalUnitMsr,
                            QuantidadeComercial = itemB1.NumInSale,
                            QuantidadeEstatistica = item.Value,

                            //Informações da venda que foi vendido
                            QuantidadeTotalUsada = dciItem.QuantidadeComercial * item.Value,
                            UltimaDataVenda = dciItem.UltimaDataVenda
                        };

                        if (!dciItem.PISemPPB)
                            return;

                        var entradasDoInsumo = GetLastPurchaseInvoiceByItemCode(movimento.Codigo, _companyDB, dciInsumo);

                        decimal quant = dciInsumo.QuantidadeTotalUsada;

                        var entradasDoInsumoAgrupado = entradasDoInsumo.GroupBy(c => new { c.Item, c.DocEntry, c.NumberSeq });

                        foreach (var entradaDoInsumoAgrupado in entradasDoInsumoAgrupado)
                        {
                            if (quant < 0)
                                break;

                            // The parent line is passed, and its PISemPPB is true on this path, so
                            // DecretoLei depends only on the component's product source.
                            var documentoDeEntrada = ObterDocumentoEntrada(entradaDoInsumoAgrupado, itemB1, dciItem, quant);
                            dciInsumo.DocumentosDeEntada.Add(documentoDeEntrada);

                            quant -= entradaDoInsumoAgrupado.Sum(c => c.InvQty);
                        }

                        dciItem.Insumos.Add(dciInsumo);
                    }
                }
            }
        }
        #endregion
        #endregion
        #region Methods static
        /// <summary>
        /// Each tree line's quantity is scaled to one unit of the tree (line quantity divided by
        /// tree quantity) and multiplied by the quantity asked of this tree; components with their
        /// own tree are expanded recursively, and leaves are summed per code. Example: a parent of
        /// quantity 2 with line A of 4 gives 2 A per parent; if A has a tree of quantity 1 with 3
        /// of B, B gets 6.
        /// </summary>
        private static Dictionary<string, decimal> BuscarItensSubEstruturas(Dictionary<string, decimal> itens, ProductTree itemEstrutura, decimal quantidadeProducao, string companyDb)
        {
            foreach (var itemEstruturaLinha in itemEstrutura.Lines)
            {
                var quantidadeItem = (itemEstruturaLinha.Quantity / itemEstrutura.Quantity) * quantidadeProducao;

                var productTreeItemLinha = new ProductTree(companyDb);

                if (productTreeItemLinha.GetByKey(itemEstruturaLinha.Code))
                {
                    BuscarItensSubEstruturas(itens, productTreeItemLinha, quantidadeItem, companyDb);
                }
                else
                {
                    // A leaf reached through several branches is removed and re-added with the
                    // summed quantity, since Add throws on a duplicate key.
                    if (itens.Any(c => c.Key == itemEstruturaLinha.Code))
                    {
                        var resultado = itens.Where(c => c.Key == itemEstruturaLinha.Code).FirstOrDefault();

                        var quant = resultado.Value;
                        itens.Remove(itemEstruturaLinha.Code);
                        itens.Add(itemEstruturaLinha.Code, quantidadeItem + quant);

                    }
                    else
                    {
                        itens.Add(itemEstruturaLinha.Code, quantidadeItem);
                    }
                }
            }

            return itens;
        }
        #endregion   

        #region DI Object Fill

        /// <summary>
        /// Selects FieldID + 1 so that a matching field whose ID is 0 still yields a non-zero
        /// result, which lets 0 mean the field does not exist.
        /// </summary>
        private bool ExistUserField(string pTableName, string pName, string companyDB)
        {
            ISqlQueryGenerator sqlGenerator = SqlDialectFactory.Generator;

            string fullTableNameField = sqlGenerator.MakeFullTableName(companyDB, "CUFD");

            string sqlQuery = "Select " + sqlGenerator.SetQuote("FieldID") + " + 1 From " + fullTableNameField +
                                " Where " + sqlGenerator.SetQuote("TableID") + " = '" + pTableName + "'" +
                                " And " + sqlGenerator.SetQuote("AliasID") + " = '" + pName + "'";

            int result = Obberel.DI.Connection.Instance.SqlExecuteScalar<int>(sqlQuery);
            return result != 0;
        }

        /// <summary>
        /// False when the user field is not defined, when the item's value is empty or when it is
        /// "0"; any other value counts as true. Quotes in the item code are doubled before it goes
        /// into the SQL text.
        /// </summary>
        public bool GetDecretoLei(string itemCode, string companyDB)
        {
            if (!ExistUserField(itemTableName, decretoFieldName, companyDB))
                return false;

            var itemTable = SqlDialectFactory.Generator.MakeFullTableName(companyDB, itemTableName);
            string sql = "Select \"U_TX_BenefDL288_67\" FROM  " + itemTable + " where \"ItemCode\" = '" + itemCode?.Replace("'", "''") + "'";
            var value = Obberel.DI.Connection.Instance.SqlExecuteScalar<string>(sql);

            if (string.IsNullOrEmpty(value) || value.Equals("0"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walks purchase invoices newest first, adding the item's quantity less its returns, until
        /// the running total reaches the quantity used; every invoice visited is kept. Example: 10
        /// needed, invoices with 6 (1 returned) and 7 give 5, then 12, so both are used. The entry
        /// movements of those invoices for the item are then loaded, each with its import sequence.
        /// </summary>
        private List<Movimento> GetLastPurchaseInvoiceByItemCode(string itemCode, string companyDB, DCIInvoiceItem dciItem)
        {
            List<Document> notasFiscaisParaProcessar = GetPurchaseInvoicesByItemCode(itemCode, companyDB, dciItem.UltimaDataVenda);

            List<Document> notasDeEntradaUsadas = new List<Document>();

            decimal quantidadeAtual = 0;

            foreach (var notaFiscalAProcessar in notasFiscaisParaProcessar)
            {
                notaFiscalAProcessar.TableName = "OPCH";
                notaFiscalAProcessar.FillLines(true);
                var linhasDestaNotaFiscal = notaFiscalAProcessar.Lines.Where(c => c.ItemCode == itemCode).ToList();

                if (linhasDestaNotaFiscal != null)
                {
                    quantidadeAtual += linhasDestaNotaFiscal.Sum(c => c.Quantity);
                    quantidadeAtual -= ObterQuantidadeDevoluções(notaFiscalAProcessar.DocEntry, itemCode, dciItem.UltimaDataVenda);
                    notasDeEntradaUsadas.Add(notaFiscalAProcessar);

                    if (quantidadeAtual >= dciItem.QuantidadeTotalUsada)
                        break;
                }
            }


            var movimentoEntradas = new List<Movimento>();
            foreach (var notaEntrada in notasDeEntradaUsadas)
            {
                // The movement query covers only that invoice's document date and is then narrowed
                // to this item and this document.
                var movimentoAEntrada = _movimentoRepository.GetAll(Entidade.ID, IndicadorOperacaoEnum.Entrada, notaEntrada.DocDate, notaEntrada.DocDate).Where(c => c.Item == itemCode).ToList().Where(c => c.DocEntry == notaEntrada.DocEntry);

                foreach (var entrada in movimentoAEntrada.ToList())
                {
                    entrada.NumberSeq = ObterNumberSeqImportacao(entrada);
                    movimentoEntradas.Add(entrada);
                }
            }

            return movimentoEntradas;
        }

        /// <summary>
        /// Joins invoice headers, lines and document models; keeps lines of the item dated from two
        /// years before the last sale date up to that date inclusive, not cancelled and of model
        /// 55, restricted to the entity's branch when administration record 1 enables multiple
        /// branches. The results are ordered by date, newest first, which is the order
        /// GetLastPurchaseInvoiceByItemCode depends on.
        /// </summary>
        private List<Document> GetPurchaseInvoicesByItemCode(string itemCode, string companyDB, DateTime ultimaDataVenda)
        {
            #region Build Query

            var document = new Document(companyDB, Document.TypeDocPi);
            var line = new Line(companyDB, Document.TypeDocPi);
            var model = new DocumentModel(companyDB);

            var tableQueryDocu = new TableQuery(document, true, "T0");
            var tableQueryItem = new TableQuery(line, false, "T1");
            var tableQueryModel = new TableQuery(model, false, "T2");

            var param1 = new QueryParam(document.Collumns[Document.FieldsName.DocEntry])
            {
                Value1Column = new QueryParam(line.Collumns[Line.FieldsName.DocEntry]),
                Relationship = eRelationship.relEqual
            };

            var joinCompTaxR = new Join(tableQueryItem, new WhereCollection(param1));

            var paramModel = new QueryParam(document.Collumns[Document.FieldsName.Model])
            {
                Value1Column = new QueryParam(model.Collumns[DocumentModel.FieldsName.AbsEntry]),
                Relationship = eRelationship.relEqual
            };

            var joinTaxOMode = new Join(tableQueryModel, new WhereCollection(paramModel));

            tableQueryDocu.Joins.Add(joinCompTaxR);
            tableQueryDocu.Joins.Add(joinTaxOMode);

            tableQueryDocu.Where.Add(new QueryParam(line.Collumns[Line.FieldsName.ItemCode], eCondition.Equal, itemCode));
            tableQueryDocu.Where.Add(new QueryParam(line.Collumns[Document.FieldsName.DocDate], eCondition.LessOrEqual, ultimaDataVenda));
            tableQueryDocu.Where.Add(new QueryParam(line.Collumns[Document.FieldsName.DocDate], eCondition.GreaterOrEqual, ultimaDataVenda.AddYears(-2)));
            tableQueryDocu.Where.Add(new QueryParam(document.Collumns[Document.FieldsName.CANCELED], eCondition.Equal, 'N'));
            tableQueryDocu.Where.Add(new QueryParam(model.Collumns[DocumentModel.FieldsName.NfmCode], eCondition.Equal, ModeloNfe55));

            var admtion1 = new Administration(_companyDB) { Code = 1 };
            admtion1.GetByKey();

            if (admtion1.MltpBrnchs == eYesNo.Yes)
            {
                tableQueryDocu.Where.Add(new QueryParam(document.Collumns[Document.FieldsName.BPLId], eCondition.Equal, Entidade.BusinessPlaceId));
            }

            tableQueryDocu.OrderBy.Add(new OrderBy(new QueryParam(line.Collumns[Document.FieldsName.DocDate]), eOrder.Descending));

            #endregion End Query
            #region Querys

            return document.FillCollection<Document>(tableQueryDocu).ToList();

            #endregion
        }

        /// <summary>
        /// Passes LineNum - 1, the same offset used in ObterNumberSeqImportacao. Every result row
        /// overwrites the three unit values, rounded to 6 places, so the last row wins; a failed
        /// conversion in a row is swallowed, keeping whatever that row had already set.
        /// </summary>
        private void DefinirValoresCustomizados(DCIDocumentoDeEntrada dciDocumentoDeEntrada, Movimento notaEntrada, string companyDB)
        {
            var sp = DBTaxOne.CreateObject<sp0054_ValoresCustomizadoDCI>();
            sp.CompanyDB = companyDB;
            sp.DocEntry = notaEntrada.DocEntry;
            sp.Entidade = notaEntrada.Entidade;
            sp.LineNum = notaEntrada.LineNum - 1;
            sp.ItemCode = notaEntrada.Item;
            sp.Execute(true);

            if (sp.Result.Rows.Count > 0)
            {
                foreach (DataRow item in sp.Result.Rows)
                {
                    try
                    {
                        dciDocumentoDeEntrada.ProdutoValorUnitario = Math.Round(Convert.ToDecimal(item["ValorProduto"]), 6);
                        dciDocumentoDeEntrada.FreteValorUnitario = Math.Round(Convert.ToDecimal(item["ValorFrete"]), 6);
                        dciDocumentoDeEntrada.SeguroValorUnitario = Math.Round(Convert.ToDecimal(item["ValorSeguro"]), 6);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// A hosted flag of "Y" makes the importer tables be read from the company database,
        /// otherwise from a fixed database; a failed flag read counts as "N". Any error in the
        /// sequence lookup returns 0.
        /// </summary>
        private int ObterNumberSeqImportacao(Movimento entrada)
        {
            try
            {
                string queryGetIsHostedConvert = ("select [U_IsHosted] from [" + _companyDB + "]..[@IN_CCC] ").ConvertSql();

                var valorRetornado = "N";

                try
                {
                    valorRetornado = Connection.Instance.SqlExecuteScalar<string>(queryGetIsHostedConvert);
                    if (valorRetornado == null)
                        valorRetornado = "N";
                }
                catch (Exception)
                {

                }

                var dbRetorno = valorRetornado.Equals("Y") ? _companyDB : "DBInvOne";

                string sql = (@"
                    select

	                    T1.[NumberSeq]

                    from [" + dbRetorno + @"]..[Importer] T0
                    inner join [" + dbRetorno + $@"]..[ImporterAddition] T1 on T1.[ImporterId] = T0.[Id]

                    where T0.[DocEntry] = {entrada.DocEntry} and T0.[ObjType] = {entrada.ObjType} and [LineNum] = {entrada.LineNum - 1}             
                ").ConvertSql();

                return Connection.Instance.SqlExecuteScalar<int>(sql);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the USD rate of the given day. Without a rate it throws, unless the entity uses
        /// custom DCRE prices, in which case it returns 1 so that the divisions by it leave values
        /// unchanged.
        /// </summary>
        private decimal ObterCotacaoDolarPeloDia(DateTime dataNotaEntrada, string companyDB)
        {
            var currencyRate = new CurrencyRate { DBName = companyDB };

            if (currencyRate.GetByKey(dataNotaEntrada, "USD"))
            {
                return currencyRate.Rate;
            }
            else
            {
                if (!Entidade.PrecoCustomizadoDCRE)
                {
                    throw new Exception($"Não foi encontrado cotação do dolar na data {dataNotaEntrada}.");
                }
            }

            return 1;
        }

        /// <summary>
        /// All header data comes from the group's first movement. QuantidadeComercial is the
        /// smaller of the group total and the quantity still needed: a group of 6 against 10 needed
        /// gives 6, against 4 needed gives 4. Unit values are divided by the dollar rate and
        /// rounded to 6 places, e.g. 50 at rate 5 gives 10.
        /// </summary>
        private DCIDocumentoDeEntrada ObterDocumentoEntrada(IGrouping<object, Movimento> entrada, Obberel.DI.B1.Itens.Item itemB1, DCIInvoiceItem dciItem, decimal quantidadeUsada)
        {
            // Fetched before anything is built, so a missing rate without custom prices aborts the
            // whole run.
            decimal dolar = ObterCotacaoDolarPeloDia(entrada.First().DocDoc, _companyDB);

            var dciDocumentoDeEntrada = new DCIDocumentoDeEntrada
            {
                Serial = entrada != null ? entrada.First().Serial : 0,
                Serie = entrada != null ? entrada.First().SeriesStr : "0",
                SubSerie = entrada != null ? entrada.First().SubStr : "0",
                DataEmissao = entrada != null ? entrada.First().DocDoc : DateTime.Now,
                LineNum = entrada != null ? entrada.First().LineNum : 0,
                CFOP = entrada != null ? Convert.ToInt32(entrada.First().Cfop == string.Empty ? "0" : entrada.First().Cfop) : 0,
                QuantidadeComercial = entrada.Sum(c => c.InvQty) - quantidadeUsada > 0 ? quantidadeUsada : entrada.Sum(c => c.InvQty), //Atribuir o valor que foi usado ao invés do valor total
                CNPJInternador = ToInt64OnlyDigits(Entidade.CNPJ),
                CNPJInternadorAlfa = Constantes.NormalizarCnpjParaArquivo(Entidade.CNPJ),
                TipoDocumentoEntrada = 1,
                ValorUnitario = entrada != null ? Math.Round(entrada.First().ValorUnitario / dolar, 6) : 1,
                DocEntry = entrada.First().DocEntry,
                DecretoLei = ProdutosNacionais.Contains(itemB1.ProductSrc) && dciItem.PISemPPB ? false : true,
            };

            // Foreign entries get the import data; the importer sequence number is used as item of
            // the addition, line number and DI sequential.
            if (entrada.First().CodigoIbgeMunicipio.Equals(parceiroExterior))
            {
                int numberSeq = ObterNumberSeqImportacao(entrada.First());
                dciDocumentoDeEntrada.AdicaoDIN = entrada.First().NumeroDI;
                // An empty import document number is stored as 0.
                dciDocumentoDeEntrada.NumeroDI = Convert.ToInt64(entrada.First().NumeroDocumentoImportacao != string.Empty ? entrada.First().NumeroDocumentoImportacao : "0");
                dciDocumentoDeEntrada.DIEletronica = true;
                dciDocumentoDeEntrada.ProdutoValorUnitario = Math.Round(entrada.First().ValorUnitario / dolar, 6);
                dciDocumentoDeEntrada.ProdutoMoeda = CodMoedaDolar;
                dciDocumentoDeEntrada.FreteMoeda = CodMoedaDolar;
                dciDocumentoDeEntrada.SeguroMoeda = CodMoedaDolar;
                dciDocumentoDeEntrada.TipoDocumentoEntrada = 0;
                dciDocumentoDeEntrada.ItemAdicaoDI = numberSeq;
                dciDocumentoDeEntrada.LineNum = numberSeq;
                // Suspension is flagged when the ICMS CST ends in "50"; an empty CST leaves the
                // field unchanged.
                if (entrada.First().CstIcms != string.Empty)
                    dciDocumentoDeEntrada.DIComSuspensao = entrada.First().CstIcms.EndsWith("50") ? true : false;
                // Freight and insurance start at zero and are only filled when the entity uses
                // custom DCRE prices.
                dciDocumentoDeEntrada.FreteValorUnitario = 0m;
                dciDocumentoDeEntrada.SeguroValorUnitario = 0m;
                dciDocumentoDeEntrada.SequencialDI = numberSeq;

                if (Entidade != null && Entidade.PrecoCustomizadoDCRE)
                {
                    DefinirValoresCustomizados(dciDocumentoDeEntrada, entrada.First(), _companyDB);
                }
            }

            return dciDocumentoDeEntrada;
        }

        /// <summary>
        /// Null, blank or digit-free input gives 0, e.g. "12.34-5" gives 12345; more digits than a
        /// long can hold make Convert.ToInt64 throw an OverflowException.
        /// </summary>
        private static long ToInt64OnlyDigits(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return 0L;
            }

            var digits = value.OnlyDigits();
            return !string.IsNullOrWhiteSpace(digits) ? Convert.ToInt64(digits) : 0L;
        }

        /// <summary>
        /// Sums quantities on non-cancelled documents whose lines point at the given entry document
        /// with base type 18 for this item, dated up to the last sale date; isnull turns no rows
        /// into 0, and any error also yields 0.
        /// </summary>
        private decimal ObterQuantidadeDevoluções(int docEntryNotaEntrada, string itemCode, DateTime dataUltimaVenda)
        {
            try
            {
                string query = $@"
                    SELECT 

	                    isnull(SUM(T1.[Quantity]), 0)


                    FROM [{_companyDB}]..ORPC T0
                    INNER JOIN [{_companyDB}]..RPC1 T1 ON T1.[DocEntry] = T0.[DocEntry]

                    WHERE T1.[ItemCode] = '{itemCode?.Replace("'", "''")}'
                    AND T0.[CANCELED] = 'N'
                    AND T1.[BaseEntry] = {docEntryNotaEntrada}
                    and T0.[DocDate] <= '{dataUltimaVenda.ToString("yyyy-MM-dd")}'
                    AND T1.[BaseType] = 18
                ".ConvertSql();
                return Connection.Instance.SqlExecuteScalar<decimal>(query);
            }
            catch (Exception)
            {
                return 0.00m;
            }
        }
        #endregion
    }
}
