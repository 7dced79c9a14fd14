/*
 * Builds SAP Business One invoices out of a withholding-tax provisioning record (`ProvisioningWt`)
 * and the company entity that owns it. `GetDocument` gives an in-memory `Document` with one line
 * per journal entry of the provisioning. `Add` takes the document already held in a
 * `ProvisionamentoAuxiliar` and writes it to SAP as a purchase invoice or a purchase-invoice draft
 * through the DI API. Its lines are copied one to one or merged into groups by the auxiliary's
 * grouping keys. After a successful add, the new document key is recorded against each journal
 * line of the provisioning in the local database. `SetTaxInfo` is a separate helper that fills a
 * line's tax code, CFOP and CST.
 */
using Obberel.DI;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.SalesTaxCode;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers.Extensions;
using GaldeZa.DI.Sbo;
using GaldeZa.Tipos;

namespace GaldeZa.DI.ProvisioningWts
{
    public class ProvisioningSbo
    {
        /// <summary>
        /// Written to `SequenceCode` when the source document has no sequence code (zero), in place
        /// of that zero.
        /// </summary>
        private const int SEQUENCIA_MANUAL = -1;

        /// <summary>
        /// Source of the journal entries, cost-centre overrides, tax codes and payment data read by
        /// every builder method below.
        /// </summary>
        private readonly ProvisioningWt _provisioningWt;
        /// <summary>
        /// Loaded once in the constructor by `EntityId`; its `CompanyDb` picks the company database
        /// and its `BusinessPlaceId` the branch.
        /// </summary>
        private readonly Entidade _entidade;

        public ProvisioningSbo(ProvisioningWt provisioningWt)
        {
            this._provisioningWt = provisioningWt;
            this._entidade = DBGaldeZa.GetByKey<Entidade>(provisioningWt.EntityId, "Entidade");
        }

        /// <summary>
        /// Fills the header first and then the lines; the header reads the first journal entry's
        /// project and the partner's payment defaults.
        /// </summary>
        public Document GetDocument()
        {
            var partner = B1Helper.GetBusinessPartner(this._provisioningWt.CardCode, this._entidade.CompanyDb);
            var invoice = new Document(this._entidade.CompanyDb, eDocumentObjectType.dot_Invoice);

            SetDocumentHeader(invoice, partner);
            SetDocumentLines(invoice);

            return invoice;
        }

        private void SetDocumentHeader(Document invoice, Obberel.DI.B1.BusinessPartners.BusinessPartner partner)
        {
            // A zero branch id leaves `BPLId` at whatever the new `Document` starts with.
            if (this._entidade.BusinessPlaceId != 0)
                invoice.BPLId = this._entidade.BusinessPlaceId;

            invoice.CardCode = partner.CardCode;
            invoice.CardName = partner.CardName;
            // Both posting and tax dates come from the database server's clock, not from the
            // journal entries.
            invoice.DocDate = invoice.TaxDate = DataBaseAdapter.GetServerDate();

            // Only the first journal entry's project goes to the header; with no entries or an
            // empty project the header project is left untouched.
            var projectCode = _provisioningWt.JournalEntries.FirstOrDefault()?.Project ?? String.Empty;
            if (!String.IsNullOrEmpty(projectCode))
                invoice.Project = projectCode;

            invoice.SeqCode = this._provisioningWt.SeqCode;
            invoice.Model = (eDocumentModelID)this._provisioningWt.ModelId;
            invoice.JrnlMemo = this._provisioningWt.LineMemo;

            SetPaymentInformation(invoice, partner);
        }

