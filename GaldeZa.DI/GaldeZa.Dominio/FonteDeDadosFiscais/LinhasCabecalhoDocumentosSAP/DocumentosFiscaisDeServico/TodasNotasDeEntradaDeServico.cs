/*
 * Loads service purchase notes of the connected SAP company with one row per document line and per
 * tax of that line, together with partner, fiscal extension and county data, plus the notes that
 * reference given documents. Both queries take the company database from the injected
 * IEmpresaDoSapConectada, so they always run against that company. Table names come from
 * TabelasDoDocumentoDoSap for the document type, and each row is materialised by
 * LeitorDeRegistros.Ler, with the requested header user fields copied into CamposDeUsuario
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Documentos;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico
{
    /// <summary>
    /// As notas de entrada de serviço da empresa do SAP conectada (cabeçalho, linhas e extensão fiscal do tipo do documento), com o parceiro:
    /// uma linha por imposto da linha (XXX4), com o código do tipo do imposto (ONFT) em TipoImposto, a alíquota, a base e o valor.
    /// </summary>
    public class TodasNotasDeEntradaDeServico : ITodasNotasDeEntradaDeServico
    {
        private readonly IEmpresaDoSapConectada _empresa;

        public TodasNotasDeEntradaDeServico(IEmpresaDoSapConectada empresa)
        {
            _empresa = empresa;
        }

        /// <summary>
        /// As linhas dos documentos pedidos, com os campos de usuário do cabeçalho pedidos que existem. As linhas vêm sempre com os seus impostos
        /// (tipo, alíquota, base e valor), que os dois chamadores filtram pelo tipo, com ou sem pedir os impostos.
        /// </summary>
        public List<LinhaCabecalhoDocumentoSAP> ObterNotasDEEntradaDeServicoPorDocEntry(ParametrosDocumentosSAP parametros, bool comImpostos)
        {
            // Duplicate DocEntrys are removed and a null or empty list returns an empty result
            // before any SQL runs, which also avoids an empty IN list.
            var docEntrys = parametros.DocEntrys?.Distinct().ToList() ?? new List<int>();
            if (!docEntrys.Any())
                return new List<LinhaCabecalhoDocumentoSAP>();
            // A type of 0 falls back to 18, and the chosen type selects the header, line, tax and
            // extension tables used below.
            var objType = parametros.ObjType == 0 ? 18 : parametros.ObjType;
            var db = _empresa.CompanyDb;
            string C(string alias, string coluna) => alias + "." + coluna.Quote();
            // The aliases are the names each row is read by; model and municipal registration come
            // from MAX subqueries, so each gives one value per document and cannot duplicate lines
            // the way a join could.
            var colunas = new List<string>
            {
                C("T0", "DocEntry"), C("T0", "DocNum"), C("T0", "ObjType"), C("T0", "DocDate"), C("T0", "DocDueDate"), C("T0", "TaxDate"), C("T0", "Serial"),
                C("T0", "SeriesStr"), C("T0", "SeqCode"), C("T0", "Installmnt"), C("T0", "CANCELED"), C("T0", "DocTotal"), C("T0", "DiscSum"), C("T0", "CardCode"), C("T0", "CardName"),
                $"{C("T0", "BPLId")} AS {"BplId".Quote()}",
                $"(SELECT MAX(M.{"NfmCode".Quote()}) FROM {db.TblFullName("ONFM")} M WHERE M.{"AbsEntry".Quote()} = T0.{"Model".Quote()}) AS {"Model".Quote()}",
                $"{C("X", "TaxId0")} AS {"CNPJ".Quote()}", $"{C("X", "TaxId4")} AS {"CPF".Quote()}", $"{C("X", "TaxId1")} AS {"IE".Quote()}", $"{C("X", "StateB")} AS {"Estado".Quote()}",
                $"{C("MU", "Name")} AS {"Municipio".Quote()}", $"{C("MU", "IbgeCode")} AS {"CodigoIBGE".Quote()}",
                $"(SELECT MAX(P.{"TaxId3".Quote()}) FROM {db.TblFullName("CRD7")} P WHERE P.{"CardCode".Quote()} = T0.{"CardCode".Quote()}) AS {"IM".Quote()}",
                $"{C("PN", "U_TX_SN")} AS {"SimplesNacional".Quote()}",
                $"{C("T1", "LineNum")} AS {"NumeroDaLinha".Quote()}", C("T1", "ItemCode"), C("T1", "Dscription"), C("T1", "Quantity"), C("T1", "Price"), C("T1", "LineTotal"),
                C("T1", "CFOPCode"), C("T1", "AcctCode"), $"{C("TI", "Code")} AS {"TipoImposto".Quote()}", $"{C("T4", "TaxRate")} AS {"AliqImposto".Quote()}", C("T4", "BaseSum"), $"{C("T4", "TaxSum")} AS {"ValorImposto".Quote()}"
            };
            // Only user fields that exist as columns on the header table are kept, one existence
            // check per field, so a missing field is silently dropped instead of breaking the
            // SELECT.
            var camposDeUsuario = (parametros.CamposDeUsuario ?? new string[0]).Where(c => Connection.Instance.ExistsColumn(db, TabelasDoDocumentoDoSap.Cabecalho(objType), c)).ToList();
            colunas.AddRange(camposDeUsuario.Select(c => C("T0", c)));
            // The INNER JOINs to the tax table, OSTT and ONFT drop lines without tax rows and
            // repeat a line once per tax, for example a line with three taxes gives three rows;
            // the LEFT JOINs keep documents lacking extension, county or partner data, and the
            // branch filter applies only when BPLId is above 0.
            var sql = $"SELECT {string.Join(", ", colunas)} FROM {db.TblFullName(TabelasDoDocumentoDoSap.Cabecalho(objType))} T0 " +
                      $"INNER JOIN {db.TblFullName(TabelasDoDocumentoDoSap.Linhas(objType))} T1 ON {C("T1", "DocEntry")} = {C("T0", "DocEntry")} " +
                      $"INNER JOIN {db.TblFullName(TabelasDoDocumentoDoSap.Impostos(objType))} T4 ON {C("T4", "DocEntry")} = {C("T1", "DocEntry")} AND {C("T4", "LineNum")} = {C("T1", "LineNum")} " +
                      $"INNER JOIN {db.TblFullName("OSTT")} ST ON {C("ST", "AbsId")} = {C("T4", "StaType")} " +
                      $"INNER JOIN {db.TblFullName("ONFT")} TI ON {C("TI", "AbsId")} = {C("ST", "NfTaxId")} " +
                      $"LEFT JOIN {db.TblFullName(TabelasDoDocumentoDoSap.Extensoes(objType))} X ON {C("X", "DocEntry")} = {C("T0", "DocEntry")} " +
                      $"LEFT JOIN {db.TblFullName("OCNT")} MU ON {C("MU", "AbsId")} = {C("X", "CountyB")} " +
                      $"LEFT JOIN {db.TblFullName("OCRD")} PN ON {C("PN", "CardCode")} = {C("T0", "CardCode")} " +
                      $"WHERE {C("T0", "DocEntry")} IN ({string.Join(", ", docEntrys)}) " +
                      (parametros.BPLId > 0 ? $"AND {C("T0", "BPLId")} = {parametros.BPLId} " : string.Empty) +
                      $"ORDER BY {C("T0", "DocEntry")}, {C("T1", "LineNum")}";
            return Connection.Instance.Query(sql, reader =>
            {
                var linha = LeitorDeRegistros.Ler<LinhaCabecalhoDocumentoSAP>(reader);
                // User field values are copied raw from the reader, so a null column is stored as
                // DBNull.
                camposDeUsuario.ForEach(c => linha.CamposDeUsuario[c] = reader[c]);
                return linha;
            });
        }

        /// <summary>As notas de entrada não canceladas que referenciam (PCH21) os documentos informados.</summary>
        public List<int> ObterDocsEntriesDeNotaDeEntradaPorReferencias(int entidadeId, int[] docEntrysReferenciados)
        {
            if (docEntrysReferenciados == null || docEntrysReferenciados.Length == 0)
                return new List<int>();
            var db = _empresa.CompanyDb;
            // Looks only at OPCH and its references in PCH21; cancelled notes are excluded by
            // CANCELED = 'N', and DISTINCT returns a note once even if it references several of
            // the given documents.
            var sql = $"SELECT DISTINCT R.{"DocEntry".Quote()} FROM {db.TblFullName("PCH21")} R INNER JOIN {db.TblFullName("OPCH")} T0 ON T0.{"DocEntry".Quote()} = R.{"DocEntry".Quote()} " +
                      $"WHERE T0.{"CANCELED".Quote()} = 'N' AND R.{"RefDocEntr".Quote()} IN ({string.Join(", ", docEntrysReferenciados.Distinct())})";
            return Connection.Instance.Query(sql, reader => Convert.ToInt32(reader[0]));
        }
    }
}
