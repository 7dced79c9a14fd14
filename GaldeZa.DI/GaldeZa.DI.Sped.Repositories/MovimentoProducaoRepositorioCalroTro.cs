/*
 * Builds the production and inventory data for the tax report's Bloco K registers for one
 * establishment over a date range. The constructor does all the loading, so every list property is
 * filled or left null by the time it returns. The work starts by running several database objects
 * for items, the inventory at the final date and the previous month's stock movement. It then
 * reads stock balances into EstoqueEscriturado. Unless only stock is requested, it also runs the
 * K230 and K235 objects and reads produced and consumed items, runs raw SQL for K210 and K215
 * disassembly rows, and groups stock movements into K270 corrections with K275 children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Itens;
using Obberel.DI.B1.ProductionOrders;
using Obberel.DI.DRL;
using Obberel.DI.DRL.Entities.Util;
using Obberel.DI.NDocuments;
using Obberel.DI.Structs;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Extensions;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Script;
using GaldeZa.DI.Script._EFD_BlockK;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Models.Report;
using GaldeZa.DI.SpedFiscal.BlocoKImport;
using GaldeZa.DI.SpedFiscal.BlocoKImport.Models;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Tipos;
using WhseJournal = Obberel.DI.B1.WhseJournal.WhseJournal;

namespace GaldeZa.DI.Sped.Repositories
{
    using Item = Obberel.DI.B1.Itens.Item;
    /// <summary>
    /// Repository whose public lists are filled once, in the constructor, from the current user's
    /// and machine's working rows and from queries on the company database named by the
    /// establishment's entity.
    /// </summary>
    public class MovimentoProducaoRepositorioCalroTro : DataReaderRepositoryBase, IMovimentoProducaoRepository
    {
        /// <summary>
        /// Entity and period for the run. It is set at the start of GetAll, and every later step
        /// reads it, so no query may run before it is assigned.
        /// </summary>
        private Parametros _parametros;
        /// <summary>
        /// User looked up at construction. USERID is passed to the K230/K235 objects, and InternalK
        /// filters the inventory and stock-movement rows down to this user's own data.
        /// </summary>
        private Obberel.DI.B1.Users.User _user;

        public List<Inventario> SaldoFinalDoProduto { get; set; }
        
        /// <summary>
        /// Result column that holds the item code in rows handled by
        /// PreencherItensProduzidosDesmontagemDestino.
        /// </summary>
        private string WhseJournal_Item = "OINM_ItemCode";

        /// <summary>
        /// User field on the production order. ObterTipoOp reads it, and VerificarCampoDeUsuario
        /// adds it to a query only when the column exists.
        /// </summary>
        const string UTxTipoOp = "U_TX_TipoOP";
        public const string DocNum = "OWOR_DocNum";
        /// <summary>
        /// MatType codes compared as strings in ObterCorrecaoDeApontamento to route a movement to a
        /// K270 or a K275 record. Any other MatType value is ignored there.
        /// </summary>
        private const string MATERIA_PRIMA = "1";
        private const string PRODUTO_EMPROCESSO = "3";
        private const string PRODUTO_ACABADO = "4";

        public List<MovimentoProducao> ItensProduzidos { get; set; }

        public List<MovimentoProducao> EstoqueEscriturado { get; set; }

        public List<MovimentoProducao> ItensConsumidos { get; set; }

        public List<Desmonstagem> DesmonstagemOrigem { get; set; }
        public List<Desmonstagem> DesmonstagemDestino { get; set; }

        public List<BlocoKCorrecaoDeApontamentoK270> BlocoKCorrecaoDeApontamentoK270s { get; set; }

        /// <summary>
        /// Loads everything immediately. The user must be resolved before GetAll runs, because
        /// GetAll and the queries it calls read _user.
        /// </summary>
        public MovimentoProducaoRepositorioCalroTro(int estabelecimento, DateTime dataInicial, DateTime dataFinal,
            bool somenteEstoque, int blocoPeriodoId)
        {
            // The user is found from the current connection's user name and company database.
            // Everything this instance loads is therefore scoped to whoever opened the connection.
            _user = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName,
                Connection.Instance.ConnectionParameter.CompanyDb);
            // After this call, ItensProduzidos, ItensConsumidos, DesmonstagemOrigem,
            // DesmonstagemDestino and BlocoKCorrecaoDeApontamentoK270s stay null when
            // somenteEstoque is true, since only the branch below assigns them.
            GetAll(estabelecimento, dataInicial, dataFinal, somenteEstoque);
        }

        /// <summary>
        /// Runs the load steps in a fixed order. Each database object is executed before the reads
        /// that follow it, and the parameters are built first because the later methods read
        /// _parametros rather than their arguments.
        /// </summary>
        private void GetAll(int estabelecimento, DateTime dataInicial, DateTime dataFinal, bool somenteEstoque)
        {
            // Must come first. ObterSaldoFinalDoProduto, the corrections and the name lookups all
            // read _parametros.Entidade.
            _parametros = ObterParametros(estabelecimento, dataInicial, dataFinal, somenteEstoque);

            var getItens = DBGaldeZa.CreateObject<sp0008_GetItens>();
            getItens.Entidade = estabelecimento;
            getItens.Execute(true);

            // The inventory object gets only the final date of the period, not the initial one.
            var getInventario = DBGaldeZa.CreateObject<sp0007_1_GetInventario>();
            getInventario.Entidade = estabelecimento;
            getInventario.Data = dataFinal;
            getInventario.Execute(true);

            // The movement object covers the whole calendar month before the month of dataFinal,
            // independent of dataInicial.
            var datasDoPeriodoAnterior = ObterDatasDoPeriodoAnterior(dataFinal);
            var getMovimentoEstoque = DBGaldeZa.CreateObject<sp0700_GetMovimentoEstoque>();
            getMovimentoEstoque.Entidade = estabelecimento;
            getMovimentoEstoque.DataInicio = datasDoPeriodoAnterior.Item1;
            getMovimentoEstoque.DataFim = datasDoPeriodoAnterior.Item2;
            getMovimentoEstoque.Execute(true);

            // The stock balance is read in both modes, so EstoqueEscriturado is always assigned.
            ObterSaldoFinalDoProduto(_parametros);
            // The production, consumption, disassembly and correction steps run only when more
            // than stock is wanted.
            if (!somenteEstoque)
            {
                // The K230 object is executed with the entity, period and user id before
                // ObterItensProduzidos reads ItensProduzidos rows through DBGaldeZa.GetAll. Keep
                // that order when editing.
                var blocoK230 = DBGaldeZa.CreateObject<sp0134_SFD_BlK_230_CalroTro>();
                blocoK230.Entidade = estabelecimento;
                blocoK230.DataInicio = dataInicial;
                blocoK230.DataFim = dataFinal;
                blocoK230.Usuario = _user.USERID;
                blocoK230.Execute(true);
                // Reads the K230 output into ItensProduzidos.
                ObterItensProduzidos(parametros: _parametros);
                var blocoK235 = DBGaldeZa.CreateObject<sp0135_SFD_BlK_235_CalroTro>();
                blocoK235.Entidade = estabelecimento;
                blocoK235.DataInicio = dataInicial;
                blocoK235.DataFim = dataFinal;
                blocoK235.Usuario = _user.USERID;
                blocoK235.Execute(true);
                // Reads the K235 output into ItensConsumidos. As with K230, the object is executed
                // just before the read.
                ObterItensConsumidos(_parametros);

                // K210 origin rows are loaded before K215 destination rows. Each replaces its own
                // list and neither reads the other.
                ObterDesmontagens(_parametros);
                ObterDesmontagemitensConsumidos(_parametros);
                // Runs last. It reads the stock-movement working rows filtered by machine and
                // user.
                ObterCorrecaoDeApontamento();
            }
        }

        /// <summary>
        /// Converts each ItensProduzidos row into a MovimentoProducao, replacing the list on every
        /// call.
        /// </summary>
        private void ObterItensProduzidos(Parametros parametros)
        {
            ItensProduzidos = new List<MovimentoProducao>();

            foreach (var movProducaoBlocoK in DBGaldeZa.GetAll<ItensProduzidos>())
            {
                var movimentoProducao = new MovimentoProducao();

                movimentoProducao.ItemCodeProduzido = movProducaoBlocoK.CodigoItem;
                movimentoProducao.ItemNameProduzido = movProducaoBlocoK.NomeItem;
                movimentoProducao.DataInicioOP = movProducaoBlocoK.DataInicioOrdemProducao;

                // BaseRef is the order code converted to int, and NumeroOP keeps the original
                // text. Both come from the same field.
                movimentoProducao.BaseRef = ConvertExtentions.To<int>(movProducaoBlocoK.CodigoOrdemProducao);
                movimentoProducao.NumeroOP = movProducaoBlocoK.CodigoOrdemProducao;
                // Compares the date's text in the current culture with the default DateTime
                // printed in that form. DataFimOP is left unset only when the text matches
                // exactly.
                if (movProducaoBlocoK.DataFimOrdemProducao.ToString() != "01/01/0001 00:00:00")
                {
                    movimentoProducao.DataFimOP = movProducaoBlocoK.DataFimOrdemProducao;
                }

                // Produced rows carry TransType 0 and an empty Tipo. Only "P" maps to Produção,
                // and every other value, null included, maps to Desmontagem.
                movimentoProducao.TransType = 0;
                movimentoProducao.QtdProduzida = movProducaoBlocoK.QuantidadeProducaoAcabada;
                movimentoProducao.TipoOp = movProducaoBlocoK.TipoOperacao == "P" ? TipoOrdemProducaoEnum.Produção : TipoOrdemProducaoEnum.Desmontagem;
                movimentoProducao.Tipo = "";
                ItensProduzidos.Add(movimentoProducao);
            }
        }

        // Ajusta as datas inicial como primeiro dia do mês anterior e a data final como útimo dia do mês anterior
        private Tuple<DateTime, DateTime> ObterDatasDoPeriodoAnterior(DateTime dataFinal)
        {
            var dataCalculada = dataFinal.AddMonths(-1);
            int diaInicial = 1;
            int diaFinal = DateTime.DaysInMonth(dataCalculada.Year, dataCalculada.Month);
            return new Tuple<DateTime, DateTime>(new DateTime(dataCalculada.Year, dataCalculada.Month, diaInicial), new DateTime(dataCalculada.Year, dataCalculada.Month, diaFinal));
        }

        /// <summary>
        /// Splits this user's stock movements by item material type. Rows of type PRODUTO_ACABADO
        /// or PRODUTO_EMPROCESSO each become a K270 record, and MATERIA_PRIMA rows become K275
        /// children of the K270 for the same production order. Rows are handled in the order the
        /// query returns them.
        /// </summary>
        private void ObterCorrecaoDeApontamento()
        {
            var listaMovimentoDeEstoque = ObterMovimentoDeEstoque();
            BlocoKCorrecaoDeApontamentoK270s = new List<BlocoKCorrecaoDeApontamentoK270>();
            foreach (var movimentoDeEstoque in listaMovimentoDeEstoque)
            {
                // Each matching row appends its own K270 record, even when one for the same order
                // already exists.
                if (movimentoDeEstoque.MatType == PRODUTO_ACABADO || movimentoDeEstoque.MatType == PRODUTO_EMPROCESSO)
                {
                    PreencherMovimentoK270(movimentoDeEstoque);
                }

                // A MATERIA_PRIMA row whose order has no K270 yet gets one built from the
                // production order. Later K275 rows for that order then find it in the list.
                if (movimentoDeEstoque.MatType == MATERIA_PRIMA)
                {
                    PreencherMovimentoInsumosK275(movimentoDeEstoque);
                }
            }
        }

        /// <summary>
        /// Attaches one K275 to the K270 of the movement's production order. The first K270 in the
        /// list with a matching CodOrdemProducao is used; otherwise one is built from the order
        /// itself. When neither exists, the row is dropped.
        /// </summary>
        private void PreencherMovimentoInsumosK275(MovimentoDeEstoqueCorrecaoDeApontamento movimentoDeEstoque)
        {
            var correcaoK275 = new BlocoKCorrecaoDeApontamentoK275();
            // The lookup compares order codes as strings. The fallback converts the code to int,
            // so an empty or non-numeric code goes through ObterOrdemDeProducao's guard for values
            // at or below zero.
            BlocoKCorrecaoDeApontamentoK270 registroK270 =
                BlocoKCorrecaoDeApontamentoK270s.FirstOrDefault(c => c.CodOrdemProducao == movimentoDeEstoque.OrdemDeProducao) ??
                ObterCorrecaoReg270(numeroOp: ConvertExtentions.To<int>(movimentoDeEstoque.OrdemDeProducao), origemCorrecao: movimentoDeEstoque.OrigemCorrecao);

            // Null here means no usable production order: none was found, or it was closed with a
            // due month no later than its posting month.
            if (registroK270 == null)
            {
                return;
            }
            correcaoK275.CodItem = movimentoDeEstoque.Item;
            correcaoK275.DocBase = movimentoDeEstoque.DocBase;
            correcaoK275.TransType = movimentoDeEstoque.TransType;
            correcaoK275.NomeItem = movimentoDeEstoque.ItemName;
            correcaoK275.QtdCorrecaoPositiva = movimentoDeEstoque.QtdEntrada;
            correcaoK275.QtdCorrecaoNegativa = movimentoDeEstoque.QtdSaida;

            // Removing and re-adding moves an existing record to the end of the list. For a
            // freshly built record, Remove finds nothing and the Add simply appends it.
            registroK270.CorrecaoDeApontamentoK275.Add(correcaoK275);
            BlocoKCorrecaoDeApontamentoK270s.Remove(registroK270);
            BlocoKCorrecaoDeApontamentoK270s.Add(registroK270);
        }

        /// <summary>
        /// Builds a K270 straight from a finished or in-process movement row. Entries map to
        /// positive corrections and exits to negative ones.
        /// </summary>
        private void PreencherMovimentoK270(MovimentoDeEstoqueCorrecaoDeApontamento movimentoDeEstoque)
        {
            BlocoKCorrecaoDeApontamentoK270 correcaoK270 = new BlocoKCorrecaoDeApontamentoK270();

            // The start is one month before the period's final date, not the period's initial
            // date.
            correcaoK270.DataInicialApuracao = _parametros.DataFinal.AddMonths(-1);
            // ObterData returns DateTime.MinValue when the left-joined order is missing. In that
            // case the period's final date is used as the end.
            correcaoK270.DataFinalApuracao = movimentoDeEstoque.DueDate > DateTime.MinValue ? movimentoDeEstoque.DueDate : _parametros.DataFinal;
            correcaoK270.DocBase = movimentoDeEstoque.DocBase;
            correcaoK270.TransType = movimentoDeEstoque.TransType;
            correcaoK270.CodOrdemProducao = movimentoDeEstoque.OrdemDeProducao;
            correcaoK270.CodItem = movimentoDeEstoque.Item;
            correcaoK270.NomeItem = movimentoDeEstoque.ItemName;
            correcaoK270.QtdCorrecaoPositiva = movimentoDeEstoque.QtdEntrada;
            correcaoK270.QtdCorrecaoNegativa = movimentoDeEstoque.QtdSaida;
            correcaoK270.OrigemCorrecaoId = movimentoDeEstoque.OrigemCorrecao;
            BlocoKCorrecaoDeApontamentoK270s.Add(correcaoK270);
        }

        /// <summary>
        /// Queries the stock-movement working table for this machine and user, joined to item data
        /// and, by left join, to production orders. It keeps only TransType 59 or 60 and returns
        /// the rows mapped to objects.
        /// </summary>
        private List<MovimentoDeEstoqueCorrecaoDeApontamento> ObterMovimentoDeEstoque()
        {
            var movimentoDeEstoqueTable = DBGaldeZa.CreateObject<MovimentoDeEstoque>();

            // T0, T1 and T2 are the aliases of the movement, order and item tables in the
            // generated SQL.
            TableQuery resultQuery = new TableQuery(movimentoDeEstoqueTable, true, "T0");
            var orderTable = new ProductionOrder(_parametros.Entidade.CompanyDb);
            TableQuery orderQuery = new TableQuery(orderTable, false, "T1");
            resultQuery.Fields.Add(orderTable.Collumns[ProductionOrder.FieldsName.DocNum]);
            resultQuery.Fields.Add(orderTable.Collumns[ProductionOrder.FieldsName.DueDate]);
            resultQuery.Fields.Add(orderTable.Collumns[ProductionOrder.FieldsName.ItemCode]);
            // The alias is set on the same column object already added to Fields.
            // PreencherMovimentoDeEstoque reads the value back as "ItemCodeOp", so the two strings
            // must stay equal.
            orderTable.Collumns[ProductionOrder.FieldsName.ItemCode].Alias = "ItemCodeOp";

            var itemTable = new Item(_parametros.Entidade.CompanyDb);
            TableQuery itemQuery = new TableQuery(itemTable, false, "T2");
            resultQuery.Fields.Add(itemTable.Collumns[Item.FieldsName.ItemCode]);
            resultQuery.Fields.Add(itemTable.Collumns[Item.FieldsName.ItemName]);
            resultQuery.Fields.Add(itemTable.Collumns[Item.FieldsName.MatType]);
            // The item join uses the Join's default relationship. The order join below is set to
            // LeftJoin explicitly, so movements whose order number matches no order are still
            // returned, with null order columns.
            resultQuery.Joins.Add(new Join(itemQuery, new WhereCollection(new QueryParam(movimentoDeEstoqueTable.Collumns[MovimentoDeEstoque.FieldsName.Item]) { Value1Column = new QueryParam(itemTable.Collumns[ProductionOrder.FieldsName.ItemCode]) })));
            resultQuery.Joins.Add(new Join(orderQuery, new WhereCollection(new QueryParam(movimentoDeEstoqueTable.Collumns[MovimentoDeEstoque.FieldsName.OrdemDeProducao]) { Value1Column = new QueryParam(orderTable.Collumns[ProductionOrder.FieldsName.DocNum]) })) { RelationShip = eJoinRelationShip.LeftJoin });
            // Machine name and user filters match the working rows created for this session.
            resultQuery.Where.Add(new QueryParam(movimentoDeEstoqueTable.Collumns[MovimentoDeEstoque.FieldsName.Computador], eCondition.Equals, Environment.MachineName));
            resultQuery.Where.Add(new QueryParam(movimentoDeEstoqueTable.Collumns[MovimentoDeEstoque.FieldsName.Usuario], eCondition.Equals, _user.InternalK));
            resultQuery.Where.Add(new QueryParam(movimentoDeEstoqueTable.Collumns[MovimentoDeEstoque.FieldsName.TransType], eCondition.In, new List<int>() { 59, 60 }));

            // GetData runs the composed query against the movement table object and hands back a
            // DataTable.
            return PreencherMovimentoDeEstoque(movimentoDeEstoqueTable.GetData(resultQuery));
        }

        /// <summary>
        /// Maps each DataRow to a MovimentoDeEstoqueCorrecaoDeApontamento. Field&lt;int&gt; and
        /// Field&lt;decimal&gt; throw on DBNull, so only the columns checked below may be null. The
        /// string columns come back as null.
        /// </summary>
        private List<MovimentoDeEstoqueCorrecaoDeApontamento> PreencherMovimentoDeEstoque(DataTable resultado)
        {
            List<MovimentoDeEstoqueCorrecaoDeApontamento> itensMovimentoDeEstoque = new List<MovimentoDeEstoqueCorrecaoDeApontamento>();
            foreach (DataRow linha in resultado.Rows)
            {
                var movimento = new MovimentoDeEstoqueCorrecaoDeApontamento();
                movimento.Computador = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Computador);
                movimento.Usuario = linha.Field<int>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Usuario);
                movimento.Entidade = linha.Field<int>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Entidade);
                movimento.DocBase = linha.Field<int>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.DocBase);
                movimento.TransType = linha.Field<int>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.TransType);
                movimento.Deposito = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Deposito);
                movimento.DescDeposito = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.DescDeposito);
                movimento.CodPropriedade = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.CodPropriedade);
                movimento.Propriedade = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Propriedade);
                movimento.BPCode = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.BPCode);
                movimento.CardName = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.CardName);
                movimento.CNPJ = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.CNPJ);
                movimento.CPF = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.CPF);
                movimento.SUFRAMA = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.SUFRAMA);
                movimento.IE = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.IE);
                movimento.UF = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.UF);
                movimento.PkAddres = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.PkAddres);
                movimento.Municipio = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Municipio);
                movimento.Endereco = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Endereco);
                movimento.Numero = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Numero); ;
                movimento.Complemento = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Complemento);
                movimento.Bairro = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Bairro);
                movimento.Cep = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Cep);
                movimento.Pais = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Pais);
                movimento.CodIBGE = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.CodIBGE);
                movimento.Item = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Item);
                movimento.Descricao = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Descricao);
                movimento.TipoItem = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.TipoItem);
                movimento.Ncm = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Ncm);
                movimento.Unidade = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.Unidade);
                movimento.QtdEntrada = linha.Field<decimal>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.QtdEntrada);
                movimento.QtdSaida = linha.Field<decimal>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.QtdSaida);
                movimento.VlTotal = linha.Field<decimal>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.VlTotal);
                movimento.ContaContabil = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.ContaContabil);
                movimento.GrupoItens = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.GrupoItens);
                movimento.OrdemDeProducao = linha.Field<string>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.OrdemDeProducao);
                // OrigemCorrecao defaults to 0 when null.
                movimento.OrigemCorrecao = linha[MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.OrigemCorrecao] != DBNull.Value ? linha.Field<int>(MovimentoDeEstoqueCorrecaoDeApontamento.FieldsName.OrigemCorrecao) : 0;

                movimento.ItemCode = linha.Field<string>(Item.FieldsName.ItemCode);
                movimento.ItemName = linha.Field<string>(Item.FieldsName.ItemName);
                movimento.MatType = linha.Field<string>(Item.FieldsName.MatType);
                // DocNum and DueDate come from the left-joined order and are null when no order
                // matched. They become 0 and DateTime.MinValue, which PreencherMovimentoK270 tests
                // for.
                movimento.DocEntryOp = linha[ProductionOrder.FieldsName.DocNum] != DBNull.Value ? linha.Field<int>(ProductionOrder.FieldsName.DocNum) : 0;
                movimento.DueDate = ObterData(linha, ProductionOrder.FieldsName.DueDate);
                movimento.ItemCodeOp = linha.Field<string>("ItemCodeOp");
                // One item lookup per row. An empty ItemCodeOp yields an empty name without a
                // lookup.
                movimento.ItemNameOp = ObterItemName(movimento.ItemCodeOp);
                itensMovimentoDeEstoque.Add(movimento);
            }

            return itensMovimentoDeEstoque;
        }

        /// <summary>
        /// Builds an empty K270 for a production order number, with zero quantities and the run's
        /// full period as its dates. It returns null when the order is missing or excluded.
        /// </summary>
        private BlocoKCorrecaoDeApontamentoK270 ObterCorrecaoReg270(int numeroOp, int origemCorrecao)
        {
            var ordemDeProducao = ObterOrdemDeProducao(numeroOp);

            // Months are compared as Year*12+Month. For a closed order with a due date in month 5
            // of year Y and posting in the same month, both sides equal Y*12+5, so the order is
            // excluded; a due date in month 6 would keep it.
            if (ordemDeProducao == null || (ordemDeProducao.Status == ProductionOrderStatusType.Closed && (ordemDeProducao.DueDate.Year * 12 + ordemDeProducao.DueDate.Month) <= (ordemDeProducao.PostDate.Year * 12 + ordemDeProducao.PostDate.Month)))
            {
                return null;
            }

            var item = new BlocoKCorrecaoDeApontamentoK270
            {
                CodOrdemProducao = ConvertExtentions.To<string>(numeroOp),
                DataInicialApuracao = _parametros.DataInicial,
                DataFinalApuracao = _parametros.DataFinal,
                CodItem = ordemDeProducao.ItemCode,
                NomeItem = ObterItemName(ordemDeProducao.ItemCode),
                QtdCorrecaoPositiva = 0,
                QtdCorrecaoNegativa = 0,
                OrigemCorrecaoId = origemCorrecao
            };

            return item;
        }

        /// <summary>
        /// Fetches the first production order whose DocNum equals the number, or null when none
        /// matches.
        /// </summary>
        private ProductionOrder ObterOrdemDeProducao(int numeroOp)
        {
            // Numbers at or below zero skip the query and return null. This covers the 0 that the
            // conversion of an empty code can produce.
            if ((decimal)numeroOp <= 0)
            {
                return null;
            }
            var ordemProducaoTable = new ProductionOrder(_parametros.Entidade.CompanyDb);
            TableQuery where = new TableQuery(ordemProducaoTable, false);

            where.Where.Add(new QueryParam(ordemProducaoTable.Collumns[ProductionOrder.FieldsName.DocNum], numeroOp));
            return ordemProducaoTable.FillCollection<ProductionOrder>(where).FirstOrDefault();
        }

        /// <summary>
        /// Returns an empty string for null or empty codes; otherwise it returns the ItemName of
        /// the item fetched from the entity's company database.
        /// </summary>
        private string ObterItemName(string movimentoItem)
        {
            if (string.IsNullOrEmpty(movimentoItem))
            {
                return string.Empty;
            }
            return Obberel.DI.B1.Helpers.B1Helper.GetItem(movimentoItem, _parametros.Entidade.CompanyDb).ItemName;
        }

        //Desmontagem de itens produzidos Registro K215_CalroTro
        private void ObterDesmontagemitensConsumidos(Parametros parametros)
        {
            // Runs the K215 SQL and maps each result row. DataInicioOP and DataFimOP both take the
            // same DATA column, and the resulting rows are grouped by order and item into
            // DesmonstagemDestino.
            var desmontagemitensConsumidos = QueryOptionmized<Desmonstagem>(ObterConsultaRegistroK215Desmontagem(parametros), (x, campo) =>
            new Desmonstagem()
            {
                EntidadeId = parametros.Entidade.ID,
                InscricaoEstadual = parametros.Entidade.IE,
                Cnpj = parametros.Entidade.CNPJ,

                NumeroOP = x.FieldInt32("COD_DOC_OP", ref campo),
                DataInicioOP = x.FieldDateTime("DATA", ref campo),
                DataFimOP = x.FieldDateTime("DATA", ref campo),
                ItemName = x.FieldString("ItemName", ref campo),
                ItemCode = x.FieldString("COD_ITEM_DES", ref campo),
                QtdProduzida = x.FieldDecimal("QTD_DES", ref campo),
            }, null);
            // Grouping merges the zero-quantity receipt rows with the quantity-bearing issue rows
            // for the same order and item.
            PreencherDesmontagemDestino(desmontagemitensConsumidos);
        }

        /// <summary>
        /// Builds the K215 SQL in two UNION ALL branches filtered by an order type of 'D' and the
        /// document date. Receipt rows get quantity 0 and are kept only when no issue line refers
        /// to the order. Issue rows carry Quantity times U_UPQtdBas.
        /// </summary>
        private string ObterConsultaRegistroK215Desmontagem(Parametros parametros)
        {
            var empresa = parametros.Entidade.CompanyDb;
            // Placeholders 0 to 10 and 13 to 22 all take the company database name, and 11-12 and
            // 23-24 take the period dates as yyyy-MM-dd. Adding a table reference means shifting
            // every index after it and growing the array to match.
            return ConvertExtension.ConvertSql(string.Format(@"
                select
	                 'K215' as [REG] ,
	                 T0.[DocDate] as [DATA] ,
	                 T3.[U_UPItmCod] as [COD_ITEM_DES] ,
	                 0 as [QTD_DES] ,
	                 ISNULL(T0.[BPLId],0) as [Filial] ,
	                 T5.[DocNum] as [COD_DOC_OP] ,
                     IsNull(( Select T_2.[ItemName] From [{0}]..[OITM] T_2 Where T_2.[ItemCode] = T3.[U_UPItmCod] ), T2.[ItemName]) as [ItemName]
                from [{1}]..[OIGN] T0 
                INNER JOIN [{2}]..[IGN1] T1 ON T0.[DocEntry] = T1.[DocEntry] 
                INNER JOIN [{3}]..[OITM] T2 ON T1.[ItemCode] = T2.[ItemCode] 
                LEFT JOIN [{4}]..[@UPR_WOR1] T3 ON T1.[BaseEntry] = T3.[DocEntry] and T1.[U_UPBasTyp] = 'BR1POWOR' 
                LEFT JOIN [{5}]..[OITM] T7 ON T3.[U_UPItmCod] = T7.[ItemCode] 
                LEFT JOIN [{6}]..[@UPR_OWOR] T5 ON T3.[DocEntry] = T5.[DocEntry] 
                INNER JOIN [{7}]..[OWHS] T4 ON T1.[WhsCode] = T4.[WhsCode] 
                where T5.[U_UPOPrTyp] = 'D' 
                AND (((SELECT [Version] from [{8}]..[CINF] ) < 910000 and T7.[MatType] in ('1', '2', '6')) OR
	                ((SELECT [Version] from [{9}]..[CINF] ) >= 910000 and  T7.[MatType] in ('0', '1', '2', '3', '4', '5', '10'))) 
                AND (T3.[DocEntry] is not null) 
                and not exists
	                (
		                select
			                '1' 
		                from [{10}]..[IGE1] S0 
		                where S0.[U_UPBasEnt] = T5.[DocEntry] 
		                and S0.[U_UPBasTyp] = 'BR1POWOR'
	                )

                and T0.[DocDate] BetWeen '{11:yyyy-MM-dd}' and '{12:yyyy-MM-dd}'

	                UNION ALL 
                select
	                 'K215' as [REG] ,
	                 T0.[DocDate] as [DATA] ,
	                 T3.[U_UPItmCod] as [COD_ITEM_DES] ,
	                 T1.[Quantity] * T3.[U_UPQtdBas] as [QTD_DES] ,
	                 isnull(T0.[BPLId],0) as [Filial] ,
	                T5.[DocNum] as [COD_DOC_OP], 
                    IsNull(( Select T_2.[ItemName] From [{13}]..[OITM] T_2 Where T_2.[ItemCode] = T3.[U_UPItmCod] ), T2.[ItemName]) as [ItemName]
                from [{14}]..[OIGE] T0 
                INNER JOIN [{15}]..[IGE1] T1 ON T0.[DocEntry] = T1.[DocEntry] 
                INNER JOIN [{16}]..[OITM] T2 ON T1.[ItemCode] = T2.[ItemCode] 
                LEFT JOIN [{17}]..[@UPR_WOR1] T3 ON T1.[U_UPBasEnt] = T3.[DocEntry] and T1.[U_UPBasTyp] = 'BR1POWOR' 
                LEFT JOIN [{18}]..[OITM] T7 ON T3.[U_UPItmCod] = T7.[ItemCode] 
                LEFT JOIN [{19}]..[@UPR_OWOR] T5 ON T3.[DocEntry] = T5.[DocEntry] 
                INNER JOIN [{20}]..[OWHS] T4 ON T1.[WhsCode] = T4.[WhsCode] 
                where T5.[U_UPOPrTyp] = 'D' 
                AND (((SELECT [Version] from [{21}]..[CINF] ) < 910000 and T7.[MatType] in ('1', '2', '6')) OR 
	                ((SELECT [Version] from [{22}]..[CINF] ) >= 910000 and T7.[MatType] in ('0', '1', '2', '3', '4', '5', '10'))) 
                AND (T3.[DocEntry] is not null)    

                and T0.[DocDate] BetWeen '{23:yyyy-MM-dd}' and '{24:yyyy-MM-dd}'
            ",
            new object[]
            {
                empresa,empresa,empresa,empresa,empresa,empresa,empresa,
                empresa,empresa,empresa,empresa,
                parametros.DataInicial,parametros.DataFinal,

                empresa,empresa,empresa,empresa,empresa,empresa,empresa,
                empresa,empresa,empresa,
                parametros.DataInicial,parametros.DataFinal,
            }));
        }

        /// <summary>
        /// Maps a DataTable of production-order and journal columns into Desmonstagem rows and
        /// groups them into DesmonstagemDestino. The item code is read from the WhseJournal_Item
        /// column.
        /// </summary>
        private void PreencherItensProduzidosDesmontagemDestino(DataTable resultado, Parametros parametros)
        {
            List<Desmonstagem> Desmonstagem = new List<Desmonstagem>();
            foreach (DataRow item in resultado.Rows)
            {
                Desmonstagem desmonstagem = new Desmonstagem();
                desmonstagem.EntidadeId = parametros.Entidade.ID;
                desmonstagem.InscricaoEstadual = parametros.Entidade.IE;
                desmonstagem.Cnpj = parametros.Entidade.CNPJ;

                desmonstagem.NumeroOP = item.Field<int>(ProductionOrder.FieldsName.DocNum);
                desmonstagem.DataInicioOP = ObterData(item, ProductionOrder.FieldsName.PostDate);
                desmonstagem.DataFimOP = ObterData(item, ProductionOrder.FieldsName.DueDate);
                desmonstagem.ItemCode = item.Field<string>(WhseJournal_Item);
                desmonstagem.ItemName = ObterItemName(desmonstagem.ItemCode);
                // BASE_REF is read as a string and converted to int.
                desmonstagem.BaseRef = ConvertExtentions.To<int>(item.Field<string>("BASE_REF"));
                desmonstagem.TransType = item.Field<int>(WhseJournal.FieldsName.TransType);
                desmonstagem.QtdProduzida = item.Field<decimal>(ProductionOrder.FieldsName.CmpltQty);
                // A missing U_TX_TipoOP column does not throw here, because ObterTipoOp catches
                // that read.
                desmonstagem.TipoOp = ObterTipoOp(item);
                desmonstagem.Tipo = item.Field<string>(ProductionOrder.FieldsName.Type);
                desmonstagem.QtdEntrada = item.Field<decimal>(WhseJournal.FieldsName.InQty);
                desmonstagem.QtdSaida = item.Field<decimal>(WhseJournal.FieldsName.OutQty);

                Desmonstagem.Add(desmonstagem);
            }
            // Replaces DesmonstagemDestino, discarding any rows loaded by
            // ObterDesmontagemitensConsumidos.
            PreencherDesmontagemDestino(Desmonstagem);
        }

        // Desmontagem - Registro K210
        private void ObterDesmontagens(Parametros parametros)
        {

            // Runs the K210 SQL and maps each row. UNION takes column names from its first branch,
            // so the receipt branch's values arrive under COD_DOC_OS, DT_INI_OS, DT_FIN_OS,
            // COD_ITEM_ORI and QTD_ORI despite its own aliases.
            var consulta = QueryOptionmized<Desmonstagem>(ObterConsultaRegistroK210Desmontagem(parametros), (x, campo) =>
            new Desmonstagem()
            {
                EntidadeId = parametros.Entidade.ID,
                InscricaoEstadual = parametros.Entidade.IE,
                Cnpj = parametros.Entidade.CNPJ,

                NumeroOP = x.FieldInt32("COD_DOC_OS", ref campo),
                DataInicioOP = x.FieldDateTime("DT_INI_OS", ref campo),
                DataFimOP = x.FieldDateTime("DT_FIN_OS", ref campo),
                ItemCode = x.FieldString("COD_ITEM_ORI", ref campo),
                ItemName = x.FieldString("ItemName", ref campo),
                QtdProduzida = x.FieldDecimal("QTD_ORI", ref campo),
            }, null);
            // Groups by order number alone into DesmonstagemOrigem.
            PreencherDesmontagemOrigem(consulta);
        }

        /// <summary>
        /// Same mapping as PreencherItensProduzidosDesmontagemDestino, except that the order number
        /// comes from OWOR_DocNum and the item code from the order's ItemCode column. The rows are
        /// grouped into DesmonstagemOrigem.
        /// </summary>
        private void PreencherItensProduzidosDesmontagem(DataTable resultado, Parametros parametros)
        {
            List<Desmonstagem> Desmonstagems = new List<Desmonstagem>();
            foreach (DataRow item in resultado.Rows)
            {
                Desmonstagem desmonstagem = new Desmonstagem();
                desmonstagem.EntidadeId = parametros.Entidade.ID;
                desmonstagem.InscricaoEstadual = parametros.Entidade.IE;
                desmonstagem.Cnpj = parametros.Entidade.CNPJ;

                // DocNum here is this class's constant "OWOR_DocNum", not ProductionOrder's field
                // name.
                desmonstagem.NumeroOP = item.Field<int>(DocNum);
                desmonstagem.DataInicioOP = ObterData(item, ProductionOrder.FieldsName.PostDate);
                desmonstagem.DataFimOP = ObterData(item, ProductionOrder.FieldsName.DueDate);
                desmonstagem.ItemCode = item.Field<string>(ProductionOrder.FieldsName.ItemCode);
                desmonstagem.ItemName = ObterItemName(desmonstagem.ItemCode);
                desmonstagem.BaseRef = ConvertExtentions.To<int>(item.Field<string>("BASE_REF"));
                desmonstagem.TransType = item.Field<int>(WhseJournal.FieldsName.TransType);
                desmonstagem.QtdProduzida = item.Field<decimal>(ProductionOrder.FieldsName.CmpltQty);
                desmonstagem.TipoOp = ObterTipoOp(item);
                desmonstagem.Tipo = item.Field<string>(ProductionOrder.FieldsName.Type);
                desmonstagem.QtdEntrada = item.Field<decimal>(WhseJournal.FieldsName.InQty);
                desmonstagem.QtdSaida = item.Field<decimal>(WhseJournal.FieldsName.OutQty);

                Desmonstagems.Add(desmonstagem);
            }
            PreencherDesmontagemOrigem(Desmonstagems);
        }

        /// <summary>
        /// Builds the K210 SQL. Issue lines give quantity Quantity times NumPerMsr. Receipt lines
        /// give quantity 0 and only for orders with no issue line. Both branches need an order type
        /// of 'D', a non-cancelled order and a date in the period.
        /// </summary>
        private string ObterConsultaRegistroK210Desmontagem(Parametros parametros)
        {
            var empresa = parametros.Entidade.CompanyDb;
            // Placeholders 0 to 6 and 9 to 16 take the company database name, and 7-8 and 17-18
            // the period dates. The array order must follow these indices.
            return ConvertExtension.ConvertSql(string.Format(@"
                select

	                 'K210' as [REG] ,
	                 T0.[DocDate] as [DATA] ,
	                 T3.[U_UPDatLan] as [DT_INI_OS] ,
	                 [U_UPDatFch] as [DT_FIN_OS] ,
	                 T3.[DocNum] as [COD_DOC_OS] ,
	                 T3.[U_UPItmCod] as [COD_ITEM_ORI] ,
	                 T1.[Quantity] * T1.[NumPerMsr] as [QTD_ORI] ,
	                 ISNULL(T0.[BPLId],0) as [Filial] ,
                     T2.[ItemName]

                from [{0}]..[OIGE] T0 
                INNER JOIN [{1}]..[IGE1] T1 ON T0.[DocEntry] = T1.[DocEntry] 
                INNER JOIN [{2}]..[OITM] T2 ON T1.[ItemCode] = T2.[ItemCode] 
                LEFT JOIN [{3}]..[@UPR_OWOR] T3 ON T1.[U_UPBasEnt] = T3.[DocEntry] 
                and T1.[U_UPBasTyp] = 'BR1POWOR' 
                INNER JOIN [{4}]..[OWHS] T4 ON T1.[WhsCode] = T4.[WhsCode] 

                where T3.[U_UPOPrTyp] = 'D' 
                AND (((SELECT [Version] from [{5}]..[CINF] ) < 910000 and T2.[MatType] in ('1', '2','6')) OR
	                ((SELECT [Version] from [{6}]..[CINF] ) >= 910000 and T2.[MatType] in ('0', '1', '2', '3', '4', '5', '10'))) -- Filtra materiais tipos Produto Acabado, Materiais em Processo e Produto Intermediário -- Filtra materiais tipos Produto Acabado, Materiais em Processo e Produto Intermediário
 
                and isnull(T3.[Canceled],'') <> 'Y' -- Filtra apenas as OPs que não forem canceladas (verificar se precisamos deste filtro, visto que não tem como cancelar após saída de insumos)
 
                and (T3.[DocEntry] is not null )

                and T0.[DocDate] BetWeen '{7:yyyy-MM-dd}' and '{8:yyyy-MM-dd}'

                UNION ALL 
                select

	                 'K210' as [REG] ,
	                 T0.[DocDate] as [DATA] ,
	                 T3.[U_UPDatLan] as [DT_INI_OP] ,
	                 T3.[U_UPDatFch] as [DT_FIN_OP] ,
	                 T3.[DocNum] as [COD_DOC_OP] ,
	                 T3.[U_UPItmCod] as [COD_ITEM] ,
	                 0 as [QTD_ENC]  ,
	                 ISNULL(T0.[BPLId],0) as [Filial] ,
                     T2.[ItemName]

                from [{9}]..[OIGN] T0 
                INNER JOIN [{10}]..[IGN1] T1 ON T0.[DocEntry] = T1.[DocEntry] 
                INNER JOIN [{11}]..[@UPR_OWOR] T3 ON T1.[U_UPBasEnt] = T3.[DocEntry] 
                and T1.[U_UPBasTyp] = 'BR1POWOR' 
                INNER JOIN [{12}]..[OITM] T2 ON T2.[ItemCode] = T3.[U_UPItmCod] 
                INNER JOIN [{13}]..[OWHS] T4 ON T1.[WhsCode] = T4.[WhsCode] 
                where T3.[U_UPOPrTyp] = 'D' 
                AND (((SELECT [Version] from [{14}]..[CINF] ) < 910000 and T2.[MatType] in ('1', '2', '6')) 	OR
		                ((SELECT [Version] from [{15}]..[CINF] ) >= 910000 and T2.[MatType] in ('0', '1', '2', '3', '4', '5', '10'))) -- Filtra materiais tipos Produto Acabado, Materiais em Processo e Produto Intermediário -- Filtra materiais tipos Produto Acabado, Materiais em Processo e Produto Intermediário
 
                and ISNULL(T3.[Canceled],'') <> 'Y' -- Filtra apenas as OPs que não forem canceladas (verificar se precisamos deste filtro, visto que não tem como cancelar após saída de insumos)
 
                and not exists
                (
	                select
		                '1' 
	                from [{16}]..[IGE1] S0 
	                where S0.[U_UPBasEnt]= T3.[DocEntry] 
	                and S0.[U_UPBasTyp] = 'BR1POWOR'
                )

                and T0.[DocDate] BetWeen '{17:yyyy-MM-dd}' and '{18:yyyy-MM-dd}'
                ",
            new object[]
            {
                empresa,empresa,empresa,empresa,empresa,empresa,empresa,
                parametros.DataInicial,
                parametros.DataFinal,

                empresa,empresa,empresa,empresa,empresa,empresa,empresa,empresa,
                parametros.DataInicial,
                parametros.DataFinal,
            }));
        }

        /// <summary>
        /// Runs raw SQL inside a transaction from TransManager and completes the transaction once
        /// the query has returned.
        /// </summary>
        private DataTable ObterResultadoConsultaApartirDeUmDataTable(string query)
        {
            DataTable data;
            // If SqlServerQuery throws, Complete is skipped and the using block disposes the
            // transaction without completing it.
            using (var trans = TransManager.GetTrans("default", true))
            {
                data = Connection.Instance.SqlServerQuery(query);
                trans.Complete();
            }

            return data;
        }

        /// <summary>
        /// Returns DateTime.MinValue for a null column. Callers treat that value as "no date".
        /// </summary>
        private DateTime ObterData(DataRow linha, string docDate)
        {
            return linha[docDate] != DBNull.Value ? linha.Field<DateTime>(docDate) : DateTime.MinValue;
        }
        /// <summary>
        /// Same null handling for a data reader row.
        /// </summary>
        private DateTime ObterData(IDataReader linha, string docDate)
        {
            return linha[docDate] != DBNull.Value ? linha.Field<DateTime>(docDate) : DateTime.MinValue;
        }

        /// <summary>
        /// Groups the given rows by order number and item code, and replaces DesmonstagemDestino
        /// with the result.
        /// </summary>
        private void PreencherDesmontagemDestino(List<Desmonstagem> desmontagens)
        {
            // ToList copies the list before grouping, so the caller's list is left as it was.
            List<Desmonstagem> Desmonstagem = desmontagens.ToList();

            DesmonstagemDestino = new List<Desmonstagem>();
            DesmonstagemDestino.AddRange(AgruparDesmontagemOrigemDestino(Desmonstagem));
        }

        /// <summary>
        /// Collapses rows sharing order number and item code. Quantities produced are summed, while
        /// every other field, exit and entry quantities included, takes the group's maximum.
        /// </summary>
        private List<Desmonstagem> AgruparDesmontagemOrigemDestino(List<Desmonstagem> destino)
        {
            // For two rows of order 10 and item A with QtdProduzida 0 and 5 and dates d1 < d2, the
            // result is one row with 5 and d2 for both dates.
            return destino
                .GroupBy(c => new { NumeroOp = c.NumeroOP, Coditem = c.ItemCode })
                .Select(g => new Desmonstagem
                {
                    EntidadeId = g.Max(d => d.EntidadeId),
                    InscricaoEstadual = g.Max(d => d.InscricaoEstadual),
                    Cnpj = g.Max(d => d.Cnpj),
                    NumeroOP = g.Key.NumeroOp,
                    DataInicioOP = g.Max(d => d.DataInicioOP),
                    DataFimOP = g.Max(d => d.DataFimOP),
                    ItemCode = g.Key.Coditem,
                    ItemName = g.Max(d => d.ItemName),
                    BaseRef = g.Max(d => d.BaseRef),
                    TransType = g.Max(d => d.TransType),
                    QtdProduzida = g.Sum(d => d.QtdProduzida),
                    TipoOp = g.Max(d => d.TipoOp),
                    Tipo = g.Max(d => d.Tipo),
                    QtdSaida = g.Max(d => d.QtdSaida),
                    QtdEntrada = g.Max(d => d.QtdEntrada)
                })
                .ToList();
        }

        /// <summary>
        /// Groups the given rows by order number only and replaces DesmonstagemOrigem with the
        /// result.
        /// </summary>
        private void PreencherDesmontagemOrigem(List<Desmonstagem> desmontagens)
        {
            List<Desmonstagem> Desmonstagem = desmontagens.ToList();
            DesmonstagemOrigem = new List<Desmonstagem>();
            DesmonstagemOrigem.AddRange(AgruparDesmontagemOrigemOrigem(Desmonstagem));
        }

        /// <summary>
        /// Rows of one order with different items collapse into one row, and ItemCode becomes the
        /// greatest code by string comparison. With items "A1" and "B2" at quantities 3 and 4, the
        /// row has "B2" and 7.
        /// </summary>
        private static List<Desmonstagem> AgruparDesmontagemOrigemOrigem(List<Desmonstagem> desmontagens)
        {
            return desmontagens.GroupBy(c => c.NumeroOP).Select(g => new Desmonstagem
            {
                EntidadeId = g.Max(d => d.EntidadeId),
                InscricaoEstadual = g.Max(d => d.InscricaoEstadual),
                Cnpj = g.Max(d => d.Cnpj),
                NumeroOP = g.Key,
                DataInicioOP = g.Max(d => d.DataInicioOP),
                DataFimOP = g.Max(d => d.DataFimOP),
                ItemCode = g.Max(d => d.ItemCode),
                ItemName = g.Max(d => d.ItemName),
                BaseRef = g.Max(d => d.BaseRef),
                TransType = g.Max(d => d.TransType),
                QtdProduzida = g.Sum(d => d.QtdProduzida),
                TipoOp = g.Max(d => d.TipoOp),
                Tipo = g.Max(d => d.Tipo),
                QtdSaida = g.Max(d => d.QtdSaida),
                QtdEntrada = g.Max(d => d.QtdEntrada)
            }).ToList();
        }

        /// <summary>
        /// Reads this entity's inventory working rows for the current machine and user, limited to
        /// TipoItem 0 to 6 and 10, and passes them on to be summed into EstoqueEscriturado.
        /// </summary>
        private void ObterSaldoFinalDoProduto(Parametros parametros)
        {
            var inventarioTable = DBGaldeZa.CreateObject<Inventario>();
            TableQuery selectInventario = new TableQuery(inventarioTable, false);
            selectInventario.Where.Add(new QueryParam(inventarioTable.Collumns[Inventario.FieldsName.Entidade],
                eCondition.Equals, parametros.Entidade.ID));
            selectInventario.Where.Add(new QueryParam(inventarioTable.Collumns[Inventario.FieldsName.Computador],
                eCondition.Equals, Environment.MachineName));
            selectInventario.Where.Add(new QueryParam(inventarioTable.Collumns[Inventario.FieldsName.Usuario],
                eCondition.Equals, _user.InternalK));
            selectInventario.Where.Add(new QueryParam(inventarioTable.Collumns[Inventario.FieldsName.TipoItem], eCondition.In, new List<int>() { 0, 1, 2, 3, 4, 5, 6, 10 }));
            // FillCollection returns the matching rows as Inventario objects.
            PreencherSaldoFinal(inventarioTable.FillCollection<Inventario>(selectInventario), parametros);
        }

        /// <summary>
        /// Sums quantity and value per item and participant, keeps positive totals only, and builds
        /// one MovimentoProducao per group.
        /// </summary>
        private void PreencherSaldoFinal(List<Inventario> inventarios, Parametros parametros)
        {

            // The key covers the item and participant identity fields. The address detail fields
            // are outside the key, so rows differing only there merge and keep each field's
            // maximum.
            var inventariosAgrupados = inventarios.GroupBy(inv => new
            {
                inv.Item,
                inv.Descricao,
                inv.TipoItem,
                inv.BPCode,
                inv.CardName,
                inv.CodPropriedade,
                inv.PkAddres,
                inv.CNPJ,
                inv.IE,
                inv.CPF,
                inv.SUFRAMA,
                inv.UF,
                inv.Pais,
            })
            .Select(x => new
            {
                x.Key.Item,
                x.Key.Descricao,
                x.Key.TipoItem,
                x.Key.BPCode,
                x.Key.CardName,
                x.Key.CodPropriedade,
                x.Key.CNPJ,
                x.Key.IE,
                x.Key.CPF,
                x.Key.SUFRAMA,
                x.Key.UF,
                x.Key.PkAddres,
                Municipio = x.Max(c => c.Municipio),
                Endereco = x.Max(c => c.Endereco),
                Numero = x.Max(c => c.Numero),
                Complemento = x.Max(c => c.Complemento),
                Bairro = x.Max(c => c.Bairro),
                Cep = x.Max(c => c.Cep),
                x.Key.Pais,
                CodIBGE = x.Max(c => c.CodIBGE),
                Qtd = x.Sum(c => c.Qtd),
                VlTotal = x.Sum(c => c.VlTotal)
            }).ToList()
            .Where(c => c.Qtd > 0)
            .ToList();

            // Replaced on every call, so EstoqueEscriturado holds only the latest balance.
            EstoqueEscriturado = new List<MovimentoProducao>();

            // Groups whose summed Qtd is zero or negative were removed above. Rows of 3 and -3 for
            // the same key give 0 and produce no entry.
            foreach (var saldoFinal in inventariosAgrupados)
            {
                var prod = new MovimentoProducao();
                prod.DataInicioOP = parametros.DataInicial;
                prod.DataFimOP = parametros.DataFinal;
                prod.ItemNameInsumo = saldoFinal.Descricao;
                prod.ItemNameProduzido = saldoFinal.Descricao;
                prod.SaldoItem = saldoFinal.Qtd;
                prod.TipoItem = ConvertExtentions.To<int>(saldoFinal.TipoItem);
                // The propriedade code decides whether the stock is the informant's own, held by
                // third parties, or third-party stock in the informant's hands.
                prod.IndicadorEstoque = ObterEstoque(saldoFinal.CodPropriedade);
                prod.ItemCodeSaldo = saldoFinal.Item;
                // CNPJ and CPF are passed without symbols, and the raw values are still stored on
                // the record below.
                prod.CodigoParticipante = ObterParticipante(cnpj: StringExtentions.NoSimbols(saldoFinal.CNPJ),
                    cpf: StringExtentions.NoSimbols(saldoFinal.CPF), uf: saldoFinal.UF,
                    entidadeOrigemParticipante: parametros.Entidade.OrigemParticipante, bpCode: saldoFinal.BPCode);
                prod.NomeParticipante = saldoFinal.CardName;
                prod.Cnpj = saldoFinal.CNPJ;
                prod.BPCPF = saldoFinal.CPF;
                prod.SUFRAMA = saldoFinal.SUFRAMA;
                prod.InscricaoEstadual = saldoFinal.IE;
                prod.UF = saldoFinal.UF;
                prod.PkAddres = saldoFinal.PkAddres;
                prod.Municipio = saldoFinal.Municipio;
                prod.Endereco = saldoFinal.Endereco;
                prod.Numero = saldoFinal.Numero;
                prod.Complemento = saldoFinal.Complemento;
                prod.Bairro = saldoFinal.Bairro;
                prod.Cep = saldoFinal.Cep;
                prod.Pais = saldoFinal.Pais;
                prod.CodIBGE = saldoFinal.CodIBGE;
                prod.BPCode = saldoFinal.BPCode;
                EstoqueEscriturado.Add(prod);
            }
        }

        /// <summary>
        /// Picks the participant code. When entidadeOrigemParticipante is 1, a non-empty CNPJ wins,
        /// then CPF followed by the UF; in every other case the business-partner code is used. With
        /// origin 0 the code is returned even when a CNPJ is present.
        /// </summary>
        private string ObterParticipante(string cnpj, string cpf, string uf, int entidadeOrigemParticipante, string bpCode)
        {
            if (entidadeOrigemParticipante == 1 && cnpj != null && cnpj != string.Empty)
            {
                return cnpj;
            }
            else if (entidadeOrigemParticipante == 1 && cpf != null && cpf != string.Empty)
            {
                // For a CPF with UF "SP" the code is the CPF digits with "SP" appended.
                return cpf + uf;
            }

            return bpCode;
        }

        /// <summary>
        /// Maps propriedade code "1" and "2" to the two informant-owned indicators. Any other
        /// value, null included, means third-party property held by the informant.
        /// </summary>
        private IndicadorEstoqueEnum ObterEstoque(string codPropriedade)
        {
            switch (codPropriedade)
            {
                case "1":
                    return IndicadorEstoqueEnum.PropriedadeDoInformanteEmSeuPoder;
                case "2":
                    return IndicadorEstoqueEnum.PropriedadeDoInformateEmPosseDeTerceiros;
                default:
                    return IndicadorEstoqueEnum.PropriedadeDeTerceirosEmPosseDoInformante;
            }
        }

        /// <summary>
        /// Converts each InsumosConsumidos row into a MovimentoProducao, replacing ItensConsumidos
        /// on every call.
        /// </summary>
        private void ObterItensConsumidos(Parametros parametros)
        {
            ItensConsumidos = new List<MovimentoProducao>();

            foreach (var movProducaoBlocoK in DBGaldeZa.GetAll<InsumosConsumidos>())
            {
                // NumeroOP is the BlocoKItensProduzidosId as text, not an order code. Type "P"
                // maps to Produção and anything else to Desmontagem.
                var movimentoProducao = new MovimentoProducao
                {
                    ItemCodeInsumo = movProducaoBlocoK.CodigoItem,
                    ItemNameInsumo = movProducaoBlocoK.NomeItem,
                    DataSaidaInsumo = movProducaoBlocoK.DataSaida,
                    QtdConsumida = movProducaoBlocoK.QuantidadeConsumida,
                    CodItemSub = movProducaoBlocoK.CodigoInsumoSubstituido,
                    NumeroOP = movProducaoBlocoK.BlocoKItensProduzidosId.ToString(),
                    TipoOp = movProducaoBlocoK.TipoOperacao == "P" ? TipoOrdemProducaoEnum.Produção : TipoOrdemProducaoEnum.Desmontagem
                };

                ItensConsumidos.Add(movimentoProducao);
            }
        }

        /// <summary>
        /// Loads the entity by key and bundles it with the period and the stock-only flag.
        /// </summary>
        private Parametros ObterParametros(int estabelecimento, DateTime dataInicial, DateTime dataFinal, bool SomenteEstoque)
        {
            return new Parametros()
            {
                Entidade = DBGaldeZa.GetByKey<Entidade>(estabelecimento),
                DataInicial = dataInicial,
                DataFinal = dataFinal,
                SomenteStoque = SomenteEstoque
            };
        }

        /// <summary>
        /// Reads U_TX_TipoOP and converts it to the enum through an int. Any exception from the
        /// read, such as the column being absent from the row, is swallowed and leaves the empty
        /// string for conversion.
        /// </summary>
        private TipoOrdemProducaoEnum ObterTipoOp(DataRow movProducaoBlocoK)
        {
            TipoOrdemProducaoEnum result = default(TipoOrdemProducaoEnum);
            string TipoOp = string.Empty;
            try
            {
                TipoOp = movProducaoBlocoK.Field<string>(UTxTipoOp);
            }
            catch (Exception)
            {
            }
            finally
            {
                // The conversion runs in finally, so it happens whether or not the read succeeded.
                result = (TipoOrdemProducaoEnum)ConvertExtentions.To<int>(TipoOp);
            }
            return result;
        }

        /// <summary>
        /// Adds U_TX_TipoOP to a query only when the company database's table has that column.
        /// ObterTipoOp tolerates rows lacking it.
        /// </summary>
        private void VerificarCampoDeUsuario(TableQuery queryOrdemDeProducao, Parametros parametros)
        {
            if (Connection.Instance.ExistsColumn(parametros.Entidade.CompanyDb, queryOrdemDeProducao.TableName, UTxTipoOp))
            {
                queryOrdemDeProducao.Fields.Add(new TableAdapterField(UTxTipoOp, UTxTipoOp));
            }
        }
    }
}