        /// <summary>
        /// Values from the provisioning win and the partner's values are the fallback. A `GroupNum`
        /// of 0 counts as unset. An empty `PayMethCod` with a blank partner `PymCode` leaves the
        /// payment method unset.
        /// </summary>
        private void SetPaymentInformation(Document invoice, Obberel.DI.B1.BusinessPartners.BusinessPartner partner)
        {
            if (this._provisioningWt.GroupNum != 0)
                invoice.GroupNum = this._provisioningWt.GroupNum;
            else
                invoice.GroupNum = partner.GroupNum;

            if (!string.IsNullOrEmpty(this._provisioningWt.PayMethCod))
                invoice.PeyMethod = this._provisioningWt.PayMethCod;
            else if (!string.IsNullOrWhiteSpace(partner.PymCode))
                invoice.PeyMethod = partner.PymCode;
        }

        /// <summary>
        /// Each journal entry becomes one line whose total is the entry's `Saldo`. CFOP and tax
        /// code come from the provisioning, so all lines share them.
        /// </summary>
        private void SetDocumentLines(Document invoice)
        {
            foreach (var entry in this._provisioningWt.JournalEntries)
            {
                var line = new Line(invoice.DBName, invoice.ObjType)
                {
                    Dscription = entry.LineMemo,
                    LineTotal = entry.Saldo,
                    AcctCode = entry.Account,
                    CFOPCode = this._provisioningWt.CfopCode,
                    TaxCode = this._provisioningWt.TaxCode,

                    OcrCode = entry.OcrCode,
                    OcrCode2 = entry.OcrCode2,
                    OcrCode3 = entry.OcrCode3,
                    OcrCode4 = entry.OcrCode4,
                    OcrCode5 = entry.OcrCode5
                };

                // An empty entry project keeps the line's default project rather than writing an
                // empty one.
                if (!String.IsNullOrEmpty(entry.Project))
                    line.Project = entry.Project;

                invoice.Lines.Add(line);
            }

            // Summed after all lines are added, so entries with Saldo 100 and 50 give DocTotal
            // 150; with no entries it is 0.
            invoice.DocTotal = invoice.Lines.Sum(c => c.LineTotal);

            // Non-blank cost-centre codes on the provisioning overwrite the per-entry codes set
            // above on every line, one dimension at a time; blank ones keep the entry values.
            if (!string.IsNullOrWhiteSpace(this._provisioningWt.OcrCode))
            {
                invoice.Lines.ForEach(c => c.OcrCode = this._provisioningWt.OcrCode);
            }

            if (!string.IsNullOrWhiteSpace(this._provisioningWt.OcrCode2))
            {
                invoice.Lines.ForEach(c => c.OcrCode2 = this._provisioningWt.OcrCode2);
            }

            if (!string.IsNullOrWhiteSpace(this._provisioningWt.OcrCode3))
            {
                invoice.Lines.ForEach(c => c.OcrCode3 = this._provisioningWt.OcrCode3);
            }

            if (!string.IsNullOrWhiteSpace(this._provisioningWt.OcrCode4))
            {
                invoice.Lines.ForEach(c => c.OcrCode4 = this._provisioningWt.OcrCode4);
            }

            if (!string.IsNullOrWhiteSpace(this._provisioningWt.OcrCode5))
            {
                invoice.Lines.ForEach(c => c.OcrCode5 = this._provisioningWt.OcrCode5);
            }
        }

        /// <summary>
        /// Registers the entity's company with the shared service on each call and then looks it up
        /// by `CompanyDb`. The error path in `GerarNotaFiscal` reaches it twice more.
        /// </summary>
        private SAPbobsCOM.Company GetSboCompany()
        {
            SboCompanyService.Instance.AddCompany(this._entidade);
            return SboCompanyService.Instance[this._entidade.CompanyDb];
        }

        /// <summary>
        /// Order matters. The document is built, then added; the new key is read from the same
        /// company; only then is history saved. If the add fails, `GerarNotaFiscal` throws and no
        /// history rows are written.
        /// </summary>
        public void Add(ProvisionamentoAuxiliar provisionamentoAuxiliar)
        {
            Documents notasAgrupadas = null;

            notasAgrupadas = this.ObterNotas(provisionamentoAuxiliar);

            this.GerarNotaFiscal(notasAgrupadas);

            // `GetNewObjectKey` returns the key of the last object added on that company, so it
            // must be read straight after the add and before any other add on the same connection.
            int docEntry = this.GetSboCompany().GetNewObjectKey().To<int>();

            this.AdicionarHistorico(docEntry, provisionamentoAuxiliar.ProvisioningWt.GenerateLikeDraft);
        }

