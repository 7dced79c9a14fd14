/*
 * Builds the monthly credit installments for a CiapBem, builds a query over document headers and
 * lines for a movement type, and moves installment statuses between Aberto and Baixada based on
 * the bem's exit-type movements. One four-code array decides both which document object types the
 * query covers and which movements count as exits. Each Existe check pairs with an Atualiza method
 * that changes only ParcelaStatusEnum and StateRecord on items in the bem's lists; nothing here
 * saves them. The last method reads one closed CiapEncerramento through DBTaxOne.
 */
using Obberel.DI;
using Obberel.DI.B1.Documents;
using System;
using System.Collections.Generic;
using System.Linq;
using TaxOne.Tipos;

namespace GaldeZa.DI.Ciap
{
    public class CiapCreditService
    {
        private const string EstadoRS = "RS";

        /// <summary>
        /// Gera uma lista de créditos para início da movimentação em um bem 
        /// </summary>
        /// <param name="ciapBem">Objeto Bem cadastrado</param>
        /// <returns>Retorna uma lista de créditos</returns>
        public List<CiapBemMovCreditos> CreateBy(CiapBem ciapBem)
        {
            //Caso não foi informado o número de parcelas que será apropriado
            var numeroParcelas = ciapBem.NumeroParcelasFisco > 0 ? ciapBem.NumeroParcelasFisco : 48;
            // When NumeroParcelasFisco is zero or negative, 48 installments are assumed as the
            // schedule's total length.
            var CiapBemMovCreditosList = new List<CiapBemMovCreditos>();
            // Only the remaining installments are generated, numbered as the tail of the schedule.
            // For example, 48 total and Parcelas 10 gives a start of 39, and the loop creates
            // installments 39 through 48, ten items.
            var numParcelaInicial = numeroParcelas - ciapBem.Parcelas + 1;
            var dataMov = ciapBem.DataReferencia;
            // Every installment gets the same share of the accumulated balance. For example, 1200
            // over 10 installments is 120 each.
            var valorPrevistoApropriacao = ciapBem.SaldoICMSAcumulado / ciapBem.Parcelas;

            for (int parcela = numParcelaInicial; parcela <= numeroParcelas; parcela++)
            {
                var model = new CiapBemMovCreditos();
                model.CiapBemId = ciapBem.ID;
                // From the second installment on, each date is one month after the previous date,
                // not after the start. Because AddMonths clamps to the month's last day, a start
                // of 31 January gives 28 or 29 February and then the same day in March.
                model.ParcelaId = parcela;

                //adiciona um mês a partir da segunda parcela
                if (parcela == numParcelaInicial) model.DataMov = dataMov;
                else model.DataMov = dataMov = dataMov.AddMonths(1);

                // The status is stored as the int value of the Aberto member.
                model.ParcelaStatusId = CiapBemMovCreditosStatusEnum.Aberto.To<int>();
                model.ValorPrevistoApropriacao = valorPrevistoApropriacao;
                CiapBemMovCreditosList.Add(model);
            }

            return CiapBemMovCreditosList;

        }

        /// <summary>
        /// Valor total para apropriação
        /// </summary>
        /// <param name="valorIcms">Valor do ICMS</param>
        /// <param name="saldoIcms">Saldo do ICMS</param>
        public decimal GetSaldoAcumulado(decimal valorIcms, decimal saldoIcms)
        {
            // A plain difference: ICMS of 1000 with a balance of 250 leaves 750 to appropriate.
            return valorIcms - saldoIcms;
        }



