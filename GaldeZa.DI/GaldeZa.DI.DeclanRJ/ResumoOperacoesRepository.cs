/*
 * Fills a ResumoOperacoesDeclan with totals computed from an entity's fiscal movements, items,
 * inventories and CFOP registry over a date range. The public method first loads entry and exit
 * movements, items and the entity's CFOP registry into instance fields. It then sets each summary
 * property by asking that registry for the movements of one MovimentoDeclan category and summing
 * one value field. Monthly gross revenue is included minus excluded CFOP movements, stock values
 * come from two inventories, and per-municipality distribution entries are rebuilt from exit
 * movements. The fields are state shared by the helpers, so the loaders must run before any total
 * is computed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.DeclanRJ
{
    /// <summary>
    /// Each call to RealoadResumoOperacoes overwrites every cached field, so an instance can be
    /// reused, but it only holds the data of its latest call.
    /// </summary>
    public class ResumoOperacoesRepository
    {
        /// <summary>
        /// The summary being filled, kept here so that LoadDistribuicoes can reach its
        /// DistribuicoesVA list without taking a parameter.
        /// </summary>
        private ResumoOperacoesDeclan resumoOperacoes;
        /// <summary>
        /// Exit movements of the period with non-empty Cfop and Model; the source for exit totals,
        /// monthly revenue and distributions.
        /// </summary>
        private List<Movimento> movimentosSaida;
        /// <summary>
        /// Entry movements of the period with non-empty Cfop and Model; the source for entry,
        /// import and raw-material IPI totals.
        /// </summary>
        private List<Movimento> movimentosEntrada;
        /// <summary>
        /// All items of the entity, used only to find the item codes that count as raw material for
        /// the IPI total.
        /// </summary>
        private List<Item> itens;
        /// <summary>
        /// CFOP registry of the entity; it is not null once LoadCadastroDeCFOPs has run, because a
        /// new object is created when none is stored.
        /// </summary>
        private DeclanCadastroDeCFOPs cfops;
        /// <summary>
        /// Used only to convert the municipality of the water distribution entry.
        /// </summary>
        private readonly ServicoCodigoDeclan _servicoCodigoDeclan = new ServicoCodigoDeclan();

        /// <summary>
        /// Recomputes every total on the given summary in place and then marks it modified.
        /// InventarioInicial and InventarioFinal are inventory ids, not values. When
        /// naoHouveReceitaNoAnoBaseParaEmpresa is true, only the company-level monthly revenue is
        /// zeroed, and the establishment-level figures are still computed.
        /// </summary>
        public void RealoadResumoOperacoes(ResumoOperacoesDeclan resumoOperacoes, int InventarioInicial,  int InventarioFinal, DateTime dataInicial, DateTime dataFinal, int entidade, bool naoHouveReceitaNoAnoBaseParaEmpresa = false)
        {
            // Must be assigned before LoadDistribuicoes, which reads this field and not the
            // parameter.
            this.resumoOperacoes = resumoOperacoes;

            // Loading order matters: every total below reads movimentosEntrada, movimentosSaida
            // and cfops. Without these two loads those would be null, or left over from a previous
            // call.
            LoadMovimentosAndItens(dataInicial, dataFinal, entidade);

            LoadCadastroDeCFOPs(entidade);

            // Each total follows the same pattern: the registry picks from the entry or exit list
            // the movements of one category, and their ValorContabil is summed. An empty selection
            // sums to 0. Entry categories read movimentosEntrada and exit categories read
            // movimentosSaida.
            resumoOperacoes.ResumoMercadoriaEntradaEstado = cfops.GetMovimentos(movimentosEntrada, MovimentoDeclan.ResumoMercadoriaEntradaEstado).Sum(c => c.ValorContabil);
            resumoOperacoes.ResumoMercadoriaEntradaOutrosEstados = cfops.GetMovimentos(movimentosEntrada, MovimentoDeclan.ResumoMercadoriaEntradaOutrosEstados).Sum(c => c.ValorContabil);
            resumoOperacoes.ResumoMercadoriaEntradaExterior = cfops.GetMovimentos(movimentosEntrada, MovimentoDeclan.ResumoMercadoriaEntradaExterior).Sum(c => c.ValorContabil);

            resumoOperacoes.ResumoMercadoriaSaidaEstado = cfops.GetMovimentos(movimentosSaida, MovimentoDeclan.ResumoMercadoriaSaidaEstado).Sum(c => c.ValorContabil);
            resumoOperacoes.ResumoMercadoriaSaidaOutrosEstados = cfops.GetMovimentos(movimentosSaida, MovimentoDeclan.ResumoMercadoriaSaidaOutrosEstados).Sum(c => c.ValorContabil);
            resumoOperacoes.ResumoMercadoriaSaidaExterior = cfops.GetMovimentos(movimentosSaida, MovimentoDeclan.ResumoMercadoriaSaidaExterior).Sum(c => c.ValorContabil);

            resumoOperacoes.ResumoServicoEntradaEstado = cfops.GetMovimentos(movimentosEntrada, MovimentoDeclan.ResumoServicoEntradaEstado).Sum(c => c.ValorContabil);
            resumoOperacoes.ResumoServicoEntradaOutrosEstados = cfops.GetMovimentos(movimentosEntrada, MovimentoDeclan.ResumoServicoEntradaOutrosEstados).Sum(c => c.ValorContabil);
            resumoOperacoes.ResumoServicoEntradaExterior = cfops.GetMovimentos(movimentosEntrada, MovimentoDeclan.ResumoServicoEntradaExterior).Sum(c => c.ValorContabil);

            resumoOperacoes.ResumoServicoSaidaEstado = cfops.GetMovimentos(movimentosSaida, MovimentoDeclan.ResumoServicoSaidaEstado).Sum(c => c.ValorContabil);
            resumoOperacoes.ResumoServicoSaidaOutrosEstados = cfops.GetMovimentos(movimentosSaida, MovimentoDeclan.ResumoServicoSaidaOutrosEstados).Sum(c => c.ValorContabil);
            resumoOperacoes.ResumoServicoSaidaExterior = cfops.GetMovimentos(movimentosSaida, MovimentoDeclan.ResumoServicoSaidaExterior).Sum(c => c.ValorContabil);

            resumoOperacoes.EntradaOpRelativasAtivoImobilizado = cfops.GetMovimentos(movimentosEntrada, MovimentoDeclan.EntradaOpRelativasAtivoImobilizado).Sum(c => c.ValorContabil);
            resumoOperacoes.EntradaOpRelativasUsoConsumo = cfops.GetMovimentos(movimentosEntrada, MovimentoDeclan.EntradaOpRelativasUsoConsumo).Sum(c => c.ValorContabil);
            // Computed separately because it sums IPI only for movements whose item is a raw
            // material, not for every movement of the category.
            resumoOperacoes.EntradaIPIEntradaMateriaPrima = GetIPIMateriaPrima();
            resumoOperacoes.EntradaOpqueNaoSaoFGdoICMS = cfops.GetMovimentos(movimentosEntrada, MovimentoDeclan.EntradaOpqueNaoSaoFGdoICMS).Sum(c => c.ValorContabil);
            resumoOperacoes.EntradaICMSRetidoSubstTributaria = cfops.GetMovimentos(movimentosEntrada, MovimentoDeclan.EntradaICMSRetidoSubstTributaria).Sum(c => c.ValorContabil);

            resumoOperacoes.SaidaOpRelativasAtivoImobilizado = cfops.GetMovimentos(movimentosSaida, MovimentoDeclan.SaidaOpRelativasAtivoImobilizado).Sum(c => c.ValorContabil);
            resumoOperacoes.SaidaOpRelativasUsoConsumo = cfops.GetMovimentos(movimentosSaida, MovimentoDeclan.SaidaOpRelativasUsoConsumo).Sum(c => c.ValorContabil);
            // Unlike the totals around it, this one sums the highlighted IPI amount
            // (ValorIpiDestacado) and not ValorContabil.
            resumoOperacoes.SaidaIPINaoIntegraBaseICMS = cfops.GetMovimentos(movimentosSaida, MovimentoDeclan.SaidaIPINaoIntegraBaseICMS).Sum(c => c.ValorIpiDestacado);
            // Set to zero on every reload, whatever the movements are.
            resumoOperacoes.SaidaIPIIntegraBaseICMS = 0;
            resumoOperacoes.SaidaOpqueNaoSaoFGdoICMS = cfops.GetMovimentos(movimentosSaida, MovimentoDeclan.SaidaOpqueNaoSaoFGdoICMS).Sum(c => c.ValorContabil);
            resumoOperacoes.SaidaICMSRetidoSubstTributaria = cfops.GetMovimentos(movimentosSaida, MovimentoDeclan.SaidaICMSRetidoSubstTributaria).Sum(c => c.ValorContabil);

            // The import total is taken from entry movements.
            resumoOperacoes.ImportacaoDestinadaIndustOuComerc = cfops.GetMovimentos(movimentosEntrada, MovimentoDeclan.ImportacaoDestinadaIndustOuComerc).Sum(c => c.ValorContabil);

            // GetReceitaBruta filters by month number only, and each of these twelve calls rescans
            // the exit list for its own month.
            resumoOperacoes.ReceitaBrutaEstabelecimentoJaneiro = GetReceitaBruta(1);
            resumoOperacoes.ReceitaBrutaEstabelecimentoFevereiro = GetReceitaBruta(2);
            resumoOperacoes.ReceitaBrutaEstabelecimentoMarco = GetReceitaBruta(3);
            resumoOperacoes.ReceitaBrutaEstabelecimentoAbril = GetReceitaBruta(4);
            resumoOperacoes.ReceitaBrutaEstabelecimentoMaio = GetReceitaBruta(5);
            resumoOperacoes.ReceitaBrutaEstabelecimentoJunho = GetReceitaBruta(6);
            resumoOperacoes.ReceitaBrutaEstabelecimentoJulho = GetReceitaBruta(7);
            resumoOperacoes.ReceitaBrutaEstabelecimentoAgosto = GetReceitaBruta(8);
            resumoOperacoes.ReceitaBrutaEstabelecimentoSetembro = GetReceitaBruta(9);
            resumoOperacoes.ReceitaBrutaEstabelecimentoOutubro = GetReceitaBruta(10);
            resumoOperacoes.ReceitaBrutaEstabelecimentoNovembro = GetReceitaBruta(11);
            resumoOperacoes.ReceitaBrutaEstabelecimentoDezembro = GetReceitaBruta(12);

            // Company figures repeat the establishment figures month by month unless the flag is
            // set. In that case all twelve are 0 and GetReceitaBruta is not called for them.
            resumoOperacoes.ReceitaBrutaEmpresaJaneiro = naoHouveReceitaNoAnoBaseParaEmpresa ? 0 : GetReceitaBruta(1);
            resumoOperacoes.ReceitaBrutaEmpresaFevereiro = naoHouveReceitaNoAnoBaseParaEmpresa ? 0 : GetReceitaBruta(2);
            resumoOperacoes.ReceitaBrutaEmpresaMarco = naoHouveReceitaNoAnoBaseParaEmpresa ? 0 : GetReceitaBruta(3);
            resumoOperacoes.ReceitaBrutaEmpresaAbril = naoHouveReceitaNoAnoBaseParaEmpresa ? 0 : GetReceitaBruta(4);
            resumoOperacoes.ReceitaBrutaEmpresaMaio = naoHouveReceitaNoAnoBaseParaEmpresa ? 0 : GetReceitaBruta(5);
            resumoOperacoes.ReceitaBrutaEmpresaJunho = naoHouveReceitaNoAnoBaseParaEmpresa ? 0 : GetReceitaBruta(6);
            resumoOperacoes.ReceitaBrutaEmpresaJulho = naoHouveReceitaNoAnoBaseParaEmpresa ? 0 : GetReceitaBruta(7);
            resumoOperacoes.ReceitaBrutaEmpresaAgosto = naoHouveReceitaNoAnoBaseParaEmpresa ? 0 : GetReceitaBruta(8);
            resumoOperacoes.ReceitaBrutaEmpresaSetembro = naoHouveReceitaNoAnoBaseParaEmpresa ? 0 : GetReceitaBruta(9);
            resumoOperacoes.ReceitaBrutaEmpresaOutubro = naoHouveReceitaNoAnoBaseParaEmpresa ? 0 : GetReceitaBruta(10);
            resumoOperacoes.ReceitaBrutaEmpresaNovembro = naoHouveReceitaNoAnoBaseParaEmpresa ? 0 : GetReceitaBruta(11);
            resumoOperacoes.ReceitaBrutaEmpresaDezembro = naoHouveReceitaNoAnoBaseParaEmpresa ? 0 : GetReceitaBruta(12);

            // Each stock value is the sum of VlTotal over the items of the inventory with that id.
            resumoOperacoes.EstoqueInicial = GetValorInventario(InventarioInicial);
            resumoOperacoes.EstoqueFinal = GetValorInventario(InventarioFinal);

            // Runs after the loaders because it reads movimentosSaida and cfops.
            LoadDistribuicoes();

            // Called last, so the summary is flagged modified only after all properties and
            // distributions have been replaced.
            resumoOperacoes.SetModifyState();
        }

        /// <summary>
        /// Movements with a null or empty Cfop or Model are dropped here, so no total in this class
        /// ever includes them.
        /// </summary>
        private void LoadMovimentosAndItens(DateTime dataInicial, DateTime dataFinal, int entidade)
        {
            var movimentoRepositorio = new MovimentoRepositorio();
            var itemRepository = new ItemRepository();

            movimentosSaida = movimentoRepositorio.GetAll(entidade, IndicadorOperacaoEnum.Saida, dataInicial, dataFinal)
                                      .Where(c => !string.IsNullOrEmpty(c.Cfop) && !string.IsNullOrEmpty(c.Model)).ToList();
            movimentosEntrada = movimentoRepositorio.GetAll(entidade, IndicadorOperacaoEnum.Entrada, dataInicial, dataFinal)
                                      .Where(c => !string.IsNullOrEmpty(c.Cfop) && !string.IsNullOrEmpty(c.Model)).ToList();

            // Items are not filtered by date; the whole item catalogue of the entity is loaded.
            itens = itemRepository.GetAll(entidade);
        }

        private void LoadCadastroDeCFOPs(int entidade)
        {
            // Takes the first registry stored for the entity. If none exists, a freshly created
            // object is used instead, which keeps cfops non-null.
            cfops =  DBGaldeZa.GetAll<DeclanCadastroDeCFOPs>(new KeyValuePair<string, object>(DeclanCadastroDeCFOPs.FieldsName.EntidadeID, entidade))
                                      .FirstOrDefault() ?? DBGaldeZa.CreateObject<DeclanCadastroDeCFOPs>();
        }

        /// <summary>
        /// Example: two entry movements of the category carry IPI of 50 and 30, and only the first
        /// refers to an item whose TipoItem equals materiaPrima; the result is 50.
        /// </summary>
        private decimal GetIPIMateriaPrima()
        {
            short materiaPrima = 01;

            // This is a lazy query, so it is evaluated again over itens for every Contains call
            // below, which means one pass over the items per movement.
            var itensMateriaPrima = itens.Where(c => c.TipoItem == materiaPrima).Select(c => c.Codigo);

            // Movements are matched by comparing the movement's Item with the item's Codigo.
            return cfops.GetMovimentos(movimentosEntrada, MovimentoDeclan.EntradaIPIEntradaMateriaPrima).ToList()
                .Where(c => itensMateriaPrima.Contains(c.Item)).Sum(c => c.ValorIpiDestacado);
        }

        /// <summary>
        /// Returns, for one month number, the exit ValorContabil of the
        /// CFOPsInclusosContribuicaoPrevidenciaria category minus that of the
        /// CFOPsExclusosContribuicaoPrevidenciaria category. Example: March with 1,000.00 included
        /// and 200.00 excluded gives 800.00. The result is negative when exclusions exceed
        /// inclusions.
        /// </summary>
        private decimal GetReceitaBruta(int mes)
        {
            // Only DocDoc.Month is compared. If the date range spans more than one year, movements
            // from the same month of different years are added together.
            var cfopsInclusos =  cfops.GetMovimentos(movimentosSaida, MovimentoDeclan.CFOPsInclusosContribuicaoPrevidenciaria)
                                                  .Where(c => c.DocDoc.Month == mes).ToList();

            var cfopsExclusos = cfops.GetMovimentos(movimentosSaida, MovimentoDeclan.CFOPsExclusosContribuicaoPrevidenciaria)
                                                   .Where(c => c.DocDoc.Month == mes).ToList();

            var valorInclusos = cfopsInclusos.Sum(c => c.ValorContabil); 
            var valorExclusos = cfopsExclusos.Sum(c => c.ValorContabil); 

            return  valorInclusos - valorExclusos;
        }

        /// <summary>
        /// A new repository is created on every call, once for the initial inventory and once for
        /// the final one.
        /// </summary>
        private decimal GetValorInventario(int inventarioId)
        {
            var itensDoInventario = new InventarioFiscalItemRepository().GetById(inventarioId);

            return itensDoInventario.Sum(c => c.VlTotal);
        }

        /// <summary>
        /// Rebuilds the summary's per-municipality distribution list from the exit movements, one
        /// entry per category with a positive total.
        /// </summary>
        private void LoadDistribuicoes()
        {
            // A summary without a list gets an empty one, so the Add calls below have a target.
            if (resumoOperacoes.DistribuicoesVA == null)
            {
                resumoOperacoes.DistribuicoesVA = new List<DistribuicaoDeclan>();
            }
            else
            {
                // Existing entries stay in the list but are flagged Removed, and the new ones are
                // appended after them. After a reload, the list holds both the old flagged entries
                // and the fresh ones.
                resumoOperacoes.DistribuicoesVA.ForEach(c => c.StateRecord = Obberel.DI.eState.Removed);
            }

            // saídas agrupadas por municipio
            foreach (var mgroup in movimentosSaida.GroupBy(c => c.CodigoIbgeMunicipio))
            {
                // total valor contabil
                var aguaNaturalCanalizada = cfops.GetMovimentos(mgroup.ToList(), MovimentoDeclan.AguaNaturalCanalizada).Sum(c => c.ValorContabil);
                // mgroup.ToList() builds a new list for each category. Every sum here covers only
                // the movements of the current municipality code.
                var aquisicoesAgropecuariasSemNota = cfops.GetMovimentos(mgroup.ToList(), MovimentoDeclan.AquisicaoAgropecuariaSemNota).Sum(c => c.ValorContabil);
                var comunicacacaoCasosEspeciais = cfops.GetMovimentos(mgroup.ToList(), MovimentoDeclan.ComunicacaoCasosEspeciais).Sum(c => c.ValorContabil);
                var comunicacacaoPrestacaoServico = cfops.GetMovimentos(mgroup.ToList(), MovimentoDeclan.ComunicacaoPrestacaoDeServico).Sum(c => c.ValorContabil);
                var operacoesNaoEscrituradas = cfops.GetMovimentos(mgroup.ToList(), MovimentoDeclan.OperacoesNaoEscrituradas).Sum(c => c.ValorContabil);
                var energiaEletricaDistribuicao = cfops.GetMovimentos(mgroup.ToList(), MovimentoDeclan.EnergiaEletricaDistribuicao).Sum(c => c.ValorContabil);
                var energiaEletricaGeracao = cfops.GetMovimentos(mgroup.ToList(), MovimentoDeclan.EnergiaEletricaGeracao).Sum(c => c.ValorContabil);
                var gasCanalizado = cfops.GetMovimentos(mgroup.ToList(), MovimentoDeclan.GasCanalizado).Sum(c => c.ValorContabil);
                var receitaFGICMSRevendedorAutonomo = cfops.GetMovimentos(mgroup.ToList(), MovimentoDeclan.ReceitaFGICMSRevendedorAutonomo).Sum(c => c.ValorContabil);
                var receitaFGICMSRegistroCentralizado = cfops.GetMovimentos(mgroup.ToList(), MovimentoDeclan.ReceitaFGICMSRegistroCentralizado).Sum(c => c.ValorContabil);
                var transporteInterMunicipalEstadual = cfops.GetMovimentos(mgroup.ToList(), MovimentoDeclan.TransporteInterMunicipalEstadual).Sum(c => c.ValorContabil);
                var vAddRevendedorAutonomo = cfops.GetMovimentos(mgroup.ToList(), MovimentoDeclan.VAddRevendedorAutonomo).Sum(c => c.ValorContabil);
                var vaddRegistroCentralizado = cfops.GetMovimentos(mgroup.ToList(), MovimentoDeclan.VaddRegistroCentralizado).Sum(c => c.ValorContabil);

                // criação da distribuição de acordo com o valor
                if (aguaNaturalCanalizada > 0)
                {
                    // Only categories with a positive total create an entry; zero and negative
                    // sums are skipped. Codigo is the fixed code of the category, written together
                    // with its description.
                    var distribuicao = DBGaldeZa.CreateObject<DistribuicaoDeclan>();
                    distribuicao.Codigo = "22";
                    distribuicao.Descricao = "Água natural canalizada";
                    distribuicao.CodigoMunicipio = mgroup.Key;
                    // Only this category converts the municipality through ObterCodigoDeclan. The
                    // others below copy the Municipio of the group's first movement unchanged.
                    distribuicao.Municipio = _servicoCodigoDeclan.ObterCodigoDeclan(mgroup.First().Municipio);
                    distribuicao.Valor = aguaNaturalCanalizada;

                    resumoOperacoes.DistribuicoesVA.Add(distribuicao);
                }
                if (aquisicoesAgropecuariasSemNota > 0)
                {
                    var distribuicao = DBGaldeZa.CreateObject<DistribuicaoDeclan>();
                    distribuicao.Codigo = "21";
                    distribuicao.Descricao = "Aquisições de produtos agropecuários/ pesqueiros sem nota fiscal de produtor";
                    distribuicao.CodigoMunicipio = mgroup.Key;
                    // Municipio comes from the group's first movement. If movements share a code
                    // but carry different names, only the first name is kept.
                    distribuicao.Municipio = mgroup.First().Municipio;
                    distribuicao.Valor = aquisicoesAgropecuariasSemNota;

                    resumoOperacoes.DistribuicoesVA.Add(distribuicao);

                }
                if (comunicacacaoCasosEspeciais > 0)
                {
                    var distribuicao = DBGaldeZa.CreateObject<DistribuicaoDeclan>();
                    distribuicao.Codigo = "20";
                    distribuicao.Descricao = "Comunicação - casos especiais de prestação de serviços";
                    distribuicao.CodigoMunicipio = mgroup.Key;
                    distribuicao.Municipio = mgroup.First().Municipio;
                    distribuicao.Valor = comunicacacaoCasosEspeciais;

                    resumoOperacoes.DistribuicoesVA.Add(distribuicao);

                }
                if (comunicacacaoPrestacaoServico > 0)
                {
                    var distribuicao = DBGaldeZa.CreateObject<DistribuicaoDeclan>();
                    distribuicao.Codigo = "18";
                    distribuicao.Descricao = "Comunicação - prestação de serviços";
                    distribuicao.CodigoMunicipio = mgroup.Key;
                    distribuicao.Municipio = mgroup.First().Municipio;
                    distribuicao.Valor = comunicacacaoPrestacaoServico;

                    resumoOperacoes.DistribuicoesVA.Add(distribuicao);

                }
                if (operacoesNaoEscrituradas > 0)
                {
                    var distribuicao = DBGaldeZa.CreateObject<DistribuicaoDeclan>();
                    distribuicao.Codigo = "23";
                    distribuicao.Descricao = "Operações e prestações não escrituradas denunciadas espontaneamente ou apuradas em ação fiscal";
                    distribuicao.CodigoMunicipio = mgroup.Key;
                    distribuicao.Municipio = mgroup.First().Municipio;
                    distribuicao.Valor = operacoesNaoEscrituradas;

                    resumoOperacoes.DistribuicoesVA.Add(distribuicao);

                }
                // The code and description pairs are literals repeated in each block, so changing
                // a category means editing its block here.
                if (energiaEletricaDistribuicao > 0)
                {
                    var distribuicao = DBGaldeZa.CreateObject<DistribuicaoDeclan>();
                    distribuicao.Codigo = "15";
                    distribuicao.Descricao = "Energia elétrica - distribuição";
                    distribuicao.CodigoMunicipio = mgroup.Key;
                    distribuicao.Municipio = mgroup.First().Municipio;
                    distribuicao.Valor = energiaEletricaDistribuicao;

                    resumoOperacoes.DistribuicoesVA.Add(distribuicao);

                }
                if (energiaEletricaGeracao > 0)
                {
                    var distribuicao = DBGaldeZa.CreateObject<DistribuicaoDeclan>();
                    distribuicao.Codigo = "16";
                    distribuicao.Descricao = "Energia elétrica - geração";
                    distribuicao.CodigoMunicipio = mgroup.Key;
                    distribuicao.Municipio = mgroup.First().Municipio;
                    distribuicao.Valor = energiaEletricaGeracao;

                    resumoOperacoes.DistribuicoesVA.Add(distribuicao);

                }
                if (gasCanalizado > 0)
                {
                    var distribuicao = DBGaldeZa.CreateObject<DistribuicaoDeclan>();
                    distribuicao.Codigo = "38";
                    distribuicao.Descricao = "Gás canalizado";
                    distribuicao.CodigoMunicipio = mgroup.Key;
                    distribuicao.Municipio = mgroup.First().Municipio;
                    distribuicao.Valor = gasCanalizado;

                    resumoOperacoes.DistribuicoesVA.Add(distribuicao);

                }
                // Each category produces at most one entry per municipality, because its value is
                // a single sum over the whole group.
                if (receitaFGICMSRevendedorAutonomo > 0)
                {
                    var distribuicao = DBGaldeZa.CreateObject<DistribuicaoDeclan>();
                    distribuicao.Codigo = "55";
                    distribuicao.Descricao = "Receita FG ICMS - situação especial de inscrição responsável por revendedor autônomo";
                    distribuicao.CodigoMunicipio = mgroup.Key;
                    distribuicao.Municipio = mgroup.First().Municipio;
                    distribuicao.Valor = receitaFGICMSRevendedorAutonomo;

                    resumoOperacoes.DistribuicoesVA.Add(distribuicao);

                }
                if (receitaFGICMSRegistroCentralizado > 0)
                {
                    var distribuicao = DBGaldeZa.CreateObject<DistribuicaoDeclan>();
                    distribuicao.Codigo = "54";
                    distribuicao.Descricao = "Receita FG ICMS - situação especial de resp.por dispensa de inscrição e / ou registro centralizado";
                    distribuicao.CodigoMunicipio = mgroup.Key;
                    distribuicao.Municipio = mgroup.First().Municipio;
                    distribuicao.Valor = receitaFGICMSRegistroCentralizado;

                    resumoOperacoes.DistribuicoesVA.Add(distribuicao);

                }
                if (transporteInterMunicipalEstadual > 0)
                {
                    var distribuicao = DBGaldeZa.CreateObject<DistribuicaoDeclan>();
                    distribuicao.Codigo = "26";
                    distribuicao.Descricao = "Transporte intermunicipal ou interestadual";
                    distribuicao.CodigoMunicipio = mgroup.Key;
                    distribuicao.Municipio = mgroup.First().Municipio;
                    distribuicao.Valor = transporteInterMunicipalEstadual;

                    resumoOperacoes.DistribuicoesVA.Add(distribuicao);

                }
                if (vAddRevendedorAutonomo > 0)
                {
                    var distribuicao = DBGaldeZa.CreateObject<DistribuicaoDeclan>();
                    distribuicao.Codigo = "33";
                    distribuicao.Descricao = "V.Adic - situação especial de inscrição responsável por revendedor autônomo";
                    distribuicao.CodigoMunicipio = mgroup.Key;
                    distribuicao.Municipio = mgroup.First().Municipio;
                    distribuicao.Valor = vAddRevendedorAutonomo;

                    resumoOperacoes.DistribuicoesVA.Add(distribuicao);

                }
                // Entries are appended in the order of these checks, not sorted by code. Groups
                // are visited in the order GroupBy first meets each municipality code in
                // movimentosSaida.
                if (vaddRegistroCentralizado > 0)
                {
                    var distribuicao = DBGaldeZa.CreateObject<DistribuicaoDeclan>();
                    distribuicao.Codigo = "32";
                    distribuicao.Descricao = "V.Adic - situação especial de resp.por dispensa de inscrição e / ou registro centralizado";
                    distribuicao.CodigoMunicipio = mgroup.Key;
                    distribuicao.Municipio = mgroup.First().Municipio;
                    distribuicao.Valor = vaddRegistroCentralizado;

                    resumoOperacoes.DistribuicoesVA.Add(distribuicao);

                }

            }
        }
    }
}