        /// <summary>
        /// The DI API reports failure through a non-zero return code. That is turned into an
        /// exception carrying the company's last error code and description.
        /// </summary>
        private void GerarNotaFiscal(Documents notasAgrupadas)
        {
            if (notasAgrupadas.Add() != 0)
                throw new Exception(
                    "Erro ao gerar Nota Fiscal de Entrada no SAP." +
                    $"\n[{this.GetSboCompany().GetLastErrorCode()}]-[{this.GetSboCompany().GetLastErrorDescription()}]");
        }

        /// <summary>
        /// Writes one history row per journal entry of the provisioning, all pointing at the same
        /// `docEntry`. The rows are saved together at the end, so an empty entry list saves an
        /// empty list.
        /// </summary>
        private void AdicionarHistorico(int docEntry, bool isDraft)
        {
            var provisioningWtDocumentList = new List<ProvisioningWtDocument>();

            foreach (var transLine in this._provisioningWt.JournalEntries)
            {
                var lineProv = DBGaldeZa.CreateObject<ProvisioningWtDocument>();

                lineProv.DocEntry = docEntry;
                lineProv.EntityId = this._provisioningWt.EntityId;
                lineProv.TaxTypeId = this._provisioningWt.TaxTypeId;
                lineProv.TransId = transLine.TransId;
                lineProv.TransLineId = transLine.TransLineId;
                // New history rows always start as not cancelled.
                lineProv.Canceled = "N";
                lineProv.IsDraft = isDraft;

                provisioningWtDocumentList.Add(lineProv);
            }

            DBGaldeZa.SaveLines(provisioningWtDocumentList);
        }

        /// <summary>
        /// The caller passes the field name without the `U_` prefix, which is prepended here. Any
        /// failure to reach or set the field is rethrown with the field name and the original as
        /// inner exception.
        /// </summary>
        private static void FillUserField(Documents doc, String userField, Object value)
        {
            try
            {
                doc.UserFields.Fields.Item("U_" + userField).Value = value;
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao tentar atribuir o campo [" + userField + "] verifique se o campo de usuário existe.", e);
            }
        }

        /// <summary>
        /// Resolves tax code, then CFOP and CST codes, from the determination tables for the line's
        /// usage, partner, item, pay-to address, warehouse and branch. Each later step runs only if
        /// the earlier one succeeded.
        /// </summary>
        public void SetTaxInfo(Document pDocument, Line pLine)
        {
            var taxCodeDetermination = new TaxCodeDetermination(pDocument.DBName, DocumentObjectType.GetDocTransactionType(pDocument.ObjType));
            // Lines without an item code are left as they are; the determination object built
            // above is then not used.
            if (pLine.ItemCode.IsEmpty())
                return;

            var taxCodeOk = taxCodeDetermination.GetTaxCode(pLine.Usage, pDocument.CardCode, pLine.ItemCode, pDocument.PayToCode, pLine.WhsCode, pDocument.BPLId);
            if (taxCodeOk)
            {
                pLine.TaxCode = taxCodeDetermination.TaxCode;
                // CFOP lookup takes usage, tax code and item from the tax determination result
                // rather than straight from the line.
                var cfopDetermination = new Obberel.DI.B1.NotaFiscal.CfopDetermination(pDocument.DBName, taxCodeDetermination.TransType);
                var cfopOk = cfopDetermination.GetCfop(taxCodeDetermination.Usage, taxCodeDetermination.TaxCode, taxCodeDetermination.ItemCode);
                if (cfopOk)
                {
                    pLine.CFOPCode = cfopDetermination.Cfop;
                    pLine.CSTCode = cfopDetermination.CstForIcms;
                    pLine.CSTfPIS = cfopDetermination.CstForPis;
                }
            }
        }

