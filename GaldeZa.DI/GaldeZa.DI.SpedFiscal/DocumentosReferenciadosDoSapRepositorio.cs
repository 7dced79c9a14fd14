/*
 * Builds one SQL batch that lists the documents referenced by the fiscal movements of the current
 * user and machine, then maps the result rows into DocumentoReferenciadoDoSap objects.
 * ObterDocumentosReferenciados groups the movements by object type. For each type,
 * ObterConsulataDocumentosReferenciados builds six SELECT fragments. Five of them start with UNION
 * ALL, and one of those can be empty. ObterQueriesConformeCondicoes decides which fragments to
 * join, using entity flags picked by the _registro field, which
 * ObterCuponsFiscaisEletronicosReferenciados sets first. The batch runs once and PreecherRegistro
 * reads the rows by column name.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Users;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.SpedFiscal;
using TaxOne.Infra.Utilidade;
using XMLValidator;

namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>
    /// Every query goes through Connection.Instance. The only instance state is _registro, so an
    /// instance used for C116 keeps that choice for later calls, because nothing in the class sets
    /// it back.
    /// </summary>
    public class DocumentosReferenciadosDoSapRepositorio
    {
        /// <summary>
        /// Chooses which pair of entity flags ObterQueriesConformeCondicoes reads: C116 selects the
        /// C116 flags and any other value selects the Considerarreferenciados flags. Only
        /// ObterCuponsFiscaisEletronicosReferenciados assigns it, so a fresh instance starts at the
        /// enum's default value.
        /// </summary>
        private RegistroParaConsultaDeDocumentoReferenciadoEnum _registro;

        /// <summary>
        /// Returns an empty list without touching the database when no movement has an ObjType that
        /// is a defined eDocumentObjectType, including when movimentos is empty. Otherwise a single
        /// statement holds every per-type query, so a SQL error in any fragment fails the whole
        /// call.
        /// </summary>
        public List<DocumentoReferenciadoDoSap> ObterDocumentosReferenciados(List<Movimento> movimentos, GaldeZa.DI.Entidades.Entidade entidade, DateTime dataInicial, DateTime dataFinal)
        {
            // Grouping gives each object type one query however many movements share it. The
            // movements themselves are not used further, because the per-type SQL re-reads the
            // matching DocEntry values from MovFiscal.
            var movimentosAgrupados = from c in movimentos
                                      group c by c.ObjType;

            var retorno = new List<string>();
            // On SQL Server this starts the batch with 'set dateformat YMD', so the 'yyyy-MM-dd'
            // literals in the MovFiscal filter parse as year-month-day. On HANA it is empty. The
            // ?? only guards against null, which ObterFormatacaoData never returns.
            var query = ObterFormatacaoData() ?? "";

            foreach (var m in movimentosAgrupados)
            {
                // Types that are not defined enum members are skipped silently, because the cast
                // and the table-suffix lookup in ObterConsulataDocumentosReferenciados need a real
                // member.
                if (Enum.IsDefined(typeof(eDocumentObjectType), m.Key))
                {
                    // Only the first added type carries the date-format prefix. Resetting query
                    // after each Add stops later types from repeating it, so the prefix appears
                    // once at the very start of the joined batch. Example: types A and B give
                    // [prefix + SQL for A, SQL for B].
                    query += ObterConsulataDocumentosReferenciados(m.Key, entidade, dataInicial, dataFinal);
                    retorno.Add(query);
                    query = string.Empty;
                }
            }

            // An empty retorno means no supported type was found, and running an empty statement
            // would fail, so the call ends here.
            if (retorno.Any() == false)
            {
                return new List<DocumentoReferenciadoDoSap>();
            }

            // Per-type queries are stitched together with UNION ALL, so every fragment must return
            // the same 15 columns in this order: ObjectType, DocEntry, RefDocEntr,
            // IndicadorDeOperacao, IndicadorEmitente, CodigoParticipante, CodigoModelo, Serie,
            // SubSerie, NumeroDocumento, DataDoDocumento, ChaveDoDocumento, SerieFabricacao,
            // CardCodeDocRef, RefObjType. Rows repeated across fragments are kept, not merged.
            query = string.Join(" UNION ALL ", retorno);

            // The DataTable takes its column names from the first SELECT of the union, which is
            // always the first type's GerarQueryDocumentosReferenciados fragment. That is why
            // PreecherRegistro can read 'ObjectType' even for base-document rows that select the
            // column as ObjType.
            DataTable DataTable = Connection.Instance.SqlServerQuery(query, null);

            return PreecherRegistro(DataTable);
        }

        /// <summary>
        /// Sets _registro to C116 before the shared path runs, so ObterQueriesConformeCondicoes
        /// reads the C116 entity flags. The value stays set on this instance afterwards.
        /// </summary>
        public List<DocumentoReferenciadoDoSap> ObterCuponsFiscaisEletronicosReferenciados(ParametrosConsultaDocumentosReferenciados parametros)
        {
            _registro = RegistroParaConsultaDeDocumentoReferenciadoEnum.C116;
            // Filtering happens in memory after all fragments have run. Rows of every model are
            // fetched, and only those whose CodigoModelo is exactly "59" are returned, so a padded
            // or null model string does not match.
            return ObterDocumentosReferenciados(parametros.Movimentos, parametros.Entidade, parametros.DataInicial, parametros.DataFinal).Where(c => c.CodigoModelo == "59").ToList();
        }

        /// <summary>
        /// Builds one DocumentoReferenciadoDoSap per row, in table order, with no deduplication. An
        /// empty table gives an empty list.
        /// </summary>
        private List<DocumentoReferenciadoDoSap> PreecherRegistro(DataTable dataTable)
        {
            var lista = new List<DocumentoReferenciadoDoSap>();

            foreach (DataRow rw in dataTable.Rows)
            {
                var documento = new DocumentoReferenciadoDoSap();

                documento.ObjectType = rw.ObterValorString("ObjectType");
                documento.DocEntry = rw.ObterValorInt("DocEntry");
                // RefObjType is read with Field<string> instead of the helper. A DBNull becomes
                // null, and base and user-field rows give an empty string because those fragments
                // select '' for it. If the column is not typed as string, Field<string> throws
                // InvalidCastException.
                documento.RefObjType = rw.Field<string>("RefObjType");
                documento.RefDocEntr = rw.ObterValorInt("RefDocEntr");
                // IndicadorEmitente is always 0 or 1 from a SQL CASE. IndicadorDeOperacao is
                // either a fixed 0 or 1 or the Trans value from ObjectID, depending on the
                // fragment.
                documento.IndicadorDeOperacao = rw.ObterValorInt("IndicadorDeOperacao");
                documento.IndicadorEmitente = rw.ObterValorInt("IndicadorEmitente");
                documento.CodigoParticipante = rw.ObterValorString("CodigoParticipante");
                documento.CodigoModelo = rw.ObterValorString("CodigoModelo");
                documento.Serie = rw.ObterValorString("Serie");
                documento.SubSerie = rw.ObterValorString("SubSerie");
                // NumeroDocumento has a different source per fragment. It is the reference row's
                // Number for SAP references, ExtDocNum or Number for access-key references, and
                // the referenced header's Serial for base and user-field rows.
                documento.NumeroDocumento = rw.ObterValorInt("NumeroDocumento");
                documento.DataDoDocumento = rw.ObterValorData("DataDoDocumento");
                documento.ChaveDoDocumento = rw.ObterValorString("ChaveDoDocumento");
                documento.SerieFabricacao = rw.ObterValorString("SerieFabricacao");
                // CardCodeDocRef is non-empty only for rows from the general access-key fragment
                // whose partner lookup by issuer CNPJ succeeded; every other fragment selects ''.
                documento.CardCodeDocRef = rw.ObterValorString("CardCodeDocRef");
                lista.Add(documento);
            }

            return lista;
        }

        /// <summary>
        /// Produces the full SQL for one object type. It prepares the shared inputs once and hands
        /// six fragments to ObterQueriesConformeCondicoes. All six are generated even when entity
        /// flags later drop some, and building the NFCom fragment already runs a table-existence
        /// query against the database.
        /// </summary>
        private string ObterConsulataDocumentosReferenciados(int objType, GaldeZa.DI.Entidades.Entidade entidade, DateTime dataInicial, DateTime dataFinal)
        {
            // The suffix is spliced into table names such as O{suffix}, {suffix}1, {suffix}12 and
            // {suffix}21, so a wrong suffix only shows up as a SQL error when the batch runs.
            var tableSufix = DocumentObjectType.GetTableNameSufix((eDocumentObjectType)objType);
            // The machine name and the user looked up next are the keys MovFiscal rows are
            // filtered by. Movements stored under another computer or user are not found by these
            // queries.
            var computador = Environment.MachineName;

            var provider = Connection.Instance;
            // The user is resolved from the connection's own user name and company database, and
            // its InternalK is then written into the MovFiscal filter.
            var usuario = B1Helper.GetUser(provider.ConnectionParameter.UserName, provider.ConnectionParameter.CompanyDb);

            var dbTaxOne = new DBTaxOne();


            // The plain participant expression goes to the base and user-field fragments, the
            // Rerenciados variant goes to the SAP-reference fragment, and the DocExterno variant
            // goes to the access-key fragment. All three depend only on OrigemParticipante.
            var codigoParticipante = ObterCodigoParticipante(entidade);
            var codigoParticipanteRerenciados = ObterCodigoParticipanteRerenciados(entidade);

            var queryDocRef = GerarQueryDocumentosReferenciados(entidade, tableSufix, dbTaxOne, usuario, computador, objType, dataInicial, dataFinal, codigoParticipanteRerenciados);
            var codigoParticipanteDocExterno = ObterCodigoParticipanteDocExterno(entidade);
            var queryDocRefDocExterno = GerarQueryDocumentosReferenciadosExternos(entidade, tableSufix, dbTaxOne, usuario, computador, objType, dataInicial, dataFinal, codigoParticipanteDocExterno);
            var queryDocBase = GerarQueryDocumentosBase(entidade, tableSufix, dbTaxOne, usuario, computador, objType, dataInicial, dataFinal, codigoParticipante);
            var queryDocRefUserField = GerarQueryDocumentosUserField(entidade, tableSufix, dbTaxOne, usuario, computador, objType, dataInicial, dataFinal, codigoParticipante);
            var queryDocRefSAPNFCom = ObterConsultaDocumentosReferenciadosSAPNFCom(entidade, tableSufix, dbTaxOne, usuario, computador, objType, dataInicial, dataFinal, codigoParticipante);
            var queyDocRefExternoNFCom = ObterConsultaDocumentosReferenciadosExternoNFCom(entidade, tableSufix, dbTaxOne, usuario, computador, objType, dataInicial, dataFinal, codigoParticipante);
            // The fragments travel in a parameter object. Which of them end up in the final string
            // is decided only in ObterQueriesConformeCondicoes.
            var parametros = new ParametrosParaGeracaoDeQuery {
                                                                    Entidade = entidade,
                                                                    QueryDocRef = queryDocRef,
                                                                    QueryDocRefDocExterno = queryDocRefDocExterno,
                                                                    QueryDocRefUserField = queryDocRefUserField,
                                                                    QueryDocBase = queryDocBase,
                                                                    QueryDocRefSAPNFCom = queryDocRefSAPNFCom,
                                                                    QueyDocRefExternoNFCom = queyDocRefExternoNFCom
                                                            };
            return ObterQueriesConformeCondicoes(parametros);
        }
        /// <summary>
        /// Concatenation order is fixed: the SAP-reference fragment, then the optional base and
        /// user-field fragments, then access-key, NFCom SAP and NFCom access-key. Only the first
        /// fragment lacks a leading UNION ALL, so it must stay first or the statement becomes
        /// invalid. Example: with both flags off, the result is DocRef + DocExterno + SAPNFCom +
        /// ExternoNFCom, and SAPNFCom adds nothing when its table is missing.
        /// </summary>
        private string ObterQueriesConformeCondicoes(ParametrosParaGeracaoDeQuery parametros){

            var entidade = parametros.Entidade;
            var queryDocRef = parametros.QueryDocRef;
            var queryDocRefDocExterno = parametros.QueryDocRefDocExterno;
            var queryDocBase = parametros.QueryDocBase;
            var queryDocRefUserField = parametros.QueryDocRefUserField;
            var consideraDocumentosBases = false;
            var consideraReferenciaNf = false;
            var retorno = queryDocRef;
            
            // C116 uses its own pair of entity settings. Every other registro value, including the
            // default, uses the general pair.
            if (_registro == RegistroParaConsultaDeDocumentoReferenciadoEnum.C116) {
                consideraDocumentosBases = entidade.C116ConsiderarDocumentosBases;
                consideraReferenciaNf =  entidade.C116ConsiderarReferenciaNF;
            } else {
                consideraDocumentosBases = entidade.ConsiderarreferenciadosDocBase; 
                consideraReferenciaNf =  entidade.ConsiderarreferenciadosDocRef;
            }
            
            if (consideraDocumentosBases)
            {
                retorno += queryDocBase; 
            }
            
            if (consideraReferenciaNf) {
                retorno += queryDocRefUserField;
            }
            
            // The access-key and both NFCom fragments are always appended. Only the base and
            // user-field fragments are governed by settings.
            return retorno + queryDocRefDocExterno + parametros.QueryDocRefSAPNFCom  + parametros.QueyDocRefExternoNFCom;
        }

        /// <summary>
        /// Returns a SQL expression, not a value, which the caller splices into a SELECT where
        /// aliases D (a referenced header) and D12 (a tax row chosen by the caller's join) exist.
        /// For the NumeroDocumentoSap and NomeCardCodeSap origins it is just D.[CardCode]; any
        /// other origin derives the code from D12 tax ids.
        /// </summary>
        private string ObterCodigoParticipante(GaldeZa.DI.Entidades.Entidade entidade)
        {
            if (entidade.OrigemParticipante != OrigemCodigoParticipante.NumeroDocumentoSap && entidade.OrigemParticipante != OrigemCodigoParticipante.NomeCardCodeSap)
            {

                // Branches are tried in order, and each tax id has '.', '/' and '-' removed. No
                // TaxId4 and no TaxId0 gives D.[CardCode]; no TaxId4 gives TaxId0; TaxId4 with a
                // TaxId1 other than 'Isento' gives TaxId4 followed by TaxId1; no TaxId0 gives
                // TaxId4 plus the first two characters of StateS. Example: an empty TaxId4 and a
                // TaxId0 of '1.2/3-4' yield '1234'. There is no ELSE, so TaxId4 and TaxId0 both
                // set with TaxId1 empty or 'Isento' yields NULL.
                return @"Case 
                  When Isnull(D12.[TaxId4],'')='' and Isnull(D12.[TaxId0],'')='' Then D.[CardCode]
                  When Isnull(D12.[TaxId4],'')='' Then Replace(Replace(Replace(IsNull(D12.[TaxId0],''),'.',''),'/',''),'-','')                        
                  When Isnull(D12.[TaxId4],'')!='' and Isnull(D12.[TaxId1],'')!='' and Isnull(D12.[TaxId1],'Isento')!='Isento' Then 
                      Replace(Replace(Replace(IsNull(D12.[TaxId4],''),'.',''),'/',''),'-','') + 
                      Replace(Replace(Replace(IsNull(D12.[TaxId1],''),'.',''),'/',''),'-','')
                  When Isnull(D12.[TaxId0],'')='' Then 
                      Replace(Replace(Replace(IsNull(D12.[TaxId4],''),'.',''),'/',''),'-','')+ substring(IsNull(D12.[StateS], ''),1,2) 
                end";
            }

            return "D.[CardCode]";
        }
        /// <summary>
        /// Variant used only by GerarQueryDocumentosReferenciados. It takes MAX over D12NotaOrigem,
        /// the tax rows of the referencing document, so it is valid only inside that grouped query.
        /// </summary>
        private string ObterCodigoParticipanteRerenciados(GaldeZa.DI.Entidades.Entidade entidade)
        {
            if (entidade.OrigemParticipante != OrigemCodigoParticipante.NumeroDocumentoSap && entidade.OrigemParticipante != OrigemCodigoParticipante.NomeCardCodeSap)
            {

                // Differs from ObterCodigoParticipante only in the first branch. When the
                // referenced document has neither TaxId4 nor TaxId0, it takes the referencing
                // document's stripped TaxId0, or else its TaxId4 plus two characters of the
                // referenced StateS, and only then D.[CardCode]. Example: empty referenced ids and
                // a referencing TaxId0 of '9.8-7' give '987'. The remaining branches and the NULL
                // outcome are the same.
                return @"Case 
                  When Isnull(D12.[TaxId4],'')='' and Isnull(D12.[TaxId0],'')='' then 
				  (Case 
                  when ISNULL(MAX(D12NotaOrigem.[TaxId0]), '') <> '' 
                  Then Replace(Replace(Replace(IsNull(MAX(D12NotaOrigem.[TaxId0]),''),'.',''),'/',''),'-','')   
                  when ISNULL(MAX(D12NotaOrigem.[TaxId4]), '') <> '' 
				  then Replace(Replace(Replace(IsNull(MAX(D12NotaOrigem.[TaxId4]),''),'.',''),'/',''),'-','')+ substring(IsNull(D12.[StateS], ''),1,2)
				  else D.[CardCode]
				  end)
                  When Isnull(D12.[TaxId4],'')='' Then Replace(Replace(Replace(IsNull(D12.[TaxId0],''),'.',''),'/',''),'-','')                        
                  When Isnull(D12.[TaxId4],'')!='' and Isnull(D12.[TaxId1],'')!='' and Isnull(D12.[TaxId1],'Isento')!='Isento' Then 
                      Replace(Replace(Replace(IsNull(D12.[TaxId4],''),'.',''),'/',''),'-','') + 
                      Replace(Replace(Replace(IsNull(D12.[TaxId1],''),'.',''),'/',''),'-','')
                  When Isnull(D12.[TaxId0],'')='' Then 
                      Replace(Replace(Replace(IsNull(D12.[TaxId4],''),'.',''),'/',''),'-','')+ substring(IsNull(D12.[StateS], ''),1,2)
                end";
            }

            return "D.[CardCode]";
        }
        /// <summary>
        /// Builds the leading fragment from rows of the {suffix}21 reference table whose RefObjType
        /// and RefDocEntr point at a header in one of the eight tables unioned as D. The INNER
        /// JOINs drop any reference whose model has no ModeloFiscalReferencia entry, whose
        /// RefObjType has no ObjectID row, or whose target has no *12 row.
        /// </summary>
        private string GerarQueryDocumentosReferenciados(GaldeZa.DI.Entidades.Entidade entidade, string tableSufix, DBTaxOne dbTaxOne, User usuario, string computador
                                                            , int objType, DateTime dataInicial, DateTime dataFinal, string codigoParticipante)
        {
            // Grouping is by the reference key plus the D12 and D.[CardCode] columns that the
            // participant CASE reads directly; other columns are wrapped in MAX so each group
            // becomes one row. IndicadorEmitente is 0 when the referenced SeqCode is -1 or higher,
            // else 1. The key is Process.KeyNfe for the same company, type and entry, falling back
            // to U_ChaveAcesso. That scalar subquery raises an error on SQL Server if it matches
            // more than one row.
            var query = $@"
            SELECT
                T0.[ObjectType], T0.[DocEntry], T0.[RefDocEntr],
                Max(T2.[Trans]) as [IndicadorDeOperacao],
                (Case When Max(D.[SeqCode]) >= -1 Then 0 else 1 end) as [IndicadorEmitente],
                ({codigoParticipante}) as [CodigoParticipante],
                Max(T3.[ModeloFiscal]) as [CodigoModelo],
                Max(D.[Series]) as [Serie], Max(T0.[SubSeries]) as [SubSerie],
                Max(T0.[Number]) as [NumeroDocumento], Max(D.[TaxDate]) as [DataDoDocumento],
                IsNull((Select [KeyNfe] from [{entidade.GetDbInvName()}]..[Process]
                        where [CompanyId] = {entidade.ID} and [DocType] = T0.[RefObjType] 
                        and [DocEntry] = T0.[RefDocEntr]), Max(D.[U_ChaveAcesso])) as [ChaveDoDocumento],
                        Max(D.[POSManufSN]) as [SerieFabricacao],
                '' as [CardCodeDocRef],
                T0.[RefObjType] 
            From [{entidade.CompanyDb}]..[{tableSufix}21] T0 
                INNER JOIN [ModeloFiscalReferencia] T3 ON T3.[Referencia] = T0.[Model]
                INNER JOIN [ObjectID] T2 ON T2.[Code] = T0.[RefObjType]
                INNER JOIN [{entidade.CompanyDb}]..[O{tableSufix}] T4 ON T4.[DocEntry] = T0.[DocEntry] 
                and T4.[ObjType] = T0.[ObjectType]
                INNER JOIN [{entidade.CompanyDb}]..[{tableSufix}12] D12NotaOrigem 
                ON D12NotaOrigem.[DocEntry] = T4.[DocEntry] 
                AND D12NotaOrigem.[ObjectType] = T4.[ObjType]
                INNER JOIN (SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] as [Series], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]
                            FROM [{entidade.CompanyDb}]..[OINV] T0V UNION ALL
                            SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode] , T0V.[POSManufSN]
                            FROM [{entidade.CompanyDb}]..[ORIN] T0V UNION ALL
                            SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode] , T0V.[POSManufSN]
                            FROM [{entidade.CompanyDb}]..[ODLN] T0V UNION ALL
                            SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode] , T0V.[POSManufSN]
                            FROM [{entidade.CompanyDb}]..[ORDN] T0V UNION ALL
                            SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode] , T0V.[POSManufSN]
                            FROM [{entidade.CompanyDb}]..[ORPC] T0V UNION ALL
                            SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode] , T0V.[POSManufSN]
                            FROM [{entidade.CompanyDb}]..[OPCH] T0V UNION ALL
                            SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode] , T0V.[POSManufSN]
                            FROM [{entidade.CompanyDb}]..[ORPD] T0V UNION ALL
							SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],
                            T0V.[CardCode],T0V.[TaxDate],T0V.[SeriesStr] 
                            as [Series],T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[SeqCode] , T0V.[POSManufSN]
                            FROM [{entidade.CompanyDb}]..[OPDN] T0V) D 
                ON D.[ObjType] = T0.[RefObjType] AND D.[DocEntry] = T0.[RefDocEntr]
                INNER JOIN (
					    SELECT [TaxId4], [TaxId0], [TaxId1], [StateS], [DocEntry], [ObjectType] FROM [{entidade.CompanyDb}]..[INV12]
					    UNION ALL
					    SELECT [TaxId4], [TaxId0], [TaxId1], [StateS], [DocEntry], [ObjectType] FROM [{entidade.CompanyDb}]..[RIN12]
					    UNION ALL
					    SELECT [TaxId4], [TaxId0], [TaxId1], [StateS], [DocEntry], [ObjectType] FROM [{entidade.CompanyDb}]..[DLN12]
					    UNION ALL
					    SELECT [TaxId4], [TaxId0], [TaxId1], [StateS], [DocEntry], [ObjectType] FROM [{entidade.CompanyDb}]..[RDN12]
					    UNION ALL
					    SELECT [TaxId4], [TaxId0], [TaxId1], [StateS], [DocEntry], [ObjectType] FROM [{entidade.CompanyDb}]..[RPC12]
					    UNION ALL
					    SELECT [TaxId4], [TaxId0], [TaxId1], [StateS], [DocEntry], [ObjectType] FROM [{entidade.CompanyDb}]..[PCH12]
					    UNION ALL
					    SELECT [TaxId4], [TaxId0], [TaxId1], [StateS], [DocEntry], [ObjectType] FROM [{entidade.CompanyDb}]..[RPD12]
					    UNION ALL
					    SELECT [TaxId4], [TaxId0], [TaxId1], [StateS], [DocEntry], [ObjectType] FROM [{entidade.CompanyDb}]..[PDN12]
					) D12 ON D12.[DocEntry] = T0.[RefDocEntr] and D12.[ObjectType] = T0.[RefObjType]
            WHERE T0.[DocEntry] in ({ObterConsultaDeDocEntryDosDocumentos(dbTaxOne, usuario, computador, objType, dataInicial, dataFinal)})
            GROUP BY T0.[ObjectType], T0.[DocEntry], T0.[RefObjType], T0.[RefDocEntr], D12.[TaxId4], 
            D12.[TaxId0], D12.[TaxId1], D12.[StateS], D.[CardCode]";

            return query.ConvertSql();
        }


        /// <summary>
        /// Participant expression for references that point outside SAP. It is evaluated where T0
        /// is the reference row, T4 the referencing header and D12 its tax row. Non-SAP origins
        /// prefer the issuer CNPJ written on the reference, while SAP origins look for a business
        /// partner with that CNPJ.
        /// </summary>
        private string ObterCodigoParticipanteDocExterno(GaldeZa.DI.Entidades.Entidade entidade)
        {
            if (entidade.OrigemParticipante != OrigemCodigoParticipante.NumeroDocumentoSap && entidade.OrigemParticipante != OrigemCodigoParticipante.NomeCardCodeSap)
            {

                // The first branch wins whenever IssuerCNPJ is non-blank: the value is trimmed and
                // stripped of '.', '/' and '-', so ' 1.2/3-4 ' gives '1234'. Otherwise the same
                // tax-id cascade as ObterCodigoParticipante runs over the referencing document's
                // own D12 row, ending at T4.[CardCode].
                return @"Case 
              When IsNull(T0.[IssuerCNPJ],'')<>'' Then REPLACE(REPLACE(REPLACE(LTRIM(RTRIM(T0.[IssuerCNPJ])), '.', ''), '/', ''), '-', '')
              When Isnull(D12.[TaxId4],'')='' and Isnull(D12.[TaxId0],'')='' Then T4.[CardCode]
              When Isnull(D12.[TaxId4],'')='' Then Replace(Replace(Replace(IsNull(D12.[TaxId0],''),'.',''),'/',''),'-','')                        
              When Isnull(D12.[TaxId4],'')!='' and Isnull(D12.[TaxId1],'')!='' and Isnull(D12.[TaxId1],'Isento')!='Isento' Then 
                  Replace(Replace(Replace(IsNull(D12.[TaxId4],''),'.',''),'/',''),'-','') + 
                  Replace(Replace(Replace(IsNull(D12.[TaxId1],''),'.',''),'/',''),'-','')
              When Isnull(D12.[TaxId0],'')='' Then 
                  Replace(Replace(Replace(IsNull(D12.[TaxId4],''),'.',''),'/',''),'-','')+ substring(IsNull(D12.[StateS], ''),1,2) 
            end";
            }

            // The lookup compares the stripped TaxId0 of CRD7 rows that have an empty Address and
            // AddrType 'S' with the stripped IssuerCNPJ. When several partners match, it returns
            // the greatest CardCode. The subquery appears twice, once to test and once to return
            // the value. When nothing matches, the referencing document's own CardCode is used.
            return $@"CASE 
					WHEN ISNULL((
						SELECT MAX(T_0.[CardCode])
						FROM [{entidade.CompanyDb}]..[OCRD] T_0
						INNER JOIN [{entidade.CompanyDb}]..[CRD7] T_1 ON T_1.[CardCode] = T_0.[CardCode]
							AND T_1.[Address] = ''
							AND T_1.[AddrType] = 'S'
						WHERE REPLACE(REPLACE(REPLACE(LTRIM(RTRIM(T_1.[TaxId0])), '.', ''), '/', ''), '-', '') = REPLACE(REPLACE(REPLACE(LTRIM(RTRIM(T0.[IssuerCNPJ])), '.', ''), '/', ''), '-', '')
							AND T_1.[CardCode] = T_0.[CardCode]
					), '') <> '' 
					THEN (
						SELECT MAX(T_0.[CardCode])
						FROM [{entidade.CompanyDb}]..[OCRD] T_0
						INNER JOIN [{entidade.CompanyDb}]..[CRD7] T_1 ON T_1.[CardCode] = T_0.[CardCode]
							AND T_1.[Address] = ''
							AND T_1.[AddrType] = 'S'
						WHERE REPLACE(REPLACE(REPLACE(LTRIM(RTRIM(T_1.[TaxId0])), '.', ''), '/', ''), '-', '') = REPLACE(REPLACE(REPLACE(LTRIM(RTRIM(T0.[IssuerCNPJ])), '.', ''), '/', ''), '-', '')
							AND T_1.[CardCode] = T_0.[CardCode]
					)
					ELSE T4.[CardCode]
				    END";
        }

        /// <summary>
        /// Fragment for references known only by access key: {suffix}21 rows with RefObjType -1 and
        /// a non-blank AccessKey. There is no referenced SAP document, so RefDocEntr repeats the
        /// row's own DocEntry and the fiscal data come from the reference row. D12 is joined on
        /// DocEntry alone and its tax columns are grouped, so several *12 rows for one document
        /// give several output rows.
        /// </summary>
        private string GerarQueryDocumentosReferenciadosExternos(GaldeZa.DI.Entidades.Entidade entidade, string tableSufix, DBTaxOne dbTaxOne, User usuario, string computador
                                                            , int objType, DateTime dataInicial, DateTime dataFinal, string codigoParticipanteDocExterno)
        {
            // IndicadorDeOperacao depends on the referencing object type: '19' and '21' give 0,
            // '14' and '16' give 1, and any other type takes its ObjectID Trans. IndicadorEmitente
            // is 0 only when the stripped IssuerCNPJ equals the entity's stripped CNPJ. Model '65'
            // forces CodigoParticipante to '0'. NumeroDocumento is ExtDocNum when set, else
            // Number. ChaveDoDocumento is NULL for model '04', because that CASE has no ELSE.
            // SerieFabricacao falls back to Series when the header has no POSManufSN.
            var query = $@" UNION ALL

                SELECT
                    T0.[ObjectType],
                    T0.[DocEntry], 
                    T0.[DocEntry] as [RefDocEntr],
        (Case 
                          When T0.[ObjectType] in ('19','21') Then 0  
                          When T0.[ObjectType] in ('14','16') Then 1
                          else 
                          Max(T9.[Trans]) 
                     End
                     ) as [IndicadorDeOperacao],
        (Case
        	 When Replace(Replace(Replace(T0.[IssuerCNPJ],'.',''),'/',''),'-','')=
                              Replace(Replace(Replace('{entidade.CNPJ}','.',''),'/',''),'-','') Then 0  
                         else 1
                     end) as [IndicadorEmitente],
        (Case
                        When Max(T3.[ModeloFiscal])='65' Then
                        '0'
                        else
                        {codigoParticipanteDocExterno}
                    End
                    ) as [CodigoParticipante],
        Max(T3.[ModeloFiscal]) as [CodigoModelo],
        Max(T0.[Series]) as [Serie],
        Max(T0.[SubSeries]) as [SubSerie],
        (
            CASE

                when isnull(Max(T0.[ExtDocNum]),'') = '' then Max(T0.[Number])
                else Max(T0.[ExtDocNum])

            END
        ) as [NumeroDocumento],
        Max(T0.[IssueDate]) as [DataDoDocumento],
        (Case 
                       When T3.[ModeloFiscal]!='04' Then 
                           Max(T0.[AccessKey]) 
                    End ) as [ChaveDoDocumento],
                   (Case
					
					When IsNull (Max(T4.[POSManufSN]),'')='' AND T0.[RefObjType] =-1
					Then Max(T0.[Series]) Else Max(T4.[POSManufSN])
					END) as [SerieFabricacao],
        (CASE 
				WHEN ISNULL((
					SELECT MAX(T_0.[CardCode])
					FROM [{entidade.CompanyDb}]..[OCRD] T_0
					INNER JOIN [{entidade.CompanyDb}]..[CRD7] T_1 ON T_1.[CardCode] = T_0.[CardCode]
						AND T_1.[Address] = ''
						AND T_1.[AddrType] = 'S'
					WHERE REPLACE(REPLACE(REPLACE(LTRIM(RTRIM(T_1.[TaxId0])), '.', ''), '/', ''), '-', '') = REPLACE(REPLACE(REPLACE(LTRIM(RTRIM(T0.[IssuerCNPJ])), '.', ''), '/', ''), '-', '')
						AND T_1.[CardCode] = T_0.[CardCode]
				), '') <> '' 
				THEN (
					SELECT MAX(T_0.[CardCode])
					FROM [{entidade.CompanyDb}]..[OCRD] T_0
					INNER JOIN [{entidade.CompanyDb}]..[CRD7] T_1 ON T_1.[CardCode] = T_0.[CardCode]
						AND T_1.[Address] = ''
						AND T_1.[AddrType] = 'S'
					WHERE REPLACE(REPLACE(REPLACE(LTRIM(RTRIM(T_1.[TaxId0])), '.', ''), '/', ''), '-', '') = REPLACE(REPLACE(REPLACE(LTRIM(RTRIM(T0.[IssuerCNPJ])), '.', ''), '/', ''), '-', '')
						AND T_1.[CardCode] = T_0.[CardCode]
				)
				ELSE '' END) as [CardCodeDocRef],
                T0.[RefObjType] 
        From [{entidade.CompanyDb}]..[{tableSufix}21] T0 
        	 INNER JOIN 
        	 [ModeloFiscalReferencia] T3 ON T3.[Referencia]=T0.[Model]
        	 INNER JOIN
        	 [{entidade.CompanyDb}]..[O{tableSufix}] T4 ON T4.[DocEntry]=T0.[DocEntry] and T4.[ObjType]=T0.[ObjectType]
        	 INNER JOIN [ObjectID] T9 ON T9.[Code]=T4.[ObjType] 
        	 INNER JOIN [{entidade.CompanyDb}]..[{tableSufix}12] D12 on D12.[DocEntry] = T4.[DocEntry]
                    WHERE
                         T0.[DocEntry] in (
                                            {ObterConsultaDeDocEntryDosDocumentos(dbTaxOne, usuario, computador, objType, dataInicial, dataFinal)}
                                            )
                     AND T0.[RefObjType] =-1
                     AND IsNull(T0.[AccessKey],'')<>''
                    GROUP BY T0.[ObjectType],
                 T0.[DocEntry],
        		 T0.[RefObjType],
        	     T0.[RefDocEntr],
                             T3.[ModeloFiscal],
                             T0.[IssuerCNPJ],   
                             T0.[AccessKey],
                             D12.[TaxId4],
        		 D12.[TaxId0],
        		 D12.[TaxId1],
        		 D12.[StateS],
                             T4.[CardCode]";

            return query.ConvertSql();
        }

        /// <summary>
        /// Fragment for base documents. Each distinct BaseType/BaseEntry pair on the referencing
        /// document's lines becomes a reference, so a document copied from two sources yields two
        /// rows. Model, series, SubStr and Serial come from the base header. D12 here is the
        /// referencing document's own tax row, joined by DocEntry alone, so the participant
        /// expression mixes the referencing side's tax ids with the base document's CardCode.
        /// </summary>
        private string GerarQueryDocumentosBase(GaldeZa.DI.Entidades.Entidade entidade, string tableSufix, DBTaxOne dbTaxOne, User usuario, string computador
                                                            , int objType, DateTime dataInicial, DateTime dataFinal,string codigoParticipante)
        {
            // The inner SELECT is wrapped as DR so the outer WHERE can filter on the computed key.
            // DR.[ChaveDoDocumento] != '' removes empty keys and, under standard NULL comparison,
            // NULL keys too. The outer list adds '' for CardCodeDocRef and RefObjType to keep the
            // 15-column shape. There is no outer GROUP BY, so several D12 rows repeat a reference.
            var query = $@"  UNION ALL 
                                  SELECT
                                  DR.[ObjType],
                                  DR.[DocEntry],
                                  DR.[RefDocEntr],
                                  DR.[IndicadorDeOperacao],
                                  DR.[IndicadorEmitente],
                                  DR.[CodigoParticipante],
                                  DR.[CodigoModelo],
                                  DR.[Serie],
                                  DR.[SubSerie],
                                  DR.[NumeroDocumento],
                                  DR.[DataDoDocumento],
                                  DR.[ChaveDoDocumento],
                                  DR.[SerieFabricacao],
                                  '' as [CardCodeDocRef],
                                  '' as [RefObjType]
                                from
                                (	SELECT
                                            T0.[ObjType],
                                            T0.[DocEntry],
                                T0.[RefDocEntr],
                                T2.[Trans] as [IndicadorDeOperacao],
                                (Case
                                                When D.[SeqCode]>=-1 Then 0 else 1
                                            end) as [IndicadorEmitente],
                                (
                                                {codigoParticipante}
                                            ) as [CodigoParticipante],
                                T3.[ModeloFiscal] as [CodigoModelo],
                                D.[Series] as [Serie],
                                IsNull(D.[SubStr],'') as [SubSerie],
                                D.[Serial] as [NumeroDocumento],
                                D.[TaxDate] as [DataDoDocumento],
                               IsNull((Select [KeyNfe] from [{entidade.GetDbInvName()}]..[Process] 
                                               where [CompanyId] = {entidade.ID} 
                                                 and [DocType] = T0.[RefObjType] 
                                                 and [DocEntry] = T0.[RefDocEntr]), 
                                             D.[U_ChaveAcesso]) as [ChaveDoDocumento],
                                D.[POSManufSN] as [SerieFabricacao]
                                From (SELECT T1.[ObjType],T1.[DocEntry],T1.[BaseType] as [RefObjType],T1.[BaseEntry] as [RefDocEntr] 
                                         FROM [{entidade.CompanyDb}]..[{tableSufix}1] T1
        		                         Group BY T1.[ObjType],T1.[DocEntry],T1.[BaseType],T1.[BaseEntry]
        	                         ) T0
        	                         INNER JOIN
        	                         [ObjectID] T2 ON T2.[Code]=T0.[RefObjType]
        	                         INNER JOIN
        	                         (SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],T0V.[CardCode], T0V.[TaxDate],T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[Model],T0V.[SeriesStr] as [Series],T0V.[SubStr],T0V.[SeqCode], T0V.[POSManufSN]  
        	                         FROM  [{entidade.CompanyDb}]..[OINV] T0V  
                                                  UNION ALL
                                                  SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],T0V.[CardCode],T0V.[TaxDate],  T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[Model],T0V.[SeriesStr] as [Series],T0V.[SubStr],T0V.[SeqCode], T0V.[POSManufSN]
        	                          FROM {entidade.CompanyDb}..ODLN T0V
                                                  UNION ALL
                                                  SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],T0V.[CardCode],T0V.[TaxDate],  T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[Model],T0V.[SeriesStr] as [Series],T0V.[SubStr],T0V.[SeqCode], T0V.[POSManufSN]  
        	                          FROM [{entidade.CompanyDb}]..[OPCH] T0V
                                                  UNION ALL
                                                  SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],T0V.[CardCode],T0V.[TaxDate],  T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[Model],T0V.[SeriesStr] as [Series],T0V.[SubStr],T0V.[SeqCode], T0V.[POSManufSN]
        	                          FROM [{entidade.CompanyDb}]..[OPDN] T0V
                                                  UNION ALL
                                                  SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],T0V.[CardCode],T0V.[TaxDate],  T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[Model],T0V.[SeriesStr] as [Series],T0V.[SubStr],T0V.[SeqCode], T0V.[POSManufSN]   
        	                          FROM [{entidade.CompanyDb}]..[ORIN] T0V
                                                  UNION ALL
                                                  SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],T0V.[CardCode],T0V.[TaxDate],  T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[Model],T0V.[SeriesStr] as [Series],T0V.[SubStr],T0V.[SeqCode] , T0V.[POSManufSN]  
                                      FROM [{entidade.CompanyDb}]..[ORDN] T0V
                                                  UNION ALL  
                                                  SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],T0V.[CardCode],T0V.[TaxDate],  T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[Model],T0V.[SeriesStr] as [Series],T0V.[SubStr],T0V.[SeqCode], T0V.[POSManufSN]   
                                      FROM [{entidade.CompanyDb}]..[ORPC] T0V
                                                  UNION ALL  
                                                  SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],T0V.[CardCode],T0V.[TaxDate],  T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[Model],T0V.[SeriesStr] as [Series],T0V.[SubStr],T0V.[SeqCode] , T0V.[POSManufSN]  
                                     FROM [{entidade.CompanyDb}]..[ORPD] T0V
                                     ) D ON D.[ObjType] = T0.[RefObjType]  AND D.[DocEntry] = T0.[RefDocEntr]
        	                          INNER JOIN 
        	                         [ModeloFiscalReferencia] T3 ON T3.[Referencia]=D.[Model]
        	                         INNER JOIN [{entidade.CompanyDb}]..[{tableSufix}12] D12 on D12.[DocEntry] = T0.[DocEntry]
                                            WHERE
                                                T0.[DocEntry] in (
                                                                    {ObterConsultaDeDocEntryDosDocumentos(dbTaxOne, usuario, computador, objType, dataInicial, dataFinal)}

                                                                )
                                            ) DR
                                WHERE DR.[ChaveDoDocumento]!=''
                                            ";

            return query.ConvertSql();
        }

        /// <summary>
        /// Same shape as GerarQueryDocumentosBase, but each header supplies at most one reference,
        /// taken from its user fields U_TX_DocTypeRef and U_TX_DocEntryRef. The referenced header
        /// is searched only among OINV, ODLN, OPCH, OPDN and ORIN. Headers whose fields match no
        /// ObjectID code, or no header in those five tables, drop out at the INNER JOINs.
        /// </summary>
        private string GerarQueryDocumentosUserField(GaldeZa.DI.Entidades.Entidade entidade, string tableSufix, DBTaxOne dbTaxOne, User usuario, string computador
                                                            , int objType, DateTime dataInicial, DateTime dataFinal,string codigoParticipante)
        {
            // The outer wrapper and key filter behave as in the base-document fragment: rows with
            // an empty or NULL key are dropped, and '' fills CardCodeDocRef and RefObjType.
            var query = $@"  UNION ALL 
                                  SELECT
                                  DR.[ObjType],
                                  DR.[DocEntry],
                                  DR.[RefDocEntr],
                                  DR.[IndicadorDeOperacao],
                                  DR.[IndicadorEmitente],
                                  DR.[CodigoParticipante],
                                  DR.[CodigoModelo],
                                  DR.[Serie],
                                  DR.[SubSerie],
                                  DR.[NumeroDocumento],
                                  DR.[DataDoDocumento],
                                  DR.[ChaveDoDocumento],
                                  DR.[SerieFabricacao],
                                  '' as [CardCodeDocRef],
                                  '' as [RefObjType]      
                                from
                                (	Select
                                            T0.[ObjType],
                                            T0.[DocEntry],
                                T0.[RefDocEntr],
                                T2.[Trans] as [IndicadorDeOperacao],
                                (Case
                                                When D.[SeqCode]>=-1 Then 0 else 1
                                            end) as [IndicadorEmitente],
                                (
                                                {codigoParticipante}
                                            ) as [CodigoParticipante],
                                T3.[ModeloFiscal] as [CodigoModelo],
                                D.[Series] as [Serie],
                                IsNull(D.[SubStr],'') as [SubSerie],
                                D.[Serial] as [NumeroDocumento],
                                D.[TaxDate] as [DataDoDocumento],
                                IsNull((Select [KeyNfe] from [{entidade.GetDbInvName()}]..[Process] 
                                               where [CompanyId] = {entidade.ID} 
                                                 and [DocType] = T0.[RefObjType] 
                                                 and [DocEntry] = T0.[RefDocEntr]), 
                                             D.[U_ChaveAcesso]) as [ChaveDoDocumento],
                                             D.[POSManufSN] as [SerieFabricacao]
                                From (SELECT T1.[ObjType],T1.[DocEntry],T1.[U_TX_DocTypeRef] as [RefObjType],T1.[U_TX_DocEntryRef] as [RefDocEntr] 
                                         FROM [{entidade.CompanyDb}]..[O{tableSufix}] T1
        		                         ) T0
        	                         INNER JOIN
        	                         [ObjectID] T2 ON T2.[Code]=T0.[RefObjType]
        	                         INNER JOIN
        	                         (SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],T0V.[CardCode], T0V.[TaxDate],T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[Model],T0V.[SeriesStr] as [Series],T0V.[SubStr],T0V.[SeqCode], T0V.[POSManufSN]  
        	                         FROM  {entidade.CompanyDb}..OINV T0V  
                                                  UNION ALL
                                                  SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],T0V.[CardCode],T0V.[TaxDate],  T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[Model],T0V.[SeriesStr] as [Series],T0V.[SubStr],T0V.[SeqCode], T0V.[POSManufSN]    
        	                          FROM [{entidade.CompanyDb}]..[ODLN] T0V
                                                  UNION ALL
                                                  SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],T0V.[CardCode],T0V.[TaxDate],  T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[Model],T0V.[SeriesStr] as [Series],T0V.[SubStr],T0V.[SeqCode], T0V.[POSManufSN]   
        	                          FROM [{entidade.CompanyDb}]..[OPCH] T0V
                                                  UNION ALL
                                                  SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],T0V.[CardCode],T0V.[TaxDate],  T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[Model],T0V.[SeriesStr] as [Series],T0V.[SubStr],T0V.[SeqCode], T0V.[POSManufSN]   
        	                          FROM [{entidade.CompanyDb}]..[OPDN] T0V
                                                  UNION ALL
                                                  SELECT  T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType],T0V.[CardCode],T0V.[TaxDate],  T0V.[Serial],T0V.[U_ChaveAcesso],T0V.[Model],T0V.[SeriesStr] as [Series],T0V.[SubStr],T0V.[SeqCode], T0V.[POSManufSN]   
        	                          FROM [{entidade.CompanyDb}]..[ORIN] T0V

                                     ) D ON D.[ObjType] = T0.[RefObjType]  AND D.[DocEntry] = T0.[RefDocEntr]
        	                          INNER JOIN 
        	                         [ModeloFiscalReferencia] T3 ON T3.[Referencia]=D.[Model]
        	                         INNER JOIN [{entidade.CompanyDb}]..[{tableSufix}12] D12 on D12.[DocEntry]= T0.[DocEntry]
                                            WHERE
                                                T0.[DocEntry] in (
                                                                    {ObterConsultaDeDocEntryDosDocumentos(dbTaxOne, usuario, computador, objType, dataInicial, dataFinal)}
                                                                )
                                            ) DR
                                WHERE DR.[ChaveDoDocumento] !=''
                                            ";

            return query.ConvertSql();
        }

        /// <summary>
        /// Only SQL Server needs the session date order set; the HANA path sends nothing extra.
        /// </summary>
        private string ObterFormatacaoData()
        {
            if (Connection.Instance.IsHana == false)
            {
                return "set dateformat YMD";
            }

            return string.Empty;
        }


        /// <summary>
        /// Returns a subquery of DocEntry values from the TaxOne MovFiscal table, which each
        /// fragment splices into its IN (...). A row qualifies only if it has the current user's
        /// InternalK and this computer, the given ObjType, a DocLanc inside the period (BETWEEN
        /// includes both ends), and a Situacao other than '02', '03', '04' or '05'. gerarModelo62
        /// switches the model list: false uses the general list, and true uses '62', '21' and '22'
        /// for the NFCom fragments.
        /// </summary>
        private string ObterConsultaDeDocEntryDosDocumentos(DBTaxOne dbTaxOne, User usuario, string computador, int objType, DateTime dataInicial, DateTime dataFinal,bool gerarModelo62 = false)
        {
            // Dates are formatted as 'yyyy-MM-dd', which drops any time part of dataInicial and
            // dataFinal. On SQL Server the literals rely on the date format set at the start of
            // the batch.
            return
                $@"
									select 
										[DocEntry]
										from [{dbTaxOne.DataBaseName}]..[MovFiscal] mov
										where mov.[Usuario] = {usuario.InternalK}
										and mov.[Computador] = '{computador}'
										and mov.[Model] in {(gerarModelo62 == false ? "('01' , '1B' , '02' , '2D' , '04' , '06' , '66' , '28' , '29', '55' , '59' , '65' , '2E')" : "('62', '21', '22')")}
										and mov.[Situacao] not in ('02' , '03' , '04' , '05')

										and (
											mov.[ObservacaoComplementar] != null
											OR mov.[ObservacaoComplementar] != ''
										)

                                        and mov.[ObjType] = {objType}
										and mov.[DocLanc] BetWeen '{dataInicial:yyyy-MM-dd}' and '{dataFinal:yyyy-MM-dd}'
            ";

        }

        /// <summary>
        /// Fragment for SAP references in the NFCom model list. It is built only when the company
        /// database has a TX_NFCOM_NotaFiscal table; otherwise it returns an empty string, which
        /// ObterQueriesConformeCondicoes appends without changing the statement.
        /// </summary>
        private string ObterConsultaDocumentosReferenciadosSAPNFCom(GaldeZa.DI.Entidades.Entidade entidade, string tableSufix, DBTaxOne dbTaxOne, User usuario, string computador
                                                                    , int objType, DateTime dataInicial, DateTime dataFinal, string codigoParticipante)
        {
            // The existence check is one database round trip per object type, since this method
            // runs once for each group.
            if (ExisteTabela("TX_NFCOM_NotaFiscal", entidade) == false) { return string.Empty; }

            // Mirrors GerarQueryDocumentosReferenciados with three differences. The participant
            // CASE is inline and reads the referencing document's D12, joined by DocEntry alone.
            // The key is the largest Chave in TX_NFCOM_NotaFiscal with DocEntry equal to
            // RefDocEntr, or NULL when none exists. Each of the seven header tables in D (OINV,
            // ORIN, ODLN, ORDN, ORPC, OPCH, ORPD) is grouped by all its selected columns, which
            // collapses identical header rows before the join.
            var query = $@" union all
            SELECT
                T0.[ObjectType], T0.[DocEntry], T0.[RefDocEntr],
                Max(T2.[Trans]) as [IndicadorDeOperacao],
                (Case When Max(D.[SeqCode]) >= -1 Then 0 else 1 end) as [IndicadorEmitente],
                (Case 
              When Isnull(D12.[TaxId4],'')='' and Isnull(D12.[TaxId0],'')='' Then D.[CardCode]
              When Isnull(D12.[TaxId4],'')='' Then Replace(Replace(Replace(IsNull(D12.[TaxId0],''),'.',''),'/',''),'-','')                        
              When Isnull(D12.[TaxId4],'')!='' and Isnull(D12.[TaxId1],'')!='' and Isnull(D12.[TaxId1],'Isento')!='Isento' Then 
                  Replace(Replace(Replace(IsNull(D12.[TaxId4],''),'.',''),'/',''),'-','') + 
                  Replace(Replace(Replace(IsNull(D12.[TaxId1],''),'.',''),'/',''),'-','')
              When Isnull(D12.[TaxId0],'')='' Then 
                  Replace(Replace(Replace(IsNull(D12.[TaxId4],''),'.',''),'/',''),'-','')+ substring(IsNull(D12.[StateS], ''),1,2) 
            end) as [CodigoParticipante],
                Max(T3.[ModeloFiscal]) as [CodigoModelo],
                Max(D.[Series]) as [Serie], Max(T0.[SubSeries]) as [SubSerie],
                Max(T0.[Number]) as [NumeroDocumento], Max(D.[TaxDate]) as [DataDoDocumento],
                (select max(B1.[Chave]) from [{entidade.CompanyDb}]..[TX_NFCOM_NotaFiscal] B1 where B1.[DocEntry] = T0.[RefDocEntr]) as [ChaveDoDocumento],
                        Max(D.[POSManufSN]) as [SerieFabricacao],
            '' as [CardCodeDocRef],
            T0.[RefObjType]     
            From [{entidade.CompanyDb}]..[{tableSufix}21] T0 
                INNER JOIN [ModeloFiscalReferencia] T3 ON T3.[Referencia] = T0.[Model]
                INNER JOIN [ObjectID] T2 ON T2.[Code] = T0.[RefObjType]
                INNER JOIN [{entidade.CompanyDb}]..[O{tableSufix}] T4 ON T4.[DocEntry] = T0.[DocEntry] 
                and T4.[ObjType] = T0.[ObjectType]
                INNER JOIN (SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] as [Series], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]
                            FROM [{entidade.CompanyDb}]..[OINV]  T0V 
							group by
							T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] , T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]
 
							UNION ALL
							SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] as [Series], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]

                            FROM [{entidade.CompanyDb}]..[ORIN]  T0V 
							group by
							T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] , T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]
	
							UNION ALL
							SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] as [Series], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]

                            FROM [{entidade.CompanyDb}]..[ODLN]  T0V 
							group by
							T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] , T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]
 
							UNION ALL
							SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] as [Series], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]
	
                            FROM [{entidade.CompanyDb}]..[ORDN]  T0V 
							group by
							T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] , T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]

 
							UNION ALL
							SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] as [Series], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]
		
                            FROM [{entidade.CompanyDb}]..[ORPC]  T0V 
							group by
							T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] , T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]

							UNION ALL
							SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] as [Series], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]
		
                            FROM [{entidade.CompanyDb}]..[OPCH]  T0V 
							group by
							T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] , T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]
 
							UNION ALL
							SELECT T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] as [Series], T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]

                            FROM [{entidade.CompanyDb}]..[ORPD]  T0V 
							group by
							T0V.[DocNum], T0V.[DocEntry], T0V.[ObjType], T0V.[CardCode], T0V.[TaxDate], 
                            T0V.[SeriesStr] , T0V.[Serial], T0V.[U_ChaveAcesso], T0V.[SeqCode], T0V.[POSManufSN]
							) D 
                ON D.[ObjType] = T0.[RefObjType] AND D.[DocEntry] = T0.[RefDocEntr]
                INNER JOIN [{entidade.CompanyDb}]..[{tableSufix}12] D12 ON D12.[DocEntry] = T0.[DocEntry]
                WHERE T0.[DocEntry] in (
                                            {ObterConsultaDeDocEntryDosDocumentos(dbTaxOne, usuario, computador, objType, dataInicial, dataFinal, true)}
                                        )
                GROUP BY T0.[ObjectType], T0.[DocEntry], T0.[RefObjType], T0.[RefDocEntr], D12.[TaxId4], 
                D12.[TaxId0], D12.[TaxId1], D12.[StateS], D.[CardCode]
                                            ";

            return query.ConvertSql();
        }

        /// <summary>
        /// Access-key counterpart of GerarQueryDocumentosReferenciadosExternos for the NFCom model
        /// list. It runs no table check, because it reads only {suffix}21, O{suffix}, {suffix}12
        /// and the shared lookup tables.
        /// </summary>
        private string ObterConsultaDocumentosReferenciadosExternoNFCom(GaldeZa.DI.Entidades.Entidade entidade, string tableSufix, DBTaxOne dbTaxOne, User usuario, string computador
                                                                        , int objType, DateTime dataInicial, DateTime dataFinal, string codigoParticipante)
        {
            // Compared with the general access-key fragment, model '65' gives an empty
            // CodigoParticipante instead of '0'. The participant cascade is inline, with no
            // issuer-CNPJ branch and no partner lookup, and CardCodeDocRef is always ''.
            // NumeroDocumento is ExtDocNum when set, else Number, else 0. Number and ExtDocNum are
            // in the GROUP BY, so references that differ only in those values stay as separate
            // rows.
            var query = $@" union all
        
            SELECT
                    T0.[ObjectType],
                    T0.[DocEntry], 
                    T0.[DocEntry] as [RefDocEntr],
                    (
			            Case 
                                When T0.[ObjectType] in ('19','21') Then 0  
                                When T0.[ObjectType] in ('14','16') Then 1
                                else 
                                Max(T9.[Trans]) 
			            End
                    ) as [IndicadorDeOperacao],
                    (Case
        	             When Replace(Replace(Replace(T0.[IssuerCNPJ],'.',''),'/',''),'-','')=
                                          Replace(Replace(Replace('{entidade.CNPJ}','.',''),'/',''),'-','') Then 0  
                                     else 1
                    end) as [IndicadorEmitente],
                    (
			            Case
			            When Max(T3.[ModeloFiscal])='65' Then
                                    ''
                                    else
                                    Case 
			            	            When Isnull(D12.[TaxId4],'')='' and Isnull(D12.[TaxId0],'')='' Then T4.[CardCode]
			            	            When Isnull(D12.[TaxId4],'')='' Then Replace(Replace(Replace(IsNull(D12.[TaxId0],''),'.',''),'/',''),'-','')                        
			            	            When Isnull(D12.[TaxId4],'')!='' and Isnull(D12.[TaxId1],'')!='' and Isnull(D12.[TaxId1],'Isento')!='Isento' Then 
			            	            Replace(Replace(Replace(IsNull(D12.[TaxId4],''),'.',''),'/',''),'-','') + 
			            	            Replace(Replace(Replace(IsNull(D12.[TaxId1],''),'.',''),'/',''),'-','')
			            	            When Isnull(D12.[TaxId0],'')='' Then 
			            	            Replace(Replace(Replace(IsNull(D12.[TaxId4],''),'.',''),'/',''),'-','')+ substring(IsNull(D12.[StateS], ''),1,2) 
		            	            end
                        End
                    ) as [CodigoParticipante],
                    Max(T3.[ModeloFiscal]) as [CodigoModelo],
                    Max(T0.[Series]) as [Serie],
                    Max(T0.[SubSeries]) as [SubSerie],
                    (
			            case

				            when isnull(Max(T0.[ExtDocNum]), '') != '' then T0.[ExtDocNum]
				            else isnull(Max(T0.[Number]), 0)

			            end
		            )as [NumeroDocumento],
                    Max(T0.[IssueDate]) as [DataDoDocumento],
                    (Case 
                                   When T3.[ModeloFiscal]!='04' Then 
                                       Max(T0.[AccessKey]) 
                    End ) as [ChaveDoDocumento],
                    (Case
					
		            When IsNull (Max(T4.[POSManufSN]),'')='' AND T0.[RefObjType] =-1
		            Then Max(T0.[Series]) Else Max(T4.[POSManufSN])
		            END) as [SerieFabricacao],
                    '' as [CardCodeDocRef],
                    T0.[RefObjType] 
                    From [{entidade.CompanyDb}]..[{tableSufix}21] T0 
        	             INNER JOIN 
        	             [ModeloFiscalReferencia] T3 ON T3.[Referencia]=T0.[Model]
        	             INNER JOIN
        	             [{entidade.CompanyDb}]..[O{tableSufix}] T4 ON T4.[DocEntry]=T0.[DocEntry] and T4.[ObjType]=T0.[ObjectType]
        	             INNER JOIN [ObjectID] T9 ON T9.[Code]=T4.[ObjType] 
        	             INNER JOIN [{entidade.CompanyDb}]..[{tableSufix}12] D12 on D12.[DocEntry] = T4.[DocEntry]
                                WHERE
                                     T0.[DocEntry] in (
                                                        {ObterConsultaDeDocEntryDosDocumentos(dbTaxOne, usuario, computador, objType, dataInicial, dataFinal, true)}
                                                    )
                                 AND T0.[RefObjType] =-1
                                 AND IsNull(T0.[AccessKey],'')<>''
                                GROUP BY T0.[ObjectType],
                             T0.[DocEntry],
        		             T0.[RefObjType],
        	                 T0.[RefDocEntr],
                                         T3.[ModeloFiscal],
                                         T0.[IssuerCNPJ],   
                                         T0.[AccessKey],
                                         D12.[TaxId4],
        		             D12.[TaxId0],
        		             D12.[TaxId1],
        		             D12.[StateS],
                            T4.[CardCode],
				            T0.[Number],
				            T0.[ExtDocNum]

            ";

            return query.ConvertSql();
        }

        /// <summary>
        /// Public and static, so it can be called without an instance to test for a table in the
        /// entity's company database.
        /// </summary>
        public static bool ExisteTabela(string pTableName, GaldeZa.DI.Entidades.Entidade entidade)
        {
            // HANA looks the name up in SYS.TABLES within the schema named after CompanyDb. SQL
            // Server uses that database's INFORMATION_SCHEMA.TABLES with no schema filter, so a
            // table of that name in any schema counts.
            string sql = Connection.Instance.IsHana ? $"SELECT COUNT(*) FROM SYS.TABLES WHERE TABLE_NAME = '{pTableName}' AND SCHEMA_NAME = '{entidade.CompanyDb}' " : $"SELECT COUNT(*) FROM [{entidade.CompanyDb}].INFORMATION_SCHEMA.TABLES where TABLE_NAME = '{pTableName}'";

            // The scalar is the COUNT(*) result, so zero is the only case that returns false.
            return Obberel.DI.Connection.Instance.SqlExecuteScalar<int>(sql) != 0;
        }

    }
}
