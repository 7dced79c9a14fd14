using System.Collections.Generic;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.Produtos;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Infra.Sbo.Produtos
{
    /// <summary>As propriedades de item da empresa do SAP Business One (OITG), na ordem do número.</summary>
    public class TodosOsItensPropriedade : ITodosOsItensPropriedade
    {
        public IReadOnlyCollection<ItemPropriedade> ObterTodos(IEmpresaDoSap empresa)
        {
            return Connection.Instance.Query(
                $"SELECT {"ItmsTypCod".Quote()}, {"ItmsGrpNam".Quote()} FROM {empresa.CompanyDb.TblFullName("OITG")} ORDER BY {"ItmsTypCod".Quote()}",
                LeitorDeRegistros.Ler<ItemPropriedade>);
        }
    }
}