        /// <summary>
        /// Returns a filled but not yet added SAP object; the caller adds it.
        /// </summary>
        private Documents ObterNotas(ProvisionamentoAuxiliar provisionamentoAuxiliar)
        {
            Documents notas;

            // The flag picks a draft or a real purchase invoice, and history later records the
            // same flag as `IsDraft`.
            if (provisionamentoAuxiliar.ProvisioningWt.GenerateLikeDraft)
            {
                notas = (Documents)this.GetSboCompany().GetBusinessObject(BoObjectTypes.oDrafts);
            }
            else
            {
                notas = (Documents)this.GetSboCompany().GetBusinessObject(BoObjectTypes.oPurchaseInvoices);
            }

            // Needed for drafts, so the draft is stored as a purchase-invoice draft; for real
            // purchase invoices it restates the object's own type.
            notas.DocObjectCode = BoObjectTypes.oPurchaseInvoices;

            // Header goes before lines; both write into the same `notas` object.
            this.DefinirCabecalhoNota(provisionamentoAuxiliar, notas);

            this.DefinirLinhasDaNota(provisionamentoAuxiliar, notas);

            return notas;
        }

        /// <summary>
        /// Definir cabeçalho da nota
        /// </summary>
        /// <param name="provisionamentoAuxiliar">Provisionamento auxiliar com os dados da nota</param>
        /// <param name="invoice">Nota a ser definida o cabeçalho</param>
        public Documents DefinirCabecalhoNota(ProvisionamentoAuxiliar provisionamentoAuxiliar, Documents invoice)
        {
            // Header values come from the `Document` held in the auxiliary's `DocProvisionamento`,
            // not from `_provisioningWt`. Optional fields are written only when set.
            if (provisionamentoAuxiliar.DocProvisionamento.Document.BPLId != 0)
                invoice.BPL_IDAssignedToInvoice = provisionamentoAuxiliar.DocProvisionamento.Document.BPLId;

            if (!string.IsNullOrEmpty(provisionamentoAuxiliar.ProvisioningWt.ControlAccountCode))
                invoice.ControlAccount = provisionamentoAuxiliar.ProvisioningWt.ControlAccountCode;

            // The four DCTF user fields below are written only when their source value is
            // non-empty. A missing user field on the company then raises the wrapped error from
            // `FillUserField`.
            if(!string.IsNullOrEmpty(provisionamentoAuxiliar.ProvisioningWt.CodReceita))
            {
                string userField = "TX_DctfReceita";
                FillUserField(invoice, userField, provisionamentoAuxiliar.ProvisioningWt.CodReceita);
            }

            if (!string.IsNullOrEmpty(provisionamentoAuxiliar.ProvisioningWt.SourceCardCode))
            {
                string userField = "TX_DctfCardCode";
                FillUserField(invoice, userField, provisionamentoAuxiliar.ProvisioningWt.SourceCardCode);
            }

            if (!string.IsNullOrEmpty(provisionamentoAuxiliar.DocProvisionamento.TipoCompensacao))
            {
                string userField = "TX_DctffPed";
                FillUserField(invoice, userField, provisionamentoAuxiliar.DocProvisionamento.TipoCompensacao);
            }

            if (!string.IsNullOrEmpty(provisionamentoAuxiliar.DocProvisionamento.NumeroCompensacao))
            {
                string userField = "TX_DctfNDcomp";
                FillUserField(invoice, userField, provisionamentoAuxiliar.DocProvisionamento.NumeroCompensacao);
            }

            invoice.CardCode = provisionamentoAuxiliar.DocProvisionamento.Document.CardCode;
            invoice.CardName = provisionamentoAuxiliar.DocProvisionamento.Document.CardName;
            invoice.DocDate = provisionamentoAuxiliar.DocProvisionamento.Document.DocDate;
            invoice.DocDueDate = provisionamentoAuxiliar.DocProvisionamento.Document.DocDueDate;
            invoice.TaxDate = provisionamentoAuxiliar.DocProvisionamento.Document.TaxDate;
            invoice.Project = provisionamentoAuxiliar.DocProvisionamento.Document.Project;
            invoice.DocType = BoDocumentTypes.dDocument_Items;
            invoice.Comments = provisionamentoAuxiliar.DocProvisionamento.Document.Comments;
            // A zero `SeqCode` becomes `SEQUENCIA_MANUAL` (-1); any other value is passed on as
            // is.
            invoice.SequenceCode = provisionamentoAuxiliar.DocProvisionamento.Document.SeqCode == 0 ? SEQUENCIA_MANUAL : provisionamentoAuxiliar.DocProvisionamento.Document.SeqCode;
            invoice.SequenceSerial = provisionamentoAuxiliar.DocProvisionamento.Document.Serial;

            if (!string.IsNullOrWhiteSpace(provisionamentoAuxiliar.DocProvisionamento.Document.SeriesStr))
                invoice.SeriesString = provisionamentoAuxiliar.DocProvisionamento.Document.SeriesStr;

            // The model enum is turned into its integer and written as an invariant-culture
            // string, as `SequenceModel` takes text.
            invoice.SequenceModel = DocumentModelID.ToInt32(provisionamentoAuxiliar.DocProvisionamento.Document.Model).ToString(CultureInfo.InvariantCulture);

            // Zero payment group, empty payment method and empty memo each keep the object's
            // defaults.
            if (provisionamentoAuxiliar.DocProvisionamento.Document.GroupNum != 0)
            {
                invoice.PaymentGroupCode = provisionamentoAuxiliar.DocProvisionamento.Document.GroupNum;
            }

            if (!string.IsNullOrEmpty(provisionamentoAuxiliar.DocProvisionamento.Document.PeyMethod))
                invoice.PaymentMethod = provisionamentoAuxiliar.DocProvisionamento.Document.PeyMethod;

            if (!string.IsNullOrEmpty(provisionamentoAuxiliar.DocProvisionamento.Document.JrnlMemo))
                invoice.JournalMemo = provisionamentoAuxiliar.DocProvisionamento.Document.JrnlMemo;

            invoice.DocType = BoDocumentTypes.dDocument_Items;

            return invoice;
        }

