/*
 * Reads the withholding taxes of one document, either all of them or only those of one line, from
 * the withholding table that belongs to the document type. Both public methods share Obter, which
 * differs only in the line filter, and the rate comes out of the SQL rather than from a stored
 * column.
 */
using System.Collections.Generic;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Documentos;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico
{
    /// <summary>
    /// As retenções na fonte de um documento da empresa do SAP conectada (XXX5), com o tipo da retenção (OWHT/OWTT) em TypeIRF
    /// e a alíquota tirada do valor retido sobre a base.
    /// </summary>
    public class TodosOsImpostosRetidosDoDocumento : ITodosOsImpostosRetidosDoDocumento
    {
        private readonly IEmpresaDoSapConectada _empresa;

        public TodosOsImpostosRetidosDoDocumento(IEmpresaDoSapConectada empresa)
        {
            _empresa = empresa;
        }

        public List<ImpostoRetido> TodosOsImpostosDoDocumentoPorDocEntry(ParametrosDocumentosSAP parametros) => Obter(parametros, false);

        public List<ImpostoRetido> TodosOsImpostosDoDocumentoPorDocEntryELinhaDoDocumento(ParametrosDocumentosSAP parametros) => Obter(parametros, true);

        private List<ImpostoRetido> Obter(ParametrosDocumentosSAP parametros, bool daLinha)
        {
            var db = _empresa.CompanyDb;
            string C(string alias, string coluna) => alias + "." + coluna.Quote();
            // The withholding table name is derived from the line table name by trimming trailing
            // '1' characters and appending "5", so "PCH1" becomes "PCH5"; because TrimEnd removes
            // every trailing '1', a name such as "XY11" would become "XY5".
            var retencoes = TabelasDoDocumentoDoSap.Linhas(parametros.ObjType).TrimEnd('1') + "5";
            // The rate is WTAmnt * 100 / TaxbleAmnt, for example 15 retained on a base of 1000
            // gives 1.5, and a zero base gives 0 instead of a division error; ObjType is echoed
            // back as a constant column, and the line filter is added only when daLinha is true.
            var sql = $"SELECT {C("R", "AbsEntry")} AS {"DocEntry".Quote()}, {parametros.ObjType} AS {"ObjType".Quote()}, {C("R", "LineNum")}, {C("R", "WTCode")}, " +
                      $"{C("T", "Name")} AS {"TypeIRF".Quote()}, {C("R", "TaxbleAmnt")}, {C("R", "WTAmnt")} AS {"TaxSum".Quote()}, " +
                      $"CASE WHEN {C("R", "TaxbleAmnt")} <> 0 THEN {C("R", "WTAmnt")} * 100 / {C("R", "TaxbleAmnt")} ELSE 0 END AS {"TaxRate".Quote()} " +
                      $"FROM {db.TblFullName(retencoes)} R " +
                      $"INNER JOIN {db.TblFullName("OWHT")} W ON {C("W", "WTCode")} = {C("R", "WTCode")} " +
                      $"INNER JOIN {db.TblFullName("OWTT")} T ON {C("T", "WTTypeId")} = {C("W", "WTTypeId")} " +
                      $"WHERE {C("R", "AbsEntry")} = {parametros.DocEntryDocumento}" +
                      (daLinha ? $" AND {C("R", "LineNum")} = {parametros.NumeroDaLinhaDoDocumento}" : string.Empty);
            return Connection.Instance.Query(sql, LeitorDeRegistros.Ler<ImpostoRetido>);
        }
    }
}
