/*
 * Builds opening-balance movements for a list of items from the most recent fiscal inventory taken
 * on the day before the start date. GetMovimentoSaldoIinicial feeds the items in pages of 2000 to
 * GetQueryItem, runs each generated SQL through Query with ObterMovimento as the row mapper, and
 * collects the results. Items that got no row are then given a zero movement, so every item in the
 * list ends up represented. The entity loaded in the constructor supplies the identity fields of
 * every movement and the filters of the query.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.Cat1799
{
    public class Cat1799SaldoInicialService : DataReaderRepositoryBase
    {
        private readonly List<Item> _items;
        private readonly Entidade _entidade;
        private readonly DateTime _dataInicial;
        private readonly DateTime _dataFinal;
        private readonly ILog _log = LogFactory.GetLog<Bloco>();

        /// <summary>
        /// Loads the entity once by key; every movement built later copies its CNPJ, IE, UF and ID.
        /// </summary>
        public Cat1799SaldoInicialService(int pEntidadeId, List<Item> pItems,DateTime pDataInicial, DateTime pDataFinal)
        {
            _entidade = DBTaxOne.GetByKey<Entidade>(pEntidadeId); 
            _items = pItems;
            _dataInicial = pDataInicial;
            _dataFinal = pDataFinal;
        }

        /// <summary>
        /// Page numbers start at 1: page 1 skips 0 and takes 2000, page 3 skips 4000 and takes the
        /// next 2000.
        /// </summary>
        public static IEnumerable<T> Paginate<T>(IEnumerable<T> query, int page = 1, int rows = 2000) => query.Skip((page - 1) * rows).Take(rows);

        public List<Movimento> GetMovimentoSaldoIinicial()
        {
            _log.InfoFormat("Obtendo saldo inicial dos itens");
            List<Movimento> todosOsSaldosIniciais = new List<Movimento>();
            // Despite the name, this holds the current page number, starting at 1.
            var totalPaginas = 1;
            
            while (true)
            {
                _log.InfoFormat("Obtendo saldo da pagina [{0}]",totalPaginas);

                List<Item> Items = Paginate(_items, totalPaginas).ToList();

                // A page past the end is empty, which ends the loop; an empty item list leaves the
                // loop at once with nothing fetched.
                if (!Items.Any())
                    break;

                var queryItem = GetQueryItem(Items);                
                var buscaMovimento = Query(queryItem, ObterMovimento).ToList();

                if(buscaMovimento.Any())
                {
                    todosOsSaldosIniciais.AddRange(buscaMovimento);
                }
              
                totalPaginas++;
            }
            
            _log.InfoFormat("Saldo inicial dos itens foi obtido");

            _log.InfoFormat("Saldo inicial dos itens que não estão com saldos");
            // Lazy until the ToList below; each item whose code has no fetched movement gets a
            // movement with zero quantity, value and IVA.
            var itemsSemSaldosIniciais = _items.Where(item => !todosOsSaldosIniciais.Exists(movimento => movimento.Item == item.Codigo)).Select(c => ObterNovoMovimento(c.Codigo,0,0, 0));
            _log.InfoFormat("Fim do Saldo inicial dos itens que não estão com saldos");

            _log.InfoFormat("Concatenando as duas listas");  
            // Zero-balance entries come first, followed by those read from the inventory.
            var concat = itemsSemSaldosIniciais.Concat(todosOsSaldosIniciais).ToList();
            _log.InfoFormat("Fim da Concatenação das duas listas");
            return concat;
        }

        private Movimento ObterMovimento(IDataReader arg)
        {            
            var itemCode = arg.Field<string>("ItemCode");
            var saldoItem = arg.Field<decimal>("Saldo");            
            var custoItem = arg.Field<decimal>("Custo");
            var valorIva = arg.Field<decimal>("ValorIva");

            // Value is quantity times the summed cost, e.g. quantity 10 and cost 2.5 give 25.
            var valorSaldoItem = saldoItem * custoItem;

            return ObterNovoMovimento(itemCode, saldoItem, valorSaldoItem, valorIva);
        }


        /// <summary>
        /// Uses the final date as the posting date and fixed series, serial and CFOP values.
        /// BaseIcms adds the IVA percentage to the value: value 25 with IVA 40 gives 25 × 1.4 = 35.
        /// CustoItem divides value by quantity (25 / 10 = 2.5) and falls back to 0 when quantity is
        /// not positive, avoiding a division by zero.
        /// </summary>
        private Movimento ObterNovoMovimento(string itemCode, decimal qtdSaldoItem, decimal valorSaldoItem, decimal valorIva)
        {
            return new Movimento
            {
                Cnpj = _entidade.CNPJ,
                InscrEstadual = _entidade.IE,
                Estado = _entidade.UF,                
                DocLanc = _dataFinal,
                SeriesStr = "SK",
                Serial = 0,
                Cfop = "2",
                Qtd = qtdSaldoItem,
                BaseIcms = valorSaldoItem * (1 + (valorIva / 100)),
                Item = itemCode,
                Entidade = _entidade.ID,
                ValorAbatimento = valorIva,
                CustoItem = qtdSaldoItem > 0 ? valorSaldoItem / qtdSaldoItem : 0
            };
        }

        private string GetQueryItem(List<Item> items)
        {
            // The inventory is looked up on the day before the start date, written as
            // year-month-day with invariant, zero-padded digits; a start on the first of a month
            // gives the last day of the previous month.
            var diaAnterior = _dataInicial.Date.AddDays(-1);
            var dataInventario = $"{diaAnterior.Year}-{diaAnterior.Month.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(2, '0')}-{diaAnterior.Day.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(2, '0')}";
            // Each code is wrapped in single quotes with embedded quotes doubled, so a code O'X
            // becomes 'O''X' in the IN list.
            var items2 = string.Join(",", items.Select(c => $"'{c.Codigo?.Replace("'", "''")}'"));
            // Closing brackets are doubled so the database names fit inside bracketed identifiers.
            var companyDb = _entidade.CompanyDb?.Replace("]", "]]");
            var taxOneDb = new DBTaxOne().DataBaseName.Replace("]", "]]");

            // The query sums quantity and cost per item over the inventory with the highest Id on
            // that date for the entity, counting only lines with positive cost and quantity, and
            // attaches the largest positive U_Lucro from purchase lines dated up to that day, or 0
            // when none exist. The date-format statement is emitted only when the connection is
            // not HANA.
            var queryItem = $@"            
                                    {(Connection.Instance.IsHana ? "" : "set dateformat ymd")}
                                    SELECT
                                    	T1.[Item] AS [ItemCode],
                                    	Sum(T1.[Qtd]) AS [Saldo],
                                    	Sum(T1.[Custo]) AS [Custo],
                                    	ISNULL(MAX(T5.[ValorIva]),0) AS [ValorIva]
                                    FROM [{taxOneDb}]..[InventarioFiscal]  T0
                                    	INNER JOIN [{taxOneDb}]..[InventarioFiscalItem] T1 ON T1.[InventarioFiscalId]=T0.[Id]
                                    	LEFT JOIN
                                    	(SELECT 
                                    		T1.[ItemCode],
                                            Max(T4.[U_Lucro]) as [ValorIva]
                                    	FROM [{companyDb}]..OPCH T0 
                                    		INNER JOIN [{companyDb}]..PCH1 T1 ON T0.[DocEntry] = T1.[DocEntry] 
                                    		INNER JOIN [{companyDb}]..PCH4 T4 ON T1.[DocEntry] = T4.[DocEntry] 
                                    		AND T1.[LineNum] = T4.[LineNum] 
                                    		AND T4.[RelateType] = 1 
                                    	WHERE T4.[U_Lucro] > 0 
                                    		AND T0.[DocDate] <= '{dataInventario}' 
                                    	 GROUP BY T1.[ItemCode]) T5 ON T5.[ItemCode]=T1.[Item]
                                    WHERE T0.[EntidadeId] = {_entidade.ID}
                                      And T1.[Item] IN ({items2})
                                      And T0.[Id] IN (Select max(T3.[Id]) From [{taxOneDb}]..[InventarioFiscal] T3 
                                                        Where T3.[DataInventario]='{dataInventario}' And T3.[EntidadeId] = {_entidade.ID})
                                       And (T1.[Custo] > 0 And T1.[Qtd] > 0)
                                    GROUP BY T1.[Item] ";

            // The logged text is the query before ConvertSql is applied.
            _log.DebugFormat("Query de Saldos Inicias\n{0}", queryItem);
            return queryItem.ConvertSql();
        }
    }
}