        /// <summary>
        /// Metodo responsavel por definir as linhas de uma nota
        /// </summary>
        /// <param name="provisionamentoAuxiliar">Provisionamento auxiliar com os dados da nota</param>
        /// <param name="invoice">Nota a ser definida as linhas</param>
        public Documents DefinirLinhasDaNota(ProvisionamentoAuxiliar provisionamentoAuxiliar, Documents invoice)
        {
            // Grouping is decided by the auxiliary: merged lines when `DeveAgrupar` is true,
            // otherwise one SAP line per source line.
            return provisionamentoAuxiliar.DeveAgrupar()
                ? DefinirLinhasComAgrupamento(provisionamentoAuxiliar, invoice)
                : DefinirLinhasSemAgrupamento(provisionamentoAuxiliar, invoice);
        }

        /// <summary>
        /// Copies each source line into one SAP line in the same order, together with its
        /// withholding-tax lines, and sets `DocTotal` from the source rounded to two decimals.
        /// </summary>
        private Documents DefinirLinhasSemAgrupamento(ProvisionamentoAuxiliar provisionamento, Documents invoice)
        {
            // The DI lines collection already holds one empty line. `Add` is called only from the
            // second source line on, so N source lines give N SAP lines.
            var linhaEhAPrimeira = true;
            foreach (var item in provisionamento.DocProvisionamento.Document.Lines)
            {
                if (linhaEhAPrimeira)
                    linhaEhAPrimeira = false;
                else
                    invoice.Lines.Add();

                // The current SAP line is picked by the source line's position in the source list,
                // found by `IndexOf`.
                invoice.Lines.SetCurrentLine(provisionamento.DocProvisionamento.Document.Lines.IndexOf(item));
                if (!string.IsNullOrWhiteSpace(item.ItemCode))
                    invoice.Lines.ItemCode = item.ItemCode;

                invoice.Lines.ItemDescription = item.Dscription;

                if (item.Quantity != decimal.Zero)
                    invoice.Lines.Quantity = item.Quantity.To<double>();

                // A zero unit price before discount falls back to the line total, so a line with
                // total 250.123456 and no price gets price 250.1235.
                if (item.PriceBefDi != decimal.Zero)
                {
                    invoice.Lines.Price = Math.Round(item.PriceBefDi.To<double>(), 4);
                }
                else
                {
                    invoice.Lines.Price = Math.Round(item.LineTotal.To<double>(), 4);
                }

                // Line totals are rounded to four decimals, withholding amounts below to two.
                invoice.Lines.LineTotal = Math.Round(item.LineTotal.To<double>(), 4);
                invoice.Lines.TaxCode = item.TaxCode;
                invoice.Lines.ProjectCode = item.Project;
                if (!string.IsNullOrWhiteSpace(item.AcctCode))
                    invoice.Lines.AccountCode = item.AcctCode;
                // Usage is written as an invariant-culture string and only when non-zero.
                if (item.Usage != 0)
                    invoice.Lines.Usage = item.Usage.ToString(CultureInfo.InvariantCulture);

                if (!string.IsNullOrWhiteSpace(item.CFOPCode))
                    invoice.Lines.CFOPCode = item.CFOPCode;

                if (!string.IsNullOrWhiteSpace(item.CSTCode))
                    invoice.Lines.CSTCode = item.CSTCode;

                if (!string.IsNullOrWhiteSpace(item.WhsCode))
                    invoice.Lines.WarehouseCode = item.WhsCode;

                // Every line is marked liable to withholding tax, whether or not it carries
                // withholding lines.
                invoice.Lines.WTLiable = BoYesNoEnum.tYES;

                if (!string.IsNullOrWhiteSpace(item.OcrCode))
                {
                    invoice.Lines.CostingCode = item.OcrCode;
                }

                if (!string.IsNullOrWhiteSpace(item.OcrCode2))
                {
                    invoice.Lines.CostingCode2 = item.OcrCode2;
                }

                if (!string.IsNullOrWhiteSpace(item.OcrCode3))
                {
                    invoice.Lines.CostingCode3 = item.OcrCode3;
                }

                if (!string.IsNullOrWhiteSpace(item.OcrCode4))
                {
                    invoice.Lines.CostingCode4 = item.OcrCode4;
                }

                if (!string.IsNullOrWhiteSpace(item.OcrCode5))
                {
                    invoice.Lines.CostingCode5 = item.OcrCode5;
                }

                // Withholding lines follow the same first-line rule as document lines: the first
                // one is filled in place and later ones are added.
                var linhaImpostoRetidoEhAPrimeira = true;
                foreach (var wtLine in item.WithholdingTaxes)
                {
                    if (linhaImpostoRetidoEhAPrimeira)
                        linhaImpostoRetidoEhAPrimeira = false;
                    else
                        invoice.Lines.WithholdingTaxLines.Add();

                    // Index comes from the withholding line's position in the item's list found by
                    // `IndexOf`.
                    invoice.Lines.WithholdingTaxLines.SetCurrentLine(item.WithholdingTaxes.IndexOf(wtLine));
                    invoice.Lines.WithholdingTaxLines.WTCode = wtLine.WTCode;
                    invoice.Lines.WithholdingTaxLines.TaxableAmount = wtLine.TaxbleAmnt.To<double>();
                    invoice.Lines.WithholdingTaxLines.WTAmount = Math.Round(wtLine.WTAmnt.To<double>(), 2);
                }
            }

            // Document total comes from the source document, not from summing the lines written
            // here.
            invoice.DocTotal = Math.Round(provisionamento.DocProvisionamento.Document.DocTotal.To<double>(), 2);
            return invoice;
        }