        /// <param name="pTipoMovId">Tipo de Movimentação</param>
        /// <param name="pStartDate">Data de inicio</param>
        /// <param name="pEndDate">Datar Final</param>
        public TableQuery GetQueryDocuments(string pCompanyDb, string pTipoMovId, DateTime pStartDate, DateTime pEndDate)
        {
            // Exit codes select sales object types; every other code, null included, selects the
            // purchase types.
            var mDocumentsObjectType = GetObjTypeList(pTipoMovId);
            // These instances, built without a company, only provide the column definitions for
            // the outer field list below.
            var document = new Document();
            var line = new Line();
            var tableQuey = new TableQuery();
            foreach (var objType in mDocumentsObjectType)
            {
                // A header and line pair is bound to pCompanyDb for each object type, so each type
                // gets its own subquery.
                var selectedDoc = new Document(pCompanyDb, objType);
                var selectedLine = new Line(pCompanyDb, objType);

                var selectedMasterTableQuery = new TableQuery(selectedDoc, alias: "T0");
                var selectedLineTableQuery = new TableQuery(selectedLine, alias: "T1");

                // The join condition is T0.DocEntry equal to T1.DocEntry, linking each header to
                // its lines.
                var query = new QueryParam(selectedDoc.Collumns[Document.FieldsName.DocEntry]);
                query.Value1Column = new QueryParam(selectedLine.Collumns[Line.FieldsName.DocEntry]);

                selectedMasterTableQuery.Joins.Add(new Join(selectedLineTableQuery, new WhereCollection(query)));

                // These twelve columns must stay in the same order as the outer field list after
                // the loop, since the outer query lists the same columns.
                selectedMasterTableQuery.Fields.Add(selectedDoc.Collumns[Document.FieldsName.DocEntry]);
                selectedMasterTableQuery.Fields.Add(selectedDoc.Collumns[Document.FieldsName.CardCode]);
                selectedMasterTableQuery.Fields.Add(selectedDoc.Collumns[Document.FieldsName.CardName]);
                selectedMasterTableQuery.Fields.Add(selectedDoc.Collumns[Document.FieldsName.Serial]);
                selectedMasterTableQuery.Fields.Add(selectedDoc.Collumns[Document.FieldsName.TaxDate]);
                selectedMasterTableQuery.Fields.Add(selectedDoc.Collumns[Document.FieldsName.DocDate]);
                selectedMasterTableQuery.Fields.Add(selectedLine.Collumns[Line.FieldsName.LineNum]);
                selectedMasterTableQuery.Fields.Add(selectedLine.Collumns[Line.FieldsName.ItemCode]);
                selectedMasterTableQuery.Fields.Add(selectedLine.Collumns[Line.FieldsName.Dscription]);
                selectedMasterTableQuery.Fields.Add(selectedLine.Collumns[Line.FieldsName.CFOPCode]);
                selectedMasterTableQuery.Fields.Add(selectedDoc.Collumns[Document.FieldsName.ObjType]);
                selectedMasterTableQuery.Fields.Add(selectedDoc.Collumns[Document.FieldsName.Model]);

                // Only documents whose DocDate is between the two dates and whose CANCELED flag
                // equals "N" are kept.
                selectedMasterTableQuery.Where.AddRange(new[] {
                    new QueryParam(selectedDoc.Collumns[Line.FieldsName.DocDate],eCondition.Between,pStartDate,pEndDate)
                    ,new QueryParam(selectedDoc.Collumns[Document.FieldsName.CANCELED],eCondition.Equal,"N")
                });

                tableQuey.InternalQuery.Add(selectedMasterTableQuery);

            }
            // The outer query, aliased T_AL, selects the shared column list over the subqueries
            // gathered in InternalQuery.
            tableQuey.Alias = "T_AL";
            tableQuey.Fields.Add(document.Collumns[Document.FieldsName.DocEntry]);
            tableQuey.Fields.Add(document.Collumns[Document.FieldsName.CardCode]);
            tableQuey.Fields.Add(document.Collumns[Document.FieldsName.CardName]);
            tableQuey.Fields.Add(document.Collumns[Document.FieldsName.Serial]);
            tableQuey.Fields.Add(document.Collumns[Document.FieldsName.TaxDate]);
            tableQuey.Fields.Add(document.Collumns[Document.FieldsName.DocDate]);
            tableQuey.Fields.Add(line.Collumns[Line.FieldsName.LineNum]);
            tableQuey.Fields.Add(line.Collumns[Line.FieldsName.ItemCode]);
            tableQuey.Fields.Add(line.Collumns[Line.FieldsName.Dscription]);
            tableQuey.Fields.Add(line.Collumns[Line.FieldsName.CFOPCode]);
            tableQuey.Fields.Add(document.Collumns[Document.FieldsName.ObjType]);
            tableQuey.Fields.Add(document.Collumns[Document.FieldsName.Model]);
            return tableQuey;
        }

        /// <summary>
        /// Movement type codes treated as exits. This array drives GetObjTypeList,
        /// GetParcelasEmAberto and ExisteMovimentoDeBaixaRemovido.
        /// </summary>
        private readonly string[] _tiposMovimentacaoSaida = { "OT", "PE", "AT", "BA" };

        private List<eDocumentObjectType> GetObjTypeList(string pTipoMovId)
        {
            if (_tiposMovimentacaoSaida.Contains(pTipoMovId))
            {
                return new List<eDocumentObjectType>{
                    eDocumentObjectType.DELIVERY,
                    eDocumentObjectType.INVOICE
                };
            }
            else
            {
                return new List<eDocumentObjectType>{
                    eDocumentObjectType.PURCHASE_INVOICE,
                    eDocumentObjectType.PURCHASE_DELIVERY,
                    eDocumentObjectType.PURCHASE_CREDIT_NOTES
                };
            }
        }

