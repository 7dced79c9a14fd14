/*
 * Builds a marketing document from the tables of its object type, and lists the branches that have
 * documents. ObterDocumentoDoSapPor reads the header, then the lines, then asks the injected tax
 * repository for the document's tax rows and gives each line the rows with its LineNum. Last, it
 * attaches the fiscal extensions from the other injected repository. ConsultaDasFiliais builds one
 * SQL text over the header table of every requested type, and ObterBplIdsComDocumentos runs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Sbo.Documentos.Filtros;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.Documentos
{
    /// <summary>Os documentos de marketing da empresa do SAP Business One, lidos das tabelas do seu tipo de objeto.</summary>
    public class TodosOsDocumentosDoSap : ITodosOsDocumentosDoSap
    {
        private readonly ITodosOsImpostosDoDocumentoDoSap _impostos;
        private readonly ITodasExtensoesDosImpostosDoDocumento _extensoes;

        public TodosOsDocumentosDoSap(ITodosOsImpostosDoDocumentoDoSap impostos, ITodasExtensoesDosImpostosDoDocumento extensoes)
        {
            _impostos = impostos;
            _extensoes = extensoes;
        }

        public DocumentoDoSap ObterDocumentoDoSapPor(IEmpresaDoSap empresa, int docEntry, int objType)
        {
            var colunas = new[] { "DocEntry", "ObjType", "Serial", "SeriesStr", "DocDate", "DocDueDate", "CardCode", "CardName", "GroupNum", "Model", "Header", "Footer", "Comments" };
            var documento = Connection.Instance.Query(
                $"SELECT {string.Join(", ", colunas.Select(c => c.Quote()))} FROM {empresa.CompanyDb.TblFullName(TabelasDoDocumentoDoSap.Cabecalho(objType))} WHERE {"DocEntry".Quote()} = {docEntry}",
                LeitorDeRegistros.Ler<DocumentoDoSap>).FirstOrDefault();
            // Returns before any other query when no header row has this DocEntry, so lines, taxes
            // and extensions are read only for a document that exists.
            if (documento == null)
                return null;
            var linhas = new[] { "DocEntry", "LineNum", "ItemCode", "Dscription", "LineTotal", "CFOPCode" };
            // Lines come ordered by LineNum, so the line array follows the document's own line
            // order.
            documento.Linhas = Connection.Instance.Query(
                $"SELECT {string.Join(", ", linhas.Select(c => c.Quote()))} FROM {empresa.CompanyDb.TblFullName(TabelasDoDocumentoDoSap.Linhas(objType))} " +
                $"WHERE {"DocEntry".Quote()} = {docEntry} ORDER BY {"LineNum".Quote()}",
                LeitorDeRegistros.Ler<LinhaDoDocumentoDoSap>);
            var impostos = _impostos.ObterPor(empresa, new[] { new IdDoDocumento { DocEntry = docEntry, TipoDoDocumento = objType } }, new int[0]).ToList();
            foreach (var linha in documento.Linhas)
                linha.ImpostosDaLinha = impostos.Where(i => i.LineNum == linha.LineNum).ToArray();
            // Null when the document has no XXX12 row.
            documento.ExtensoesDosImpostos = _extensoes.ObterPorDocumento(empresa, objType, docEntry);
            return documento;
        }

        public List<int> ObterBplIdsComDocumentos(IEmpresaDoSap empresa, FiltroDocumentoSapPorTipo filtroPorTipo, FiltroDocumentoSapPorData filtroPorData)
        {
            // Each row's first column is read as an int.
            return Connection.Instance.Query(ConsultaDasFiliais(empresa, filtroPorTipo, filtroPorData), reader => Convert.ToInt32(reader[0]));
        }

        /// <summary>As filiais distintas dos documentos não cancelados de cada tipo, no período pela data de lançamento.</summary>
        public static string ConsultaDasFiliais(IEmpresaDoSap empresa, FiltroDocumentoSapPorTipo filtroPorTipo, FiltroDocumentoSapPorData filtroPorData)
        {
            // Distinct stops a type listed twice from adding its header table twice. A type
            // missing from TabelasDoDocumentoDoSap throws KeyNotFoundException while the text is
            // built. Only rows with CANCELED = 'N', a non-null BPLId and a DocDate inside the
            // inclusive BETWEEN range count.
            var consultas = filtroPorTipo.TiposDeObjetos.Distinct().Select(tipo =>
                $"SELECT {"BPLId".Quote()} FROM {empresa.CompanyDb.TblFullName(TabelasDoDocumentoDoSap.Cabecalho(tipo))} " +
                $"WHERE {"CANCELED".Quote()} = 'N' AND {"BPLId".Quote()} IS NOT NULL " +
                $"AND {"DocDate".Quote()} BETWEEN {LiteraisSql.Data(filtroPorData.DataInicial)} AND {LiteraisSql.Data(filtroPorData.DataFinal)}");
            // Example: types 13 and 18 give one SELECT over OINV and one over OPCH, joined by
            // UNION. The outer DISTINCT over the derived table D keeps one BPLId per branch.
            return $"SELECT DISTINCT {"BPLId".Quote()} FROM ({string.Join(" UNION ", consultas)}) D";
        }
    }
}
