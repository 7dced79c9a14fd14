/*
 * Reads the one fiscal-extension row of a document from the XXX12 table of its object type and
 * maps it by column name into ExtensoesDosImpostosDoDocumento through LeitorDeRegistros.
 */
using System.Linq;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.Documentos
{
    /// <summary>As extensões fiscais de um documento (tabela XXX12 do seu tipo de objeto).</summary>
    public class TodasExtensoesDosImpostosDoDocumento : ITodasExtensoesDosImpostosDoDocumento
    {
        public ExtensoesDosImpostosDoDocumento ObterPorDocumento(IEmpresaDoSap empresa, int objType, int docEntry)
        {
            var colunas = new[] { "DocEntry", "AddrTypeS", "StreetS", "StreetNoS", "BuildingS", "BlockS", "CountyS", "ZipCodeS", "State", "TaxId0", "TaxId1", "TaxId4",
                "Carrier", "Vehicle", "QoP", "NetWeight", "GrsWeight" };
            // The table name comes from TabelasDoDocumentoDoSap.Extensoes, which throws
            // KeyNotFoundException for an object type it doesn't list. FirstOrDefault gives null
            // when the document has no extension row.
            return Connection.Instance.Query(
                $"SELECT {string.Join(", ", colunas.Select(c => c.Quote()))} FROM {empresa.CompanyDb.TblFullName(TabelasDoDocumentoDoSap.Extensoes(objType))} WHERE {"DocEntry".Quote()} = {docEntry}",
                LeitorDeRegistros.Ler<ExtensoesDosImpostosDoDocumento>).FirstOrDefault();
        }
    }
}