        /// <summary>
        /// Writes one SAP line per group from `ObterLinhasAgrupadas`. Totals, quantities, account
        /// and cost centres come from the group. Item, description, price, tax, project, usage,
        /// CFOP, CST and warehouse come from the whole source document.
        /// </summary>
        private Documents DefinirLinhasComAgrupamento(ProvisionamentoAuxiliar provisionamento, Documents invoice)
        {
            var linhasAgrupadas = ObterLinhasAgrupadas(provisionamento);

            var linhaEhAPrimeira = true;
            foreach (IGrouping<object, Line> item in linhasAgrupadas)
            {
                if (linhaEhAPrimeira)
                    linhaEhAPrimeira = false;
                else
                    invoice.Lines.Add();

                // The item code is set only when every source line has one, and then the first is
                // used. Lines A and B give A on every group; if any line is empty the item code
                // stays unset.
                if (!provisionamento.DocProvisionamento.Document.Lines.Any(c => c.ItemCode.IsEmpty()))
                {
                    invoice.Lines.ItemCode = provisionamento.DocProvisionamento.Document.Lines
                        .Where(c => !c.ItemCode.IsEmpty()).Select(x => x.ItemCode).FirstOrDefault();
                }

                // Description is the first non-empty description of the whole document, the same
                // on every group.
                invoice.Lines.ItemDescription = provisionamento.DocProvisionamento.Document.Lines
                    .Where(x => !x.Dscription.IsEmpty()).Select(c => c.Dscription).FirstOrDefault();

                // Quantity is the group's sum and is set only if some line in the group has a
                // non-zero quantity.
                if (item.Any(c => c.Quantity != decimal.Zero))
                {
                    invoice.Lines.Quantity = item
                        .Select(x => x.Quantity.To<double>()).Sum();
                }

                // When any document line has a price before discount, the price is the sum of
                // `Price` over all document lines, not just the group. Prices 10 and 5 give 15 on
                // every group.
                if (provisionamento.DocProvisionamento.Document.Lines.Any(c => c.PriceBefDi != decimal.Zero))
                {
                    invoice.Lines.Price = Math.Round(provisionamento.DocProvisionamento.Document.Lines
                        .Select(x => x.Price.To<double>()).Sum(), 4);
                }

                // Group total is the sum of its line totals, so 100.5 and 49.5 give 150.
                invoice.Lines.LineTotal = Math.Round(item.Select(x => x.LineTotal.To<double>()).Sum(), 4);
                // Tax code and project are taken from the first document line even when empty.
                invoice.Lines.TaxCode = provisionamento.DocProvisionamento.Document.Lines
                    .Select(x => x.TaxCode).FirstOrDefault();

                invoice.Lines.ProjectCode = provisionamento.DocProvisionamento.Document.Lines
                    .Select(x => x.Project).FirstOrDefault();

                // Account and cost centres come from the group's first line; null cost centres
                // become empty strings.
                invoice.Lines.AccountCode = item.Select(x => x.AcctCode).FirstOrDefault();

                // First non-zero usage across the document, written as invariant-culture text.
                if (provisionamento.DocProvisionamento.Document.Lines.Any(c => c.Usage != 0))
                {
                    invoice.Lines.Usage = provisionamento.DocProvisionamento.Document.Lines
                        .Where(c => !c.Usage.IsZeroOrNull())
                        .Select(x => x.Usage).FirstOrDefault().ToString(CultureInfo.InvariantCulture);
                }

                // CFOP, CST and warehouse each take the first non-empty value across the document;
                // with none they are set to null.
                invoice.Lines.CFOPCode = provisionamento.DocProvisionamento.Document.Lines
                    .Where(c => !c.CFOPCode.IsEmpty()).Select(x => x.CFOPCode).FirstOrDefault();

                invoice.Lines.CSTCode = provisionamento.DocProvisionamento.Document.Lines
                        .Where(c => !c.CSTCode.IsEmpty()).Select(x => x.CSTCode).FirstOrDefault();

                invoice.Lines.WarehouseCode = provisionamento.DocProvisionamento.Document.Lines
                        .Where(c => !c.WhsCode.IsEmpty()).Select(x => x.WhsCode).FirstOrDefault();

                invoice.Lines.WTLiable = BoYesNoEnum.tYES;

                invoice.Lines.CostingCode = item.Select(x => x.OcrCode).FirstOrDefault() ?? string.Empty;
                invoice.Lines.CostingCode2 = item.Select(x => x.OcrCode2).FirstOrDefault() ?? string.Empty;
                invoice.Lines.CostingCode3 = item.Select(x => x.OcrCode3).FirstOrDefault() ?? string.Empty;
                invoice.Lines.CostingCode4 = item.Select(x => x.OcrCode4).FirstOrDefault() ?? string.Empty;
                invoice.Lines.CostingCode5 = item.Select(x => x.OcrCode5).FirstOrDefault() ?? string.Empty;

                // Withholding lines of every source line in the group are flattened onto the one
                // SAP line. The running index keeps `SetCurrentLine` aligned with lines added so
                // far.
                var linhaImpostoRetidoEhAPrimeira = true;
                var indiceImpostoRetido = 0;

                foreach (var linhasRetidas in item.Select(x => x.WithholdingTaxes)
                    .ToList())
                {
                    foreach (var wtLine in linhasRetidas)
                    {
                        if (linhaImpostoRetidoEhAPrimeira)
                            linhaImpostoRetidoEhAPrimeira = false;
                        else
                            invoice.Lines.WithholdingTaxLines.Add();

                        invoice.Lines.WithholdingTaxLines.SetCurrentLine(indiceImpostoRetido++);
                        invoice.Lines.WithholdingTaxLines.WTCode = wtLine.WTCode;
                        invoice.Lines.WithholdingTaxLines.TaxableAmount = wtLine.TaxbleAmnt.To<double>();
                        invoice.Lines.WithholdingTaxLines.WTAmount = Math.Round(wtLine.WTAmnt.To<double>(), 2);
                    }
                }
            }

            return invoice;
        }

