/*
 * Builds the list of items the fiscal output will carry. It loads the establishment's items, keeps
 * those with ItemClass 1 in ItensServico, and puts into ItemsDoBlocoK only the items that at least
 * one period source refers to. Each source (grouped movements, 1400 movements, CIAP, inventory,
 * declarations, reductions, Bloco G and Bloco K records, tax adjustments, C185, 1300, 1370 and
 * item alterations) is first reduced to a distinct array of item codes and wrapped in a predicate.
 * The predicates are OR-ed in one deferred PLINQ query that runs only when ToList is called at the
 * end.
 */
namespace GaldeZa.DI.SpedFiscal
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Models;
    using GaldeZa.DI.Sped.Extentions;
    using GaldeZa.DI.Impostos;
    using GaldeZa.DI.ImpressoraFiscal;
    using GaldeZa.DI.SpedFiscal.BlocoGImport;
    using GaldeZa.DI.SpedFiscal.BlocoKImport;
    using GaldeZa.DI.SpedFiscal.SpedFiscal1300;
    using GaldeZa.DI.SpedFiscal.SpedFiscal1350;
    using GaldeZa.DI.SpedFiscal.SpedFiscal1390;

    /// <summary>
    /// Coleção de dados para impressão do SpedFiscal
    /// </summary>
    public partial class FiscalStore : IFiscalStore
    {
        /// <summary>
        /// Fills ItensServico and ItemsDoBlocoK, and with the BlocoKDecretoMG setting also
        /// ItensComercializadosEstrutura, from the repository items and the period collections
        /// already held by this store. It returns nothing and works only through these properties
        /// and through the Movimentos list, which it may shrink.
        /// </summary>
        private void LoadItems()
        {
            LogMemory("Inicio do Carregamento dos Itens");

            // Every later filter starts from this list. The Bloco B branch below replaces it with
            // an empty list, and in that case ItemsDoBlocoK ends up empty.
            var itens = this._itemRepository.GetAll(this.Estabelecimento.Codigo);

            var itemDeServico = 1;

            // ToList runs before the Bloco B branch replaces itens, so ItensServico still holds
            // the ItemClass 1 items even when itens is emptied.
            this.ItensServico = itens.Where(c => c.ItemClass == itemDeServico).ToList();

            if ((this.BlocoB) && (this.Estabelecimento.EmpresaNaoContribuinteICMS))
            {
                // Changes the shared Movimentos list in place. A movement survives only if its
                // Item is one of the service item codes and its Model is in ModelosBlocoB. Every
                // movement query below, including the grouping and the 1400 filters, then sees
                // only these survivors.
                this.Movimentos.RemoveAll(i => this.ItensServico.Any(f => f.Codigo == i.Item) == false || ModelosBlocoB.Contains(i.Model) == false);

                itens = new List<Item>();
            }

            // Groups the movements kept by SomenteReferenteC170 by establishment and item. ToArray
            // runs the parallel query at once, so the later predicate scans a fixed array of
            // groups and uses only their keys.
            var movimentoAgrupad = this.Movimentos
                                       .SomenteReferenteC170(this) // todas a operações que tem C170
                                       .AsParallel()
                                       .GroupBy(c => new { c.Entidade, c.Item })
                                       .ToArray();

            // LISTA VAZIA, no passado existia uma lista de movimentos consolidados, como nao tem mais preenche a lista nula para nao quebrar
            var movimento1400 = new List<Movimento>()
                              .GroupBy(c => new { c.Entidade, c.CodigoItemValorAgregado })
                              .Select(x => x.Key)
                              .ToArray();

            // When Registro1400 is off, movimento1400 stays an empty key array, so
            // ItemQueEstaMovimento1400 returns false for every item.
            if (this.Registro1400)
            {
                LogMemory("[Itens] INICIO ItemQueEstaMovimento1400");

                var UfEstabelecimento = this.Estabelecimento.UF;

                // Outgoing movements of the ObterMovimento1400 models, after
                // SomenteSaidasInternas. A movement is kept only if Estado equals the
                // establishment UF, ProdutorRural is not "Y", IndicadorEmitente casts to 0,
                // ValorContabil is above zero and CodigoItemValorAgregado is not empty. A zero or
                // negative value drops it.
                var movimento1400Saidas = this.Movimentos
                                              .SomenteModelos(ObterMovimento1400)
                                              .SomenteSaidasInternas()
                                              .Where(c =>
                                                        c.Estado == UfEstabelecimento &&
                                                        c.ProdutorRural != "Y" &&
                                                        (short)c.IndicadorEmitente == 0 &&
                                                        c.ValorContabil > 0 &&
                                                        !string.IsNullOrEmpty(c.CodigoItemValorAgregado)
                                                    )
                                              .GroupBy(c => new { c.Entidade, c.CodigoItemValorAgregado })
                                              .ToArray();

                // Transport movements compare UFOrigemIbge with the establishment UF instead of
                // Estado. They skip the ProdutorRural and SomenteSaidasInternas filters. The
                // remaining conditions match the outgoing set.
                var movimento1400Transporte = this.Movimentos
                                                  .SomenteModelos(ObterMovimento1400Transporte)
                                                  .Where(c =>
                                                             c.UFOrigemIbge == UfEstabelecimento &&
                                                             (short)c.IndicadorEmitente == 0 &&
                                                             c.ValorContabil > 0 &&
                                                             !string.IsNullOrEmpty(c.CodigoItemValorAgregado)
                                                        )
                                                  .GroupBy(c => new { c.Entidade, c.CodigoItemValorAgregado })
                                                  .ToArray();

                // Unlike the two sets above, this one is taken from all movements, whatever their
                // model or IndicadorEmitente, and it requires ProdutorRural to equal "Y".
                var movimentoConsigA = this.Movimentos.Where(c =>
                                                                c.Estado == UfEstabelecimento &&
                                                                c.ProdutorRural == "Y" &&
                                                                c.ValorContabil > 0 &&
                                                                !string.IsNullOrEmpty(c.CodigoItemValorAgregado)
                                                            )
                                                      .GroupBy(c => new { c.Entidade, c.CodigoItemValorAgregado })
                                                      .ToArray();

                var todos = movimento1400Saidas.Concat(movimento1400Transporte)
                                               .Concat(movimentoConsigA);

                // Only the keys are kept and the grouped movements are dropped, because
                // ItemQueEstaMovimento1400 needs just the pair of Entidade and
                // CodigoItemValorAgregado.
                movimento1400 = todos.GroupBy(c => new { c.Key.Entidade, c.Key.CodigoItemValorAgregado })
                                     .Select(x => x.Key)
                                     .ToArray();

                LogMemory("[Itens] FIM ItemQueEstaMovimento1400");
            }

            // Compares the key's Entidade with the item's EstabelecimentoId, and the value-added
            // code with the item Codigo. The lambda captures the variable itself, so it sees the
            // array assigned inside the Registro1400 branch.
            Func<Item, bool> ItemQueEstaMovimento1400 = item =>
            {
                return movimento1400.Any(m => m.Entidade == item.EstabelecimentoId &&
                                              m.CodigoItemValorAgregado == item.Codigo);
            };

            LogMemory("[Itens] ItemQueEstaMovAjusteSubApuracao");

            // Collects item codes from adjustment movements whose tax, joined by ID, has Tipo 8. A
            // movement with no matching tax drops out of the inner join. GroupBy followed by
            // Select of the Key yields each code once, and every code array below uses this same
            // pattern.
            var subAjusteApuracaoItem = (from ajm in this.AjusteDaApuracaoMov
                                         join i in this.Impostos on ajm.Imposto equals i.ID
                                         where i.Tipo == 8
                                         select ajm.Item).GroupBy(x => x)
                                                         .Select(x => x.Key)
                                                         .ToArray();

            Func<Item, bool> ItemQueEstaMovAjusteSubApuracao = item => subAjusteApuracaoItem.Any(itemCode => itemCode == item.Codigo);

            LogMemory("[Itens] ItemQueEstaMovCiapPeriodo");
            string[] movBemCiapItemPeriodo;

            // Without Bloco G the CIAP array is empty, so the CIAP predicate never matches.
            if (this.BlocoG)
            {
                // Both period bounds are inclusive, so a movement dated exactly DataInicio or
                // DataFinal is kept.
                var filtroCiapBensEmProducao  = this.CiapBensMov
                                                    .Where(c => c.DataMov >= this.DataInicio &&
                                                                c.DataMov <= this.DataFinal)
                                                    .ToList();

                // Removes each movement whose CiapBemId has no row in CiapEncerramentosDetalhe. If
                // that list is empty, All is true for every movement and nothing is left.
                filtroCiapBensEmProducao.RemoveAll(m => this.CiapEncerramentosDetalhe.All(c => c.CiapBemId != m.CiapBemId));

                movBemCiapItemPeriodo = filtroCiapBensEmProducao.GroupBy(x => x.DocItemCode)
                                                                .Select(x => x.Key)
                                                                .ToArray();
            }
            else
            {
                movBemCiapItemPeriodo = new string[0];
            }

            Func<Item, bool> ItemQueEstaMovCiapPeriodo = item => movBemCiapItemPeriodo.Any(itemCode => itemCode == item.Codigo);

            LogMemory("[Itens] producaoDiariaUsina = ");
            // Flattens the daily production of every plant control entry and keeps each CodigoItem
            // once. Unlike the CIAP and C185 arrays, no flag check guards it.
            string[] producaoDiariaUsina = ControleDeProducaoDeUsinas.SelectMany(x => x.ProducaoDiariaDaUsinas)
                                                                     .GroupBy(x => x.CodigoItem)
                                                                     .Select(x => x.Key)
                                                                     .ToArray();

            Func<Item, bool> ItemQueTemProducaoUsinas = item => producaoDiariaUsina.Any(codigoItem => codigoItem == item.Codigo);

            // This predicate and ItemQueEstaMovimento1400 are the only ones that also compare the
            // establishment. Every other predicate matches on the item Codigo alone.
            Func<Item, bool> itemQueEstaNoMovimento = item =>
               movimentoAgrupad.Any(m => m.Key.Entidade == item.EstabelecimentoId && m.Key.Item == item.Codigo);

            LogMemory("[Itens] itemQueEstaNoBlocoG = ");
            string[] blocoGItems = this.BlocoGPeriodo.Items.GroupBy(x => x.CodigoItem)
                                                           .Select(x => x.Key)
                                                           .ToArray();

            Func<Item, bool> itemQueEstaNoBlocoG = item => blocoGItems.Any(codigoItem => codigoItem == item.Codigo);

            LogMemory("[Itens] inventarioAgrupado = ");

            // Sums Qtd per InventarioFiscalId, Item, CodPropriedade and Participante before
            // filtering. Rows of +5 and -5 under the same key sum to 0 and drop out, while the
            // same item with 5 under another key still counts. The surviving keys are then reduced
            // to distinct item codes.
            var inventarioAgrupado = this.InventarioItens.Concat(this.InventarioAdicionalItens)
                                                         .GroupBy(c => new { c.InventarioFiscalId, c.Item, c.CodPropriedade, c.Participante })
                                                         .Where(d => d.Sum(c => c.Qtd) > 0)
                                                         .Select(x => x.Key.Item)
                                                         .GroupBy(x => x)
                                                         .Select(x => x.Key)
                                                         .ToArray();

            Func<Item, bool> itemQueEstaNoInventario = item => inventarioAgrupado.Any(itemCode => itemCode == item.Codigo);

            LogMemory("[Itens] itemQueEstaDeclaracao = ");
            var declaracoesItens = this.Declaracoes.GroupBy(x => x.ItemCode).Select(x => x.Key).ToArray();

            Func<Item, bool> itemQueEstaDeclaracao = item => declaracoesItens.Any(itemCode => itemCode == item.Codigo);

            LogMemory("[Itens] itemQueEstaNaReducao = ");
            // Scans ItensDaReducao directly on each call, so it reads that collection while the
            // final query runs, not a copy taken here.
            Func<Item, bool> itemQueEstaNaReducao = (Item item) => this.ItensDaReducao.Any(i => i.ItemCode == item.Codigo);

            LogMemory("[Itens] itemQueEstaBlocoK200 = ");
            // Codes of the stock entries in the Bloco K period. The Bloco K arrays that follow use
            // the same pattern for produced items, third-party production, disassembly,
            // reprocessing and joint production.
            string[] blocoKPeriodoEstoquesEscriturados = this.BlocoKPeriodo.EstoquesEscriturados
                                                                           .GroupBy(x => x.CodigoItem)
                                                                           .Select(x => x.Key)
                                                                           .ToArray();

            Func<Item, bool> itemQueEstaBlocoK200 = item => blocoKPeriodoEstoquesEscriturados.Any(itemCode => itemCode == item.Codigo);

            LogMemory("[Itens] itemQueEstaBlocoKItensProduzidos");
            string[] blocoKPeriodoItensProduzidos = this.BlocoKPeriodo.ItensProduzidos.GroupBy(x => x.CodigoItem)
                                                                                      .Select(x => x.Key)
                                                                                      .ToArray();

            Func<Item, bool> itemQueEstaBlocoKItensProduzidos = item => blocoKPeriodoItensProduzidos.Any(codigoItem => codigoItem == item.Codigo);

            LogMemory("[Itens] BlocoKPeriodo.ItensProduzidos ");
            // Flattens the inputs consumed by each produced item, so a code used only as an input
            // still brings its item in.
            string[] itensConsumidos = this.BlocoKPeriodo.ItensProduzidos.SelectMany(x => x.InsumosConsumidos)
                                                                         .GroupBy(x => x.CodigoItem)
                                                                         .Select(x => x.Key)
                                                                         .ToArray();

            Func<Item, bool> itemQueEstaBlocokItensConsumidos = item => itensConsumidos.Any(itemConsumido => itemConsumido == item.Codigo);

            LogMemory("[Itens] BlocoKPeriodo.itemQueEstaBlocokItensProduzidosTerceiros ");
            var itensProduzidosTerceiro = this.BlocoKPeriodo.IndTerItensProduzidos.GroupBy(x => x.CodigoItem)
                                                                                  .Select(x => x.Key)
                                                                                  .ToArray();

            Func<Item, bool> itemQueEstaBlocokItensProduzidosTerceiros = item => itensProduzidosTerceiro.Any(itemCode => itemCode == item.Codigo);

            LogMemory("[Itens] BlocoKPeriodo.IndTerItensProduzidos ");
            // Same flattening for the inputs of third-party production, kept apart from the
            // produced codes above.
            var itensConsumidosTerceiros = this.BlocoKPeriodo.IndTerItensProduzidos.SelectMany(x => x.InsumosConsumidos)
                                                                                   .GroupBy(x => x.CodigoItem)
                                                                                   .Select(x => x.Key)
                                                                                   .ToArray();

            Func<Item, bool> itemQueEstaBlocokItensConsumidoTerceiros = item => itensConsumidosTerceiros.Any(itemConsumidoTerceiro => itemConsumidoTerceiro == item.Codigo);

            LogMemory("[Itens] itemQueEstaBlocokDesmontagemOrigem ");
            var blocoKPeriodoDesmontagemMercadoriaOrigemItens = this.BlocoKPeriodo.DesmontagemMercadoriaOrigem
                                                                                  .GroupBy(x => x.CodItemOrigem)
                                                                                  .Select(x => x.Key)
                                                                                  .ToArray();

            Func<Item, bool> itemQueEstaBlocokDesmontagemOrigem = item => blocoKPeriodoDesmontagemMercadoriaOrigemItens.Any(codigoItem => codigoItem == item.Codigo);

            LogMemory("[Itens] BlocoKPeriodo.DesmontagemMercadoriaOrigem");
            // Flattens the destination items of every disassembly origin, so both sides of a
            // disassembly qualify.
            var demontagemDestino = this.BlocoKPeriodo.DesmontagemMercadoriaOrigem.SelectMany(x => x.DesmontagemMercadoriaDestino)
                                                                                  .GroupBy(x => x.CodItemDestino)
                                                                                  .Select(x => x.Key)
                                                                                  .ToArray();

            Func<Item, bool> itemQueEstaBlocokDesmontagemDestino = item => demontagemDestino.Any(itemDestino => itemDestino == item.Codigo);

            // Tax types accepted for the fiscal-adjustment set. The array is only searched with
            // Contains, so its order has no effect.
            int[] categoriaImposto = new[] { 1, 3, 2 };

            #region Itens que estão na apuração fiscal

            LogMemory("[Itens] var ajustesApuracaoFiscal = ");

            // Inner joins link each adjustment movement to its tax, its adjustment and that
            // adjustment's UF rows. A movement is kept when the tax Tipo is 1, 2 or 3 and a UF row
            // has a non-empty Sefaz. An adjustment with several such UF rows still yields its item
            // code once after grouping.
            var ajustesApuracaoFiscal = (from ajm in this.AjusteDaApuracaoMov
                                         join i in this.Impostos on ajm.Imposto equals i.ID
                                         join aj in this.AjusteDaApuracao on ajm.AjusteApuracao equals aj.ID
                                         join ajUf in this.AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
                                         where categoriaImposto.Contains(i.Tipo) && ajUf.Sefaz.Length > 0
                                         select ajm.Item).GroupBy(x => x)
                                                         .Select(x => x.Key)
                                                         .ToArray();

            Func<Item, bool> itemQueEstaAjusteApuracaoFiscal = item => ajustesApuracaoFiscal.Any(c => c == item.Codigo);

            #endregion

            LogMemory("[Itens] var ajustesApuracaoFiscal = ");
            string[] ressarcimentoC185;

            // C185 reimbursement items count only when RegistroC180C185 is set. Otherwise the
            // array is empty.
            if (this.RegistroC180C185)
            {
                ressarcimentoC185 = this.RessarcimentosRestituicaoICMSSTSaidas.GroupBy(X => X.ItemCode)
                                                                              .Select(x => x.Key)
                                                                              .ToArray();
            }
            else
            {
                ressarcimentoC185 = new string[0];
            }

            Func<Item, bool> itemQueEstaRessarcimentoC185 = (Item item) => ressarcimentoC185.Any(itemCode => itemCode == item.Codigo);

            // Like the reduction predicate, this reads MovDiariaDeCombustiveis1300S live on each
            // call rather than from a precomputed code array.
            Func<Item, bool> itemRegistro1300 = (Item item) => this.MovDiariaDeCombustiveis1300S.Any(c => c.ItemCode == item.Codigo);

            #region Registro K200

            var itensDoReparo = this.BlocoKPeriodo.ReprocessamentoReparoDeProdutoInsumos
                                                  .GroupBy(x => x.CodItem)
                                                  .Select(x => x.Key)
                                                  .ToArray();

            Func<Item, bool> itemQueEstaBlocokReprocessamentoReparoDeProdutoInsumos = item => itensDoReparo.Any(i => i == item.Codigo);

            LogMemory("[Itens] var reprocessamentoMercadoriaConsumida = ");

            // Flattens the goods consumed by each reprocessing or repair entry, so their codes
            // qualify separately from the entry's own CodItem above.
            var reprocessamentoMercadoriaConsumida = this.BlocoKPeriodo.ReprocessamentoReparoDeProdutoInsumos
                                                                       .SelectMany(x => x.ReprocessamentoMercadoriaConsumida)
                                                                       .GroupBy(x => x.CodItem)
                                                                       .Select(x => x.Key)
                                                                       .ToArray();

            Func<Item, bool> itemQueEstaBlocokreprocessamentoMercadoriaConsumida = item => reprocessamentoMercadoriaConsumida.Any(mercadoriaConsumida => mercadoriaConsumida == item.Codigo);

            #endregion

            #region Registro K220

            // The destination codes here and the origin codes below are collected separately, so
            // either side of a movement in OutrasMovimentacoes brings its item in.
            var blocoK220OutrasMovimentacoesItemDestino = this.BlocoKPeriodo.OutrasMovimentacoes
                                                                            .GroupBy(c => c.CodigoItemDestino)
                                                                            .Select(c => c.Key)
                                                                            .ToArray();

            Func<Item, bool> itemQueEstaNoBlocoK220OutrasMovimentacoesItemDestino = item => blocoK220OutrasMovimentacoesItemDestino.Any(movimentacao => movimentacao == item.Codigo);

            var blocoK220OutrasMovimentacoesItemOrigem = this.BlocoKPeriodo.OutrasMovimentacoes
                                                                          .GroupBy(c => c.CodigoItemOrigem)
                                                                          .Select(c => c.Key)
                                                                          .ToArray();

            Func<Item, bool> itemQueEstaNoBlocoK220OutrasMovimentacoesItemOrigem = item => blocoK220OutrasMovimentacoesItemOrigem.Any(movimentacao => movimentacao == item.Codigo);

            #endregion

            #region Registro K291

            LogMemory("[Itens] var blocoK291ProdConjItensProduzidos = ");

            // Flattens the produced items of every joint-production order.
            var blocoK291ProdConjItensProduzidos = this.BlocoKPeriodo.BlocoK290ProdConjOrdensDeProducao
                                                                     .SelectMany(x => x.BlocoK291ProdConjItensProduzidosLista)
                                                                     .GroupBy(x => x.ItemCode)
                                                                     .Select(x => x.Key)
                                                                     .ToArray();

            Func<Item, bool> itemQueEstaBlocoK291ProdConjItensProduzidos = item => blocoK291ProdConjItensProduzidos.Any(itensProduzidos => itensProduzidos == item.Codigo);

            #endregion

            #region Registro K292

            LogMemory("[Itens] var blocoK292ProdConjIsnumosConsumidosLista = ");

            // Flattens the consumed inputs of the same joint-production orders.
            var blocoK292ProdConjIsnumosConsumidosLista = this.BlocoKPeriodo.BlocoK290ProdConjOrdensDeProducao
                                                                            .SelectMany(x => x.BlocoK292ProdConjIsnumosConsumidosLista)
                                                                            .GroupBy(x => x.ItemCode)
                                                                            .Select(x => x.Key)
                                                                            .ToArray();

            Func<Item, bool> itemQueEstaBlocoK292ProdConjIsnumosConsumidosLista = item => blocoK292ProdConjIsnumosConsumidosLista.Any(itensConsu => itensConsu == item.Codigo);

            #endregion

            #region 1370

            LogMemory("[Itens] var itensQueEstaoNoRegistro1370 = ");

            // Flattens the item lists of every alteration period entry.
            var itensalteracaoperiodo = this.AlteracaoItemPeriodoList.SelectMany(x => x.Items)
                                                                     .GroupBy(x => x.ItemCode)
                                                                     .Select(x => x.Key)
                                                                     .ToArray();

            Func<Item, bool> itemQuePossuemAlteracao = item => itensalteracaoperiodo.Any(itemalteracao => itemalteracao == item.Codigo);

            // Flattens the nozzles of every pump and keeps each nozzle ItemCode once.
            var registros1370 = this.Bomba1350S.SelectMany(r => r.BicoDaBomba1370S)
                                               .GroupBy(x => x.ItemCode)
                                               .Select(x => x.Key)
                                               .ToArray();

            Func<Item, bool> itensQueEstaoNoRegistro1370 = item => registros1370.Any(itemCode => itemCode == item.Codigo);

            #endregion

            LogMemory("[Itens] var itemsComMovimento = ");

            // This PLINQ query is deferred. Nothing runs until ToList, and then the predicates
            // execute on several threads that only read the arrays built above. The || chain stops
            // at the first true predicate, so the order changes cost but not which items pass.
            // Each predicate is a linear Any scan, so the work grows with the number of items
            // times the number of codes.
            var itemsComMovimento = from item in itens.AsParallel()
                                    where itemQueEstaNoMovimento.Invoke(item) ||
                                          itemQueEstaNoBlocoG.Invoke(item) ||
                                          itemQueEstaNoInventario.Invoke(item) ||
                                          itemQueEstaDeclaracao.Invoke(item) ||
                                          itemQueEstaBlocoK200.Invoke(item) ||
                                          itemQueEstaNoBlocoK220OutrasMovimentacoesItemDestino.Invoke(item) ||
                                          itemQueEstaNoBlocoK220OutrasMovimentacoesItemOrigem.Invoke(item) ||
                                          itemQueEstaBlocoKItensProduzidos.Invoke(item) ||
                                          itemQueEstaBlocokItensConsumidos.Invoke(item) ||
                                          itemQueEstaBlocokItensProduzidosTerceiros.Invoke(item) ||
                                          itemQueEstaBlocokItensConsumidoTerceiros.Invoke(item) ||
                                          itemQueEstaBlocokDesmontagemOrigem.Invoke(item) ||
                                          itemQueEstaBlocokDesmontagemDestino.Invoke(item) ||

                                          ItemQueEstaMovimento1400.Invoke(item) ||
                                          itemQueEstaNaReducao.Invoke(item) ||
                                          ItemQueEstaMovCiapPeriodo.Invoke(item) ||
                                          ItemQueEstaMovAjusteSubApuracao.Invoke(item) ||
                                          ItemQueTemProducaoUsinas.Invoke(item) ||
                                          itemQueEstaAjusteApuracaoFiscal.Invoke(item) ||
                                          itemQueEstaRessarcimentoC185.Invoke(item) ||

                                          /*Registro 1300*/
                                          itemRegistro1300.Invoke(item) ||
                                          /*Registro K200*/
                                          itemQueEstaBlocokReprocessamentoReparoDeProdutoInsumos.Invoke(item) ||
                                          /*Registro K200*/
                                          itemQueEstaBlocokreprocessamentoMercadoriaConsumida.Invoke(item) ||

                                          /*Registro K291*/
                                          itemQueEstaBlocoK291ProdConjItensProduzidos.Invoke(item) ||

                                          /*Registro K292*/
                                          itemQueEstaBlocoK292ProdConjIsnumosConsumidosLista.Invoke(item) ||

                                          /*Registro 1370*/
                                          itensQueEstaoNoRegistro1370.Invoke(item) ||

                                          /*Registro 1200 Alteracoes*/
                                          itemQuePossuemAlteracao.Invoke(item)

                                    select item;

            LogMemory("[Itens] ItemsDoBlocoK = ");
            // Runs the query and every predicate. PLINQ without AsOrdered does not keep the
            // repository order, so ItemsDoBlocoK may be ordered differently from itens.
            this.ItemsDoBlocoK = itemsComMovimento.ToList();

            //Itens comercializados dentro da estrutura de revenda - Mercadoria para revenda homologada dentro da estrutura
            if (this.SpedFiscalSetting.BlocoKDecretoMG)
            {
                LogMemory("[Itens] SpedFiscalSetting.BlocoKDecretoMG ");
                // Gets both the selected items and the full itens list. That list is empty when
                // the Bloco B non-contributor branch ran.
                this.ItensComercializadosEstrutura = this.ObterItensEstruturadosComMercadoriaParaRevenda(this.ItemsDoBlocoK, itens);
            }

            LogMemory("Fim do Carregamento dos Itens");
        }
    }
}
