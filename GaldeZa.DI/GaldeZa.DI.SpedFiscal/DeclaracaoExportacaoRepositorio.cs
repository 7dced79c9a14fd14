/*
 * Reads export declarations whose DataAverbacao falls in a date window for one entity and maps
 * each result row into DeclaracaoExportacaoDocumento or DeclaracaoExportacaoDocumentoItemChave
 * objects. Query text is built as a string, either a HANA or a SQL Server variant chosen by
 * Connection.Instance.IsHana, and run through Connection.Instance.SqlServerQuery. Each variant
 * joins the declaration, its items, the per-item key quantities, the destination country and the
 * purchase or sales document the item points to. The remaining public methods are lookups by NFe
 * access key or document entry that return the linked Process row or a document's TaxDate.
 */
using Obberel.DI;
using Obberel.DI.B1.Documents;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;

namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>
    /// Holds no state; every method builds its SQL from its arguments and the shared
    /// Connection.Instance.
    /// </summary>
    public class DeclaracaoExportacaoRepositorio
    {
        /// <summary>
        /// Returns one entry per declaration item joined to its header, limited to the entity and
        /// to DataAverbacao from datainicio to datafinal inclusive. Both query variants expose the
        /// same column aliases, which PreecherRegistro reads by name.
        /// </summary>
        public List<DeclaracaoExportacaoDocumento> ObterDeclaracaoExportacaoDocumento(Entidade entidade, DateTime datainicio, DateTime datafinal)
        {
            List<string> documentoelecionico = new List<string>();
            string queryDocumento = string.Empty;
            // The flag picks the dialect: HANA uses quoted identifiers, IfNull and
            // schema-qualified names, while SQL Server uses IsNull, db..table names and a SET
            // DateFormat prefix.
            queryDocumento = Connection.Instance.IsHana ? this.QueryHana(entidade, datainicio, datafinal) : this.QuerySqlServer(entidade, datainicio, datafinal);

            documentoelecionico.Add(queryDocumento);

            if (!documentoelecionico.Any())
            {
                return new List<DeclaracaoExportacaoDocumento>();
            }

            // The DataTable is passed on as is to PreecherRegistro, so an empty window gives an
            // empty list.
            var dataTabele = Connection.Instance.SqlServerQuery(queryDocumento);

            return PreecherRegistro(dataTabele);
        }

        /// <summary>
        /// Copies each row into a new object in row order. The queries wrap most columns in null
        /// defaults (0, '' or the current timestamp), which lets Field&lt;int&gt;,
        /// Field&lt;decimal&gt; and Field&lt;DateTime&gt; read them without hitting DBNull. Aliases
        /// differ from property names in places, for example qExport fills QuantExp.
        /// </summary>
        private List<DeclaracaoExportacaoDocumento> PreecherRegistro(DataTable dataTable)
        {
            var result = new List<DeclaracaoExportacaoDocumento>();

            foreach (DataRow row in dataTable.Rows)
            {
                // QuantExp comes from the qExport alias. When the item has key rows, it is their
                // summed Quantidade: keys of 10 and 5 give 15. When the item has none, the left
                // join yields NULL, which becomes 0, and the item's own qExport is used.
                var registro = new DeclaracaoExportacaoDocumento
                {
                    DeclaracaoExportacaoId = row.Field<int>("DeclaracaoExportacaoId"),
                    TipoDocumentoId = row.Field<int>("TipoDocumentoId"),
                    NaturezaId = row.Field<int>("NaturezaId"),
                    NumeroDeclaracao = row.Field<string>("NumeroDeclaracao"),
                    NumeroRegistro = row.Field<string>("NumeroRegistro"),
                    NumeroConhecimento = row.Field<string>("NumeroConhecimento"),
                    DataDeclaracao = row.Field<DateTime>("DataDeclaracao"),
                    DataRegistro = row.Field<DateTime>("DataRegistro"),
                    DataAverbacao = row.Field<DateTime>("DataAverbacao"),
                    DataConhecimento = row.Field<DateTime>("DataConhecimento"),
                    TipoConhecimentoId = row.Field<int>("TipoConhecimentoId"),
                    SisComexCode = row.Field<string>("SiscomexCode"),
                    CodigoModeloFiscal = row.Field<string>("CodigoModeloFiscal"),
                    SeriesStr = row.Field<string>("SeriesStr"),
                    Serial = row.Field<int>("Serial"),
                    DocDate = row.Field<DateTime>("DocDate"),
                    ItemCode = row.Field<string>("ItemCode"),
                    ChaveAcesso = row.Field<string>("ChaveAcesso"),
                    QuantExp = row.Field<decimal>("qExport"),
                    ChaveNotaEntrada = row.Field<string>("ChaveNotaEntrada"),
                    NumNotaEntrada = row.Field<int>("NumNotaEntrada"),
                    SerieNotaEntrada = row.Field<string>("SerieNotaEntrada"),
                    DataNotaEntrada = row.Field<DateTime>("DataNotaEntrada"),
                    CodFornecedor = row.Field<string>("CodFornecedor"),
                    UnItem = row.Field<string>("UnItem"),
                    ModeloNotaEntrada = row.Field<string>("ModeloNotaEntrada")
                };

                result.Add(registro);
            }

            return result;
        }

        /// <summary>
        /// Placeholders: {0} is the schema holding Process (GetDbInvName), {1} and {5} are
        /// entidade.ID, {2} to {4} are the company schema for OITM, OPCH and OINV, and {6} and {7}
        /// are the window bounds.
        /// </summary>
        private string QueryHana(Entidade entidade, DateTime pdatainicio, DateTime pdatafinal)
        {
            // Bounds become eight-digit yyyyMMdd strings with the time of day dropped.
            // DataAverbacao is compared against them as the start of each day.
            var datainicio = pdatainicio.ToString("yyyyMMdd");
            var datafinal = pdatafinal.ToString("yyyyMMdd");

            // ChaveAcesso prefers the largest KeyNfe in Process for the same DocType, DocEntry and
            // company, and falls back to the document's U_ChaveAcesso. Documento unions OPCH and
            // OINV and is matched on DocEntry and ObjType together, so a DocEntry from one table
            // cannot join a row of the other. Missing dates become the time the query runs.
            return string.Format(@"Select
                                   IfNull(DE.""Id"",0) as ""DeclaracaoExportacaoId"",
	                               IfNull(DE.""TipoDocumentoId"",0) as ""TipoDocumentoId"",
                                   ifnull(DE.""NumeroDeclaracao"", '') as ""NumeroDeclaracao"",
	                               Ifnull(DE.""DataDeclaracao"", CURRENT_TIMESTAMP) as ""DataDeclaracao"",
	                               Ifnull(DE.""NaturezaId"",0) as ""NaturezaId"",
	                               ifnull(DE.""NumeroRegistro"", '') as ""NumeroRegistro"",
	                               Ifnull(DE.""DataRegistro"", CURRENT_TIMESTAMP) as ""DataRegistro"",
	                               ifnull(DE.""NumeroConhecimento"", '') as ""NumeroConhecimento"",
	                               Ifnull(DE.""DataConhecimento"", CURRENT_TIMESTAMP) as ""DataConhecimento"",
	                               ifnull(DE.""DataAverbacao"", CURRENT_TIMESTAMP) as ""DataAverbacao"",
	                               ifnull(DE.""TipoConhecimentoId"", 0) as ""TipoConhecimentoId"",
	                               ifnull(BC.""SisComexCode"", '') as ""SiscomexCode"", 
                                   ifnull(DEI.""Model"", 0) as ""Model"",
	                               ifnull(DEI.""SeriesStr"", '') as ""SeriesStr"",
	                               ifnull(DEI.""Serial"", 0) as ""Serial"",
	                               ifnull(DEI.""DocDate"", CURRENT_TIMESTAMP) as ""DocDate"",
	                               ifnull(DEI.""ItemCode"", '') as ""ItemCode"",
			                       (Case 
                                         When ifnull(DEIC.""Quantidade"", 0)<>0 Then 
			                                    ifnull(DEIC.""Quantidade"", 0) 
	                                     else 
			                                    ifnull(DEI.""qExport"", 0) 
                                    end) as ""qExport"",
                                    (Select Max(""ModeloFiscal"") From ""ModeloFiscalReferencia""
                                     Where ""Referencia"" =DEI.""Model"") as ""CodigoModeloFiscal"",
	                               ifnull((Select 
                                           Max(""KeyNfe"")
                                           From ""{0}"".""Process"" P
                                           Where P.""DocType"" = DEI.""ObjType""
                                             and P.""DocEntry"" = DEI.""DocEntry""
                                             and P.""CompanyId"" ={1}
		                            ), ""Documento"".""U_ChaveAcesso"") as ""ChaveAcesso"",
			                      DEI.""chNFe"" as ""ChaveNotaEntrada"",
			                      ifnull(""Documento"".""Serial"", 0) as ""NumNotaEntrada"",
			                      ifnull(""Documento"".""SeriesStr"", '') as ""SerieNotaEntrada"",
			                      ifnull(""Documento"".""DocDate"", (select CURRENT_TIMESTAMP from dummy) ) as ""DataNotaEntrada"",
			                      ifnull(""Documento"".""CardCode"", '') as ""CodFornecedor"",
			                      (select ""SalUnitMsr"" from ""{2}"".OITM where ""ItemCode"" = DEI.""ItemCode"") as ""UnItem"",
			                      (Select Max(""ModeloFiscal"") From ""ModeloFiscalReferencia"" Where ""Referencia"" = ""Documento"".""Model"") as ""ModeloNotaEntrada""
                              From ""DeclaracaoExportacao"" DE
                              Inner join
                                   ""DeclaracaoExportacaoItens"" DEI on DE.""Id"" = DEI.""DeclaracaoExportacaoId""
                              Left join 
                                   (SELECT SUM(""Quantidade"") as ""Quantidade"",""ItemId"" 
                                      FROM ""DeclaracaoExportacaoItensChave""
                                    Group by ""ItemId"") DEIC on DEIC.""ItemId"" = DEI.""Id""
                              Left join
                                   ""BacenCountry"" BC on DE.""PaisDestino"" = BC.""Id""
						  left join (
							select
								""Serial""
								, ""SeriesStr""
								, ""DocDate""
								, ""CardCode""
								, ""DocEntry""
								, ""ObjType""
								, ""Model""
                                , ""U_ChaveAcesso""
							from ""{3}"".OPCH 

							union all

							select
								""Serial""
								, ""SeriesStr""
								, ""DocDate""
								, ""CardCode""
								, ""DocEntry""
								, ""ObjType""
								, ""Model""
                                , ""U_ChaveAcesso""
							from ""{4}"".OINV 

						  ) ""Documento"" on ""Documento"".""DocEntry"" = DEI.""DocEntry"" and ""Documento"".""ObjType"" = DEI.""ObjType""
                             Where DE.""EntidadeId""={5}
                                and DE.""DataAverbacao"" >= '{6}'
                                and DE.""DataAverbacao"" <= '{7}'
                            ", entidade.GetDbInvName(), entidade.ID, entidade.CompanyDb, entidade.CompanyDb, entidade.CompanyDb, entidade.ID, datainicio, datafinal);
        }

        /// <summary>
        /// Builds the SQL Server equivalent of QueryHana with the same placeholder order and the
        /// same aliases. Cross-database names use [db]..table, which resolves to the default
        /// schema.
        /// </summary>
        private string QuerySqlServer(Entidade entidade, DateTime pdatainicio, DateTime pdatafinal)
        {
            // Same yyyyMMdd bounds as the HANA variant. The SET DateFormat ymd at the start of the
            // batch is what fixes how these literals are read.
            var datainicio = pdatainicio.ToString("yyyyMMdd");
            var datafinal = pdatafinal.ToString("yyyyMMdd");

            // The SET runs in the same batch before the SELECT, so only one result set comes back.
            return string.Format(@" Set DateFormat ymd;

                           Select
                               IsNull(DE.Id,0) as DeclaracaoExportacaoId,
	                           IsNull(DE.TipoDocumentoId,0) as TipoDocumentoId,
	                           isnull(DE.NumeroDeclaracao, '')as NumeroDeclaracao,
	                           Isnull(DE.DataDeclaracao, GetDate()) as DataDeclaracao,
	                           IsNull(DE.NaturezaId,0) as NaturezaId,	
	                           isnull(DE.NumeroRegistro, '')as NumeroRegistro,
	                           Isnull(DE.DataRegistro, GetDate()) as DataRegistro,
	                           isnull(DE.NumeroConhecimento, '') as NumeroConhecimento,
	                           Isnull(DE.DataConhecimento, GetDate()) as DataConhecimento,
	                           isnull(DE.DataAverbacao, GetDate()) as DataAverbacao,
	                           isnull(DE.TipoConhecimentoId, 0) as TipoConhecimentoId,
	                           isnull(BC.SiscomexCode, '') as SiscomexCode,
	                           isnull(DEI.Model, '') as Model,
	                           isnull(DEI.SeriesStr, '') as SeriesStr,
	                           isnull(DEI.Serial, 0) as Serial,
	                           isnull(DEI.DocDate, GetDate() ) as DocDate,
	                           isnull(DEI.ItemCode, '') as ItemCode,
			                   (Case
                                     When isnull(DEIC.Quantidade, 0)<>0 Then
			                                isnull(DEIC.Quantidade, 0)
	                                 else
			                                Isnull(DEI.qExport, 0)
                                end) as qExport,
                                (Select Max(ModeloFiscal) From ModeloFiscalReferencia
                                Where Referencia =DEI.Model) as CodigoModeloFiscal,
	                           IsNull((Select Max(KeyNfe) 
		                               From {0}..Process P 
	                                   Where P.DocType=DEI.ObjType 
		                                 and P.DocEntry=DEI.DocEntry
                                         and P.CompanyId ={1}
		                        ), Documento.U_ChaveAcesso)   as ChaveAcesso,
			              DEI.chNFe as ChaveNotaEntrada,
			              isnull(Documento.Serial, 0) as 'NumNotaEntrada',
                          isnull(Documento.SeriesStr, '') as 'SerieNotaEntrada',
			              isnull(Documento.DocDate, GETDATE()) as 'DataNotaEntrada',
			              isnull(Documento.CardCode, '') as 'CodFornecedor',
			              (select SalUnitMsr from [{2}]..OITM where ItemCode = DEI.ItemCode) as 'UnItem',
			              (Select Max(ModeloFiscal) From ModeloFiscalReferencia Where Referencia =Documento.Model) as 'ModeloNotaEntrada'
                          From DeclaracaoExportacao DE
                          Inner join
                               DeclaracaoExportacaoItens DEI on DE.Id=DEI.DeclaracaoExportacaoId
                          Left join
                               (SELECT SUM(Quantidade) as Quantidade, ItemId
                                  FROM DeclaracaoExportacaoItensChave
                                Group by ItemId) DEIC on DEIC.ItemId = DEI.Id
                          Left join
                               BacenCountry BC on DE.PaisDestino=BC.ID
						  left join (
							select
								Serial
								, SeriesStr
								, DocDate
								, CardCode
								, DocEntry
								, ObjType
								, Model
                                , U_ChaveAcesso
							from [{3}]..OPCH 

							union all

							select
								Serial
								, SeriesStr
								, DocDate
								, CardCode
								, DocEntry
								, ObjType
								, Model
                                , U_ChaveAcesso
							from [{4}]..OINV 

						  ) Documento on Documento.DocEntry = DEI.DocEntry and Documento.ObjType = DEI.ObjType
                         Where  DE.EntidadeId={5}
                            and DE.DataAverbacao>='{6}'
	                        and DE.DataAverbacao<='{7}' ", entidade.GetDbInvName(), entidade.ID, entidade.CompanyDb, entidade.CompanyDb, entidade.CompanyDb, entidade.ID, datainicio, datafinal);
        }

        /// <summary>
        /// Returns one entry per row of DeclaracaoExportacaoItensChave for declarations in the same
        /// entity and window. The joins are inner, so items without key rows produce nothing here,
        /// unlike the summed quantity in the main query.
        /// </summary>
        public List<DeclaracaoExportacaoDocumentoItemChave> ObterDeclaracaoExportacaoDocumentoDeclaracaoExportacaoItensChave(Entidade entidade, DateTime datainicio, DateTime datafinal)
        {
            List<string> documentoelecionico = new List<string>();

            // One query text serves both engines; only the prefix differs.
            string queryDocumento = ObterConsultaDeclaracaoExportacaoItensChave(entidade, datainicio, datafinal);

            documentoelecionico.Add(queryDocumento);

            if (!documentoelecionico.Any())
            {
                return new List<DeclaracaoExportacaoDocumentoItemChave>();
            }

            // The result goes straight to ObterDeclaracaoItensChave.
            var dataTabele = Connection.Instance.SqlServerQuery(queryDocumento);

            return ObterDeclaracaoItensChave(dataTabele);

        }

        /// <summary>
        /// {0} is empty on HANA and the SET DateFormat statement on SQL Server. Dates are formatted
        /// inside the format string as yyyy-MM-dd. The finished text goes through ConvertSql before
        /// it is returned.
        /// </summary>
        private string ObterConsultaDeclaracaoExportacaoItensChave(Entidade entidade, DateTime dataInicio, DateTime dataFinal)
        {
            return String.Format(@"
              {0}
            
              Select
                DE.[Id] as ""DeclaracaoExportacaoId""
                , DEI.[ItemCode]
                , DEIC.[ChaveNfe]
                , DEIC.[Quantidade]
                , DEI.[DocEntry]
                , DEI.[ObjType]

              from [DeclaracaoExportacaoItensChave] DEIC
              inner join [DeclaracaoExportacaoItens] DEI on DEI.[Id] = DEIC.[ItemId]
              Inner join [DeclaracaoExportacao] DE on DE.[Id] = DEI.[DeclaracaoExportacaoId]

              Where  DE.[EntidadeId]={1}
                and DE.[DataAverbacao]>='{2:yyyy-MM-dd}'
	            and DE.[DataAverbacao]<='{3:yyyy-MM-dd}'
            
            ", Connection.Instance.IsHana ? string.Empty : "Set DateFormat ymd;", entidade.ID, dataInicio, dataFinal).ConvertSql();
        }

        /// <summary>
        /// Maps rows in order. The query applies no null defaults here, so a NULL in DocEntry,
        /// ObjType, DeclaracaoExportacaoId or Quantidade makes the matching Field&lt;T&gt; call
        /// throw InvalidCastException.
        /// </summary>
        private List<DeclaracaoExportacaoDocumentoItemChave> ObterDeclaracaoItensChave(DataTable dataTable)
        {
            var result = new List<DeclaracaoExportacaoDocumentoItemChave>();

            foreach (DataRow row in dataTable.Rows)
            {
                var registro = new DeclaracaoExportacaoDocumentoItemChave
                {
                    DeclaracaoExportacaoId = row.Field<int>("DeclaracaoExportacaoId"),
                    ItemCode = row.Field<string>("ItemCode"),
                    ChaveNfe = row.Field<string>("ChaveNfe"),
                    DocEntry = row.Field<int>("DocEntry"),
                    ObjType = row.Field<int>("ObjType"),
                    Quantidade = row.Field<decimal>("Quantidade")
                };

                result.Add(registro);
            }

            return result;
        }
        /// <summary>
        /// Looks up the Process row whose KeyNfe equals chave and returns its DocEntry and DocType
        /// with the owning entity's CompanyDb, all as untyped objects. In a hosted environment both
        /// tables are read from the entity's company database; otherwise fixed database names are
        /// used.
        /// </summary>
        public (object DocEntry, object DocType, object CompanyDb) PegarNotaNaProcess(Entidade entidade, string chave)
        {
            string processDb = Connection.Instance.ConnectionParameter.IsHostedEnvironment ? entidade.CompanyDb : "DBInvOne";
            string invOneDb = Connection.Instance.ConnectionParameter.IsHostedEnvironment ? entidade.CompanyDb : "SBO_TaxOne";
            // Single quotes are doubled so the key can sit inside the SQL literal. A null chave
            // stays null and interpolates as an empty string, which gives KeyNfe = ''.
            string chaveSegura = chave?.Replace("'", "''");

            var consultaProcess = $@" SELECT 
                    T0.[DocEntry],
                    T0.[DocType],
                    T1.[CompanyDb]
                FROM [{processDb}]..[Process] T0
                  INNER JOIN [{invOneDb}]..[Entidade] T1 ON T1.[ID]=[CompanyId]
                WHERE [KeyNfe] = '{chaveSegura}'
            ".ConvertSql();

            // The loop exits on the first row. With no ORDER BY, which row comes first among
            // several matches is not fixed.
            foreach (DataRow row in Connection.Instance.SqlServerQuery(consultaProcess).Rows)
            {
                return (row.Field<object>("DocEntry"), row.Field<object>("DocType"), row.Field<object>("CompanyDb"));
            }

            // No match gives the default tuple, with all three members null.
            return default;

        }
        /// <summary>
        /// Returns the TaxDate of one document, taking the table name from "O" plus the suffix that
        /// DocumentObjectType gives for the object type. Any int is cast to eDocumentObjectType
        /// without a check.
        /// </summary>
        public DateTime DocDateTabelaSap(string companydb, int objType, int docEntry)
        {
            var nomeTabela = $"O{DocumentObjectType.GetTableNameSufix((eDocumentObjectType)objType)}";

            var consultaNota = $@" SELECT [TaxDate] FROM [{companydb}]..[{nomeTabela}]
                WHERE [DocEntry] = {docEntry}
	                and [ObjType] = {objType}
            ".ConvertSql();

            // Materializes the rows and keeps the first, or null when there are none.
            var data = Connection.Instance.SqlServerQuery(consultaNota).Rows.Cast<DataRow>().ToList().FirstOrDefault();


            if (data == null)
            {
                // new DateTime() equals DateTime.MinValue, the same not-found value
                // PegarDocDatePorCampoUsuario returns.
                return new DateTime();
            }

            // A NULL TaxDate would make Field<DateTime> throw.
            return data.Field<DateTime>("TaxDate");
        }

        /// <summary>
        /// Searches OPCH, OINV, ODLN, ORIN and ORPC in the entity's company database for
        /// U_ChaveAcesso equal to chave and returns the first TaxDate found. Quotes are doubled as
        /// in PegarNotaNaProcess.
        /// </summary>
        public DateTime PegarDocDatePorCampoUsuario(Entidade entidade, string chave)
        {
            string chaveSegura = chave?.Replace("'", "''");

            var consultaProcess = $@" SELECT
                    [TaxDate]
                FROM [{entidade.CompanyDb}]..OPCH
                WHERE 
                    [U_ChaveAcesso] = '{chaveSegura}'

                UNION ALL 
                
                SELECT
                    [TaxDate]
                FROM [{entidade.CompanyDb}]..OINV
                WHERE 
                    [U_ChaveAcesso] = '{chaveSegura}'

                UNION ALL 

                SELECT
                    [TaxDate]
                FROM [{entidade.CompanyDb}]..ODLN
                WHERE 
                    [U_ChaveAcesso] = '{chaveSegura}'

                UNION ALL 

                SELECT
                    [TaxDate]
                FROM [{entidade.CompanyDb}]..ORIN
                WHERE 
                    [U_ChaveAcesso] = '{chaveSegura}'

                UNION ALL 

                SELECT
                    [TaxDate]
                FROM [{entidade.CompanyDb}]..ORPC
                WHERE 
                    [U_ChaveAcesso] = '{chaveSegura}'
            ".ConvertSql();

            // UNION ALL keeps duplicates, and with no ORDER BY the first row among several matches
            // is not fixed. Rows enumerates as object, so each row is cast to DataRow.
            foreach (var row in Connection.Instance.SqlServerQuery(consultaProcess).Rows)
            {
                return ((DataRow)row).Field<DateTime>("TaxDate");
            }

            // DateTime.MinValue signals that no table held the key.
            return DateTime.MinValue;

        }
    }
}