        /// <summary>
        /// Groups lines by the auxiliary's keys minus the three header-level keys, since partner,
        /// branch and project are already fixed for the whole document.
        /// </summary>
        private IEnumerable<IGrouping<dynamic, dynamic>> ObterLinhasAgrupadas(ProvisionamentoAuxiliar provisionamento)
        {
            var chaves = provisionamento.ObterChavesParaAgrupar();
            var linhas = provisionamento.Linhas;
            var chavesDoCabecalho = new[] { "GroupByBusinessPartner", "GroupByBranch", "GroupByProject" };

            // `RemoveAll` edits the list returned by `ObterChavesParaAgrupar` in place.
            chaves.RemoveAll(x => chavesDoCabecalho.Contains(x));

            return linhas.AgruparPor(chaves); ;
        }

        /// <summary>
        /// Groups the auxiliary's lines by all of its grouping keys, header ones included.
        /// </summary>
        private IEnumerable<IGrouping<dynamic, dynamic>> ObterCabecalhoAgrupado(ProvisionamentoAuxiliar provisionamento)
        {
            var chaves = provisionamento.ObterChavesParaAgrupar();

            var cabecalhoAgrupado = provisionamento.Linhas.AgruparPor(chaves);

            return cabecalhoAgrupado;
        }
    }
}
