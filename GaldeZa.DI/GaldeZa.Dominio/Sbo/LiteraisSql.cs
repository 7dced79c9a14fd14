using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;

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
    }
}
