/*
 * Loads, saves and removes rows of TransferenciaDeSaldosDoPlanoAnterior. ObterPor filters by
 * entity and an optional inclusive date range, while Salvar and Remover delegate to each row's own
 * persistence methods.
 */
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;

namespace GaldeZa.DI.SpedContabil.TransferenciaSaldoPlanoAnterior
{
    public class ServicoDosSaldosDoPlanoAnterior
    {
        public List<TransferenciaDeSaldosDoPlanoAnterior> ObterPor(int idDaEntidade, System.DateTime dataInicial, System.DateTime dataFinal)
        {
            var tabela = DBTaxOne.CreateObject<TransferenciaDeSaldosDoPlanoAnterior>();
            var consulta = new TableQuery(tabela)
            {
                Where =
                {
                    new QueryParam(tabela.Collumns[TransferenciaDeSaldosDoPlanoAnterior.FieldsName.EntidadeId],eCondition.Equals,idDaEntidade)
                }
            };
            // DateTime.MinValue, the default DateTime, means no bound. Passing it for dataInicial
            // leaves only Data <= dataFinal, and passing it for both returns every row of the
            // entity.
            if (dataInicial != System.DateTime.MinValue)
            {
                consulta.Where.Add(new QueryParam(tabela.Collumns[TransferenciaDeSaldosDoPlanoAnterior.FieldsName.Data], eCondition.GreaterEqual, dataInicial));
            }
            if (dataFinal != System.DateTime.MinValue)
            {
                consulta.Where.Add(new QueryParam(tabela.Collumns[TransferenciaDeSaldosDoPlanoAnterior.FieldsName.Data], eCondition.LessEqual, dataFinal));
            }
            // A null result from FillCollection becomes an empty list, so callers never receive
            // null.
            return tabela.FillCollection<TransferenciaDeSaldosDoPlanoAnterior>(consulta) ?? new List<TransferenciaDeSaldosDoPlanoAnterior>();

        }

        public void Salvar (List<TransferenciaDeSaldosDoPlanoAnterior> linhasParaSalvar)
        {
            // Null or empty input returns before any database work.
            if (linhasParaSalvar == null || !linhasParaSalvar.Any())
            {
                return;
            }
            linhasParaSalvar.ForEach(c =>
            {
                // Each row picks insert or update from its own Id; an exception stops the loop
                // with the earlier rows already saved.
                c.Salvar();
            });
        }

        public void Remover(List<TransferenciaDeSaldosDoPlanoAnterior> linhasParaRemover)
        {
            if (linhasParaRemover == null || !linhasParaRemover.Any())
            {
                return;
            }
            linhasParaRemover.ForEach(c =>
            {
                c.Remove();
            });
        }
    }
}
