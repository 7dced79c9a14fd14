/*
 * Reads the item lines of selected SAP Business One documents for the CIAP, running one query per
 * document type. ObterDocumentosDoCiap skips a null parameter list and any entry with no
 * DocEntries. For each remaining entry it runs Consulta on the shared connection, maps rows to
 * DocumentoDoCiap by column name through LeitorDeRegistros.Ler, and concatenates the results in
 * parameter order. Consulta picks the header, line and extension tables from the entry's ObjType
 * and limits the rows to the listed DocEntries dated up to dataFinal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Documentos;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Infra.FonteDeDadosFiscais.SPEDFiscal.Ciap
{
    /// <summary>
    /// As linhas dos documentos de entrada dos bens do CIAP (G130/G140) na empresa do SAP Business One: cabeçalho (OXXX), modelo
    /// fiscal (ONFM), linhas (XXX1) e o parceiro como o documento o registrou (XXX12), dos documentos emitidos até a data final.
    /// </summary>
    public class TodosDocumentosDoCiap : ITodosDocumentosDoCiap
    {
        /// <summary>
        /// Only its CompanyDb is read, to qualify every table name.
        /// </summary>
        private readonly IEmpresaDoSap _empresa;

        public TodosDocumentosDoCiap(IEmpresaDoSap empresa)
        {
            _empresa = empresa;
        }

        /// <summary>
        /// A null list yields an empty result. An entry with empty DocEntries is dropped, because
        /// it would produce IN (), which the databases reject.
        /// </summary>
        public List<DocumentoDoCiap> ObterDocumentosDoCiap(List<ParametrosParaConsulta> parametros, int entidadeId, DateTime dataFinal)
        {
            return (parametros ?? new List<ParametrosParaConsulta>())
                .Where(p => p.DocEntries.Any())
                .SelectMany(p => Connection.Instance.Query(Consulta(_empresa.CompanyDb, p, dataFinal), LeitorDeRegistros.Ler<DocumentoDoCiap>))
                .ToList();
        }

        /// <summary>Notas de compra, devoluções de compra e recebimentos: documentos emitidos pelo fornecedor (IND_EMIT 1).</summary>
        private static readonly int[] ComprasEEntradas = { 18, 19, 20, 21 };

        /// <summary>
        /// The emitter flag is fixed per query from the ObjType: 18 puts '1' in IndicadorEmitente
        /// for every row, while 13 puts '0'.
        /// </summary>
        public static string Consulta(string companyDb, ParametrosParaConsulta parametros, DateTime dataFinal)
        {
            // Local helper: T("T2", "TaxId0", "CNPJ") gives T2.TaxId0 AS CNPJ with both names
            // quoted; without a third argument no alias is added, so the column keeps its own name
            // for LeitorDeRegistros.
            string T(string tabela, string coluna, string nome = null) => $"{tabela}.{coluna.Quote()}" + (nome == null ? "" : $" AS {nome.Quote()}");
            // The model code comes from a MAX subquery, so each header gets one value even if
            // several ONFM rows shared an AbsEntry, and a missing model gives NULL instead of
            // dropping the document. CardCode is selected twice, once aliased as Participante.
            var colunas = new[]
            {
                T("T0", "ObjType"), T("T0", "DocEntry"), T("T1", "LineNum"), T("T0", "BPLId"), $"(SELECT MAX(M.{"NfmCode".Quote()}) FROM {companyDb.TblFullName("ONFM")} M WHERE M.{"AbsEntry".Quote()} = T0.{"Model".Quote()}) AS {"CodigoModelo".Quote()}",
                $"CASE WHEN T0.{"CANCELED".Quote()} = 'Y' THEN '02' ELSE '00' END AS {"Situacao".Quote()}",
                $"'{(ComprasEEntradas.Contains(parametros.ObjType) ? "1" : "0")}' AS {"IndicadorEmitente".Quote()}", T("T0", "CardCode", "Participante"), T("T0", "CardCode"), T("T0", "CardName"),
                T("T2", "TaxId0", "CNPJ"), T("T2", "TaxId4", "CPF"), T("T2", "TaxId1", "IE"), T("T2", "StateS", "UF"), T("T2", "CountryS", "Pais"),
                T("T2", "CountyS", "CodIBGE"), T("T2", "StreetS", "Endereco"), T("T2", "StreetNoS", "Numero"), T("T2", "BuildingS", "Compl"),
                T("T2", "BlockS", "Bairro"), T("T2", "ZipCodeS", "CEP"), T("T0", "Serial", "NumeroDocumento"), T("T0", "SeriesStr", "Serie"),
                T("T0", "DocDate", "DataDoDocumento"), T("T1", "ItemCode", "Item"), T("T1", "unitMsr", "UnitMsr"), T("T1", "Quantity", "Qtd")
            };
            // DocEntries are written as raw integers and deduplicated, so [5, 5, 7] becomes IN (5,
            // 7); the date limit includes dataFinal. The extension table is LEFT JOINed, so a
            // document without one still returns its lines, with null partner data.
            return $"SELECT {string.Join(", ", colunas)} " +
                   $"FROM {companyDb.TblFullName(TabelasDoDocumentoDoSap.Cabecalho(parametros.ObjType))} T0 " +
                   $"INNER JOIN {companyDb.TblFullName(TabelasDoDocumentoDoSap.Linhas(parametros.ObjType))} T1 ON T1.{"DocEntry".Quote()} = T0.{"DocEntry".Quote()} " +
                   $"LEFT JOIN {companyDb.TblFullName(TabelasDoDocumentoDoSap.Extensoes(parametros.ObjType))} T2 ON T2.{"DocEntry".Quote()} = T0.{"DocEntry".Quote()} " +
                   $"WHERE T0.{"DocEntry".Quote()} IN ({string.Join(", ", parametros.DocEntries.Distinct())}) AND T0.{"DocDate".Quote()} <= {LiteraisSql.Data(dataFinal)}";
        }
    }
}
