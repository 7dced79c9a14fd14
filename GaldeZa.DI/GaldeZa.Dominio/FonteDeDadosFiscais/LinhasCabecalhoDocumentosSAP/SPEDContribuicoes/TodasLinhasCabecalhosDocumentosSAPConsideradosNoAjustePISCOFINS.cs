/*
 * Builds and runs the SQL that returns SAP document lines, header joined to lines for the document
 * type, filtered for the EFD Contribuições adjustments. Consulta is public and static so that the
 * F100 reader reuses the same filter with the PIS and COFINS tax joins switched on. The filters
 * are collected as separate conditions and joined with AND, and the rows are ordered by document
 * and line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Documentos;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes
{
    /// <summary>
    /// As linhas dos documentos do SAP Business One (cabeçalho OXXX e linhas XXX1 do tipo do ajuste) que entram nos
    /// ajustes da EFD Contribuições (M215/M615, M220/M620): período, filiais, CFOPs, CSTs, utilizações, modelos e projeto.
    /// </summary>
    public class TodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS : ITodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS
    {
        /// <summary>
        /// Runs Consulta without the tax joins, so each document line appears once.
        /// </summary>
        public List<LinhaCabecalhoDocumentoSAP> ObterDocumentosParaRegistroDeAjustesDoContribuicoes(ParametrosDocumentoSapContrib parametros)
        {
            return Connection.Instance.Query(Consulta(parametros), LeitorDeRegistros.Ler<LinhaCabecalhoDocumentoSAP>);
        }

        public List<LinhaCabecalhoDocumentoSAP> ObterDocumentosParaRegistroDeAjustesDoContribuicoesM220_M620(ParametrosDocumentoSapContrib parametros)
        {
            return Connection.Instance.Query(Consulta(parametros), LeitorDeRegistros.Ler<LinhaCabecalhoDocumentoSAP>);
        }

        /// <summary>
        /// A consulta das linhas: sem os cancelados (e sem os documentos de cancelamento), salvo os cancelados depois do
        /// período quando o ajuste os considera; cada lista vazia não filtra. Com os impostos, uma linha por imposto PIS e
        /// COFINS da linha (XXX4), cujo tipo vem da categoria do imposto na EntidadeCategoriaImposto da entidade (banco do produto).
        /// </summary>
        public static string Consulta(ParametrosDocumentoSapContrib parametros, bool comImpostosPisCofins = false)
        {
            // An empty DbInvOneName falls back to the connection's company database for every
            // table except EntidadeCategoriaImposto.
            var companyDb = string.IsNullOrEmpty(parametros.DbInvOneName) ? Connection.Instance.ConnectionParameter?.CompanyDb : parametros.DbInvOneName;
            string T(string tabela, string coluna) => tabela + "." + coluna.Quote();
            var colunas = new[]
            {
                T("T0", "DocEntry"), T("T0", "DocNum"), T("T0", "ObjType"), T("T0", "DocDate"), T("T0", "TaxDate"), T("T0", "Serial"),
                T("T0", "CANCELED"), T("T0", "CardCode"), T("T0", "CardName"), $"{T("T0", "BPLId")} AS {"BplId".Quote()}",
                $"(SELECT MAX(M.{"NfmCode".Quote()}) FROM {companyDb.TblFullName("ONFM")} M WHERE M.{"AbsEntry".Quote()} = T0.{"Model".Quote()}) AS {"Model".Quote()}",
                $"{T("T1", "LineNum")} AS {"NumeroDaLinha".Quote()}", T("T1", "ItemCode"), T("T1", "Dscription"), T("T1", "Quantity"), T("T1", "Price"),
                T("T1", "LineTotal"), T("T1", "Usage"), T("T1", "CFOPCode"), T("T1", "CSTfPIS"), T("T1", "CSTfCOFINS"), T("T1", "AcctCode")
            };
            var impostos = string.Empty;
            if (comImpostosPisCofins)
            {
                // The enum values are inlined as numbers, and the CASE maps the PIS value to 'PIS'
                // and anything else to 'COFINS', which is sound only because the join limits
                // TipoImpostoId to these two values.
                int pis = (int)GaldeZa.Dominio.Enumeracao.Imposto.PIS, cofins = (int)GaldeZa.Dominio.Enumeracao.Imposto.COFINS;
                colunas = colunas.Concat(new[]
                {
                    $"CASE {T("EC", "TipoImpostoId")} WHEN {pis} THEN 'PIS' ELSE 'COFINS' END AS {"TipoImposto".Quote()}",
                    T("T4", "BaseSum"), $"{T("T4", "TaxRate")} AS {"AliqImposto".Quote()}", $"{T("T4", "TaxSum")} AS {"ValorImposto".Quote()}"
                }).ToArray();
                // The INNER JOINs keep only lines that have a tax row whose category maps to PIS
                // or COFINS for the entity, and they repeat a line once per such tax, for example
                // one row for PIS and one for COFINS.
                impostos = $"INNER JOIN {companyDb.TblFullName(TabelasDoDocumentoDoSap.Impostos(parametros.ObjType))} T4 ON T4.{"DocEntry".Quote()} = T1.{"DocEntry".Quote()} AND T4.{"LineNum".Quote()} = T1.{"LineNum".Quote()} " +
                           $"INNER JOIN {companyDb.TblFullName("OSTT")} ST ON ST.{"AbsId".Quote()} = T4.{"staType".Quote()} " +
                           $"INNER JOIN {parametros.DBTaxOne.TblFullName("EntidadeCategoriaImposto")} EC ON {T("EC", "CategoriaImpostoId")} = ST.{"NfTaxId".Quote()} " +
                           $"AND {T("EC", "EntidadeId")} = {parametros.EntidadeID} AND {T("EC", "TipoImpostoId")} IN ({pis}, {cofins}) ";
            }
            var filtros = new List<string>
            {
                $"{T("T0", "DocDate")} BETWEEN {LiteraisSql.Data(parametros.DataInicial)} AND {LiteraisSql.Data(parametros.DataFinal)}",
                parametros.ConsiderarCancelamentoForaPeriodo
                    ? $"({T("T0", "CANCELED")} = 'N' OR ({T("T0", "CANCELED")} = 'Y' AND {T("T0", "CancelDate")} > {LiteraisSql.Data(parametros.DataFinal)}))"
                    : $"{T("T0", "CANCELED")} = 'N'"
            };
            if (parametros.BPLId?.Length > 0)
                filtros.Add($"{T("T0", "BPLId")} IN ({string.Join(", ", parametros.BPLId.Distinct())})");
            // Empty strings are removed from each list, and a list holding only empty strings adds
            // no condition.
            if (parametros.CFOPS?.Any(c => !string.IsNullOrEmpty(c)) == true)
                filtros.Add($"{T("T1", "CFOPCode")} IN ({LiteraisSql.Textos(parametros.CFOPS.Where(c => !string.IsNullOrEmpty(c)))})");
            if (parametros.CSTS?.Any(c => !string.IsNullOrEmpty(c)) == true)
            {
                var csts = LiteraisSql.Textos(parametros.CSTS.Where(c => !string.IsNullOrEmpty(c)));
                // A line matches when either its PIS CST or its COFINS CST is in the list.
                filtros.Add($"({T("T1", "CSTfPIS")} IN ({csts}) OR {T("T1", "CSTfCOFINS")} IN ({csts}))");
            }
            if (parametros.Utilizacoes?.Any(c => !string.IsNullOrEmpty(c)) == true)
                filtros.Add($"{T("T1", "Usage")} IN ({string.Join(", ", parametros.Utilizacoes.Where(c => !string.IsNullOrEmpty(c)).Select(int.Parse).Distinct())})");
            if (parametros.ModelosFiscais?.Any(c => !string.IsNullOrEmpty(c)) == true)
                filtros.Add($"(SELECT MAX(M.{"NfmCode".Quote()}) FROM {companyDb.TblFullName("ONFM")} M WHERE M.{"AbsEntry".Quote()} = T0.{"Model".Quote()}) IN ({LiteraisSql.Textos(parametros.ModelosFiscais.Where(c => !string.IsNullOrEmpty(c)))})");
            if (!string.IsNullOrEmpty(parametros.Projeto))
                filtros.Add($"{(parametros.ConsiderarProjetoNaLinhaDoItem ? T("T1", "Project") : T("T0", "Project"))} = {LiteraisSql.Texto(parametros.Projeto)}");

            // The tax joins, when present, end with a space and sit between the lines join and
            // WHERE.
            return $"SELECT {string.Join(", ", colunas)} FROM {companyDb.TblFullName(TabelasDoDocumentoDoSap.Cabecalho(parametros.ObjType))} T0 " +
                   $"INNER JOIN {companyDb.TblFullName(TabelasDoDocumentoDoSap.Linhas(parametros.ObjType))} T1 ON T1.{"DocEntry".Quote()} = T0.{"DocEntry".Quote()} {impostos}" +
                   $"WHERE {string.Join(" AND ", filtros)} ORDER BY {T("T0", "DocEntry")}, {T("T1", "LineNum")}";
        }
    }
}
