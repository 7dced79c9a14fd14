using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using GaldeZa.Dominio.Contexto;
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
            return Obter(Consulta($"{"ID".Quote()} = {id}")).FirstOrDefault();
        }

        public List<Entidade> ObterTodas()
        {
            return Obter(Consulta(null));
        }

        public List<Entidade> ObterTodosPorId(IEnumerable<int> ids)
        {
            var lista = ids?.Distinct().ToList() ?? new List<int>();
            return lista.Count == 0 ? new List<Entidade>() : Obter(Consulta($"{"ID".Quote()} IN ({string.Join(", ", lista)})"));
        }

        public List<Entidade> ObterPorMatriz(int matrizId)
        {
            return Obter(Consulta($"{"ID".Quote()} = {matrizId} OR {"MatrizConsolidadora".Quote()} = {matrizId}"));
        }

        public string Consulta(string filtro)
        {
            var sql = $"SELECT * FROM {_bancos.BancoDoAddon.TblFullName("Entidade")}";
            return (filtro == null ? sql : sql + " WHERE " + filtro) + $" ORDER BY {"ID".Quote()}";
        }

        private static List<Entidade> Obter(string sql)
        {
            return Connection.Instance.Query(sql, Ler);
        }

        internal static Entidade Ler(IDataRecord reader)
        {
            var entidade = new Entidade();
            for (var i = 0; i < reader.FieldCount; i++)
            {
                var propriedade = typeof(Entidade).GetProperty(reader.GetName(i));
                var valor = reader.GetValue(i);
                if (propriedade == null || valor is DBNull)
                    continue;
                var tipo = propriedade.PropertyType;
                propriedade.SetValue(entidade, tipo == typeof(string) ? Convert.ToString(valor, CultureInfo.InvariantCulture) : Convert.ChangeType(valor, tipo, CultureInfo.InvariantCulture));
            }
            return entidade;
        }
    }
}
