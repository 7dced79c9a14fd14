/*
 * Reads entities by building SQL text for the Entidade table of the add-on database named by the
 * injected IDbConnectionString, always ordered by ID. Obter runs that text on Connection.Instance
 * and maps each row with LeitorDeRegistros, so each public lookup only supplies the WHERE filter.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.ConfiguracoesGerais.Entidades
{
    /// <summary>As entidades configuradas no produto (tabela Entidade do banco do produto); cada coluna vai à propriedade de mesmo nome.</summary>
    public class TodasAsEntidades : ITodasAsEntidades
    {
        private readonly IDbConnectionString _bancos;

        public TodasAsEntidades(IDbConnectionString bancos)
        {
            _bancos = bancos;
        }

        public Entidade ObterPorId(int id)
        {
            // FirstOrDefault yields null when no entity has the id.
            return Obter(Consulta($"{"ID".Quote()} = {id}")).FirstOrDefault();
        }

        public List<Entidade> ObterTodas()
        {
            return Obter(Consulta(null));
        }

        public List<Entidade> ObterTodosPorId(IEnumerable<int> ids)
        {
            // Null or empty ids return an empty list without querying, since an empty IN list is
            // not valid SQL. Duplicates collapse, so ids 3, 3, 7 give ID IN (3, 7).
            var lista = ids?.Distinct().ToList() ?? new List<int>();
            return lista.Count == 0 ? new List<Entidade>() : Obter(Consulta($"{"ID".Quote()} IN ({string.Join(", ", lista)})"));
        }

        public List<Entidade> ObterPorMatriz(int matrizId)
        {
            // With matrizId 5, this returns entity 5 plus every entity whose MatrizConsolidadora
            // is 5.
            return Obter(Consulta($"{"ID".Quote()} = {matrizId} OR {"MatrizConsolidadora".Quote()} = {matrizId}"));
        }

        public string Consulta(string filtro)
        {
            var sql = $"SELECT * FROM {_bancos.BancoDoAddon.TblFullName("Entidade")}";
            return (filtro == null ? sql : sql + " WHERE " + filtro) + $" ORDER BY {"ID".Quote()}";
        }

        private static List<Entidade> Obter(string sql)
        {
            return Connection.Instance.Query(sql, LeitorDeRegistros.Ler<Entidade>);
        }
    }
}
