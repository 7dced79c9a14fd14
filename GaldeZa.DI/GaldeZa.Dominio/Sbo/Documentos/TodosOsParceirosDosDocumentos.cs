/*
 * Reads the business partner recorded on each of a set of documents. It runs one SQL query per
 * document type, joining the header and XXX12 extension tables and adding lookups for the country,
 * SUFRAMA and municipality codes. ObterParceirosPor runs Consulta for each type, gathers the rows
 * and keeps one partner per code. The column aliases in Consulta match the property names of
 * ParceiroDoDocumento, so LeitorDeRegistros fills them by name.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.Documentos
{
    /// <summary>Tipo que a FiscalStore importa com using static.</summary>
    public interface IDocumentDoSap
    {
    }

    /// <summary>O parceiro de um documento como o documento o registrou (cabeçalho e extensões XXX12).</summary>
    public class ParceiroDoDocumento
    {
        /// <summary>
        /// Copied from the entidadeId argument as a literal column, not read from a table.
        /// </summary>
        public int EntidadeId { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string CodigoPais { get; set; }
        /// <summary>
        /// Cnpj, Cpf and Ie come from TaxId0, TaxId4 and TaxId1 of the XXX12 row.
        /// </summary>
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public string Ie { get; set; }
        public string Suframa { get; set; }
        /// <summary>
        /// Holds the OCNT.IbgeCode of the municipality whose AbsId matches the document's CountyS.
        /// </summary>
        public string CodigoMunicipio { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
    }

    public interface ITodosOsParceirosDosDocumentos
    {
        IEnumerable<ParceiroDoDocumento> ObterParceirosPor(IEmpresaDoSap empresa, int entidadeId, IdDoDocumento[] documentos);
    }

    /// <summary>
    /// Os parceiros dos documentos informados, um por código: nome do cabeçalho, identificações e endereço das extensões
    /// fiscais (XXX12), município pelo código IBGE (OCNT), SUFRAMA do parceiro (CRD7.TaxId8) e país pelo código do BACEN
    /// (tabela BacenCountry do banco do produto).
    /// </summary>
    public class TodosOsParceirosDosDocumentos : ITodosOsParceirosDosDocumentos
    {
        /// <summary>
        /// Supplies the product's own database, which holds the BacenCountry table; the SAP tables
        /// come from the company database instead.
        /// </summary>
        private readonly IDbConnectionString _bancos;

        public TodosOsParceirosDosDocumentos(IDbConnectionString bancos)
        {
            _bancos = bancos;
        }

        public IEnumerable<ParceiroDoDocumento> ObterParceirosPor(IEmpresaDoSap empresa, int entidadeId, IdDoDocumento[] documentos)
        {
            var parceiros = new List<ParceiroDoDocumento>();
            // A null document array is treated as empty, which yields an empty list.
            foreach (var tipo in (documentos ?? new IdDoDocumento[0]).GroupBy(d => d.TipoDoDocumento))
                parceiros.AddRange(Connection.Instance.Query(Consulta(empresa, entidadeId, tipo.Key, tipo.Select(d => d.DocEntry)), LeitorDeRegistros.Ler<ParceiroDoDocumento>));
            // A partner that appears on several documents or types is kept once. The first row for
            // its CardCode wins, and the groups follow the order in which codes first appear.
            return parceiros.GroupBy(p => p.Codigo).Select(g => g.First()).ToList();
        }

        public string Consulta(IEmpresaDoSap empresa, int entidadeId, int objType, IEnumerable<int> docEntries)
        {
            var db = empresa.CompanyDb;
            // The INNER JOIN drops documents that have no XXX12 row. Each subquery takes MAX, so
            // it yields at most one value even when several rows match. A missing CountryS falls
            // back to 'BR' before the BacenCountry lookup. OCNT.AbsId is cast to text so that it
            // can be compared with CountyS.
            return $"SELECT {entidadeId} AS {"EntidadeId".Quote()}, T0.{"CardCode".Quote()} AS {"Codigo".Quote()}, T0.{"CardName".Quote()} AS {"Nome".Quote()}, " +
                   $"(SELECT MAX(B.{"BacenCode".Quote()}) FROM {_bancos.BancoDoAddon.TblFullName("BacenCountry")} B WHERE B.{"Id".Quote()} = COALESCE(T1.{"CountryS".Quote()}, 'BR')) AS {"CodigoPais".Quote()}, " +
                   $"T1.{"TaxId0".Quote()} AS {"Cnpj".Quote()}, T1.{"TaxId4".Quote()} AS {"Cpf".Quote()}, T1.{"TaxId1".Quote()} AS {"Ie".Quote()}, " +
                   $"(SELECT MAX(C.{"TaxId8".Quote()}) FROM {db.TblFullName("CRD7")} C WHERE C.{"CardCode".Quote()} = T0.{"CardCode".Quote()}) AS {"Suframa".Quote()}, " +
                   $"(SELECT MAX(M.{"IbgeCode".Quote()}) FROM {db.TblFullName("OCNT")} M WHERE CAST(M.{"AbsId".Quote()} AS NVARCHAR(100)) = T1.{"CountyS".Quote()}) AS {"CodigoMunicipio".Quote()}, " +
                   $"T1.{"StreetS".Quote()} AS {"Endereco".Quote()}, T1.{"StreetNoS".Quote()} AS {"Numero".Quote()}, T1.{"BuildingS".Quote()} AS {"Complemento".Quote()}, T1.{"BlockS".Quote()} AS {"Bairro".Quote()} " +
                   $"FROM {db.TblFullName(TabelasDoDocumentoDoSap.Cabecalho(objType))} T0 " +
                   $"INNER JOIN {db.TblFullName(TabelasDoDocumentoDoSap.Extensoes(objType))} T1 ON T1.{"DocEntry".Quote()} = T0.{"DocEntry".Quote()} " +
                   $"WHERE T0.{"DocEntry".Quote()} IN ({string.Join(", ", docEntries.Distinct())})";
        }
    }
}
