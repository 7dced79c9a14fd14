/*
 * Lists the non-cancelled OINV documents whose fiscal model code equals the requested billing
 * model and whose DocDate falls in the period, optionally for one branch. The result has one row
 * per document, with no lines or taxes, and it is read through LeitorDeRegistros.Ler.
 */
using System.Collections.Generic;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico
{
    /// <summary>As notas de saída de faturamento (OINV) da empresa conectada: as do modelo de faturamento (NfmCode da ONFM), não canceladas,
    /// com a data no período e da filial, quando há.</summary>
    public class TodasNotasDeSaidaDeServico : ITodasNotasDeSaidaDeServico
    {
        public List<LinhaCabecalhoDocumentoSAP> ObterNotasDeSaidaDeFaturamento(ParametrosDocumentosSAP parametros)
        {
            // The company database comes from the current connection, not from the parameters.
            var companyDb = Connection.Instance.ConnectionParameter?.CompanyDb;
            string T(string coluna) => "T0." + coluna.Quote();
            // The INNER JOIN to ONFM drops documents without a model; a null ModeloFaturamento is
            // compared as an empty string, the date range includes both ends, and the branch
            // filter applies only when BPLId is above 0.
            var sql = $"SELECT {T("DocEntry")}, {T("DocNum")}, {T("ObjType")}, {T("DocDate")}, {T("DocDueDate")}, {T("TaxDate")}, M.{"NfmCode".Quote()} AS {"Model".Quote()}, " +
                      $"{T("SeriesStr")}, {T("Serial")}, {T("U_TX_NDfe")}, {T("CANCELED")}, {T("DocStatus")}, {T("BPLId")} AS {"BplId".Quote()}, {T("DocTotal")}, {T("CardCode")}, {T("CardName")} " +
                      $"FROM {companyDb.TblFullName("OINV")} T0 INNER JOIN {companyDb.TblFullName("ONFM")} M ON M.{"AbsEntry".Quote()} = {T("Model")} " +
                      $"WHERE M.{"NfmCode".Quote()} = {LiteraisSql.Texto(parametros.ModeloFaturamento ?? string.Empty)} AND {T("CANCELED")} = 'N' " +
                      $"AND {T("DocDate")} BETWEEN {LiteraisSql.Data(parametros.DataInicial)} AND {LiteraisSql.Data(parametros.DataFinal)}" +
                      (parametros.BPLId > 0 ? $" AND {T("BPLId")} = {parametros.BPLId}" : string.Empty);
            return Connection.Instance.Query(sql, LeitorDeRegistros.Ler<LinhaCabecalhoDocumentoSAP>);
        }
    }
}
