using System;
using System.Collections.Generic;
using System.Globalization;
using GaldeZa.DI.Script;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;
using GaldeZa.Dominio.Sbo;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Infra.FonteDeDadosFiscais.MovimentosFiscais
{
    /// <summary>
    /// A procedure sp_GetMovimento (sp0002_0_GetMovimento), uma vez por operação: grava na tabela MovFiscal do banco do produto os
    /// movimentos fiscais do estabelecimento e período, marcados com o nome desta máquina.
    /// </summary>
    public class ProcedureDeGeracaoDeMovimentos : IProcedureDeGeracaoDeMovimentos
    {
        public void Executar(int estabelecimento, IndicadorOperacaoEnum[] operacoes, DateTime dataInicial, DateTime dataFinal, string participante, int usuario)
        {
            foreach (var operacao in operacoes)
            {
                var procedure = new sp0002_0_GetMovimento
                {
                    Computador = Environment.MachineName,
                    Entidade = estabelecimento,
                    Op = ((short)operacao).ToString(CultureInfo.InvariantCulture),
                    DataIni = dataInicial,
                    DataFin = dataFinal
                };
                if (usuario > 0)
                    procedure.Usuario = usuario;
                procedure.Execute();
            }
        }
    }

    /// <summary>
    /// Os movimentos que a sp_GetMovimento gravou na MovFiscal para esta máquina, o estabelecimento e o período (sem os de
    /// ObjType 99), em lotes; cada coluna vai à propriedade de mesmo nome do movimento, e IndOper e IndEmit também aos
    /// indicadores de operação e de emitente.
    /// </summary>
    public class TodosOsMovimentosFiscais : ITodosOsMovimentosFiscais
    {
        private readonly IDbConnectionString _bancos;

        public TodosOsMovimentosFiscais(IDbConnectionString bancos)
        {
            _bancos = bancos;
        }

        public IEnumerable<List<Movimento>> ObterMovimentosGeradosEmLotes(int estabelecimento, DateTime dataInicial, DateTime dataFinal, int tamanhoDoLote)
        {
            var lote = new List<Movimento>();
            var lotes = new List<List<Movimento>> { lote };
            Connection.Instance.Query(Consulta(estabelecimento, dataInicial, dataFinal), reader =>
            {
                if (lote.Count == tamanhoDoLote)
                    lotes.Add(lote = new List<Movimento>());
                var movimento = LeitorDeRegistros.Ler<Movimento>(reader);
                movimento.IndicadorOperacao = (GaldeZa.DI.Sped.IndicadorOperacaoEnum)movimento.IndOper;
                movimento.IndicadorEmitente = Convert.ToInt32(reader["IndEmit"], CultureInfo.InvariantCulture);
                lote.Add(movimento);
            });
            return lotes.FindAll(l => l.Count > 0);
        }

        public string Consulta(int estabelecimento, DateTime dataInicial, DateTime dataFinal)
        {
            return $"SELECT * FROM {_bancos.BancoDoAddon.TblFullName("MovFiscal")} " +
                   $"WHERE {"Computador".Quote()} = {LiteraisSql.Texto(Environment.MachineName)} AND {"Entidade".Quote()} = {estabelecimento} " +
                   $"AND {"DocDate".Quote()} BETWEEN {LiteraisSql.Data(dataInicial)} AND {LiteraisSql.Data(dataFinal)} AND {"ObjType".Quote()} <> 99";
        }
    }
}
