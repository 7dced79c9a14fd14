/*
 * Builds a cash-flow list for an establishment in two steps. First it runs the
 * sp0544_GetRelCashFlow script with the establishment, the date range and the template. Then it
 * queries the CashFlow table for rows that match the current machine name, the user reported by
 * the script and the establishment. Each returned row is mapped to a CashFlow object. The read
 * depends on the script having run, because the user filter comes from script.Usuario after
 * Execute.
 */
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.TabelasTemporarias;
using TaxOne.Tipos.Log;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Script;
using Obberel.DI;
using GaldeZa.Dominio;

namespace GaldeZa.DI.Lcdpr.Repositorio
{
    public class RelCashFlowRepository : DataReaderRepositoryBase, IRelCashFlow
    {
        private static readonly ILog Log = LogFactory.GetLog<MovimentoRepositorio>();

        /// <summary>
        /// The date range and the template go only to the script. The CashFlow row query filters by
        /// machine, user and establishment.
        /// </summary>
        public List<CashFlow> GetAll(int estabelecimento, int matrizConsolidadora,
            DateTime dataInicial, DateTime dataFinal, int templatId)
        {
            DBTaxOne.CreateObject<sp0544_GetRelCashFlow>();

            Log.InfoFormat("Gerando os movimentos do estabelecimento [{0}] operacao [{1}] Data Inicial [{2:dd/MM/yyyy}] e Data Final [{3:dd/MM/yyyy}]", estabelecimento, templatId, dataInicial, dataFinal);

            // This instance is the one that gets configured and executed.
            sp0544_GetRelCashFlow script = DBTaxOne.CreateObject<sp0544_GetRelCashFlow>();
            script.Entidade = estabelecimento;
            script.DataIni = dataInicial;
            script.DataFin = dataFinal;
            script.TemplateId = templatId;
            script.Execute(false);

            // script.Usuario is read after execution and becomes the user filter for the rows.
            return this.GetByCurrentUser(script.Usuario, estabelecimento, templatId);
        }

        /// <summary>
        /// The row query adds one equality filter for each of three columns: machine, user and
        /// entity. The template value is passed in but is not added as a filter.
        /// </summary>
        private List<CashFlow> GetByCurrentUser(int pUserId, int pEstabelecimento, int template)
        {
            Log.InfoFormat("Obter os movimentos gerados pela execução da procedure");

            var movCashFlow = DBTaxOne.CreateObject<CashFlow>();

            var query = new TableQuery(movCashFlow, false);
            // Rows are scoped to Environment.MachineName together with the user, so rows for other
            // machines or users with the same establishment are left out.
            query.Where.Add(new QueryParam(movCashFlow.Collumns[CashFlow.FieldsName.Computador], Environment.MachineName));
            query.Where.Add(new QueryParam(movCashFlow.Collumns[CashFlow.FieldsName.Usuario], pUserId));
            query.Where.Add(new QueryParam(movCashFlow.Collumns[CashFlow.FieldsName.Entidade], pEstabelecimento));

            Log.InfoFormat("Convertendo o resultado para a lista de movimentos");
            // ToList materializes all the mapped rows so that the count can be logged and a
            // concrete list returned.
            var list = Query(query, (x) => GetMovimento(x)).ToList();
            Log.InfoFormat("Conversão finalizada : Linhas [{0}]", list.Count);
            return list;
        }

        /// <summary>
        /// Maps the reader's current row into a new CashFlow, reading each column by its
        /// CashFlow.FieldsName constant. Changing a constant changes which column feeds that
        /// property, and each Field&lt;T&gt; type must fit the column it reads.
        /// </summary>
        private CashFlow GetMovimento(IDataReader movCashFlow)
        {
            return new CashFlow()
            {
                Computador = movCashFlow.Field<string>(CashFlow.FieldsName.Computador),
                Usuario = movCashFlow.Field<int>(CashFlow.FieldsName.Usuario),
                Entidade = movCashFlow.Field<int>(CashFlow.FieldsName.Entidade),
                Id = movCashFlow.Field<int>(CashFlow.FieldsName.Id),
                Data = movCashFlow.Field<DateTime>(CashFlow.FieldsName.Data),
                Countid = movCashFlow.Field<int>(CashFlow.FieldsName.Countid),
                CountName = movCashFlow.Field<string>(CashFlow.FieldsName.CountName),
                LineMemo = movCashFlow.Field<string>(CashFlow.FieldsName.LineMemo),
                InValue = movCashFlow.Field<decimal>(CashFlow.FieldsName.InValue),
                OutValue = movCashFlow.Field<decimal>(CashFlow.FieldsName.OutValue),
                BplId = movCashFlow.Field<int>(CashFlow.FieldsName.BplId),
                BplName = movCashFlow.Field<string>(CashFlow.FieldsName.BplName),
                Yearx = movCashFlow.Field<string>(CashFlow.FieldsName.Yearx),
                Monthx = movCashFlow.Field<string>(CashFlow.FieldsName.Monthx),
                MonthNamex = movCashFlow.Field<string>(CashFlow.FieldsName.MonthNamex),
                Fatherid = movCashFlow.Field<int>(CashFlow.FieldsName.Fatherid),
                FatherAccountCode = movCashFlow.Field<string>(CashFlow.FieldsName.FatherAccountCode),
                FatherAccountName = movCashFlow.Field<string>(CashFlow.FieldsName.FatherAccountName),
                AccountCode = movCashFlow.Field<string>(CashFlow.FieldsName.AccountCode),
                AccountName = movCashFlow.Field<string>(CashFlow.FieldsName.AccountName),
                Account = movCashFlow.Field<string>(CashFlow.FieldsName.Account),
                Antecipation = movCashFlow.Field<int>(CashFlow.FieldsName.Antecipation),
                ImpostoRetido = movCashFlow.Field<bool>(CashFlow.FieldsName.ImpostoRetido),
                LancamentoPorConta = movCashFlow.Field<bool>(CashFlow.FieldsName.LancamentoPorConta),
                CPFCNPJParticipante = movCashFlow.Field<string>(CashFlow.FieldsName.CPFCNPJParticipante),
                DocType = movCashFlow.Field<string>(CashFlow.FieldsName.DocType),
                NumDoc = movCashFlow.Field<int>(CashFlow.FieldsName.NumDoc),
                CardCode = movCashFlow.Field<string>(CashFlow.FieldsName.CardCode),
                CardName = movCashFlow.Field<string>(CashFlow.FieldsName.CardName),
                TransId = movCashFlow.Field<int>(CashFlow.FieldsName.TransId),
            };
        }
    }
}
