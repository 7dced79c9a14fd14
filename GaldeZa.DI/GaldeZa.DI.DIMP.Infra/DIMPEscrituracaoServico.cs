/*
 * Persists DIMP escrituracao headers through a LinqToDB-mapped repository, cascades saves and
 * deletes to one service per register type, and imports register records from Excel sheets named
 * after register codes. Saving goes through IncluirOuAtualizar, which picks Incluir or Atualizar
 * by StateRecord and then calls IncluirEAtualizarRegistros; that method stamps the header Id on
 * every linked record before handing the header to each register service in a fixed order. Removal
 * runs the other way and deletes linked records before the header row. Each import opens a
 * "default" transaction and builds parent records row by row. It attaches child rows, matched
 * through a parent-id column in a sibling sheet, writes each parent before its children so they
 * can read the parent's new Id, and calls Complete only after its loop finishes.
 */
using Obberel.DI;
using Ninject;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Excel;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Ecf.UI;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Nfse.RegrasPorPrefeituras;
using GaldeZa.Dominio.Utils;
using GaldeZa.Infra.BancoDeDados;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIMP.Infra
{
    /// <summary>
    /// The base repository supplies IncluirComIdentity, Atualizar, Remover and ObterPor for
    /// DIMPEscrituracao. The import methods bypass it: they create records through
    /// DBGaldeZa.CreateObject and write each one with that object's own Add.
    /// </summary>
    public class DIMPEscrituracaoServico : RepositorioDoDbGaldeZa<DIMPEscrituracao>, IDIMPEscrituracaoServico
    {
        /// <summary>
        /// Table name used only by the mapping in DefinirExtrutura.
        /// </summary>
        private const string _nomeDaTabela = "DIMPEscrituracao";

        /// <summary>
        /// Eleven register services, one per register code. They are resolved once in the
        /// constructor and used by IncluirEAtualizarRegistros, for saving, and by
        /// RemoverRegistrosVinculados, for deletion; the import methods do not use them.
        /// </summary>
        private readonly DIMPRegistro0002Servico _registro0002Servico;
        private readonly DIMPRegistro0005Servico _registro0005Servico;
        private readonly DIMPRegistro0100Servico _registro0100Servico;
        private readonly DIMPRegistro0200Servico _registro0200Servico;
        private readonly DIMPRegistro0300Servico _registro0300Servico;
        private readonly DIMPRegistro0600Servico _registro0600Servico;
        private readonly DIMPRegistro0700Servico _registro0700Servico;
        private readonly DIMPRegistro1100Servico _registro1100Servico;
        private readonly DIMPRegistro1200Servico _registro1200Servico;
        private readonly DIMPRegistro1500Servico _registro1500Servico;
        private readonly DIMPRegistro1600Servico _registro1600Servico;

        /// <summary>
        /// The two injected dependencies go only to the base repository. The register services are
        /// taken from the current Ninject kernel with Get, so each of the eleven types must be
        /// resolvable there, or construction of this service fails with Ninject's activation error.
        /// </summary>
        public DIMPEscrituracaoServico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada) : base(controleDeTransacao, empresaDoSapConectada)
        {
            _registro0002Servico = this.CurrentKernel().Get<DIMPRegistro0002Servico>();
            _registro0005Servico = this.CurrentKernel().Get<DIMPRegistro0005Servico>();
            _registro0100Servico = this.CurrentKernel().Get<DIMPRegistro0100Servico>();
            _registro0200Servico = this.CurrentKernel().Get<DIMPRegistro0200Servico>();
            _registro0300Servico = this.CurrentKernel().Get<DIMPRegistro0300Servico>();
            _registro0600Servico = this.CurrentKernel().Get<DIMPRegistro0600Servico>();
            _registro0700Servico = this.CurrentKernel().Get<DIMPRegistro0700Servico>();
            _registro1100Servico = this.CurrentKernel().Get<DIMPRegistro1100Servico>();
            _registro1200Servico = this.CurrentKernel().Get<DIMPRegistro1200Servico>();
            _registro1500Servico = this.CurrentKernel().Get<DIMPRegistro1500Servico>();
            _registro1600Servico = this.CurrentKernel().Get<DIMPRegistro1600Servico>();
        }

        /// <summary>
        /// Fluent LinqToDB mapping for the header table, used by the base repository's identity
        /// insert, update, delete and ObterPor queries.
        /// </summary>
        protected override void DefinirExtrutura(LinqToDB.Mapping.FluentMappingBuilder fluentMappingBuilder)
        {
            // Id is declared both primary key and identity; this pairs with IncluirComIdentity in
            // Incluir, whose return value is written back into Id. Each Ignore below keeps one of
            // the record object's runtime properties (state, logging, schema, notification) out of
            // the mapped columns, so a new property of that kind added to the entity needs its own
            // Ignore here.
            fluentMappingBuilder.Entity<DIMPEscrituracao>(null)
                .HasTableName(_nomeDaTabela)
                .HasPrimaryKey(c => c.Id)
                .HasIdentity(c => c.Id)

                .Ignore(c => c.PropertyChangingNotify)
                .Ignore(c => c.PropertyChangedNotify)
                .Ignore(c => c.InicialFieldName)
                .Ignore(c => c.TableAdapterLog)
                .Ignore(c => c.WithoutNotLock)
                .Ignore(c => c.InicialValues)
                .Ignore(c => c.LogCollection)
                .Ignore(c => c.InicialValue)
                .Ignore(c => c.SchemaTable)
                .Ignore(c => c.StateRecord)
                .Ignore(c => c.LockNotify)
                .Ignore(c => c.KeyFields)
                .Ignore(c => c.TableName)
                .Ignore(c => c.Collumns)
                .Ignore(c => c.AutoLog)
                .Ignore(c => c.DataRow)
                .Ignore(c => c.DBName);
        }

        /// <summary>
        /// Loads every header linked to the given entity through the record framework's TableQuery
        /// rather than through LinqToDB.
        /// </summary>
        public List<DIMPEscrituracao> ObterDimpEscrituracoesPelaIdEntidade(int entidadeId)
        {
            // The freshly created object serves only as the source of column metadata for the
            // query and as the receiver of FillCollection; its own field values are not used.
            var dimpEscrituracao = DBGaldeZa.CreateObject<DIMPEscrituracao>();
            var tableQuery = new TableQuery(dimpEscrituracao);
            // The only filter is EntidadeId equal to the argument, so every header of that entity
            // is returned, with no ordering applied here.
            tableQuery.Where.Add(new QueryParam(dimpEscrituracao.Collumns[DIMPEscrituracao.FieldsName.EntidadeId], eCondition.Equals, entidadeId));
            return dimpEscrituracao.FillCollection<DIMPEscrituracao>(tableQuery).ToList();            
        }

        /// <summary>
        /// StateInsert inserts the header and StateModify updates it; any other state writes
        /// nothing for the header itself. In every case IncluirEAtualizarRegistros still runs, so a
        /// header in StateNone still has all its registers passed to their services.
        /// </summary>
        public void IncluirOuAtualizar(DIMPEscrituracao escrituracao)
        {
            if (escrituracao.StateRecord.Equals(eState.StateInsert))
            {
                Incluir(escrituracao);
            }
            else if (escrituracao.StateRecord.Equals(eState.StateModify))
            {
                Atualizar(escrituracao);
            }

            // This runs after Incluir so that a new header's generated Id is already in
            // escrituracao.Id when PreencherVinculoDosRegistros copies it into each register.
            // Calling it first would link the registers to the Id the object held before
            // insertion.
            IncluirEAtualizarRegistros(escrituracao);
        }

        /// <summary>
        /// A null header is ignored without error.
        /// </summary>
        public void Incluir(DIMPEscrituracao escrituracao)
        {
            if (escrituracao == null)
                return;

            // The identity produced by the insert replaces Id. Resetting StateRecord to StateNone
            // means that a later IncluirOuAtualizar on the same object does not insert it a second
            // time.
            escrituracao.Id = base.IncluirComIdentity(escrituracao);
            escrituracao.StateRecord = eState.StateNone;
        }

        /// <summary>
        /// A null header is ignored without error; otherwise the base update runs and the state is
        /// reset.
        /// </summary>
        public void Atualizar(DIMPEscrituracao escrituracao)
        {
            if (escrituracao == null)
                return;

            base.Atualizar(escrituracao);
            // With StateRecord back at StateNone, a repeated IncluirOuAtualizar skips the header
            // update unless something marks the object as modified again.
            escrituracao.StateRecord = eState.StateNone;
        }

        /// <summary>
        /// A null header is ignored. Otherwise all linked records go first and the header row last.
        /// </summary>
        public void Remover(DIMPEscrituracao escrituracao)
        {
            if (escrituracao == null)
                return;

            // Linked records are deleted before the header. If one of those removals throws, the
            // header row is left in place.
            RemoverRegistrosVinculados(escrituracao);
            base.Remover(escrituracao);
        }

        /// <summary>
        /// Public, so it can also be called without IncluirOuAtualizar. In that case
        /// escrituracao.Id must already hold the stored header's Id, because it is copied into
        /// every register before the services run.
        /// </summary>
        public void IncluirEAtualizarRegistros(DIMPEscrituracao escrituracao)
        {
            // Stamps the header Id onto every register before any service receives the header.
            PreencherVinculoDosRegistros(escrituracao);

            // The eleven services run in register-code order, 0002 through 1600, each receiving
            // the whole header rather than a single list. An exception in one service stops the
            // services after it.
            _registro0002Servico.IncluirEAtualizarRegistros(escrituracao);
            _registro0005Servico.IncluirEAtualizarRegistros(escrituracao);
            _registro0100Servico.IncluirEAtualizarRegistros(escrituracao);
            _registro0200Servico.IncluirEAtualizarRegistros(escrituracao);
            _registro0300Servico.IncluirEAtualizarRegistros(escrituracao);
            _registro0600Servico.IncluirEAtualizarRegistros(escrituracao);
            _registro0700Servico.IncluirEAtualizarRegistros(escrituracao);
            _registro1100Servico.IncluirEAtualizarRegistros(escrituracao);
            _registro1200Servico.IncluirEAtualizarRegistros(escrituracao);
            _registro1500Servico.IncluirEAtualizarRegistros(escrituracao);
            _registro1600Servico.IncluirEAtualizarRegistros(escrituracao);
        }

        /// <summary>
        /// Deletes the two single records, 0005 and 0700, and the nine register lists. The 0005 and
        /// 0700 services are cast to the repository base type so that the base Remover is called
        /// with the single record. The other services receive arrays copied from the header's lists
        /// by ToArray.
        /// </summary>
        private void RemoverRegistrosVinculados(DIMPEscrituracao escrituracao)
        {
            ((TaxOne.Infra.BancoDeDados.RepositorioDoDbTaxOne<DIMPRegistro0005>)_registro0005Servico).Remover(escrituracao.DIMPRegistro0005);
            ((TaxOne.Infra.BancoDeDados.RepositorioDoDbTaxOne<DIMPRegistro0700>)_registro0700Servico).Remover(escrituracao.DIMPRegistro0700);

            // ToArray hands each service a separate array, so anything that changes the header's
            // list during removal does not affect what is being removed.
            _registro0002Servico.Remover(escrituracao.DIMPRegistros0002.ToArray());
            _registro0100Servico.Remover(escrituracao.DIMPRegistros0100.ToArray());
            _registro0200Servico.Remover(escrituracao.DIMPRegistros0200.ToArray());
            _registro0300Servico.Remover(escrituracao.DIMPRegistros0300.ToArray());
            _registro0600Servico.Remover(escrituracao.DIMPRegistros0600.ToArray());
            _registro1100Servico.Remover(escrituracao.DIMPRegistros1100.ToArray());
            _registro1200Servico.Remover(escrituracao.DIMPRegistros1200.ToArray());
            _registro1500Servico.Remover(escrituracao.DIMPRegistros1500.ToArray());
            _registro1600Servico.Remover(escrituracao.DIMPRegistros1600.ToArray());
        }

        /// <summary>
        /// Copies escrituracao.Id into DIMPEscrituracaoId on both single records and on each item
        /// of the nine lists. DIMPRegistro0005 and DIMPRegistro0700 are dereferenced directly and
        /// ForEach is called on every list, so all eleven must be non-null, though a list may be
        /// empty.
        /// </summary>
        private void PreencherVinculoDosRegistros(DIMPEscrituracao escrituracao)
        {
            escrituracao.DIMPRegistro0005.DIMPEscrituracaoId = escrituracao.Id;
            escrituracao.DIMPRegistro0700.DIMPEscrituracaoId = escrituracao.Id;

            escrituracao.DIMPRegistros0002.ForEach(registro => registro.DIMPEscrituracaoId = escrituracao.Id);
            escrituracao.DIMPRegistros0100.ForEach(registro => registro.DIMPEscrituracaoId = escrituracao.Id);
            escrituracao.DIMPRegistros0200.ForEach(registro => registro.DIMPEscrituracaoId = escrituracao.Id);
            escrituracao.DIMPRegistros0300.ForEach(registro => registro.DIMPEscrituracaoId = escrituracao.Id);
            escrituracao.DIMPRegistros0600.ForEach(registro => registro.DIMPEscrituracaoId = escrituracao.Id);
            escrituracao.DIMPRegistros1100.ForEach(registro => registro.DIMPEscrituracaoId = escrituracao.Id);
            escrituracao.DIMPRegistros1200.ForEach(registro => registro.DIMPEscrituracaoId = escrituracao.Id);
            escrituracao.DIMPRegistros1500.ForEach(registro => registro.DIMPEscrituracaoId = escrituracao.Id);
            escrituracao.DIMPRegistros1600.ForEach(registro => registro.DIMPEscrituracaoId = escrituracao.Id);
        }

        /// <summary>
        /// Returns true when the header table holds a row whose Id equals the given header's Id.
        /// ObterPor runs the query, and ToList materializes every match before Any checks the
        /// result.
        /// </summary>
        public bool ExisteRegistro0700(DIMPEscrituracao dimpEscrituracao)
        {
            return ObterPor(escrituracao => escrituracao.Id == dimpEscrituracao.Id).ToList().Any();
        }

        /// <summary>
        /// Same query as ExisteRegistro0700, so the result depends only on the header Id and on
        /// whether that row is stored.
        /// </summary>
        public bool ExisteRegistro0002(DIMPEscrituracao dimpEscrituracao)
        {
            return ObterPor(escrituracao => escrituracao.Id == dimpEscrituracao.Id).ToList().Any();
        }

        /// <summary>
        /// Reads sheets 0100 and 0105 from the workbook at diretorioImportacao. It inserts one 0100
        /// record for each row with a non-empty client code, followed by that row's 0105 children,
        /// and reports progress to the worker after every inserted client. The import stops as soon
        /// as the worker signals a pending cancellation.
        /// </summary>
        public void ImportarRegistros0100_0105Excel(string diretorioImportacao, DIMPEscrituracao dimpEscrituracao, BackgroundWorker backgroundWorkerImportacaoCliente)
        {
            // Every insert runs inside the "default" transaction. Each return below leaves the
            // using block without reaching Complete.
            using (var transcation = TransManager.GetTrans("default"))
            {
                // Length in milliseconds of the pause after the closing progress reports.
                var delaySimulandoImportacao = 1000;
                // Total for the two closing progress reports, a fixed scale of two that does not
                // depend on the number of rows.
                var indicesDeProgressoDoBackgroundWorker = 2;
                // Counts inserted clients, not sheet rows. It is the index sent in each per-client
                // progress report.
                var indiceDoBackgroundWorker = 0;

                var importadorDeExcel = new ImportadorDeExcel();
                // Returns one DataTable per sheet; the sheets are then looked up by TableName.
                var listaDataTable = importadorDeExcel.LeituraDeArquivoExcel(diretorioImportacao);

                // FirstOrDefault takes the first sheet with exactly this name and yields null when
                // none matches.
                var dataTable0100Excel = listaDataTable.FirstOrDefault(c => c.TableName == "0100");
                // A missing 0105 sheet is allowed, because the child lookup below falls back to an
                // empty sequence.
                var dataTable0105Excel = listaDataTable.FirstOrDefault(c => c.TableName == "0105");

                // Without a 0100 sheet nothing is imported and no progress is reported.
                if (dataTable0100Excel == null)
                    return;

                foreach (DataRow row0100Excel in dataTable0100Excel.Rows)
                {
                    // A new record object for each sheet row; nothing is reused between rows.
                    var registro0100 = DBGaldeZa.CreateObject<DIMPRegistro0100>();

                    // The client code decides whether the row is used. An empty code skips the
                    // whole row, with no insert, no progress report and no increment of the index.
                    registro0100.CodigoCliente = row0100Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0100.FieldsDescription.CodigoCliente);

                    if (!string.IsNullOrEmpty(registro0100.CodigoCliente))
                    {
                        // CNPJ, CPF and CEP go through NoSimbols, while the name, address, phone
                        // and email fields keep the text as read.
                        registro0100.CNPJ = row0100Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0100.FieldsDescription.CNPJ).NoSimbols();
                        registro0100.CPF = row0100Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0100.FieldsDescription.CPF).NoSimbols();
                        registro0100.NomeFantasia = row0100Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0100.FieldsDescription.NomeFantasia);
                        registro0100.Endereco = row0100Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0100.FieldsDescription.Endereco);
                        registro0100.CEP = row0100Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0100.FieldsDescription.CEP).NoSimbols();
                        registro0100.CodigoMunicipio = row0100Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0100.FieldsDescription.CodigoMunicipio);
                        registro0100.UF = row0100Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0100.FieldsDescription.UF).MaxLength(2);
                        registro0100.NomeResponsavel = row0100Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0100.FieldsDescription.NomeResponsavel);
                        registro0100.Fone = row0100Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0100.FieldsDescription.Fone);
                        registro0100.Email = row0100Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0100.FieldsDescription.Email);
                        // Field<string> gives null for an empty cell, and TryParse then fails and
                        // leaves dataCredenciamento at DateTime.MinValue. That value is stored
                        // instead of rejecting the row. A cell typed as something other than text
                        // makes Field<string> throw InvalidCastException.
                        DateTime.TryParse(row0100Excel.Field<string>(DIMPRegistro0100.FieldsDescription.DataCredenciamento), out var dataCredenciamento);
                        registro0100.DataCredenciamento = dataCredenciamento;
                        registro0100.IndicadorOperacaoComercialPagamento = row0100Excel.ObterStringParaInt(DIMPRegistro0100.FieldsDescription.IndicadorOperacaoComercialPagamento);

                        // The header passed in must already be stored, because its Id becomes the
                        // link of every imported record.
                        registro0100.DIMPEscrituracaoId = dimpEscrituracao.Id;

                        // The sheet's own Id column is used only to find this row's 0105 children
                        // and is not stored on the record.
                        var registro0100Id = row0100Excel.ObterStringParaInt(DIMPRegistro0100.FieldsDescription.Id);

                        // Child rows are matched by string equality between the 0105 parent-id
                        // cell and the ToString of the parsed parent Id. A parent Id of 7 matches
                        // a cell holding "7" but not "07" or "7.0". The query is lazy and is
                        // evaluated once by Any and again by CopyToDataTable.
                        var registros0105 = (dataTable0105Excel?.AsEnumerable() ?? Enumerable.Empty<DataRow>()).Where(row => row.Field<string>(DIMPRegistro0105.FieldsDescription.DIMPRegistro0100Id) == registro0100Id.ToString());
                        // CopyToDataTable throws InvalidOperationException on an empty sequence,
                        // so this check must stay in front of it.
                        if (registros0105.Any())
                        {
                            foreach (DataRow row0105Excel in registros0105.CopyToDataTable().Rows)
                            {
                                var registro0105 = DBGaldeZa.CreateObject<DIMPRegistro0105>();
                                // The CNPJ decides whether a child is kept: 0105 rows with an
                                // empty CNPJ are dropped without notice.
                                registro0105.CNPJ = row0105Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0105.FieldsDescription.CNPJ).NoSimbols();

                                if (!string.IsNullOrEmpty(registro0105.CNPJ))
                                {
                                    registro0105.Nome = row0105Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0105.FieldsDescription.Nome);
                                    registro0105.Quantidade = row0105Excel.ObterStringParaInt(DIMPRegistro0105.FieldsDescription.Quantidade);
                                    // Valor is read as raw text and converted with To<long>, not
                                    // with the decimal reader used by the other imports.
                                    registro0105.Valor = row0105Excel.ObterValorString(DIMPRegistro0105.FieldsDescription.Valor).To<long>();

                                    registro0100.DIMPRegistros0105.Add(registro0105);
                                }
                            }
                        }
                        // The parent is written first. Each child then copies registro0100.Id,
                        // read after Add, into DIMPRegistro0100Id before its own Add, so reversing
                        // this order would link the children to an Id the parent does not yet
                        // have.
                        registro0100.Add();
                        registro0100.DIMPRegistros0105.ForEach(r0105 => { r0105.DIMPRegistro0100Id = registro0100.Id; r0105.Add(); });

                        // The reported index counts clients already inserted, while the total is
                        // the full sheet row count. With 10 rows of which 2 have blank codes, the
                        // reports go 0 through 7 against a total of 10.
                        var cancelarImportacao = ReportarProgressoDeImportacao(backgroundWorkerImportacaoCliente, "Importando cliente...", registro0100.CNPJ, indiceDoBackgroundWorker, dataTable0100Excel.Rows.Count);
                        // Pauses one millisecond after each reported client.
                        System.Threading.Thread.Sleep(1);

                        // Cancelling returns from inside the loop. Clients added so far are left
                        // in a transaction that never reaches Complete, and the closing reports
                        // are not sent.
                        if (cancelarImportacao)
                            return;

                        indiceDoBackgroundWorker++;
                    }
                }

                // Two closing reports on a separate scale, 1 of 2 and then 2 of 2, followed by a
                // one-second pause before Complete.
                ReportarProgressoDeImportacao(backgroundWorkerImportacaoCliente, "Salvando clientes importados...", string.Empty, 1, indicesDeProgressoDoBackgroundWorker);
                ReportarProgressoDeImportacao(backgroundWorkerImportacaoCliente, "Finalizando...", string.Empty, 2, indicesDeProgressoDoBackgroundWorker);
                Thread.Sleep(delaySimulandoImportacao);

                transcation.Complete();
            }
        }

        /// <summary>
        /// Sends indice both as ReportProgress's percentProgress and inside the
        /// StatusProgressoImportacao payload, so the handler receives a raw index and must use
        /// Total to show a proportion. ReportProgress throws InvalidOperationException unless
        /// WorkerReportsProgress is enabled on the worker.
        /// </summary>
        private bool ReportarProgressoDeImportacao(BackgroundWorker backgroundWorker, string mensagem, string cnpj, int indice, int total)
        {
            backgroundWorker.ReportProgress(indice, new StatusProgressoImportacao()
            {
                Indice = indice,
                Mensagem = mensagem,
                ParceiroCorrente = cnpj,
                Total = total,
            });

            // CancellationPending becomes true only when the worker supports cancellation and
            // CancelAsync has been called.
            return backgroundWorker.CancellationPending;
        }

        /// <summary>
        /// Inserts one 0002 record per row of sheet 0002. No key field is checked, so every row in
        /// the DataTable becomes a record, and nothing is reported to a worker.
        /// </summary>
        public void ImportarRegistros0002Excel(string diretorioImportacao, DIMPEscrituracao dimpEscrituracao)
        {
            using (var transcation = TransManager.GetTrans("default"))
            {
                var importadorDeExcel = new ImportadorDeExcel();
                var listaDataTable = importadorDeExcel.LeituraDeArquivoExcel(diretorioImportacao);

                var dataTableExcel = listaDataTable.FirstOrDefault(c => c.TableName == "0002");

                if (dataTableExcel == null)
                    return;

                foreach (DataRow row in dataTableExcel.Rows)
                {
                    var registro0002 = DBGaldeZa.CreateObject<DIMPRegistro0002>();

                    registro0002.CNPJResponsavel = row.ObterValorStringSemEspacoLateral(DIMPRegistro0002.FieldsDescription.CNPJResponsavel).NoSimbols();
                    // LiquidPertence and CNPJDetemInform are read as integers through
                    // ObterStringParaInt.
                    registro0002.LiquidPertence = row.ObterStringParaInt(DIMPRegistro0002.FieldsDescription.LiquidPertence);
                    registro0002.CNPJDetemInform = row.ObterStringParaInt(DIMPRegistro0002.FieldsDescription.CNPJDetemInform);

                    registro0002.DIMPEscrituracaoId = dimpEscrituracao.Id;

                    // Each record is written as soon as its row is read; the transaction is
                    // completed only after the last row.
                    registro0002.Add();
                }

                transcation.Complete();
            }
        }

        /// <summary>
        /// Inserts one 0300 record for each row of sheet 0300 whose partner-institution code is not
        /// empty.
        /// </summary>
        public void ImportarRegistros0300Excel(string diretorioImportacao, DIMPEscrituracao dimpEscrituracao)
        {
            using (var transcation = TransManager.GetTrans("default"))
            {
                var importadorDeExcel = new ImportadorDeExcel();
                var listaDataTable = importadorDeExcel.LeituraDeArquivoExcel(diretorioImportacao);

                var dataTableExcel = listaDataTable.FirstOrDefault(c => c.TableName == "0300");

                if (dataTableExcel == null)
                    return;

                foreach (DataRow row in dataTableExcel.Rows)
                {
                    var registro0300 = DBGaldeZa.CreateObject<DIMPRegistro0300>();

                    // The partner-institution code decides whether the row is used; rows without
                    // it are skipped.
                    registro0300.CodigoInstituicaoParceira = row.ObterValorStringSemEspacoLateral(DIMPRegistro0300.FieldsDescription.CodigoInstituicaoParceira);

                    if (!string.IsNullOrEmpty(registro0300.CodigoInstituicaoParceira))
                    {
                        registro0300.NomeEmpresarial = row.ObterValorStringSemEspacoLateral(DIMPRegistro0300.FieldsDescription.NomeEmpresarial);
                        registro0300.CNPJ = row.ObterValorStringSemEspacoLateral(DIMPRegistro0300.FieldsDescription.CNPJ).NoSimbols();
                        registro0300.Endereco = row.ObterValorStringSemEspacoLateral(DIMPRegistro0300.FieldsDescription.Endereco);
                        registro0300.CEP = row.ObterValorStringSemEspacoLateral(DIMPRegistro0300.FieldsDescription.CEP).NoSimbols();
                        registro0300.CodigoMunicipio = row.ObterValorStringSemEspacoLateral(DIMPRegistro0300.FieldsDescription.CodigoMunicipio);
                        registro0300.UF = row.ObterValorStringSemEspacoLateral(DIMPRegistro0300.FieldsDescription.UF);
                        registro0300.NomeResponsavel = row.ObterValorStringSemEspacoLateral(DIMPRegistro0300.FieldsDescription.NomeResponsavel);
                        registro0300.Fone = row.ObterValorStringSemEspacoLateral(DIMPRegistro0300.FieldsDescription.Fone);
                        registro0300.Email = row.ObterValorStringSemEspacoLateral(DIMPRegistro0300.FieldsDescription.Email);

                        // Links the record to the header passed in, which must already have its
                        // stored Id.
                        registro0300.DIMPEscrituracaoId = dimpEscrituracao.Id;

                        registro0300.Add();
                    }
                }
                transcation.Complete();
            }
        }

        /// <summary>
        /// Inserts one 0600 record for each row of sheet 0600 whose CNPJ is not empty after
        /// NoSimbols.
        /// </summary>
        public void ImportarRegistros0600Excel(string diretorioImportacao, DIMPEscrituracao dimpEscrituracao)
        {
            using (var transcation = TransManager.GetTrans("default"))
            {
                var importadorDeExcel = new ImportadorDeExcel();
                var listaDataTable = importadorDeExcel.LeituraDeArquivoExcel(diretorioImportacao);

                var dataTableExcel = listaDataTable.FirstOrDefault(c => c.TableName == "0600");

                if (dataTableExcel == null)
                    return;

                foreach (DataRow row in dataTableExcel.Rows)
                {
                    var registro0600 = DBGaldeZa.CreateObject<DIMPRegistro0600>();

                    registro0600.CNPJ = row.ObterValorStringSemEspacoLateral(DIMPRegistro0600.FieldsDescription.CNPJ).NoSimbols();

                    // The CNPJ decides whether the row is used. Because the check runs after
                    // NoSimbols, a cell holding only symbols is also skipped.
                    if (!string.IsNullOrEmpty(registro0600.CNPJ))
                    {
                        registro0600.DIMPEscrituracaoId = dimpEscrituracao.Id;

                        registro0600.TipoAutorizacao = row.ObterStringParaInt(DIMPRegistro0600.FieldsDescription.TipoAutorizacao);
                        registro0600.ExisteTransacoes = row.ObterStringParaInt(DIMPRegistro0600.FieldsDescription.ExisteTransacoes);
                        registro0600.NomeFantasia = row.ObterValorStringSemEspacoLateral(DIMPRegistro0600.FieldsDescription.NomeFantasia);
                        registro0600.Endereco = row.ObterValorStringSemEspacoLateral(DIMPRegistro0600.FieldsDescription.Endereco);
                        registro0600.CEP = row.ObterValorStringSemEspacoLateral(DIMPRegistro0600.FieldsDescription.CEP).NoSimbols();
                        registro0600.CodigoMunicipio = row.ObterValorStringSemEspacoLateral(DIMPRegistro0600.FieldsDescription.CodigoMunicipio);
                        registro0600.UF = row.ObterValorStringSemEspacoLateral(DIMPRegistro0600.FieldsDescription.UF);
                        registro0600.NomeResponsavel = row.ObterValorStringSemEspacoLateral(DIMPRegistro0600.FieldsDescription.NomeResponsavel);
                        registro0600.Fone = row.ObterValorStringSemEspacoLateral(DIMPRegistro0600.FieldsDescription.Fone);
                        registro0600.Email = row.ObterValorStringSemEspacoLateral(DIMPRegistro0600.FieldsDescription.Email);

                        // Empty or unparsable authorization dates are stored as DateTime.MinValue,
                        // since TryParse leaves its out value at default on failure.
                        DateTime.TryParse(row.Field<string>(DIMPRegistro0600.FieldsDescription.DataInicialAutorizacao), out var dataInicialAutorizacao);
                        registro0600.DataInicialAutorizacao = dataInicialAutorizacao;

                        DateTime.TryParse(row.Field<string>(DIMPRegistro0600.FieldsDescription.DataFinalAutorizacao), out var dataFinalAutorizacao);
                        registro0600.DataFinalAutorizacao = dataFinalAutorizacao;

                        registro0600.Add();
                    }
                }

                transcation.Complete();
            }
        }

        /// <summary>
        /// Reads sheets 0200 and 0201 and inserts one 0200 record per row with a capture code,
        /// followed by the 0201 rows whose parent-id cell matches that row's Id column.
        /// </summary>
        public void ImportarRegistros0200_0201Excel(string diretorioImportacao, DIMPEscrituracao dimpEscrituracao)
        {
            using (var transcation = TransManager.GetTrans("default"))
            {
                var importadorDeExcel = new ImportadorDeExcel();
                var listaDataTable = importadorDeExcel.LeituraDeArquivoExcel(diretorioImportacao);

                var dataTable0200Excel = listaDataTable.FirstOrDefault(c => c.TableName == "0200");
                var dataTable0201Excel = listaDataTable.FirstOrDefault(c => c.TableName == "0201");

                if (dataTable0200Excel == null)
                    return;

                foreach (DataRow row0200Excel in dataTable0200Excel.Rows)
                {
                    var registro0200 = DBGaldeZa.CreateObject<DIMPRegistro0200>();

                    registro0200.CodigoCaptura = row0200Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0200.FieldsDescription.CodigoCaptura);

                    // The capture code decides whether the row is used; rows without it produce
                    // neither a 0200 record nor any 0201 children.
                    if (!string.IsNullOrEmpty(registro0200.CodigoCaptura))
                    {
                        registro0200.NumeroLogicoCaptura = row0200Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0200.FieldsDescription.NumeroLogicoCaptura);
                        registro0200.TipoTecnologia = row0200Excel.ObterStringParaInt(DIMPRegistro0200.FieldsDescription.TipoTecnologia);
                        registro0200.Terminal = row0200Excel.ObterStringParaInt(DIMPRegistro0200.FieldsDescription.Terminal);
                        registro0200.Marca = row0200Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0200.FieldsDescription.Marca);
                        registro0200.SmartPOS = row0200Excel.ObterStringParaInt(DIMPRegistro0200.FieldsDescription.SmartPOS);

                        var registro0200Id = row0200Excel.ObterStringParaInt(DIMPRegistro0100.FieldsDescription.Id);
                        registro0200.DIMPEscrituracaoId = dimpEscrituracao.Id;

                        // A missing 0201 sheet yields an empty sequence. Matching is by string
                        // equality with the ToString of the parsed parent Id, as in the 0100
                        // import.
                        var registros0201 = (dataTable0201Excel?.AsEnumerable() ?? Enumerable.Empty<DataRow>()).Where(row => row.Field<string>(DIMPRegistro0201.FieldsDescription.DIMPRegistro0200Id) == registro0200Id.ToString());
                        // This guard keeps CopyToDataTable from receiving an empty sequence, on
                        // which it throws.
                        if (registros0201.Any())
                        {
                            foreach (DataRow row0201Excel in registros0201.CopyToDataTable().Rows)
                            {
                                var registro0201 = DBGaldeZa.CreateObject<DIMPRegistro0201>();
                                registro0201.CodigoCliente = row0201Excel.ObterValorStringSemEspacoLateral(DIMPRegistro0201.FieldsDescription.CodigoCliente);

                                // Only the client code is read from a 0201 row, and rows without
                                // it are dropped.
                                if (!string.IsNullOrEmpty(registro0201.CodigoCliente))
                                {
                                    registro0200.DIMPRegistros0201.Add(registro0201);
                                }
                            }
                        }
                        // The parent is written before its children so each 0201 can copy
                        // registro0200.Id into DIMPRegistro0200Id before its own Add.
                        registro0200.Add();
                        registro0200.DIMPRegistros0201.ForEach(r0201 => { r0201.DIMPRegistro0200Id = registro0200.Id; r0201.Add(); });
                    }
                }

                transcation.Complete();
            }
        }

        /// <summary>
        /// Reads sheets 1200 and 1220 and inserts one 1200 record for every row of sheet 1200, each
        /// followed by the 1220 rows whose parent-id cell matches its Id column. No key field is
        /// checked on the 1200 row itself.
        /// </summary>
        public void ImportarRegistros1200_1220Excel(string diretorioImportacao, DIMPEscrituracao dimpEscrituracao)
        {
            // Accepted values for four coded fields. Each array is passed to ValidarValores
            // together with that field's description.
            var valoresValidosTipoCancelamento = new int[] { 0, 1, 2 };
            var valoresValidosNaturezaOperacao = new int[] { 1, 2, 3, 4, 5, 6, 7 };
            var valoresValidosNaturezaJuridicaOrigem = new int[] { -1, 0, 1 };
            var valoresValidosIndicadorTipoPix = new int[] { -1, 0, 1 };

            using (var transcation = TransManager.GetTrans("default"))
            {
                var importadorDeExcel = new ImportadorDeExcel();
                var listaDataTable = importadorDeExcel.LeituraDeArquivoExcel(diretorioImportacao);

                var dataTable1200Excel = listaDataTable.FirstOrDefault(c => c.TableName == "1200");
                var dataTable1220Excel = listaDataTable.FirstOrDefault(c => c.TableName == "1220");

                if (dataTable1200Excel == null)
                    return;

                foreach (DataRow row1200Excel in dataTable1200Excel.Rows)
                {
                    var registro1200 = DBGaldeZa.CreateObject<DIMPRegistro1200>();

                    registro1200.CodigoInstituicaoParceira = row1200Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1200.FieldsDescription.CodigoInstituicaoParceira);

                    registro1200.CodigoCliente = row1200Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1200.FieldsDescription.CodigoCliente);
                    registro1200.CodigoMeioCaptura = row1200Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1200.FieldsDescription.CodigoMeioCaptura);
                    registro1200.NSU = row1200Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1200.FieldsDescription.NSU);
                    registro1200.CodigoAutorizacao = row1200Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1200.FieldsDescription.CodigoAutorizacao);
                    registro1200.IdTransacao = row1200Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1200.FieldsDescription.IdTransacao);

                    // Both dates fall back to DateTime.MinValue when the cell is empty or not a
                    // date, so a missing cancellation date does not stop the row.
                    DateTime.TryParse(row1200Excel.Field<string>(DIMPRegistro1200.FieldsDescription.DataOperacao), out var dataOperacao);
                    registro1200.DataOperacao = dataOperacao;
                    DateTime.TryParse(row1200Excel.Field<string>(DIMPRegistro1200.FieldsDescription.DataCancelamento), out var dataCancelamento);
                    registro1200.DataCancelamento = dataCancelamento;

                    // The parsed integer goes straight into ValidarValores with its list of
                    // accepted values. For example, TipoCancelamento is checked against 0, 1 and
                    // 2, and NaturezaOperacao against 1 through 7.
                    registro1200.TipoCancelamento = row1200Excel.ObterStringParaInt(DIMPRegistro1200.FieldsDescription.TipoCancelamento).ValidarValores(valoresValidosTipoCancelamento, DIMPRegistro1200.FieldsDescription.TipoCancelamento);
                    registro1200.ValorOriginal = row1200Excel.ObterValorDecimal(DIMPRegistro1200.FieldsDescription.ValorOriginal);
                    registro1200.ValorCancelado = row1200Excel.ObterValorDecimal(DIMPRegistro1200.FieldsDescription.ValorCancelado);
                    registro1200.NaturezaOperacao = row1200Excel.ObterStringParaInt(DIMPRegistro1200.FieldsDescription.NaturezaOperacao).ValidarValores(valoresValidosNaturezaOperacao, DIMPRegistro1200.FieldsDescription.NaturezaOperacao);
                    registro1200.NaturezaJuridicaOrigem = row1200Excel.ObterStringParaInt(DIMPRegistro1200.FieldsDescription.NaturezaJuridicaOrigem).ValidarValores(valoresValidosNaturezaJuridicaOrigem, DIMPRegistro1200.FieldsDescription.NaturezaJuridicaOrigem);
                    registro1200.IndicadorTipoPix = row1200Excel.ObterStringParaInt(DIMPRegistro1200.FieldsDescription.IndicadorTipoPix).ValidarValores(valoresValidosIndicadorTipoPix, DIMPRegistro1200.FieldsDescription.IndicadorTipoPix);

                    registro1200.DIMPEscrituracaoId = dimpEscrituracao.Id;

                    // Spreadsheet-local key used only to select this row's 1220 children; it is
                    // not stored.
                    var registro1200Id = row1200Excel.ObterStringParaInt(DIMPRegistro1200.FieldsDescription.Id);

                    // Same string match as the other child lookups, so the 1220 parent-id cell
                    // must hold exactly the ToString of the parsed Id.
                    var registros1220 = (dataTable1220Excel?.AsEnumerable() ?? Enumerable.Empty<DataRow>()).Where(row => row.Field<string>(DIMPRegistro1220.FieldsDescription.DIMPRegistro1200Id) == registro1200Id.ToString());
                    // This guard keeps CopyToDataTable from receiving an empty sequence, on which
                    // it throws.
                    if (registros1220.Any())
                    {
                        foreach (DataRow row1220Excel in registros1220.CopyToDataTable().Rows)
                        {
                            var registro1220 = DBGaldeZa.CreateObject<DIMPRegistro1220>();
                            registro1220.UFDestinatario = row1220Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1220.FieldsDescription.UFDestinatario);

                            // The destination UF decides whether a child is kept; 1220 rows
                            // without it are dropped.
                            if (!string.IsNullOrEmpty(registro1220.UFDestinatario))
                            {
                                registro1220.ChaveNF = row1220Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1220.FieldsDescription.ChaveNF);
                                registro1220.CNPJDestinatario = row1220Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1220.FieldsDescription.CNPJDestinatario).NoSimbols();
                                registro1220.CPFDestinatario = row1220Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1220.FieldsDescription.CPFDestinatario).NoSimbols();
                                registro1220.IdDestinatario = row1220Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1220.FieldsDescription.IdDestinatario);
                                registro1220.IdPedido = row1220Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1220.FieldsDescription.IdPedido);

                                registro1200.DIMPRegistros1220.Add(registro1220);
                            }
                        }
                    }
                    // The parent is written before its children so each 1220 can copy
                    // registro1200.Id into DIMPRegistro1200Id before its own Add.
                    registro1200.Add();
                    registro1200.DIMPRegistros1220.ForEach(r1220 => { r1220.DIMPRegistro1200Id = registro1200.Id; r1220.Add(); });
                }

                transcation.Complete();
            }
        }

        /// <summary>
        /// Inserts one 1500 record for every row of sheet 1500, with no key field checked. The
        /// coded integer fields are stored as parsed, without going through ValidarValores.
        /// </summary>
        public void ImportarRegistros1500Excel(string diretorioImportacao, DIMPEscrituracao dimpEscrituracao)
        {
            using (var transcation = TransManager.GetTrans("default"))
            {
                var importadorDeExcel = new ImportadorDeExcel();
                var listaDataTable = importadorDeExcel.LeituraDeArquivoExcel(diretorioImportacao);

                var dataTableExcel = listaDataTable.FirstOrDefault(c => c.TableName == "1500");

                if (dataTableExcel == null)
                    return;

                foreach (DataRow row in dataTableExcel.Rows)
                {
                    var registro1500 = DBGaldeZa.CreateObject<DIMPRegistro1500>();

                    registro1500.CodigoInstituicaoParceira = row.ObterValorStringSemEspacoLateral(DIMPRegistro1500.FieldsDescription.CodigoInstituicaoParceira);

                    registro1500.DIMPEscrituracaoId = dimpEscrituracao.Id;

                    registro1500.CodigoCliente = row.ObterValorStringSemEspacoLateral(DIMPRegistro1500.FieldsDescription.CodigoCliente);
                    // Both indicators are read as booleans through ObterValorBool rather than as
                    // integers.
                    registro1500.IndicadorTransacaoPagamento = row.ObterValorBool(DIMPRegistro1500.FieldsDescription.IndicadorTransacaoPagamento);
                    registro1500.IndicadorInformacaoExteporanea = row.ObterValorBool(DIMPRegistro1500.FieldsDescription.IndicadorInformacaoExteporanea);

                    // The period is parsed like the other dates, and an unparsable cell leaves
                    // DateTime.MinValue.
                    DateTime.TryParse(row.Field<string>(DIMPRegistro1500.FieldsDescription.Periodo), out var periodo);
                    registro1500.Periodo = periodo;

                    registro1500.Valor = row.ObterValorDecimal(DIMPRegistro1500.FieldsDescription.Valor);
                    registro1500.QuantidadeOperacoes = row.ObterStringParaInt(DIMPRegistro1500.FieldsDescription.QuantidadeOperacoes);
                    registro1500.CodigoCaptura = row.ObterValorStringSemEspacoLateral(DIMPRegistro1500.FieldsDescription.CodigoCaptura);
                    registro1500.NaturezaOperacao = row.ObterStringParaInt(DIMPRegistro1500.FieldsDescription.NaturezaOperacao);
                    registro1500.NaturezaJuridicaOrigem = row.ObterStringParaInt(DIMPRegistro1500.FieldsDescription.NaturezaJuridicaOrigem);
                    registro1500.IndicadorTipoPix = row.ObterStringParaInt(DIMPRegistro1500.FieldsDescription.IndicadorTipoPix);

                    // Each record is written as soon as its row is read; Complete follows the
                    // loop.
                    registro1500.Add();
                }
                transcation.Complete();
            }
        }

        /// <summary>
        /// Inserts one 1600 record for every row of sheet 1600, with no key field checked and no
        /// ValidarValores on the coded fields.
        /// </summary>
        public void ImportarRegistros1600Excel(string diretorioImportacao, DIMPEscrituracao dimpEscrituracao)
        {
            using (var transcation = TransManager.GetTrans("default"))
            {
                var importadorDeExcel = new ImportadorDeExcel();
                var listaDataTable = importadorDeExcel.LeituraDeArquivoExcel(diretorioImportacao);

                var dataTableExcel = listaDataTable.FirstOrDefault(c => c.TableName == "1600");

                if (dataTableExcel == null)
                    return;

                foreach (DataRow row in dataTableExcel.Rows)
                {
                    var registro1600 = DBGaldeZa.CreateObject<DIMPRegistro1600>();

                    registro1600.CodigoInstituicaoParceira = row.ObterValorStringSemEspacoLateral(DIMPRegistro1600.FieldsDescription.CodigoInstituicaoParceira);

                    registro1600.DIMPEscrituracaoId = dimpEscrituracao.Id;

                    registro1600.CodigoCliente = row.ObterValorStringSemEspacoLateral(DIMPRegistro1600.FieldsDescription.CodigoCliente);
                   

                    // An empty or unparsable period is stored as DateTime.MinValue.
                    DateTime.TryParse(row.Field<string>(DIMPRegistro1600.FieldsDescription.Periodo), out var periodo);
                    registro1600.Periodo = periodo;

                    registro1600.ValorCancelado = row.ObterValorDecimal(DIMPRegistro1600.FieldsDescription.ValorCancelado);
                    // NaturezaOperacao is read with ObterValorInt, while the other integer fields
                    // in this method use ObterStringParaInt.
                    registro1600.NaturezaOperacao = row.ObterValorInt(DIMPRegistro1600.FieldsDescription.NaturezaOperacao);
                    registro1600.CodigoCaptura = row.ObterValorStringSemEspacoLateral(DIMPRegistro1600.FieldsDescription.CodigoCaptura);
                    registro1600.QuantidadeOperacoes = row.ObterStringParaInt(DIMPRegistro1600.FieldsDescription.QuantidadeOperacoes);
                    registro1600.NaturezaJuridicaOrigem = row.ObterStringParaInt(DIMPRegistro1600.FieldsDescription.NaturezaJuridicaOrigem);
                    registro1600.IndicadorTipoPix = row.ObterStringParaInt(DIMPRegistro1600.FieldsDescription.IndicadorTipoPix);


                    registro1600.Add();
                }
                transcation.Complete();
            }
        }

        /// <summary>
        /// Builds a four-level tree per row of sheet 1100. Each 1100 collects its 1110 rows, each
        /// 1110 its 1115 rows and each 1115 its 1120 rows, all matched by parent-id cells. The
        /// whole tree is kept in memory until the 1100 is written.
        /// </summary>
        public void ImportarRegistros1100_1110_1115_1120_Excel(string diretorioImportacao, DIMPEscrituracao dimpEscrituracao)
        {
            using (var transcation = TransManager.GetTrans("default"))
            {
                var importadorDeExcel = new ImportadorDeExcel();
                var listaDataTable = importadorDeExcel.LeituraDeArquivoExcel(diretorioImportacao);

                // Only sheet 1100 is required. Any of the three child sheets may be absent, in
                // which case that level and everything below it stay empty.
                var dataTable1100Excel = listaDataTable.FirstOrDefault(c => c.TableName == "1100");
                var dataTable1110Excel = listaDataTable.FirstOrDefault(c => c.TableName == "1110");
                var dataTable1115Excel = listaDataTable.FirstOrDefault(c => c.TableName == "1115");
                var dataTable1120Excel = listaDataTable.FirstOrDefault(c => c.TableName == "1120");

                if (dataTable1100Excel == null)
                    return;

                // Every 1100 row is inserted; the key-field checks apply only to the three child
                // levels.
                foreach (DataRow row1100Excel in dataTable1100Excel.Rows)
                {
                    var registro1100 = DBGaldeZa.CreateObject<DIMPRegistro1100>();

                    registro1100.CodigoInstituicaoParceira = row1100Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1100.FieldsDescription.CodigoInstituicaoParceira);

                    registro1100.CodigoCliente = row1100Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1100.FieldsDescription.CodigoCliente);
                    registro1100.IndicadorTrasacaoExterior = row1100Excel.ObterValorBool(DIMPRegistro1100.FieldsDescription.IndicadorTrasacaoExterior);
                    registro1100.IndicadorInformacaoExtemporanea = row1100Excel.ObterValorBool(DIMPRegistro1100.FieldsDescription.IndicadorInformacaoExtemporanea);

                    // Both dates fall back to DateTime.MinValue when the cell is empty or not a
                    // date.
                    DateTime.TryParse(row1100Excel.Field<string>(DIMPRegistro1100.FieldsDescription.DataInicial), out var dataInicial);
                    registro1100.DataInicial = dataInicial;

                    DateTime.TryParse(row1100Excel.Field<string>(DIMPRegistro1100.FieldsDescription.DataFinal), out var dataFinal);
                    registro1100.DataFinal = dataFinal;

                    registro1100.Valor = row1100Excel.ObterValorDecimal(DIMPRegistro1100.FieldsDescription.Valor);
                    registro1100.Quantidade = row1100Excel.ObterStringParaInt(DIMPRegistro1100.FieldsDescription.Quantidade);

                    registro1100.DIMPEscrituracaoId = dimpEscrituracao.Id;

                    // Spreadsheet-local key used only to select this row's 1110 children.
                    var registro1100Id = row1100Excel.ObterStringParaInt(DIMPRegistro1100.FieldsDescription.Id);

                    var registros1110 = (dataTable1110Excel?.AsEnumerable() ?? Enumerable.Empty<DataRow>()).Where(row => row.Field<string>(DIMPRegistro1110.FieldsDescription.DIMPRegistro1100Id) == registro1100Id.ToString());
                    // This guard keeps CopyToDataTable from receiving an empty sequence, on which
                    // it throws. The same guard appears at each nested level.
                    if (registros1110.Any())
                    {
                        foreach (DataRow row1110Excel in registros1110.CopyToDataTable().Rows)
                        {
                            var registro1110 = DBGaldeZa.CreateObject<DIMPRegistro1110>();
                            registro1110.CodigoCaptura = row1110Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1110.FieldsDescription.CodigoCaptura);

                            // The capture code decides whether a 1110 row is used. A skipped 1110
                            // also discards every 1115 and 1120 row that points to it.
                            if (!string.IsNullOrEmpty(registro1110.CodigoCaptura))
                            {
                                // The explicit fallback new DateTime() is the same value,
                                // DateTime.MinValue, that TryParse would leave on failure.
                                registro1110.DataOperacao = DateTime.TryParse(row1110Excel.Field<string>(DIMPRegistro1110.FieldsDescription.DataOperacao), out var dataOperacao) ? dataOperacao : new DateTime();
                                registro1110.Valor = row1110Excel.ObterValorDecimal(DIMPRegistro1110.FieldsDescription.Valor);
                                registro1110.Quantidade = row1110Excel.ObterStringParaInt(DIMPRegistro1110.FieldsDescription.Quantidade);
                                registro1110.CNPJAdquirente = row1110Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1110.FieldsDescription.CNPJAdquirente).NoSimbols();

                                // Key used only to select this 1110's 1115 rows. It is compared as
                                // a string, just like the 1100 key.
                                var registro1110Id = row1110Excel.ObterStringParaInt(DIMPRegistro1110.FieldsDescription.Id);

                                var registros1115 = (dataTable1115Excel?.AsEnumerable() ?? Enumerable.Empty<DataRow>()).Where(row => row.Field<string>(DIMPRegistro1115.FieldsDescription.DIMPRegistro1110Id) == registro1110Id.ToString());
                                if (registros1115.Any())
                                {
                                    foreach (DataRow row1115Excel in registros1115.CopyToDataTable().Rows)
                                    {
                                        var registro1115 = DBGaldeZa.CreateObject<DIMPRegistro1115>();
                                        registro1115.NSU = row1115Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1115.FieldsDescription.NSU);

                                        // The NSU decides whether a 1115 row is used; rows without
                                        // it, and their 1120 children, are dropped.
                                        if (!string.IsNullOrEmpty(registro1115.NSU))
                                        {
                                            registro1115.CodigoAutorizacao = row1115Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1115.FieldsDescription.CodigoAutorizacao);
                                            registro1115.IdTransacao = row1115Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1115.FieldsDescription.IdTransacao);
                                            registro1115.IndicadorOperacaoSplitada = row1115Excel.ObterValorBool(DIMPRegistro1115.FieldsDescription.IndicadorOperacaoSplitada);
                                            // The card brand is read with ObterValorString rather
                                            // than the SemEspacoLateral variant used by the
                                            // neighbouring fields.
                                            registro1115.BandeiraDoCartao = row1115Excel.ObterValorString(DIMPRegistro1115.FieldsDescription.Bandeira);
                                            var hora = row1115Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1115.FieldsDescription.Hora);
                                            // The time must be exactly eight characters long.
                                            // "10:35:32" passes, but "9:05:00" has seven and
                                            // throws, and that exception leaves the using block
                                            // without Complete, which ends the entire import.
                                            registro1115.Hora = hora.Length == 8 ?
                                                            hora : throw new Exception("[REGISTRO 1115] Hora informada não é válida. Tente deixar o campo com o tipo Texto ou somenteinforme uma hora válida (Ex: 10:35:32)");
                                            registro1115.Valor = row1115Excel.ObterValorDecimal(DIMPRegistro1115.FieldsDescription.Valor);
                                            registro1115.NaturezaOperacao = row1115Excel.ObterStringParaInt(DIMPRegistro1115.FieldsDescription.NaturezaOperacao);
                                            registro1115.GEO = row1115Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1115.FieldsDescription.GEO);
                                            registro1115.IndicadorJuridicaOperacao = row1115Excel.ObterStringParaInt(DIMPRegistro1115.FieldsDescription.IndicadorJuridicaOperacao);
                                            registro1115.IndicadorTipoPIX = row1115Excel.ObterStringParaInt(DIMPRegistro1115.FieldsDescription.IndicadorTipoPIX);

                                            // Key used only to select this 1115's 1120 rows.
                                            var registro1115Id = row1115Excel.ObterStringParaInt(DIMPRegistro1115.FieldsDescription.Id);

                                            var registros1120 = (dataTable1120Excel?.AsEnumerable() ?? Enumerable.Empty<DataRow>()).Where(row => row.Field<string>(DIMPRegistro1120.FieldsDescription.DIMPRegistro1115Id) == registro1115Id.ToString());
                                            if (registros1120.Any())
                                            {
                                                foreach (DataRow row1120Excel in registros1120.CopyToDataTable().Rows)
                                                {
                                                    var registro1120 = DBGaldeZa.CreateObject<DIMPRegistro1120>();
                                                    registro1120.UFDest = row1120Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1120.FieldsDescription.UFDest);

                                                    // The destination UF decides whether a 1120 row is
                                                    // kept.
                                                    if (!string.IsNullOrEmpty(registro1120.UFDest))
                                                    {
                                                        registro1120.ChaveNF = row1120Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1120.FieldsDescription.ChaveNF);
                                                        registro1120.CNPJDest = row1120Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1120.FieldsDescription.CNPJDest).NoSimbols();
                                                        registro1120.CPFDest = row1120Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1120.FieldsDescription.CPFDest).NoSimbols();
                                                        registro1120.IdDest = row1120Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1120.FieldsDescription.IdDest);
                                                        registro1120.ChaveNFSE = row1120Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1120.FieldsDescription.ChaveNFSE);
                                                        registro1120.ChaveDCE = row1120Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1120.FieldsDescription.ChaveDCE);
                                                        registro1120.UFOrigem = row1120Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1120.FieldsDescription.UFOrigem);
                                                        registro1120.CNPJOrigem =row1120Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1120.FieldsDescription.CNPJOrigem).NoSimbols();
                                                        registro1120.IdPedido = row1120Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1120.FieldsDescription.IdPedido);
                                                        registro1120.CPFOrigem = row1120Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1120.FieldsDescription.CPFOrigem);
                                                        registro1120.IdSeller = row1120Excel.ObterValorStringSemEspacoLateral(DIMPRegistro1120.FieldsDescription.IdSeller);
                                                        // Children are only added to in-memory lists at this
                                                        // stage. Nothing below the 1100 reaches the database
                                                        // until after registro1100.Add.
                                                        registro1115.DIMPRegistros1120.Add(registro1120);
                                                    }
                                                }
                                            }
                                            // The 1115 joins its 1110 only after its own 1120 list
                                            // has been filled.
                                            registro1110.DIMPRegistros1115.Add(registro1115);
                                        }
                                    }
                                }                                
                                // The 1110 joins the 1100 only after its whole 1115 subtree has
                                // been built.
                                registro1100.DIMPRegistros1110.Add(registro1110);
                            }
                        }
                    }
                    registro1100.Add();
                    // O Add grava só a linha: os 1110, os 1115 e os 1120 lidos das folhas vão depois, cada um com o id do seu pai.
                    registro1100.DIMPRegistros1110.ForEach(r1110 => { r1110.DIMPRegistro1100Id = registro1100.Id; r1110.Add();
                        // Writing is depth-first. For one 1100 with two 1110 records, each holding
                        // one 1115, the Add order is 1100, first 1110, its 1115, second 1110, its
                        // 1115.
                        r1110.DIMPRegistros1115.ForEach(r1115 => { r1115.DIMPRegistro1110Id = r1110.Id; r1115.Add();
                            r1115.DIMPRegistros1120.ForEach(r1120 => { r1120.DIMPRegistro1115Id = r1115.Id; r1120.Add(); }); }); });
                }

                // Reached only when every row has been processed without an exception.
                transcation.Complete();
            }
        }
    }
}
