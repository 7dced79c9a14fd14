/*
 * Runs the sp0042_GetMovCartao procedure object for one establishment and date range, then reads
 * back MovCartao rows and maps each one to a MovimentoCartao. GetAll must execute the procedure
 * before GetByCurrentUser runs, because the query filters by the Usuario value taken from the
 * procedure after execution, together with this machine's name and the establishment. Any
 * exception in that sequence is logged and rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.TabelasTemporarias;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.Sped.Repositories
{
    public class MovCartaoRepositorio : DataReaderRepositoryBase, IMovimentoCartaoRepository
    {
        private static readonly ILog Log = LogFactory.GetLog<MovCartaoRepositorio>();

        public List<MovimentoCartao> GetAll(int estabelecimento, DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                Log.InfoFormat("Gerando os Movimento Cartao do estabelecimento [{0}] " +
                    "Data Inicial [{1:dd/MM/yyyy}] e Data Final [{2:dd/MM/yyyy}]", estabelecimento, dataInicial, dataFinal);

                var sp = DBTaxOne.CreateObject<GaldeZa.DI.Script.sp0042_GetMovCartao>();

                sp.Entidade = estabelecimento;
                sp.DataIni = dataInicial;
                sp.DataFin = dataFinal;

                sp.Execute(false);

                // Usuario is read only after Execute, so the query below uses the value the
                // procedure holds at that point.
                return GetByCurrentUser(sp.Usuario, estabelecimento);
            }
            catch (Exception ex)
            {
                Log.Error("Erro ao tentar capurar os movimentos cartao.", ex);
                // A bare throw keeps the original stack trace after the error has been logged.
                throw;
            }

        }

        private List<MovimentoCartao> GetByCurrentUser(int pUserId, int pEstabelecimento)
        {
            Log.InfoFormat($"Obter os movimentos gerados pela execução da procedure", Array.Empty<object>());

            MovCartao movCartao = DBTaxOne.CreateObject<MovCartao>();
            TableQuery query = new TableQuery(movCartao, false);
            // The three filters together return only rows tagged with this computer's name, the
            // given user and the given establishment; rows under any other combination are left
            // out.
            query.Where.Add(new QueryParam(movCartao.Collumns[MovCartao.FieldsName.Computador], Environment.MachineName));
            query.Where.Add(new QueryParam(movCartao.Collumns[MovCartao.FieldsName.Usuario], pUserId));
            query.Where.Add(new QueryParam(movCartao.Collumns[MovCartao.FieldsName.Entidade], pEstabelecimento));

            Log.InfoFormat($"Convertendo o resultado para a lista de movimentos", Array.Empty<object>());
            // Each reader row goes through GetMovimentoCartao; ToList materializes the sequence so
            // Count can be logged and the list returned.
            List<MovimentoCartao> resultado = this.Query<MovimentoCartao>(query, (IDataReader producaoCompensacao) => GetMovimentoCartao(producaoCompensacao)).ToList();
            Log.InfoFormat("Conversão finalizada : Linhas [{0}]", resultado.Count);

            return resultado;
        }

        /// <summary>
        /// Field&lt;T&gt; must match each column's stored type: int for AbsId and CreditCard,
        /// string for CardCode, decimal for CreditSum.
        /// </summary>
        private MovimentoCartao GetMovimentoCartao(IDataReader movCartao)
        {
            return new MovimentoCartao()
            {
                AbsId = movCartao.Field<int>(MovCartao.FieldsName.AbsId),
                CreditCard = movCartao.Field<int>(MovCartao.FieldsName.CreditCard),
                CardCode = movCartao.Field<string>(MovCartao.FieldsName.CardCode),
                CreditSum = movCartao.Field<decimal>(MovCartao.FieldsName.CreditSum)
            };
        }

    }
}
