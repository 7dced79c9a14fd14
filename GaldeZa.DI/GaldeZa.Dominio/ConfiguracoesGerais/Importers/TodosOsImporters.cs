using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Documentos;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.ConfiguracoesGerais.Importers
{
    /// <summary>Declaração de importação (DI) de uma linha de documento (tabela Importer do banco das notas).</summary>
    public class Importer
    {
        public int ObjType { get; set; }
        public int DocEntry { get; set; }
        public int LineNum { get; set; }
        public string DocNum { get; set; }
    }

    public interface ITodosOsImporters
    {
        List<Importer> ObterPorDocumentos(IEmpresaDoSap empresa, IdDoDocumento[] documentos);
    }

    /// <summary>
    /// As DIs dos documentos: a tabela Importer fica no banco DBInvOne ou, no ambiente hospedado, no da empresa
    /// (Entidade.GetDbInvName).
    /// </summary>
    public class TodosOsImporters : ITodosOsImporters
    {
        public List<Importer> ObterPorDocumentos(IEmpresaDoSap empresa, IdDoDocumento[] documentos)
        {
            if (documentos == null || documentos.Length == 0)
                return new List<Importer>();
            var banco = Connection.Instance.ConnectionParameter?.IsHostedEnvironment == true ? empresa.CompanyDb : "DBInvOne";
            var filtro = string.Join(" OR ", documentos.GroupBy(d => d.TipoDoDocumento)
                .Select(g => $"({"ObjType".Quote()} = {g.Key} AND {"DocEntry".Quote()} IN ({string.Join(", ", g.Select(d => d.DocEntry).Distinct())}))"));
            return Connection.Instance.Query(
                $"SELECT {"ObjType".Quote()}, {"DocEntry".Quote()}, {"LineNum".Quote()}, {"DocNum".Quote()} FROM {banco.TblFullName("Importer")} WHERE {filtro}",
                LeitorDeRegistros.Ler<Importer>);
        }
    }
}