        public void AtualizaMovimentoDeBaixa(CiapBem pCIAPBem)
        {
            // Records still in the New state keep that state, so they are treated as new records
            // and not as edits.
            foreach (CiapBemMovCreditos item in this.GetParcelasEmAberto(pCIAPBem))
            {
                item.ParcelaStatusEnum = CiapBemMovCreditosStatusEnum.Baixada;

                if (item.StateRecord != Obberel.DI.eState.New)
                {
                    item.StateRecord = Obberel.DI.eState.Edited;
                }
            }
        }

        public bool ExisteMovimentoDeBaixaEParcelasEmAberto(CiapBem pCIAPBem)
        {
            return GetParcelasEmAberto(pCIAPBem).Any();
        }

        private List<CiapBemMovCreditos> GetParcelasEmAberto(CiapBem pCIAPBem)
        {
            // Only exit movements not marked Deleted count.
            var l = pCIAPBem.CiapBemMovList.Where(v => _tiposMovimentacaoSaida.Contains(v.TipoMovId)
                && !(v.StateRecord == Obberel.DI.eState.Deleted));

            // Min throws on an empty sequence, so with no live exit movement an empty list is
            // returned first.
            if (l.IsEmpty())
            {
                var m = new List<CiapBemMovCreditos>();
                return m;
            }


            // The earliest exit date sets the cutoff. For example, exits on 10 May and 3 June
            // select every Aberto installment dated 10 May or later, comparing dates only.
            DateTime dataMov = l.Min(v => v.DataMov);

            return pCIAPBem.CiapBemMovCreditosList.Where(v => v.DataMov.Date >= dataMov.Date
                && v.ParcelaStatusEnum == CiapBemMovCreditosStatusEnum.Aberto).ToList();
        }

        public bool ExisteMovimentoDeBaixaRemovido(CiapBem pCIAPBem)
        {
            // True when at least one exit movement is in the Deleted state.
            return
                pCIAPBem.CiapBemMovList.Where(v => _tiposMovimentacaoSaida.Contains(v.TipoMovId)
                    && v.StateRecord == Obberel.DI.eState.Deleted)
                    .Any();
        }

        public void AtualizaParcelasComMovimentoDeBaixaRemovido(CiapBem pCIAPBem)
        {
            // Reopens every Baixada installment, whatever its date, and not only those the removed
            // movement had closed.
            foreach (CiapBemMovCreditos item in pCIAPBem.CiapBemMovCreditosList.Where(v => v.ParcelaStatusEnum == CiapBemMovCreditosStatusEnum.Baixada))
            {

                item.ParcelaStatusEnum = CiapBemMovCreditosStatusEnum.Aberto;

                if (item.StateRecord != Obberel.DI.eState.New)
                {
                    item.StateRecord = Obberel.DI.eState.Edited;
                }
            }
        }

        public CiapEncerramento ObterCiapEncerramentoPorEntidaeEPeriodoEComValorMaiorQueZero(int entidadeId, DateTime dataInicial, DateTime dataFinal)
        {
            // Filters on entity, DataRefIn on or after dataInicial, DataReffn on or before
            // dataFinal, TotalApropriado above zero and Fechado status.
            var model = DBTaxOne.CreateObject<CiapEncerramento>();
            var query = new TableQuery(model);

            query.Where.Add(new QueryParam
                (model.Collumns[CiapEncerramento.FieldsName.EntidadeId], eCondition.Equal, entidadeId));

            query.Where.Add(new QueryParam
                (model.Collumns[CiapEncerramento.FieldsName.DataRefIn], eCondition.MoreOrEqual, dataInicial));

            query.Where.Add(new QueryParam
                (model.Collumns[CiapEncerramento.FieldsName.DataReffn], eCondition.LassOrEqual, dataFinal));

            query.Where.Add(new QueryParam
                (model.Collumns[CiapEncerramento.FieldsName.TotalApropriado], eCondition.More, decimal.Zero));

            query.Where.Add(new QueryParam
                (model.Collumns[CiapEncerramento.FieldsName.EncerramentoStatusId], eCondition.Equal, CiapEncerramentoStatusEnum.Fechado));

            // Returns the first match, or null when no row qualifies.
            return model.FillCollection<CiapEncerramento>(query).FirstOrDefault();
        }
    }
}
