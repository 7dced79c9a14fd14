using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo
{
    /// <summary>Valores escritos no texto das consultas às tabelas do SAP Business One, no formato do servidor da conexão.</summary>
    public static class LiteraisSql
    {
        public static string Texto(string valor)
        {
            return "'" + (valor ?? string.Empty).Replace("'", "''") + "'";
        }

        public static string Textos(IEnumerable<string> valores)
        {
            return string.Join(", ", valores.Distinct().Select(Texto));
        }

        /// <summary>Data sem hora: 'yyyy-MM-dd' no Hana, 'yyyyMMdd' (que não depende do idioma) no SQL Server.</summary>
        public static string Data(DateTime data)
        {
            return "'" + data.ToString(Connection.Instance.IsHana ? "yyyy-MM-dd" : "yyyyMMdd") + "'";
        }

        /// <summary>Código para descrição de todas as linhas de uma tabela da empresa (OITM, OCRD, OWHS), o código sem repetir.</summary>
        public static Dictionary<string, string> Mapeamento(string companyDb, string tabela, string codigo, string descricao)
        {
            var mapeamento = new Dictionary<string, string>();
            Connection.Instance.Query($"SELECT {codigo.Quote()}, {descricao.Quote()} FROM {companyDb.TblFullName(tabela)}",
                reader => mapeamento[Convert.ToString(reader[0])] = Convert.ToString(reader[1]));
            return mapeamento;
        }
    }
}
