/*
 * Reads the per-line tax rows of documents with one query per document type, because each type
 * keeps its taxes in its own XXX4 table.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.Documentos
{
    /// <summary>Os impostos das linhas dos documentos (tabela XXX4 do tipo de cada um), só dos tipos de imposto (staType) pedidos quando há.</summary>
    public class TodosOsImpostosDoDocumentoDoSap : ITodosOsImpostosDoDocumentoDoSap
    {
        public IEnumerable<ImpostoDoDocumentoDoSap> ObterPor(IEmpresaDoSap empresa, IdDoDocumento[] documentos, int[] tiposDeImposto)
        {
            // Example: documents (13, 5), (13, 7) and (18, 5) give two queries, INV4 with DocEntry
            // IN (5, 7) and PCH4 with IN (5). ToList runs all of them before the method returns.
            return documentos.GroupBy(d => d.TipoDoDocumento)
                .SelectMany(tipo => Connection.Instance.Query(Consulta(empresa, tipo.Key, tipo.Select(d => d.DocEntry), tiposDeImposto), LeitorDeRegistros.Ler<ImpostoDoDocumentoDoSap>))
                .ToList();
        }

        public static string Consulta(IEmpresaDoSap empresa, int objType, IEnumerable<int> docEntrys, int[] tiposDeImposto)
        {
            var filtro = $"{"DocEntry".Quote()} IN ({string.Join(", ", docEntrys.Distinct())})";
            // A null or empty tax-type array leaves out the staType filter, so every tax type
            // comes back.
            if (tiposDeImposto != null && tiposDeImposto.Length > 0)
                filtro += $" AND {"staType".Quote()} IN ({string.Join(", ", tiposDeImposto.Distinct())})";
            // ObjType is written in as a literal because the table is chosen by type. This lets
            // rows of different types that share a DocEntry be told apart.
            return $"SELECT {"DocEntry".Quote()}, {objType} AS {"ObjType".Quote()}, {"LineNum".Quote()}, {"staType".Quote()}, {"BaseSum".Quote()}, {"TaxRate".Quote()}, {"TaxSum".Quote()} " +
                   $"FROM {empresa.CompanyDb.TblFullName(TabelasDoDocumentoDoSap.Impostos(objType))} WHERE {filtro} ORDER BY {"DocEntry".Quote()}, {"LineNum".Quote()}";
        }
    }
}
