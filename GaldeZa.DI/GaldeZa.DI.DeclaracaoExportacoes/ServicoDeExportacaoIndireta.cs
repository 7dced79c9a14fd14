/*
 * Keeps a table of purchase-note line balances (ExportacaoIndireta) and hands those balances out
 * as access keys to the items of an export declaration. CarregarDocumentos first sets to zero the
 * balance of registered records whose term code has zero days or whose note is cancelled. It then
 * queries qualifying purchase lines that are not yet registered and saves each as a new record
 * whose Saldo equals its quantity. DistribuirChaveDeExportacao takes records that still have
 * balance and are within their term, and allocates them to declaration items until each item's
 * quantity is covered; ValidarQuantidade then checks physical stock for any shortfall. The
 * remaining public methods reconcile later changes to the notes, such as removing expired records,
 * adjusting balances to open quantities, and returning quantity from cancelled or returned
 * outgoing notes; all shared state lives in the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DevExpress.Utils.Extensions;
using Obberel.DI;
using Obberel.DI.B1.Documents;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using TaxOne.Tipos;
using ITable = Obberel.DI.ITable;
using Document = Obberel.DI.B1.Documents.Document;
using System.Data.SqlTypes;

namespace GaldeZa.DI.DeclaracaoExportacoes
{
    /// <summary>
    /// The class has no instance fields besides constants, so one instance can serve any number of
    /// calls; every read and write goes through DBTaxOne or Connection.Instance.
    /// </summary>
    public class ServicoDeExportacaoIndireta
    {
        #region constants

        /// <summary>
        /// Compared with the CANCELED column of note headers, and also used as the fallback when
        /// that column comes back null, so a missing value counts as not cancelled.
        /// </summary>
        private const string CANCELAMENTO_NAO_REALIZADO = "N";
        /// <summary>
        /// ObjterDocParaValidar and CarregarSaldoDocumentosCanceladosEDevolvidos treat a header
        /// whose CANCELED equals this value as cancelled.
        /// </summary>
        private const string CANCELAMENTO_REALIZADO = "Y";
        private const string DEVOLUCAO_PARCIAL = "PARCIAL";

        #endregion

        #region Public Methods

        /// <summary>
        /// For each item whose non-deleted key quantities do not add up to qExport, records with
        /// the same ItemCode are tried in ascending DocEntry order, and each one appends a key row.
        /// Every allocation is subtracted from the in-memory Saldo of the shared documentos list,
        /// so a later item with the same code sees the reduced balance. The method ends with
        /// ValidarQuantidade, which may throw and strip the unsaved keys.
        /// </summary>
        public void DistribuirChaveDeExportacao(List<DeclaracaoExportacaoItens> itens, Entidade entidade)
        {
            // Candidates are records of this company with Saldo above zero for the items' codes,
            // ordered by DocDate, with any whose term has already expired filtered out.
            var documentos = RemoverPrazosVencidos(ObterDocumentosServ(itens, entidade), entidade);

            foreach (var item in itens)
            {
                // This is a deferred query over ItensDeChaves. Rows appended to that list later in
                // the loop are therefore seen by every later Sum and Where over chaves.
                var chaves = item.ItensDeChaves.Where(c => c.StateRecord != eState.Delete);
                var totalDistribuidoEm = chaves.Sum(c => c.Quantidade);
                var qtdeItemEm = item.qExport;


                //valida quando a soma e diferente da qtd do item !=
                if (totalDistribuidoEm != qtdeItemEm)
                {
                    // The query's DocDate order is replaced here by DocEntry order for the
                    // allocation.
                    var itensPrincipais = documentos.Where(c => c.ItemCode == item.ItemCode)
                        .OrderBy(d => d.DocEntry)
                        .ToList();


                    foreach (var docItem in itensPrincipais)
                    {
                        // The sum is recomputed on each pass so the check below stops as soon as
                        // keys added in earlier passes cover the item.
                        totalDistribuidoEm = chaves.Sum(c => c.Quantidade);
                        qtdeItemEm = item.qExport;

                        if (totalDistribuidoEm == qtdeItemEm)
                        {
                            break;
                        }

                        // A record whose access key is already among the item's keys is skipped,
                        // so the same note key is not added twice to one item.
                        var existeChave = chaves.Where(c => c.ChaveNfe == docItem.Chave).Any();

                        if (!existeChave)
                        {
                            // This is the partial case: a record whose balance is below qExport
                            // contributes min(Saldo, remaining). For example, with qExport 10,
                            // nothing allocated and Saldo 4, a key of 4 is added and Saldo drops
                            // to 0.
                            if (docItem.Saldo > 0 && docItem.Saldo < item.qExport)
                            {
                                var itemDevenda = DBTaxOne.CreateObject<DeclaracaoExportacaoItensChave>();

                                var qtdeRestante = qtdeItemEm - totalDistribuidoEm;
                                var qtd = docItem.Saldo >= qtdeRestante ? qtdeRestante : docItem.Saldo;
                                itemDevenda.ItemId = item.Id;
                                itemDevenda.Quantidade = qtd;
                                itemDevenda.ChaveNfe = docItem.Chave;

                                itemDevenda.DocEntry = docItem.DocEntry;
                                itemDevenda.DocNum = docItem.DocNum;
                                itemDevenda.ObjType = docItem.ObjType;
                                itemDevenda.DocId = docItem.Id;
                                itemDevenda.Serial = docItem.Serial;

                                item.ItensDeChaves.Add(itemDevenda);
                                docItem.Saldo -= qtd;
                            }

                            // After a partial allocation the Saldo is always below qExport, so the
                            // loop moves on to the next record. Only records holding at least
                            // qExport reach the full case below.
                            if (docItem.Saldo < item.qExport) continue;

                            var item2Devenda = DBTaxOne.CreateObject<DeclaracaoExportacaoItensChave>();

                            // totalDistribuidoEm was not changed on this path, so this is qExport
                            // minus what earlier passes allocated. For example, with qExport 10, 4
                            // already allocated and Saldo 12, a key of 6 is added and Saldo
                            // becomes 6.
                            var qtdeRestante2 = qtdeItemEm - totalDistribuidoEm;
                            var qtd2 = docItem.Saldo >= qtdeRestante2 ? qtdeRestante2 : docItem.Saldo;
                            item2Devenda.ItemId = item.Id;
                            item2Devenda.Quantidade = qtd2;
                            item2Devenda.ChaveNfe = docItem.Chave;

                            item2Devenda.DocEntry = docItem.DocEntry;
                            item2Devenda.DocNum = docItem.DocNum;
                            item2Devenda.ObjType = docItem.ObjType;
                            item2Devenda.DocId = docItem.Id;
                            item2Devenda.Serial = docItem.Serial;


                            item.ItensDeChaves.Add(item2Devenda);
                            docItem.Saldo -= qtd2;
                            // The full case covers what remains of the item, so no further records
                            // are tried for it.
                            break;
                        }
                    }
                }
            }
            // The check runs only after every item has been processed, and it sees all keys added
            // above.
            ValidarQuantidade(itens, entidade);
        }

        /// <summary>
        /// Obtém o estoque físico do item (OITW), opcionalmente filtrado pelo depósito. Soma OnHand.
        /// </summary>
        private decimal ObterEstoqueFisico(string companyDb, string itemCode, string whsCode = null)
        {
            // Blank input yields zero, which ValidarQuantidade reads as having no stock at all.
            if (string.IsNullOrWhiteSpace(companyDb) || string.IsNullOrWhiteSpace(itemCode))
            {
                return decimal.Zero;
            }

            // Single quotes are doubled because the code is placed inside a SQL string literal
            // rather than passed as a parameter.
            var itemCodeEscapado = itemCode.Replace("'", "''");
            var clausulaWhere = $"WHERE T0.[ItemCode] = '{itemCodeEscapado}'".ConvertSql();
            if (!string.IsNullOrWhiteSpace(whsCode))
            {
                clausulaWhere += $" AND T0.[WhsCode] = '{whsCode.Replace("'", "''")}'".ConvertSql();
            }

            // companyDb is placed as a bracketed database name. When whsCode is not given, OnHand
            // is summed over all warehouse rows of the item.
            string query = $@"
                SELECT SUM(ISNULL(T0.[OnHand], 0)) AS OnHand
                FROM [{companyDb}]..OITW T0
                {clausulaWhere}";

            try
            {
                var dt = Connection.Instance.SqlServerQuery(query);
                // SUM returns a null row when no warehouse rows match, and this check turns that
                // into zero.
                if (dt == null || dt.Rows.Count == 0 || dt.Rows[0].IsNull("OnHand"))
                {
                    return decimal.Zero;
                }
                return dt.Rows[0].Field<decimal>("OnHand");
            }
            catch
            {
                // Any query failure also returns zero, which makes ValidarQuantidade abort for an
                // item that is not fully covered.
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Quando as chaves alocadas não cobrem a quantidade requerida, valida que a quantidade requerida não exceda o estoque físico do item.
        /// Ao abortar, as chaves ainda não gravadas são removidas.
        /// </summary>
        private void ValidarQuantidade(List<DeclaracaoExportacaoItens> itens, Entidade entidade)
        {
            // A null or empty list passes without any check.
            if (itens == null || itens.Count == 0)
            {
                return;
            }

            // The cache is case-insensitive, so item codes that differ only in letter case share
            // one stock query.
            var estoquePorItem = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);

            foreach (var item in itens)
            {
                var totalAlocadoEm = item.ItensDeChaves
                    .Where(c => c.StateRecord != eState.Delete)
                    .Sum(c => c.Quantidade)
                    .To<decimal>();
                var quantidadeRequeridaEm = item.qExport.To<decimal>();

                // Chaves alocadas para este lote devem cobrir a quantidade requerida
                if (totalAlocadoEm == quantidadeRequeridaEm)
                {
                    // Items whose keys exactly cover qExport need no stock check.
                    continue;
                }

                // Estoque físico do item, consultado uma vez por item
                if (!estoquePorItem.TryGetValue(item.ItemCode, out var estoqueFisico))
                {
                    estoqueFisico = ObterEstoqueFisico(entidade.CompanyDb, item.ItemCode);
                    estoquePorItem[item.ItemCode] = estoqueFisico;
                }

                // A shortfall in keys is allowed when stock covers the full requested quantity.
                // For example, with qExport 10 and 6 allocated, stock of 12 continues while stock
                // of 8 aborts.
                if (estoqueFisico >= quantidadeRequeridaEm)
                {
                    continue;
                }

                // Estoque insuficiente: remover as chaves ainda não gravadas e abortar o processamento
                RemoverChaveReferencia(itens);
                // The numbers are formatted with six decimals in the current culture, for the
                // message only.
                string totalAlocadoTexto = totalAlocadoEm.ToString("N6", CultureInfo.CurrentCulture);
                string quantidadeRequeridaTexto = quantidadeRequeridaEm.ToString("N6", CultureInfo.CurrentCulture);
                string estoqueTexto = estoqueFisico.ToString("N6", CultureInfo.CurrentCulture);

                // RemoverChaveReferencia above ran on all items, not just this one, so keys added
                // to earlier items are dropped too. The first short item throws, and later items
                // are not checked.
                throw new Exception(
                    $"Quantidade requerida para exportação [{quantidadeRequeridaTexto}] maior que estoque físico [{estoqueTexto}] e chaves alocadas [{totalAlocadoTexto}]. Item: [{item.ItemCode}]"
                );
            }
        }

        /// <summary>
        /// Refreshes the record table for the entity: existing records are revisited first, then
        /// the new purchase lines are registered. itens only narrows the first step to its item
        /// codes.
        /// </summary>
        public void CarregarDocumentos(List<DeclaracaoExportacaoItens> itens, Entidade entidade)
        {
            // Sets to zero the balance of registered records with positive balance for these item
            // codes whose term has zero days or whose note is cancelled.
            AtualizarDocumento(itens, entidade);

            var confUtilizacoes = DBTaxOne.GetAll<UtilizacoesDaExportacaoIndireta>();
            var configGlobalList = DBTaxOne.GetAll<ParametrosDaExportacaoIndireta>();
            var configGlobal = configGlobalList.FirstOrDefault();
            // When no parameter row exists, a new default object is used, so
            // ConsiderarUnidadeDeMedida takes that object's default.
            if (configGlobal == null) configGlobal = new ParametrosDaExportacaoIndireta();

            // Notes that already have any record in this company are excluded by DocEntry in that
            // query.
            var docs = CarregarNovosDocumentos(itens, confUtilizacoes, entidade);

            if (!docs.Any())
                return;

            var newDocsExport = new List<ExportacaoIndireta>();

            foreach (var doc in docs)
            {
                // The server date is fetched again for each document.
                var DataAtual = DataBaseAdapter.GetServerDate();
                // This is whole days since the note date. A note 40 days old with a 30-day term is
                // skipped; one 30 days old is still registered.
                var dataDoDia = DataAtual.Subtract(doc.DocDate).Days;
                if (dataDoDia > doc.Dias) continue;

                // Terms of zero days are never registered.
                if (doc.Dias == 0) continue;

                var l = DBTaxOne.CreateObject<ExportacaoIndireta>();
                l.DocEntry = doc.DocEntry;
                l.DocNum = doc.DocNum;
                l.DocDate = doc.DocDate;
                l.ObjType = doc.ObjType;
                l.ItemCode = doc.ItemCode;
                // With unit of measure enabled, the quantity is converted by NumPerMsr: 5 units at
                // 12 per measure becomes 60.
                l.Quantidade = (configGlobal.ConsiderarUnidadeDeMedida)
                    ? doc.Quantidade * doc.NumPerMsr
                    : doc.Quantidade;
                l.Chave = doc.Chave;
                l.CodigoPrazo = doc.CodigoPrazo;
                l.Dias = doc.Dias;
                // A new record starts with its whole quantity as balance, in the same units as
                // Quantidade.
                l.Saldo = (configGlobal.ConsiderarUnidadeDeMedida)
                    ? doc.Quantidade * doc.NumPerMsr
                    : doc.Quantidade;
                l.CompanyDb = entidade.CompanyDb;
                l.Serial = doc.Serial;
                l.NumPerMsr = doc.NumPerMsr;
                l.UomCode = doc.UomCode;
                // Due date is DocDate plus the term days. RemoverPrazosVencidos and
                // VerificarAlteracaoDocExport compare against this rule.
                l.Vencimento = doc.DocDate.AddDays(doc.Dias); 
 
                newDocsExport.Add(l);
            }

            // All new records are saved in a single call after the loop.
            DBTaxOne.SaveLines(newDocsExport);
        }

        private void AtualizarDocumento(List<DeclaracaoExportacaoItens> itens, Entidade entidade)
        {
            // Only records with Saldo above zero for these items are looked at, so records already
            // at zero are not touched again.
            var docs = ObterDocumentosServ(itens, entidade);
            if (!docs.Any()) return;

            var todosOsDocEntrys = docs.Select(x => x.DocEntry).ToArray();
            // The DocEntries limit the validation query to the notes behind these records.
            var docParaValidar = ObterDocParaValidar(entidade, todosOsDocEntrys);
            if (!docParaValidar.Any()) return;

            // zerando saldo do documento
            foreach (var item in docParaValidar)
            {
                // Each record is reloaded by Id so the update applies to the stored row and not to
                // the query projection.
                var exportIndireta = DBTaxOne.GetByKey<ExportacaoIndireta>(item.Id);
                if (exportIndireta == null) continue;

                exportIndireta.Saldo = 0;
                exportIndireta.Update();
            }
        }


        /// <summary>
        /// Joins records (T0) with the purchase header (T1) on DocEntry and ObjType, and with the
        /// term control (T2) on its code. It returns the records whose control has zero days or
        /// whose note is cancelled.
        /// </summary>
        private List<ExportacaoIndireta> ObterDocParaValidar(Entidade entidade, int[] todosOsDocEntrys)
        {
            #region filtro

            var export = DBTaxOne.CreateObject<ExportacaoIndireta>();

            var entrada = new Obberel.DI.B1.Documents.Document(entidade.CompanyDb, eDocumentObjectType.Purchase);
            var controleDeExportacaoIndireta = DBTaxOne.CreateObject<ControleDeExportacaoIndireta>();
            var controleExportacaoIndireta = new TableQuery(controleDeExportacaoIndireta, addFields: false, "T2");

            // The term field is added to the header's columns so the join at 308 can find it by
            // the name U_TX_TpPrazoExp.
            var listaPrazoExport = new TableAdapterField
            {
                Value = "(T1.[U_TX_TpPrazoExp])".ConvertSql(),
                FieldType = eFieldType.Text,
                Name = "U_TX_TpPrazoExp",
                Description = "Prazo Lega de Exportação"
            };
            entrada.Collumns.Add(listaPrazoExport);
            #endregion

            var queryColunas = new TableQuery(export, false, "T0")
            {
                Fields = ObterColunasEx()
            };


            queryColunas.Joins.Add(new Join(
                new TableQuery(entrada, false, "T1")
                , new WhereCollection
                {
                new QueryParam(entrada.Collumns[Document.FieldsName.DocEntry])
                    {Value1Column = new QueryParam(export.Collumns[ExportacaoIndireta.FieldsName.DocEntry])},
                new QueryParam(entrada.Collumns[Document.FieldsName.ObjType])
                    {Value1Column = new QueryParam(export.Collumns[ExportacaoIndireta.FieldsName.ObjType])},

                }));

            queryColunas.Joins.Add(
                new Join(controleExportacaoIndireta,
                    new WhereCollection
                    {
                new QueryParam(controleDeExportacaoIndireta.Collumns[ControleDeExportacaoIndireta.FieldsName.Codigo])
                {Value1Column = new QueryParam(entrada.Collumns["U_TX_TpPrazoExp"])}
                    }));

            // With an empty array no DocEntry filter is added. AtualizarDocumento only calls this
            // with a non-empty one.
            if (todosOsDocEntrys.Any())
            {
                queryColunas.Where.Add(new QueryParam(
                    entrada.Collumns[Document.FieldsName.DocEntry],
                    eCondition.InList, todosOsDocEntrys));
            }
            #region coluna
            var resultado = ExecQuery(queryColunas);

            var itens = new List<ExportacaoIndireta>();

            if (resultado.Rows.Count > 0)
            {
                foreach (var row in resultado.AsEnumerable())
                {
                    var certidaoExportacaoIndireta = DBTaxOne.CreateObject<ExportacaoIndireta>();
                    certidaoExportacaoIndireta.Id = row.IsNull("Id") ? 0 : row.Field<int>("Id");
                    certidaoExportacaoIndireta.DocEntry = row.IsNull("DocEntry") ? 0 : row.Field<int>("DocEntry");
                    certidaoExportacaoIndireta.DocNum = row.IsNull("DocNum") ? 0 : row.Field<int>("DocNum");
                    certidaoExportacaoIndireta.DocDate = row.IsNull("DocDate") ? DateTime.MinValue : row.Field<DateTime>("DocDate");
                    certidaoExportacaoIndireta.ObjType = row.IsNull("ObjType") ? 0 : row.Field<string>("ObjType").To<int>();
                    certidaoExportacaoIndireta.CodigoPrazo = row.IsNull("U_TX_TpPrazoExp") ? 0 : row.Field<int>("U_TX_TpPrazoExp").To<int>();
                    certidaoExportacaoIndireta.Dias = row.IsNull("Dias") ? 0 : row.Field<int>("Dias").To<int>();
                    certidaoExportacaoIndireta.Cancelado = row.IsNull("CANCELED") ? CANCELAMENTO_NAO_REALIZADO : row.Field<string>("CANCELED").To<string>();
                    // A null QtdDias becomes 0, so a record without a matching control value
                    // counts as expired below.
                    certidaoExportacaoIndireta.QtDias = row.IsNull("QtdDias") ? 0 : row.Field<int>("QtdDias"); ;
                    itens.Add(certidaoExportacaoIndireta);
                }

                // The filter applies only when rows were returned. With no rows the empty list at
                // 349 is returned.
                var certidaoExpirada = itens.Where(c => c.QtDias == 0 || c.Cancelado == CANCELAMENTO_REALIZADO).ToList();
                return certidaoExpirada;

            }
            #endregion
            return itens;

        }
        /// <summary>
        /// Obtém os documentos de exportação indireta com saldo dos itens informados
        /// </summary>
        /// <returns></returns>
        public List<ExportacaoIndireta> ObterDocumentosServ(List<DeclaracaoExportacaoItens> itens, Entidade entidade)
        {
            // Item codes are not deduplicated here, and no term check is made;
            // DistribuirChaveDeExportacao adds that check through RemoverPrazosVencidos.
            var itensDePedido = itens.Select(x => x.ItemCode).ToArray();

            var export = DBTaxOne.CreateObject<ExportacaoIndireta>();
            var query = new TableQuery(export, false);
            query.Where.Add(new QueryParam(export.Collumns[ExportacaoIndireta.FieldsName.ItemCode], eCondition.InList, itensDePedido));
            query.Where.Add(new QueryParam(export.Collumns[ExportacaoIndireta.FieldsName.CompanyDb], entidade.CompanyDb));
            // Only records with a positive balance are returned.
            query.Where.Add(new QueryParam(export.Collumns[ExportacaoIndireta.FieldsName.Saldo], eCondition.MajorThan, 0));
            query.OrderBy.Add(new OrderBy(new QueryParam(export.Collumns[ExportacaoIndireta.FieldsName.DocDate]), eOrder.Asc));

            var docs = export.FillCollection<ExportacaoIndireta>(query).ToList();

            return docs;
        }

        /// <summary>
        /// Obtém as notas de saida de compra
        /// Prazo esta válido
        /// </summary>
        /// <returns></returns>
        public List<ExportacaoIndireta> ObterDocumentos(List<DeclaracaoExportacaoItens> itens, Entidade entidade)
        {
            // Codes are deduplicated, and an empty list returns without querying.
            string[] itensDePedido = itens.Select(x => x.ItemCode).Distinct().ToArray();

            if (!itensDePedido.Any()) return new List<ExportacaoIndireta>();

            ExportacaoIndireta export = DBTaxOne.CreateObject<ExportacaoIndireta>();
            TableQuery query = new(export, false);
            query.Where.Add(new QueryParam(export.Collumns[ExportacaoIndireta.FieldsName.ItemCode], eCondition.InList,
                itensDePedido));
            query.Where.Add(new QueryParam(export.Collumns[ExportacaoIndireta.FieldsName.CompanyDb],
                entidade.CompanyDb));
            // Unlike ObterDocumentosServ, the balance only has to differ from zero here, so
            // negative balances are kept.
            query.Where.Add(new QueryParam(export.Collumns[ExportacaoIndireta.FieldsName.Saldo], eCondition.Different, 0));
            query.OrderBy.Add(new OrderBy(new QueryParam(export.Collumns[ExportacaoIndireta.FieldsName.DocDate]), eOrder.Asc));

            List<ExportacaoIndireta> docs = export.FillCollection<ExportacaoIndireta>(query).ToList();
            return RemoverPrazosVencidos(docs, entidade);
        }

        private List<ExportacaoIndireta> RemoverPrazosVencidos(List<ExportacaoIndireta> documentos, Entidade entidade)
        {
            // An empty list is returned as it is, without querying the term days.
            if (documentos.IsEmpty()) return documentos;

            // Days come from the current term control of each note. When a note is found there,
            // they take precedence over the Dias stored on the record.
            var diasPorDocumento = ObterDiasDePrazoPorDocumento(
                entidade,
                documentos.Select(x => x.DocEntry));
            // The time of day is dropped, so a record stays valid through its whole due date.
            var dataAtual = DataBaseAdapter.GetServerDate().Date;

            return documentos
                .Where(c => PrazoDentroDoVencimento(c, diasPorDocumento, dataAtual))
                .ToList();
        }

        private bool PrazoDentroDoVencimento(
            ExportacaoIndireta export,
            Dictionary<int, int> diasPorDocumento,
            DateTime dataAtual)
        {
            // A record falls back to its stored Dias when its note is absent from the lookup, for
            // example because the lookup failed or the note has no matching code.
            var dias = diasPorDocumento.TryGetValue(export.DocEntry, out var qtdDias)
                ? qtdDias
                : export.Dias;

            // Zero or negative days always count as expired.
            if (dias <= 0) return false;

            // A note dated ten days ago with 10 days is kept, since DocDate + 10 equals today.
            // With 9 days it is removed.
            return export.DocDate.AddDays(dias).Date >= dataAtual;
        }

        private Dictionary<int, int> ObterDiasDePrazoPorDocumento(
            Entidade entidade,
            IEnumerable<int> docEntrys)
        {
            var dias = new Dictionary<int, int>();
            // Non-positive and repeated DocEntries are dropped before they are built into the IN
            // list.
            var idsPorChunk = docEntrys
                .Where(x => x > 0)
                .Distinct()
                .ToArray();

            // With no usable DocEntries an empty dictionary is returned, and every record then
            // uses its stored Dias.
            if (!idsPorChunk.Any()) return dias;

            // {0} is the company database holding the purchase headers, {1} is the entity database
            // holding the control table, and {2} is the comma-joined integer DocEntries.
            var query = @"SELECT T0.[DocEntry], T1.[QtdDias]
                        FROM [{0}]..[OPCH] T0
                        INNER JOIN [{1}]..[ControleDeExportacaoIndireta] T1
                            ON T1.[Codigo] = T0.[U_TX_TpPrazoExp]
                        WHERE T0.[DocEntry] in ({2})"
                .ConvertSql()
                .Inject(
                    entidade.CompanyDb,
                    entidade.DBName,
                    String.Join(", ", idsPorChunk));

            try
            {
                var table = Obberel.DI.Connection.Instance.SqlServerQuery(query);
                if (table == null) return dias;

                foreach (var row in table.AsEnumerable())
                {
                    var docEntry = row.IsNull("DocEntry") ? 0 : row.Field<int>("DocEntry");
                    // If a DocEntry appears in more than one row, the last row read wins.
                    dias[docEntry] = row.IsNull("QtdDias") ? 0 : row.Field<int>("QtdDias");
                }
            }
            catch
            {
                // On failure the dictionary is cleared, so every record falls back to its stored
                // Dias instead of using a partial lookup.
                dias.Clear();
            }

            return dias;
        }

        /// <summary>
        /// Carrega documentos de compra que são de exportação indireta
        /// Regras:
        /// - A utilização da linha deve estar entre as utilizações configuradas
        /// - A nota deve ter a chave de acesso (U_ChaveAcesso) e o código do prazo (U_TX_TpPrazoExp),
        ///   cujo QtdDias é obtido no controle de prazos de exportação
        /// - Documentos já registrados e notas canceladas são ignorados
        /// </summary>
        /// <returns></returns>
        public List<ExportacaoIndireta> CarregarNovosDocumentos(List<DeclaracaoExportacaoItens> itens, List<UtilizacoesDaExportacaoIndireta> confUtilizacoes, Entidade entidade)
        {
            // All records are loaded, then filtered to this company ignoring letter case. Their
            // DocEntries exclude notes that already have any record, whatever their ObjType or
            // line.
            var exportacaoIndireta = DBTaxOne.GetAll<ExportacaoIndireta>();

            var docEntrys = exportacaoIndireta
                .Where(x => string.Equals(x.CompanyDb, entidade.CompanyDb, StringComparison.OrdinalIgnoreCase))
                .Select(x => x.DocEntry).ToArray();
            // Only purchase lines whose Usage is one of these configured codes are loaded.
            var usagesConf = confUtilizacoes.Select(x => x.Codigo).ToArray();

            #region filtro

            var controleDeExportacaoIndireta = DBTaxOne.CreateObject<ControleDeExportacaoIndireta>();
            var controleExportacaoIndireta = new TableQuery(controleDeExportacaoIndireta, addFields: false, "T2");


            // The header is aliased T1 and the line T0 further down, matching the aliases used by
            // ObterColunas and by the custom field expressions.
            var export = new Obberel.DI.B1.Documents.Document(entidade.CompanyDb, eDocumentObjectType.Purchase);
            var importacao = new Obberel.DI.B1.Documents.Line(entidade.CompanyDb, eDocumentObjectType.Purchase);

            var campoChaveAcesso = new TableAdapterField
            {
                Value = "(T1.[U_ChaveAcesso])".ConvertSql(),
                FieldType = eFieldType.Text,
                Name = "U_ChaveAcesso",
                Description = "Chave de Acesso"
            };

            var listaPrazoExport = new TableAdapterField
            {
                Value = "(T1.[U_TX_TpPrazoExp])".ConvertSql(),
                FieldType = eFieldType.Text,
                Name = "U_TX_TpPrazoExp",
                Description = "Prazo Lega de Exportação"
            };
            // Both custom fields are added to the header's columns so the join and the IsNotNull
            // filters below can find them by name.
            export.Collumns.Add(listaPrazoExport);

            export.Collumns.Add(campoChaveAcesso);


            #endregion

            var queryColunas = new TableQuery(importacao, false, "T0")
            {
                Fields = ObterColunas()
            };


            queryColunas.Joins.Add(new Join(
                new TableQuery(export, false, "T1")
                , new WhereCollection
                {
                new QueryParam(export.Collumns[Document.FieldsName.DocEntry])
                {Value1Column = new QueryParam(importacao.Collumns[Line.FieldsName.DocEntry])},
                new QueryParam(export.Collumns[Document.FieldsName.ObjType])
                {Value1Column = new QueryParam(importacao.Collumns[Line.FieldsName.ObjType])},

                }));

            // The term control (T2) is matched by its Codigo against the note's term field. It
            // supplies the QtdDias read back as Dias.
            queryColunas.Joins.Add(
                new Join(controleExportacaoIndireta,
                    new WhereCollection
                    {
                new QueryParam(controleDeExportacaoIndireta.Collumns[ControleDeExportacaoIndireta.FieldsName.Codigo])
                {Value1Column = new QueryParam(export.Collumns["U_TX_TpPrazoExp"])}
                    }));



            queryColunas.Where.Add(new QueryParam(export.Collumns["U_ChaveAcesso"], eCondition.IsNotNull));
            queryColunas.Where.Add(new QueryParam(export.Collumns["U_TX_TpPrazoExp"], eCondition.IsNotNull));

            // The exclusion is added only when records exist, so the first load for a company
            // takes every qualifying line.
            if (docEntrys.Any())
                queryColunas.Where.Add(new QueryParam(importacao.Collumns[Line.FieldsName.DocEntry], eCondition.NotInList, docEntrys));

            queryColunas.Where.Add(new QueryParam(importacao.Collumns[Line.FieldsName.Usage], eCondition.InList, usagesConf));

            // Only headers whose CANCELED equals N are loaded.
            queryColunas.Where.Add(new QueryParam(export.Collumns[Document.FieldsName.CANCELED], CANCELAMENTO_NAO_REALIZADO));

            var resultado = ExecQuery(queryColunas);

            var itensDeExportacao = new List<ExportacaoIndireta>();

            // Each row is one purchase line, so a note with several lines of the same item
            // produces several records.
            if (resultado.Rows.Count > 0)
            {
                foreach (var row in resultado.AsEnumerable())
                {
                    var certidaoExportacaoIndireta = DBTaxOne.CreateObject<ExportacaoIndireta>();
                    certidaoExportacaoIndireta.DocEntry = row.IsNull("DocEntry") ? 0 : row.Field<int>("DocEntry");
                    certidaoExportacaoIndireta.DocNum = row.IsNull("DocNum") ? 0 : row.Field<int>("DocNum");
                    certidaoExportacaoIndireta.DocDate = row.IsNull("DocDate") ? DateTime.MinValue : row.Field<DateTime>("DocDate");
                    certidaoExportacaoIndireta.ObjType = row.IsNull("ObjType") ? 0 : row.Field<string>("ObjType").To<int>();
                    certidaoExportacaoIndireta.ItemCode = row.IsNull("ItemCode") ? string.Empty : row.Field<string>("ItemCode");
                    certidaoExportacaoIndireta.Quantidade = row.IsNull("Quantity") ? decimal.Zero : row.Field<decimal>("Quantity").To<decimal>();
                    certidaoExportacaoIndireta.Chave = row.IsNull("U_ChaveAcesso") ? string.Empty : row.Field<string>("U_ChaveAcesso");
                    certidaoExportacaoIndireta.CodigoPrazo = row.IsNull("U_TX_TpPrazoExp") ? 0 : row.Field<int>("U_TX_TpPrazoExp").To<int>();
                    // Dias is the control's QtdDias at load time. CarregarDocumentos skips rows
                    // where it is zero or already exceeded.
                    certidaoExportacaoIndireta.Dias = row.IsNull("QtdDias") ? 0 : row.Field<int>("QtdDias").To<int>();
                    certidaoExportacaoIndireta.Serial = row.IsNull("Serial") ? 0 : row.Field<int>("Serial").To<int>();
                    certidaoExportacaoIndireta.NumPerMsr = row.IsNull("NumPerMsr") ? 0 : row.Field<decimal>("NumPerMsr").To<decimal>();
                    certidaoExportacaoIndireta.UomCode = row.IsNull("UomCode") ? string.Empty : row.Field<string>("UomCode");
                    certidaoExportacaoIndireta.Cancelado = row.IsNull("CANCELED") ? CANCELAMENTO_NAO_REALIZADO : row.Field<string>("CANCELED").To<string>();

                    itensDeExportacao.Add(certidaoExportacaoIndireta);
                }
                return itensDeExportacao;
            }
            return itensDeExportacao;

        }

        /// <summary>
        /// Removes the keys whose Id is still 0 and that point at a record (DocId &gt; 0). These
        /// are the rows DistribuirChaveDeExportacao appends, while keys that already have an Id
        /// stay.
        /// </summary>
        public void RemoverChaveReferencia(List<DeclaracaoExportacaoItens> itens)
        {
            foreach (var item in itens)
            {
                item.ItensDeChaves.RemoveAll(c => c.Id == 0 && c.DocId > 0);
            }
        }

        /// <summary>
        /// The TableQuery objects only supply field definitions under the aliases T0 (line), T1
        /// (header) and T2 (control). Those aliases must match the query built in
        /// CarregarNovosDocumentos.
        /// </summary>
        private TableAdapterFieldCollection ObterColunas()
        {
            var t21 = new TableQuery(new Obberel.DI.B1.Documents.Line(), true, "T0");
            var t22 = new TableQuery(new Obberel.DI.B1.Documents.Document(), true, "T1");
            var t23 = new TableQuery(DBTaxOne.CreateObject<ControleDeExportacaoIndireta>(), true, "T2");
            var field = new TableAdapterFieldCollection();

            field.Add(t21.Fields[Obberel.DI.B1.Documents.Line.FieldsName.ItemCode]);
            field.Add(t21.Fields[Obberel.DI.B1.Documents.Line.FieldsName.Quantity]);
            field.Add(t21.Fields[Obberel.DI.B1.Documents.Line.FieldsName.ObjType]);
            field.Add(t21.Fields[Obberel.DI.B1.Documents.Line.FieldsName.NumPerMsr]);
            field.Add(t21.Fields[Obberel.DI.B1.Documents.Line.FieldsName.UomCode]);


            field.Add(t22.Fields[Document.FieldsName.DocEntry]);
            field.Add(t22.Fields[Document.FieldsName.DocNum]);
            field.Add(t22.Fields[Document.FieldsName.DocDate]);
            field.Add(t22.Fields[Document.FieldsName.Serial]);
            field.Add(t22.Fields[Document.FieldsName.CANCELED]);


            // QtdDias comes back under that column name, and CarregarNovosDocumentos maps it to
            // Dias.
            field.Add(t23.Fields[ControleDeExportacaoIndireta.FieldsName.QtdDias]);

            var campoChaveAcesso = new TableAdapterField
            {
                Value = "(T1.[U_ChaveAcesso])".ConvertSql(),
                FieldType = eFieldType.Text,
                Name = "U_ChaveAcesso",
                Description = "Chave de Acesso"
            };

            var listaPrazoExport = new TableAdapterField
            {
                Value = "(T1.[U_TX_TpPrazoExp])".ConvertSql(),
                FieldType = eFieldType.Text,
                Name = "U_TX_TpPrazoExp",
                Description = "Prazo Lega de Exportação"
            };
            // Both custom fields are expressions on T1, so a header alias other than T1 would
            // break them.
            field.Add(listaPrazoExport);

            field.Add(campoChaveAcesso);

            return field;
        }

        /// <summary>
        /// Same pattern for ObterDocParaValidar. Here T0 is the record table, so Id and Dias come
        /// from the record, while DocEntry, DocNum, ObjType, DocDate and CANCELED come from the
        /// header.
        /// </summary>
        private TableAdapterFieldCollection ObterColunasEx()
        {
            var t21 = new TableQuery(DBTaxOne.CreateObject<ExportacaoIndireta>(), true, "T0");
            var t22 = new TableQuery(new Obberel.DI.B1.Documents.Document(), true, "T1");
            var controleIndireta = new TableQuery(DBTaxOne.CreateObject<ControleDeExportacaoIndireta>(), true, "T2");
            var field = new TableAdapterFieldCollection();

            field.Add(t21.Fields[ExportacaoIndireta.FieldsName.Id]);
            field.Add(t21.Fields[ExportacaoIndireta.FieldsName.Dias]);

            field.Add(t22.Fields[Document.FieldsName.DocEntry]);
            field.Add(t22.Fields[Document.FieldsName.DocNum]);
            field.Add(t22.Fields[Document.FieldsName.ObjType]);
            field.Add(t22.Fields[Document.FieldsName.DocDate]);
            field.Add(t22.Fields[Document.FieldsName.CANCELED]);

            field.Add(controleIndireta.Fields[ControleDeExportacaoIndireta.FieldsName.QtdDias]);

            var listaPrazoExport = new TableAdapterField
            {
                Value = "(T1.[U_TX_TpPrazoExp])".ConvertSql(),
                FieldType = eFieldType.Text,
                Name = "U_TX_TpPrazoExp",
                Description = "Prazo Lega de Exportação"
            };
            field.Add(listaPrazoExport);

            return field;
        }

        /// <summary>
        /// Works on one row from ObterDocsExport. The record is removed when its term is over;
        /// otherwise its balance and quantity are moved by the gap between the line's open quantity
        /// and the record's quantity.
        /// </summary>
        public void VerificarAlteracaoDocExport(bool considerarUnidadeDeMedida, DataRow doc)
        {
            // The whole control table is loaded on every call.
            List<ControleDeExportacaoIndireta> table = DBTaxOne.GetAll<ControleDeExportacaoIndireta>();
            decimal openQtd = doc.IsNull("OpenCreQty") ? decimal.Zero : doc.Field<decimal>("OpenCreQty");
            decimal qtd = doc.IsNull("Quantidade") ? decimal.Zero : doc.Field<decimal>("Quantidade");
            int idExport = doc.IsNull("Id") ? 0 : doc.Field<int>("Id");
            int campoPrazoExport = doc.IsNull("U_TX_TpPrazoExp") ? 0 : doc.Field<int>("U_TX_TpPrazoExp");
            int dias = doc.IsNull("Dias") ? 0 : doc.Field<int>("Dias");
            // A missing DocDate falls back to the local clock, so the due date becomes today plus
            // Dias.
            DateTime dataExport = doc.IsNull("DocDate") ? DateTime.Now : doc.Field<DateTime>("DocDate");
            DateTime vencimento = doc.IsNull("Vencimento") ? dataExport.AddDays(dias) : doc.Field<DateTime>("Vencimento");
            // A missing NumPerMsr counts as 1, which leaves the quantity unconverted.
            decimal numPerMsr = doc.IsNull("NumPerMsr") ? decimal.One : doc.Field<decimal>("NumPerMsr");
            int docEntry = doc.IsNull("DocEntry") ? 0 : doc.Field<int>("DocEntry");

            var controleDeExportacaoIndireta = table.FirstOrDefault(x => x.Codigo == campoPrazoExport);
            // A term code with no control entry stops processing for this row with an exception.
            if (controleDeExportacaoIndireta == null) throw new Exception($"Não encontrando codigo de controle {campoPrazoExport} cadastrado, nota com problema, DocEntry: {docEntry}");


            // Expiry here compares with the local clock, not the server date used in
            // RemoverPrazosVencidos. A null or zero QtdDias also removes the record.
            if (controleDeExportacaoIndireta.QtdDias.IsZeroOrNull() || DateTime.Now > vencimento)
            {
                RemoverExportPrazoExpirado(idExport);
                return;
            }

            // Record quantity is already in converted units when the option is on, so the open
            // quantity is converted before comparing. For example, open 4 × 12 = 48 against 60
            // gives -12.
            if (openQtd != qtd)
            {
                var diferenca = considerarUnidadeDeMedida
                    ? (openQtd * numPerMsr) - qtd
                    : openQtd - qtd;

                // A negative difference lowers both balance and quantity, and a positive one
                // raises them.
                AjustarSaldoExport(idExport, diferenca);
            }
        }

        private void RemoverExportPrazoExpirado(int idExport)
        {
            // A missing record is ignored.
            var exportIdireta = DBTaxOne.GetByKey<ExportacaoIndireta>(idExport);
            if (exportIdireta == null) return;
            exportIdireta.Remove();
        }

        private void AjustarSaldoExport(int idExport, decimal diferenca)
        {
            var exportacaoIndireta = DBTaxOne.GetByKey<ExportacaoIndireta>(idExport);
            if (exportacaoIndireta == null) return;

            // Balance and quantity move by the same amount and are each floored at zero. For
            // example, Saldo 5 with a difference of -12 ends at 0.
            exportacaoIndireta.Saldo += diferenca;
            exportacaoIndireta.Quantidade += diferenca;

            if (exportacaoIndireta.Saldo.IsNegative()) exportacaoIndireta.Saldo = decimal.Zero;
            if (exportacaoIndireta.Quantidade.IsNegative()) exportacaoIndireta.Quantidade = decimal.Zero;

            exportacaoIndireta.Update();
        }


        /// <summary>
        /// Returns one row per purchase line and record pair that share DocEntry and ItemCode, with
        /// the header's DocDate and term code. {0} is the company database and {1} the entity
        /// database.
        /// </summary>
        public DataTable ObterDocsExport(Entidade entidade, List<string> listDocEntry)
        {
            var query = ("Select T0.[OpenCreQty],\r\n                        T0.[DocEntry],\r\n                        T1.[Quantidade],\r\n                        T1.[Id],\r\n                        T1.[NumPerMsr],\r\n                        T1.[Vencimento],\r\n                        T1.[Dias],\r\n                        T2.[DocDate],\r\n                        T2.[U_TX_TpPrazoExp]\r\n                        FROM [{0}]..[PCH1] T0\r\n                        INNER JOIN [{1}]..[ExportacaoIndireta] T1 ON T0.[DocEntry] = T1.[DocEntry] \r\n                        INNER JOIN [{0}]..[OPCH] T2 on T0.[DocEntry] = T2.[DocEntry]\r\n                        WHERE T1.[ItemCode] = T0.[ItemCode]".ConvertSql()).Inject(entidade.CompanyDb, entidade.DBName);
            // An empty list adds no filter, so every matching row in the company is returned.
            if (!listDocEntry.IsEmpty())
            {
                // Only numeric entries are kept before they are placed into the SQL text.
                var docEntrysValidos = listDocEntry.Where(x => int.TryParse(x, out _)).ToArray();
                query += " AND T0.[DocEntry] in ({0})".ConvertSql().Inject(string.Join(", ", docEntrysValidos));
            }

            return Connection.Instance.SqlServerQuery(query);
        }


        /// <summary>
        /// Loads the key rows that reference this record's note and groups them by the outgoing
        /// note of their declaration item. Cancelled notes, or a record with zero quantity, remove
        /// the declarations involved; otherwise the returned quantities are worked out per line.
        /// </summary>
        public void CarregarSaldoDocumentosCanceladosEDevolvidos(Entidade entidade, bool considerarUnidadeDeMedida,
            ExportacaoIndireta exportIndireta)
        {
            var queryItensAlterados = QueryItensAlterados(exportIndireta.DocEntry);
            var dados = ExecQuery(queryItensAlterados).AsEnumerable();

            if (!dados.Any()) return;

            // DocEntry and ObjType here are the declaration item's columns, meaning the outgoing
            // note, because QueryItensAlterados renames the key's own DocEntry.
            var campos = dados.Select(dadosConsulta => new
            {
                DocEntryNotaIndireta = dadosConsulta.IsNull("DocEntry") ? 0 : dadosConsulta.Field<int>("DocEntry"),
                ObjTypeNotaIndireta = dadosConsulta.IsNull("ObjType") ? 0 : dadosConsulta.Field<int>("ObjType"),
                DeclaracaoExportId = dadosConsulta.IsNull("DeclaracaoExportacaoId")
                    ? 0
                    : dadosConsulta.Field<int>("DeclaracaoExportacaoId"),
                QuantidadeExport = dadosConsulta.IsNull("Quantidade") ? 0 : dadosConsulta.Field<decimal>("Quantidade"),
                ItemId = dadosConsulta.IsNull("ItemId") ? 0 : dadosConsulta.Field<int>("ItemId"),
                IdItemsChave = dadosConsulta.IsNull("Id") ? 0 : dadosConsulta.Field<int>("Id"),
                LineNum = dadosConsulta.IsNull("LineNum") ? 0 : dadosConsulta.Field<int>("LineNum")
            }).GroupBy(k => new
            {
                k.DocEntryNotaIndireta,
                k.ObjTypeNotaIndireta
            });

            foreach (var groupByKeys in campos)
            {
                var status = ObterStatusDoc(groupByKeys.Key.DocEntryNotaIndireta, groupByKeys.Key.ObjTypeNotaIndireta, entidade.CompanyDb);
                // A zero record quantity is handled the same way as a cancelled note.
                if (status == CANCELAMENTO_REALIZADO || exportIndireta.Quantidade == decimal.Zero)
                {
                    // Declaration ids can repeat within a group. Each one is looked up first and
                    // removed only if found.
                    RemoverDeclaracaoExportItensEItensChave(groupByKeys.Select(x => x.DeclaracaoExportId).ToList());
                    continue;
                }

                var paramsDevol = new List<(int objType, decimal qtdItemExport, int itemId, int itemsChaveId, int lineNum, int
                    docEntryNotaIndireta)>();
                groupByKeys.ForEach(key => paramsDevol.Add((key.ObjTypeNotaIndireta, key.QuantidadeExport, key.ItemId, key.IdItemsChave, key.LineNum, key.DocEntryNotaIndireta)));

                AnalisarSaldos(considerarUnidadeDeMedida, exportIndireta, entidade, paramsDevol);
            }
        }

        private void AnalisarSaldos(bool considerarUnidadeDeMedida, ExportacaoIndireta exportIndireta,
            Entidade entidade, List<(int objType, decimal qtdItemExport, int itemId, int itemsChaveId, int lineNum, int docEntryNotaIndireta)> paramsDevol)
        {
            // All tuples in a group share the same outgoing note, so the first one is enough to
            // load that note's lines once.
            var obterPrimeiroParam = paramsDevol.FirstOrDefault();
            var listaDeLinhas = PegarLinhasDoc(entidade, obterPrimeiroParam.objType, obterPrimeiroParam.docEntryNotaIndireta);
            // One item object is reused and reloaded by Id for each tuple.
            var tableExportItens = DBTaxOne.CreateObject<DeclaracaoExportacaoItens>();

            foreach (var param in paramsDevol)
            {
                var linha = listaDeLinhas.FirstOrDefault(x => x.LineNum == param.lineNum);
                tableExportItens.Id = param.itemId;
                tableExportItens.GetByKey();

                // When the line's open quantity equals the declared quantity, nothing was returned
                // for that line.
                if (linha.OpenCreQty == tableExportItens.qExport)
                {
                    continue;
                }

                // Returned quantity is declared minus still open. For example, qExport 10 with 7
                // open gives 3, and with 12 per measure it gives 36.
                var quantidadeDevolvida = considerarUnidadeDeMedida
                                        ? (tableExportItens.qExport * linha.NumPerMsr) -
                                        (linha.OpenCreQty * linha.NumPerMsr)
                                        : tableExportItens.qExport - linha.OpenCreQty;
                // caso modificado entrada
                if (exportIndireta.Saldo == decimal.Zero && quantidadeDevolvida < decimal.Zero
                    || exportIndireta.Quantidade < -quantidadeDevolvida)
                {
                    // When open exceeds declared and the record has no balance, or the record's
                    // quantity cannot absorb the difference, the sign is flipped. If the balance
                    // still cannot cover the flipped amount, the negated record quantity is used
                    // instead.
                    quantidadeDevolvida = -quantidadeDevolvida;
                    if (exportIndireta.Saldo < quantidadeDevolvida)
                    {
                        quantidadeDevolvida = -exportIndireta.Quantidade;
                    }
                }

                // When the balance is smaller than the amount, the amount is replaced by the
                // record's whole Quantidade.
                if (exportIndireta.Saldo < quantidadeDevolvida)
                {
                    quantidadeDevolvida = exportIndireta.Quantidade;
                }

                if (quantidadeDevolvida != decimal.Zero)
                {
                    // qtdAbertoDoc is passed along, but RestituirSaldo computes only from
                    // quantidadeDevolvida.
                    RestituirSaldo(exportIndireta, linha.OpenCreQty, tableExportItens, param.itemsChaveId,
                        quantidadeDevolvida);
                }
            }
        }

        /// <summary>
        /// The object type picks which document line table is read. Only open quantity, NumPerMsr
        /// and LineNum are fetched for that DocEntry.
        /// </summary>
        private List<Line> PegarLinhasDoc(Entidade entidade, int objType, int docEntry)
        {
            var documentoDeSaida = new Obberel.DI.B1.Documents.Line(entidade.CompanyDb, (eDocumentObjectType)objType);
            var query = new TableQuery(documentoDeSaida, false);

            query.Fields.Add(documentoDeSaida.Collumns[Line.FieldsName.OpenCreQty]);
            query.Fields.Add(documentoDeSaida.Collumns[Line.FieldsName.NumPerMsr]);
            query.Fields.Add(documentoDeSaida.Collumns[Line.FieldsName.LineNum]);

            query.Where.Add(new QueryParam(documentoDeSaida.Collumns[Line.FieldsName.DocEntry], docEntry));
            return documentoDeSaida.FillCollection<Line>(query);
        }

        /// <summary>
        /// Removes declaration headers by Id, along with whatever Remove on DeclaracaoExportacao
        /// takes with it.
        /// </summary>
        private static void RemoverDeclaracaoExportItensEItensChave(List<int> listIdExport)
        {
            listIdExport.ForEach(x =>
            {
                var exportacao = DBTaxOne.CreateObject<DeclaracaoExportacao>();
                exportacao.Id = x;
                if (exportacao.GetByKey())
                {
                    exportacao.Remove();
                }
            });
        }

        /// <summary>
        /// The returned amount comes off the key and the declared item quantity and goes back onto
        /// the record balance. For example, 3 turns a key of 10 into 7, qExport 10 into 7, and
        /// Saldo 5 into 8.
        /// </summary>
        private static void RestituirSaldo(ExportacaoIndireta export, decimal qtdAbertoDoc,
            DeclaracaoExportacaoItens tableExportItens, int idItemsChave, decimal quantidadeDevolvida)
        {
            var tableExportItensChave = DBTaxOne.CreateObject<DeclaracaoExportacaoItensChave>();
            tableExportItensChave.Id = idItemsChave;
            // The key is loaded by Id before its quantity is read, so the subtraction uses the
            // stored value.
            tableExportItensChave.GetByKey();

            tableExportItensChave.Quantidade = tableExportItensChave.Quantidade - quantidadeDevolvida;
            tableExportItens.qExport -= quantidadeDevolvida;
            export.Saldo += quantidadeDevolvida;

            // The three updates are separate calls, made in the order record, item, key.
            export.Update();
            tableExportItens.Update();
            tableExportItensChave.Update();
        }

        /// <summary>
        /// Returns CANCELED from the first header row found. It returns an empty string when no row
        /// exists or the value is null, and callers compare the result against Y.
        /// </summary>
        public string ObterStatusDoc(int docEntry, int objetctType, string companyDb)
        {
            var queryObterStatusCanceladoDoc = QueryVerificarStatusDoc(docEntry, objetctType, companyDb);
            var linhasQueryExec = ExecQuery(queryObterStatusCanceladoDoc).AsEnumerable();
            var status = String.Empty;
            foreach (var row in linhasQueryExec)
            {
                status = row.IsNull("CANCELED") ? string.Empty : row.Field<string>("CANCELED");
                return status;
            }

            return status;
        }


        /// <summary>
        /// The dialect generator returns the SQL text and, as its second item, the values that are
        /// handed to the query with it.
        /// </summary>
        public System.Data.DataTable ExecQuery(TableQuery query)
        {
            var sql = Obberel.DI.SqlDialects.SqlDialectFactory.Generator.GetSelectStatment(query);
            return Obberel.DI.Connection.Instance.SqlServerQuery(sql.Item1, sql.Item2);
        }

        /// <summary>
        /// Returns every record of every company, with no filter.
        /// </summary>
        public List<ExportacaoIndireta> CarregarExportIndiretaAlterados() => DBTaxOne.GetAll<ExportacaoIndireta>();


        /// <summary>
        /// True only when the object type maps to Invoice.
        /// </summary>
        public bool TipoDocSaida(int obj)
                        => eDocumentObjectType.Invoice == DocumentObjectType.ToDocumentObjectTypeEnum(obj);
        #endregion

        #region private methods
        /// <summary>
        /// Selects only CANCELED from the header table of the given object type in the company, for
        /// one DocEntry.
        /// </summary>
        public TableQuery QueryVerificarStatusDoc(int docEntry, int objetctType, string companyDb)
        {
            var td = DocumentObjectType.ToDocumentObjectTypeEnum(objetctType);
            var documentoDeSaida = new Obberel.DI.B1.Documents.Document(companyDb, td);
            var query = new TableQuery(documentoDeSaida, false, "T0") { Fields = { documentoDeSaida.Collumns[Document.FieldsName.CANCELED] } };
            query.Where.Add(new QueryParam(documentoDeSaida.Collumns[Document.FieldsName.DocEntry], eCondition.Equal, docEntry));
            return query;
        }

        /// <summary>
        /// Joins keys (T0) with declaration items (T1) on key ItemId = item Id, and keeps the keys
        /// whose own DocEntry equals the record's note.
        /// </summary>
        public TableQuery QueryItensAlterados(int docEntryExport)
        {
            var campos = DBTaxOne.CreateObject<DeclaracaoExportacaoItensChave>();
            var declaracaoEItens = DBTaxOne.CreateObject<DeclaracaoExportacaoItens>();
            var queryObterChaveQtd = new TableQuery(campos, addFields: false, "T0");
            var queryObterItemId = new TableQuery(declaracaoEItens, addFields: false, "T1");

            queryObterChaveQtd.Fields.Add(declaracaoEItens.Collumns[DeclaracaoExportacaoItens.FieldsName.DocEntry]);
            queryObterChaveQtd.Fields.Add(campos.Collumns[DeclaracaoExportacaoItensChave.FieldsName.ItemId]);
            queryObterChaveQtd.Fields.Add(declaracaoEItens.Collumns[DeclaracaoExportacaoItens.FieldsName.ObjType]);
            // The key's DocEntry is renamed DocEntryNotaExport so that the plain DocEntry column
            // in the result is the declaration item's, as
            // CarregarSaldoDocumentosCanceladosEDevolvidos expects.
            queryObterChaveQtd.Fields.Add(campos.Collumns[DeclaracaoExportacaoItensChave.FieldsName.DocEntry], usarAlias: "T0", nomeCampo: "DocEntryNotaExport");
            queryObterChaveQtd.Fields.Add(campos.Collumns[DeclaracaoExportacaoItensChave.FieldsName.Id]);
            queryObterChaveQtd.Fields.Add(declaracaoEItens.Collumns[DeclaracaoExportacaoItens.FieldsName.DeclaracaoExportacaoId]);
            queryObterChaveQtd.Fields.Add(declaracaoEItens.Collumns[DeclaracaoExportacaoItens.FieldsName.LineNum]);
            queryObterChaveQtd.Fields.Add(campos.Collumns[DeclaracaoExportacaoItensChave.FieldsName.Quantidade]);

            var whereJoin = new WhereCollection
                {new(campos.Collumns[DeclaracaoExportacaoItensChave.FieldsName.ItemId]) { Value1Column = new (declaracaoEItens.Collumns[DeclaracaoExportacaoItens.FieldsName.Id]) } };

            queryObterChaveQtd.Joins.Add(new (queryObterItemId, whereJoin));

            // The filter is on the key's DocEntry, meaning the purchase note the key was taken
            // from.
            queryObterChaveQtd.Where.Add(new(campos.Collumns[DeclaracaoExportacaoItensChave.FieldsName.DocEntry], eCondition.Equal, docEntryExport));
            return queryObterChaveQtd;
        }

        #endregion
    }
}
