/*
 * Builds the flat list of Convenio2012017 rows, one per invoice line, for an entity's outbound
 * documents in a date range. ObterNotas is the only entry point: it loads the entity into
 * _entidade, gets model 21/22/99 notes from NotaModelo22Servicos, and then takes one of two paths.
 * When billing documents are not included, PreencherConvenio maps each note line directly.
 * Otherwise NotasModelos21_22_99 groups notes and billing documents by electronic fiscal number,
 * so all rows of one number share a running item counter and a combined total. Every business
 * partner, document, line and item lookup goes through B1Helper against _entidade.CompanyDb.
 */
using TaxOne.Ecf.UI;
using Newtonsoft.Json;
using Obberel.DI;
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Itens;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Modelo21_22;
using GaldeZa.DI.Modelo22;
using GaldeZa.DI.QRCode;
using GaldeZa.DI.Sped;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using TaxOne.Tipos;

namespace GaldeZa.DI.Convenio.Convenio201_2017
{
    /// <summary>
    /// Holds per-call state in _entidade and _modelo22Servicos, so one instance should not run two
    /// ObterNotas calls at the same time.
    /// </summary>
    public class Convenio2012017Servicos
    {
        /// <summary>
        /// Source of the billing documents read in ObterListaConvenio2012017ComFaturas; it is
        /// resolved once in the constructor and never replaced.
        /// </summary>
        private readonly ITodasNotasDeSaidaDeServico _todasNotasDeSaidaDeServico;
        /// <summary>
        /// Created in the constructor and created again on every ObterNotas call.
        /// </summary>
        private NotaModelo22Servicos _modelo22Servicos;
        private Convenio2012017MoleloFAT _convenio2012017MoleloFAT;
        /// <summary>
        /// Set by ObterNotas; each fill method reads its CompanyDb and ObterOrigem reads its UF, so
        /// ObterNotas must run before any of them.
        /// </summary>
        private Entidade _entidade;
        /// <summary>
        /// Origin codes for OrigemDoItem; only ObterOrigem returns ORIGEM_OUTRA_UF, and the fill
        /// methods always write ORIGEM_MESMA_UF.
        /// </summary>
        private const int ORIGEM_OUTRA_UF = 2;
        private const int ORIGEM_MESMA_UF = 1;
        private const string MODELO_99 = "99";
        /// <summary>
        /// IncluirNfseEFaturas is compared to this text with ordinary string equality, so it
        /// matches exactly "True" and not "true" or "TRUE".
        /// </summary>
        private const string VERDADEIRO = "True";
        private const string MODELO_99_FAT = "00";
        /// <summary>
        /// Written to CnpjSocialParticipante on every row that the billing, NFSe and model 21/22
        /// fill methods build.
        /// </summary>
        private const string CNPJ_SOCIAL_PARTICIPANTE = "00000000000000000000";

        /// <summary>
        /// Resolves the outbound service document source through AppExtentions.Resolve and creates
        /// the model 22 and billing model helpers.
        /// </summary>
        public Convenio2012017Servicos()
        {
            _modelo22Servicos = new NotaModelo22Servicos();
            _todasNotasDeSaidaDeServico = AppExtentions.Resolve<ITodasNotasDeSaidaDeServico>(this);
            _convenio2012017MoleloFAT = new Convenio2012017MoleloFAT();
        }

        /// <summary>
        /// Returns one Convenio2012017 per qualifying document line; the period also receives the
        /// loaded Entidade as a side effect.
        /// </summary>
        public List<Convenio2012017> ObterNotas(Convenio2012017Pariodo convenio2012017Pariodo)
        {
            // Restricts the query to outbound operations (IndicadorOperacaoEnum.Saida) of the
            // entity between the period's start and end dates.
            var dadosPeriodo = new MovimentoFiscalParametros(convenio2012017Pariodo.EntidadeId, string.Empty, new[] { IndicadorOperacaoEnum.Saida }, convenio2012017Pariodo.DataInicioPeriodo, convenio2012017Pariodo.DataFinalPeriodo);
            // Must come before any fill method, since each of them reads _entidade.CompanyDb.
            _entidade = DBTaxOne.GetByKey<Entidade>(convenio2012017Pariodo.EntidadeId);
            convenio2012017Pariodo.Entidade = _entidade;
            _modelo22Servicos = new NotaModelo22Servicos();
            // The include flag reaches the service as text through ToString, and the
            // characteristic filter flag is passed through unchanged.
            var modelo2122S = this._modelo22Servicos.ObterNotasModelo22(dadosPeriodo, modelo: convenio2012017Pariodo.Modelo, flagIncluirNfseEFaturas: convenio2012017Pariodo.IncluirNfseEFaturas.ToString(), flagIncluirPelasCaracteristicas: convenio2012017Pariodo.IncluirPelasCaracteristicas);
            // With the flag set, notes are grouped with billing documents by electronic number; in
            // every other case each note is mapped on its own.
            if (convenio2012017Pariodo.IncluirNfseEFaturas == VERDADEIRO)
            {
                return ObterListaConvenio2012017ComFaturas(modelo2122S, dadosPeriodo);
            }
            return this.PreencherConvenio(modelo2122S);
        }

        private List<Convenio2012017> PreencherConvenio(List<NotaFiscalModelo21_22> modelo2122S)
        {
            var lista = new List<Convenio2012017>();
            foreach (var item in modelo2122S)
            {
                // These three lookups run once per note, before its lines are read.
                BusinessPartner businessPartner = B1Helper.GetBusinessPartner(item.CardCode, this._entidade.CompanyDb);
                BusinessPartnerFiscalID businessPartnerFiscalID = B1Helper.GetBusinessPartnerFiscalId(item.CardCode, this._entidade.CompanyDb);
                Document doc = B1Helper.GetDocument(item.DocEntry, eDocumentObjectType.oInvoices, this._entidade.CompanyDb);
                int contador = 0;
                // Lines are read again from the invoice lines table by DocEntry, not taken from
                // the Document object.
                foreach (var linha in this.ObterLinhasDoDocumento(doc))
                {
                    var comenio = new Convenio2012017();
                    Obberel.DI.B1.Itens.Item item1 = B1Helper.GetItem(linha.ItemCode, this._entidade.CompanyDb);
                    // A note without the characteristic filter keeps every line; a filtered note
                    // keeps only lines whose item code is in its list of valid codes. The item is
                    // looked up for every line, including the ones skipped here.
                    if (!item.NotaValidaParaFiltroPorCaracteristica || item.ItensCodesDeLinhasValidasParaFiltroCaracteristicas.Contains(item1.ItemCode))
                    {
                        // True when the note holds both items that pass and items that fail the
                        // characteristic filter; this picks the total used for TotalDaNota.
                        var valoresRelacionadoComPendencia = item.NotaPossuiItemValidoEItemInvalidoParaFiltroPorCaracteristica;
                        // Grows only for accepted lines, so a note with lines A (skipped), B and C
                        // numbers B as 1 and C as 2.
                        contador = contador + 1;
                        comenio.DataEmissaoDaFatura = item.DataCompetencia != DateTime.MinValue ? item.DataCompetencia : item.DocLanc; //Data de emissão da fatura = Data da competencia
                        comenio.Modelo = item.Model;
                        comenio.Serie = item.SeriesStr;
                        // Uses TaxId0 unless it equals the empty string, in which case TaxId4 is
                        // used; a null TaxId0 is not equal to the empty string and is kept.
                        comenio.CpfCnpjDestinatario = businessPartnerFiscalID.TaxId0 != string.Empty ? businessPartnerFiscalID.TaxId0 : businessPartnerFiscalID.TaxId4;
                        comenio.UF = businessPartner.State1;
                        comenio.NomeRazaoSocial = businessPartner.CardName.MaxLength(35);
                        // Falls back to the internal Serial when the note has no electronic
                        // number, e.g. serial 1234 with an empty number gives NumFatura "1234".
                        comenio.NumFatura = string.IsNullOrEmpty(item.NumeroFiscalEletronico) ? item.Serial.ToString() : item.NumeroFiscalEletronico;
                        comenio.NumOrdemItem = contador;
                        comenio.ItemCode = item1.ItemCode;
                        comenio.ItemName = item1.ItemName.MaxLength(40);
                        comenio.ValorDoItem = linha.Price;
                        comenio.OrigemDoItem = ORIGEM_MESMA_UF;
                        comenio.RazaoSocialParticipante = businessPartner.CardName.MaxLength(35);
                        comenio.CnpjSocialParticipante = businessPartnerFiscalID.TaxId0 != string.Empty ? businessPartnerFiscalID.TaxId0 : businessPartnerFiscalID.TaxId4;
                        // Uses the commercial billing total when it is positive, else the
                        // document's DocTotal; a value of 0 selects DocTotal.
                        comenio.TotalDaFatura = item.ValorTotalFaturaComercial > decimal.Zero ? item.ValorTotalFaturaComercial : doc.DocTotal;
                        comenio.DataEmissaoDaNF = item.DocLanc;
                        comenio.ModeloNF = item.Model;
                        comenio.SerieNF = item.SeriesStr;
                        comenio.DocEntry = item.DocEntry;
                        // Mixed notes report the commercial billing total, and all other notes
                        // report DocTotal, whatever the commercial total holds.
                        comenio.TotalDaNota = valoresRelacionadoComPendencia ? item.ValorTotalFaturaComercial : doc.DocTotal;
                        comenio.ObjType = item.ObjType;
                        comenio.Serial = item.Serial;
                        lista.Add(comenio);
                    }
                }
            }
            return lista;
        }

        /// <summary>
        /// Loads the entity's billing documents for the period and merges them with the notes by
        /// electronic number.
        /// </summary>
        private List<Convenio2012017> ObterListaConvenio2012017ComFaturas(List<NotaFiscalModelo21_22> modelo2122S, MovimentoFiscalParametros parametros)
        {
            var dBTaxOne = new DBTaxOne();
            // Reads every Convenio2012017MoleloFAT row into memory and keeps the first one for
            // this entity; with none, a new default instance supplies the billing model.
            Convenio2012017MoleloFAT convenio2012017MoleloFAT = DBTaxOne.GetAll<Convenio2012017MoleloFAT>().ToList().Where(c => c.EntidadeId == parametros.EntidadeId).FirstOrDefault() ?? new Convenio2012017MoleloFAT();
            // The billing query is limited to the entity's business place, its billing model and
            // the period's start and end dates.
            var parametroDocSaidaServico = new ParametrosDocumentosSAP()
            {
                EntidadeId = parametros.EntidadeId,
                DBTaxOne = dBTaxOne.DataBaseName,
                BPLId = this._entidade.BusinessPlaceId,
                ModeloFaturamento = convenio2012017MoleloFAT.Modelo,
                DataInicial = parametros.DataInicio,
                DataFinal = parametros.DataFim
            };
            var notasSaidaFaturamento = this._todasNotasDeSaidaDeServico.ObterNotasDeSaidaDeFaturamento(parametroDocSaidaServico);
            var list = new List<Convenio2012017>();
            // The list passed in is empty, so the result holds only the rows this call adds.
            list = this.NotasModelos21_22_99(modelo2122S, list, notasSaidaFaturamento);
            return list;
        }

        /// <summary>
        /// Monta a lista do convênio com os modelos 21 e 22 juntamente com o modelo 99 e as faturas,
        /// agrupados pelo número fiscal eletrônico
        /// </summary>
        /// <param name="modelo2122S"></param>
        /// <param name="convenios"></param>
        /// <param name="notasSaidaFaturamento"></param>
        private List<Convenio2012017> NotasModelos21_22_99(List<NotaFiscalModelo21_22> modelo2122S, List<Convenio2012017> convenios, List<LinhaCabecalhoDocumentoSAP> notasSaidaFaturamento)
        {
            // Only model 21 and 22 notes form groups; notes with a null or empty electronic number
            // still form a group here.
            var notasAgrupadas = modelo2122S.Where(c => c.Model == "21" || c.Model == "22")
                .ToList().GroupBy(c => c.NumeroFiscalEletronico);
            // Keeps every group key, including null or empty ones, so
            // PreencherListaFaturamentoSemModelo22 can skip billing documents whose number already
            // had a model 21/22 group. Billing documents with other numbers are added after the
            // loop, each line with item number 1.
            var ModelosAgrupados = notasAgrupadas.Select(c => c.Key).ToList();
            // Groups without an electronic number are skipped, so their notes produce no rows on
            // this path.
            foreach (var agrupadoNumeroFiscal in notasAgrupadas.Where(c => !LinqToDB.Common.Tools.IsNullOrEmpty(c.Key)))
            {
                // Restarted for each electronic number and shared by reference across the three
                // fill calls, so numbering runs on through all rows of one number. Example: a
                // model 22 note with two lines, one NFSe line and one billing line give 1, 2, 3
                // and 4.
                var contador = 0;
                var Modelo21_22_Referencia = new NotaFiscalModelo21_22();
                var notasModelos21_22 = agrupadoNumeroFiscal.Where(c => c.Model == "21" || c.Model == "22").ToList();
                // Equals the group key, since every note in the group carries it; the empty-string
                // fallback only applies to an empty group.
                var numeroFaturaAtual = notasModelos21_22.Select(c => c.NumeroFiscalEletronico).FirstOrDefault() ?? string.Empty;
                // Takes all notes with this number, whatever their model, so NFSe notes also count
                // toward the total.
                var notasAgrupadasNumeroFiscal = modelo2122S
                   .Where(c => c.NumeroFiscalEletronico == numeroFaturaAtual && c.NumeroFiscalEletronico != null)
                   .GroupBy(x => x.NumeroFiscalEletronico);
                // Billing documents store the electronic number in U_TX_NDfe and are matched to
                // the group by it.
                var notasFaturaAgrpadasNumeroFiscal = notasSaidaFaturamento
                    .Where(c => c.U_TX_NDfe == numeroFaturaAtual)
                    .GroupBy(x => x.U_TX_NDfe);
                // The combined line total of every note and billing document with this number;
                // each row of the group carries it as TotalDaFatura.
                var docValorTotal = this.ObterValorTotal(notasAgrupadasNumeroFiscal, notasFaturaAgrpadasNumeroFiscal);


                if (notasModelos21_22.Count > 0)
                {
                    Modelo21_22_Referencia = notasModelos21_22.FirstOrDefault() ?? new NotaFiscalModelo21_22();
                    this.PreencherLista(notasModelos21_22, convenios, ref contador, docValorTotal, Modelo21_22_Referencia);
                }

                // Pesquisa e preenche as NFSe (Nota de serviço)
                var notasModelos99 = modelo2122S.Where(c => c.Model == MODELO_99 && c.NumeroFiscalEletronico == numeroFaturaAtual).ToList();
                // Only model 99 notes whose electronic number matches a model 21/22 group are
                // emitted on this path.
                if (notasModelos99.Count > 0)
                {
                    this.PreencherLista99(notasModelos99, convenios, ref contador, docValorTotal);
                }

                // Pesquisa e preenche as faturas (Nota de serviço)
                if (notasSaidaFaturamento.Count > 0)
                {
                    // Receives the full billing list and keeps only the documents whose U_TX_NDfe
                    // equals the current number.
                    this.PreencherListaFaturamentoComModelo22(notasSaidaFaturamento, convenios, ref contador, docValorTotal, numeroFaturaAtual);
                }
            }

            // Pesquisa e preenche as faturas (Nota de serviço)
            this.PreencherListaFaturamentoSemModelo22(notasSaidaFaturamento, convenios, ModelosAgrupados);
            return convenios;
        }

        /// <summary>
        /// Emits one row per line of each billing document whose number is non-empty and not among
        /// the model 21/22 group keys.
        /// </summary>
        private List<Convenio2012017> PreencherListaFaturamentoSemModelo22(IEnumerable<LinhaCabecalhoDocumentoSAP> notasSaidaFaturamento, List<Convenio2012017> convenios, List<string> numeroFatura)
        {
            // The Contains check runs once per billing document against the key list, including
            // any null or empty keys.
            foreach (var nota in notasSaidaFaturamento.Where(c => !numeroFatura.Contains(c.U_TX_NDfe) && !LinqToDB.Common.Tools.IsNullOrEmpty(c.U_TX_NDfe)))
            {
                BusinessPartner businessPartner = B1Helper.GetBusinessPartner(nota.CardCode, this._entidade.CompanyDb);
                BusinessPartnerFiscalID businessPartnerFiscalID = B1Helper.GetBusinessPartnerFiscalId(nota.CardCode, this._entidade.CompanyDb);
                Document doc = B1Helper.GetDocument(nota.DocEntry, eDocumentObjectType.oInvoices, this._entidade.CompanyDb);
                foreach (var linha in this.ObterLinhasDoDocumento(doc))
                {
                    var convenio2012017 = new Convenio2012017();
                    Obberel.DI.B1.Itens.Item item = B1Helper.GetItem(linha.ItemCode, this._entidade.CompanyDb);
                    // Uses DocDate, or DocDueDate when DocDate is DateTime.MinValue.
                    convenio2012017.DataEmissaoDaFatura = nota.DocDate != DateTime.MinValue ? nota.DocDate : nota.DocDueDate;
                    convenio2012017.CpfCnpjDestinatario = businessPartnerFiscalID.TaxId0 != string.Empty ? businessPartnerFiscalID.TaxId0 : businessPartnerFiscalID.TaxId4;
                    convenio2012017.UF = businessPartner.State1;
                    convenio2012017.NomeRazaoSocial = businessPartner.CardName.MaxLength(35);
                    convenio2012017.NumFatura = nota.U_TX_NDfe;
                    // There is no counter here, so every line of these documents gets item number
                    // 1.
                    convenio2012017.NumOrdemItem = 1;
                    convenio2012017.ItemCode = item.ItemCode;
                    convenio2012017.ItemName = item.ItemName.MaxLength(40);
                    convenio2012017.ValorDoItem = linha.Price;
                    convenio2012017.OrigemDoItem = ORIGEM_MESMA_UF;
                    convenio2012017.RazaoSocialParticipante = businessPartner.CardName.MaxLength(35);
                    convenio2012017.CnpjSocialParticipante = businessPartnerFiscalID.TaxId0 != string.Empty ? businessPartnerFiscalID.TaxId0 : businessPartnerFiscalID.TaxId4;
                    convenio2012017.DocEntry = nota.DocEntry;
                    convenio2012017.ObjType = nota.ObjType;
                    convenio2012017.Modelo = MODELO_99_FAT;
                    convenio2012017.ModeloNF = MODELO_99_FAT;
                    convenio2012017.Serial = 0;
                    // Each row's invoice total is its own line price, and TotalDaNota is zero.
                    convenio2012017.TotalDaFatura = linha.Price;
                    convenio2012017.TotalDaNota = decimal.Zero;
                    // OrigemDoItem was set to ORIGEM_MESMA_UF just above, so this branch runs for
                    // every row: the participant name becomes empty and the CNPJ becomes
                    // CNPJ_SOCIAL_PARTICIPANTE.
                    if (convenio2012017.OrigemDoItem == ORIGEM_MESMA_UF)
                    {
                        convenio2012017.CnpjSocialParticipante = CNPJ_SOCIAL_PARTICIPANTE;
                        convenio2012017.RazaoSocialParticipante = string.Empty;
                    }
                    convenios.Add(convenio2012017);
                }
            }
            return convenios;
        }

        /// <summary>
        /// Adds billing document lines for one electronic number, continuing the caller's counter
        /// and using the group total as the invoice total.
        /// </summary>
        private List<Convenio2012017> PreencherListaFaturamentoComModelo22(IEnumerable<LinhaCabecalhoDocumentoSAP> notasModelos21_22, List<Convenio2012017> convenios, ref int contador, decimal docValorTotal, string numeroFaturaAtual)
        {
            // The parameter holds billing documents, not model 21/22 notes; the filter keeps only
            // those matching numeroFaturaAtual.
            foreach (var nota in notasModelos21_22.Where(c => c.U_TX_NDfe == numeroFaturaAtual && !LinqToDB.Common.Tools.IsNullOrEmpty(c.U_TX_NDfe)))
            {
                BusinessPartner businessPartner = B1Helper.GetBusinessPartner(nota.CardCode, this._entidade.CompanyDb);
                BusinessPartnerFiscalID businessPartnerFiscalID = B1Helper.GetBusinessPartnerFiscalId(nota.CardCode, this._entidade.CompanyDb);
                Document doc = B1Helper.GetDocument(nota.DocEntry, eDocumentObjectType.oInvoices, this._entidade.CompanyDb);
                foreach (var linha in this.ObterLinhasDoDocumento(doc))
                {
                    var convenio2012017 = new Convenio2012017();
                    Obberel.DI.B1.Itens.Item item = B1Helper.GetItem(linha.ItemCode, this._entidade.CompanyDb);
                    // The increment reaches the caller through ref, so the next group member
                    // continues from here.
                    contador = contador + 1;
                    convenio2012017.DataEmissaoDaFatura = nota.DocDate != DateTime.MinValue ? nota.DocDate : nota.DocDueDate;
                    convenio2012017.CpfCnpjDestinatario = businessPartnerFiscalID.TaxId0 != string.Empty ? businessPartnerFiscalID.TaxId0 : businessPartnerFiscalID.TaxId4;
                    convenio2012017.UF = businessPartner.State1;
                    convenio2012017.NomeRazaoSocial = businessPartner.CardName.MaxLength(35);
                    convenio2012017.NumFatura = nota.U_TX_NDfe;
                    convenio2012017.NumOrdemItem = contador;
                    convenio2012017.ItemCode = item.ItemCode;
                    convenio2012017.ItemName = item.ItemName.MaxLength(40);
                    convenio2012017.ValorDoItem = linha.Price;
                    convenio2012017.OrigemDoItem = ORIGEM_MESMA_UF;
                    convenio2012017.RazaoSocialParticipante = businessPartner.CardName.MaxLength(35);
                    convenio2012017.CnpjSocialParticipante = businessPartnerFiscalID.TaxId0 != string.Empty ? businessPartnerFiscalID.TaxId0 : businessPartnerFiscalID.TaxId4;
                    convenio2012017.DocEntry = nota.DocEntry;
                    convenio2012017.ObjType = nota.ObjType;
                    convenio2012017.Modelo = MODELO_99_FAT;
                    convenio2012017.ModeloNF = MODELO_99_FAT;
                    convenio2012017.Serial = 0;
                    convenio2012017.TotalDaNota = decimal.Zero;
                    // Every row of the number carries the same TotalDaFatura, the combined total
                    // from ObterValorTotal.
                    convenio2012017.TotalDaFatura = docValorTotal;
                    if (convenio2012017.OrigemDoItem == ORIGEM_MESMA_UF)
                    {
                        convenio2012017.RazaoSocialParticipante = string.Empty;
                        convenio2012017.CnpjSocialParticipante = CNPJ_SOCIAL_PARTICIPANTE;
                    }
                    convenios.Add(convenio2012017);
                }
            }
            return convenios;
        }
        /// <summary>
        /// Preenche convenio de NFSe
        /// </summary>
        /// <param name="notasModelos21_22"></param>
        /// <param name="convenios"></param>
        /// <param name="contador"></param>
        /// <returns></returns>
        private List<Convenio2012017> PreencherLista99(List<NotaFiscalModelo21_22> notasModelos21_22, List<Convenio2012017> convenios, ref int contador, decimal docValorTotal)
        {
            // The caller passes only model 99 notes with the current number, so in practice only
            // the MODELO_99 branch below runs.
            foreach (var nota in notasModelos21_22.Where(c => !LinqToDB.Common.Tools.IsNullOrEmpty(c.NumeroFiscalEletronico)))
            {
                BusinessPartner businessPartner = B1Helper.GetBusinessPartner(nota.CardCode, this._entidade.CompanyDb);
                BusinessPartnerFiscalID businessPartnerFiscalID = B1Helper.GetBusinessPartnerFiscalId(nota.CardCode, this._entidade.CompanyDb);
                Document doc = B1Helper.GetDocument(nota.DocEntry, eDocumentObjectType.oInvoices, this._entidade.CompanyDb);
                foreach (var linha in this.ObterLinhasDoDocumento(doc))
                {
                    var convenio2012017 = new Convenio2012017();
                    Obberel.DI.B1.Itens.Item item = B1Helper.GetItem(linha.ItemCode, this._entidade.CompanyDb);
                    // Continues the numbering left by PreencherLista for the same electronic
                    // number.
                    contador = contador + 1;
                    convenio2012017.DataEmissaoDaFatura = nota.DataCompetencia != DateTime.MinValue ? nota.DataCompetencia : nota.DocLanc; //Data de emissão da fatura = Data da competencia
                    convenio2012017.CpfCnpjDestinatario = businessPartnerFiscalID.TaxId0 != string.Empty ? businessPartnerFiscalID.TaxId0 : businessPartnerFiscalID.TaxId4;
                    convenio2012017.UF = businessPartner.State1;
                    convenio2012017.NomeRazaoSocial = businessPartner.CardName.MaxLength(35);
                    convenio2012017.NumFatura = nota.NumeroFiscalEletronico;
                    convenio2012017.NumOrdemItem = contador;
                    convenio2012017.ItemCode = item.ItemCode;
                    convenio2012017.ItemName = item.ItemName.MaxLength(40);
                    convenio2012017.ValorDoItem = linha.Price;
                    convenio2012017.OrigemDoItem = ORIGEM_MESMA_UF;
                    convenio2012017.RazaoSocialParticipante = businessPartner.CardName.MaxLength(35);
                    convenio2012017.CnpjSocialParticipante = businessPartnerFiscalID.TaxId0 != string.Empty ? businessPartnerFiscalID.TaxId0 : businessPartnerFiscalID.TaxId4;
                    convenio2012017.DocEntry = nota.DocEntry;
                    convenio2012017.ObjType = nota.ObjType;
                    convenio2012017.Serial = nota.Serial;
                    // Set before the model branches, so both NFSe rows and model 21/22 rows carry
                    // the group total.
                    convenio2012017.TotalDaFatura = docValorTotal;

                    // Notes that are not model 99 keep their own model, series, launch date and
                    // line price as the note total.
                    if (nota.Model != MODELO_99)
                    {
                        convenio2012017.DataEmissaoDaNF = nota.DocLanc;
                        convenio2012017.Modelo = nota.Model;
                        convenio2012017.ModeloNF = nota.Model;
                        convenio2012017.TotalDaNota = linha.Price;
                        convenio2012017.Serie = nota.SeriesStr;
                    }
                    // Model 99 notes are written with MODELO_99_FAT, serial 0 and a zero note
                    // total; DataEmissaoDaNF and Serie are left unset.
                    if (nota.Model == MODELO_99)
                    {
                        convenio2012017.Modelo = MODELO_99_FAT;
                        convenio2012017.ModeloNF = MODELO_99_FAT;
                        convenio2012017.Serial = 0;
                        convenio2012017.TotalDaNota = decimal.Zero;
                    }
                    // OrigemDoItem was just set to ORIGEM_MESMA_UF, so this replacement of the
                    // participant fields applies to every row.
                    if (convenio2012017.OrigemDoItem == ORIGEM_MESMA_UF)
                    {
                        convenio2012017.RazaoSocialParticipante = string.Empty;
                        convenio2012017.CnpjSocialParticipante = CNPJ_SOCIAL_PARTICIPANTE;
                    }
                    convenios.Add(convenio2012017);
                }
            }
            return convenios;
        }

        /// <summary>
        /// Builds rows for the model 21/22 notes of one electronic number; the reference note
        /// parameter is not read in this method.
        /// </summary>
        private List<Convenio2012017> PreencherLista(List<NotaFiscalModelo21_22> notasModelos21_22, List<Convenio2012017> convenios, ref int contador, decimal docValorTotal, NotaFiscalModelo21_22 modelo21_22Referencia)
        {
            // Notes without an electronic number are skipped, but the caller's groups already
            // exclude them.
            foreach (var nota in notasModelos21_22.Where(c => !LinqToDB.Common.Tools.IsNullOrEmpty(c.NumeroFiscalEletronico)))
            {
                BusinessPartner businessPartner = B1Helper.GetBusinessPartner(nota.CardCode, this._entidade.CompanyDb);
                BusinessPartnerFiscalID businessPartnerFiscalID = B1Helper.GetBusinessPartnerFiscalId(nota.CardCode, this._entidade.CompanyDb);
                Document doc = B1Helper.GetDocument(nota.DocEntry, eDocumentObjectType.oInvoices, this._entidade.CompanyDb);
                foreach (var linha in this.ObterLinhasDoDocumento(doc))
                {
                    var convenio2012017 = new Convenio2012017();
                    Obberel.DI.B1.Itens.Item item = B1Helper.GetItem(linha.ItemCode, this._entidade.CompanyDb);
                    // The counter starts at 0 for each number, so the first line of the group is
                    // item 1.
                    contador = contador + 1;
                    convenio2012017.DataEmissaoDaFatura = nota.DataCompetencia != DateTime.MinValue ? nota.DataCompetencia : nota.DocLanc; //Data de emissão da fatura = Data da competencia
                    convenio2012017.CpfCnpjDestinatario = businessPartnerFiscalID.TaxId0 != string.Empty ? businessPartnerFiscalID.TaxId0 : businessPartnerFiscalID.TaxId4;
                    convenio2012017.UF = businessPartner.State1;
                    convenio2012017.NomeRazaoSocial = businessPartner.CardName.MaxLength(35);
                    convenio2012017.NumFatura = nota.NumeroFiscalEletronico;
                    convenio2012017.NumOrdemItem = contador;
                    convenio2012017.ItemCode = item.ItemCode;
                    convenio2012017.ItemName = item.ItemName.MaxLength(40);
                    convenio2012017.ValorDoItem = linha.Price;
                    convenio2012017.OrigemDoItem = ORIGEM_MESMA_UF;
                    convenio2012017.RazaoSocialParticipante = businessPartner.CardName.MaxLength(35);
                    convenio2012017.CnpjSocialParticipante = businessPartnerFiscalID.TaxId0 != string.Empty ? businessPartnerFiscalID.TaxId0 : businessPartnerFiscalID.TaxId4;
                    convenio2012017.DocEntry = nota.DocEntry;
                    convenio2012017.ObjType = nota.ObjType;
                    convenio2012017.Serial = nota.Serial;
                    convenio2012017.TotalDaFatura = docValorTotal;

                    // For model 21/22 notes this branch always runs, so TotalDaNota is the line
                    // price while TotalDaFatura is the group total.
                    if (nota.Model != MODELO_99)
                    {
                        convenio2012017.DataEmissaoDaNF = nota.DocLanc;
                        convenio2012017.Modelo = nota.Model;
                        convenio2012017.ModeloNF = nota.Model;
                        // Example: a 100.00 line in a group totalling 180.00 gives TotalDaNota
                        // 100.00 and TotalDaFatura 180.00.
                        convenio2012017.TotalDaNota = linha.Price;
                        convenio2012017.Serie = nota.SeriesStr;
                    }
                    if (nota.Model == MODELO_99)
                    {
                        convenio2012017.Modelo = MODELO_99_FAT;
                        convenio2012017.ModeloNF = MODELO_99_FAT;
                        convenio2012017.Serial = 0;
                        convenio2012017.TotalDaNota = decimal.Zero;
                    }
                    if (convenio2012017.OrigemDoItem == ORIGEM_MESMA_UF)
                    {
                        convenio2012017.RazaoSocialParticipante = string.Empty;
                        convenio2012017.CnpjSocialParticipante = CNPJ_SOCIAL_PARTICIPANTE;
                    }
                    convenios.Add(convenio2012017);
                }
            }
            return convenios;
        }

        /// <summary>
        /// Adds up the line prices of every note and billing document in the given groupings and
        /// returns 0 when both are empty.
        /// </summary>
        private decimal ObterValorTotal(IEnumerable<IGrouping<string, NotaFiscalModelo21_22>> notasAgrupadasNumeroFiscal, IEnumerable<IGrouping<string, LinhaCabecalhoDocumentoSAP>> notasFaturaAgrpadasNumeroFiscal)
        {
            var docValorTotal = 0M;
            foreach(var notasAgrupadas in notasAgrupadasNumeroFiscal)
            {
                foreach(var nota in notasAgrupadas)
                {
                    Document doc = B1Helper.GetDocument(nota.DocEntry, eDocumentObjectType.oInvoices, this._entidade.CompanyDb);
                    var linhasDoDocumento = this.ObterLinhasDoDocumento(doc);
                    // Each document is fetched again and its lines summed by Price, so the total
                    // is built from lines and not from the document header.
                    docValorTotal += linhasDoDocumento.Sum(c => c.Price);

                }
            }
            // Billing documents are looked up as invoices too, with the same line query.
            foreach (var notasAgrupadas in notasFaturaAgrpadasNumeroFiscal)
            {
                foreach (var nota in notasAgrupadas)
                {
                    Document doc = B1Helper.GetDocument(nota.DocEntry, eDocumentObjectType.oInvoices, this._entidade.CompanyDb);
                    var linhasDoDocumento = this.ObterLinhasDoDocumento(doc);
                    docValorTotal += linhasDoDocumento.Sum(c => c.Price);

                }
            }

            return docValorTotal;
        }

        /// <summary>
        /// Reads the lines of a document from the invoice lines table, matching its DocEntry in the
        /// entity's company database.
        /// </summary>
        private List<Obberel.DI.B1.Documents.Line> ObterLinhasDoDocumento(Document doc)
        {
            var linha = new Obberel.DI.B1.Documents.Line(this._entidade.CompanyDb, eDocumentObjectType.oInvoices);
            // The second argument is passed as false; the query gets its only condition below.
            var queryLinhasDoDocumento = new TableQuery(linha, false);
            // Equality on DocEntry is the only filter, so the lines come from the invoice lines
            // table whatever kind of document doc is.
            queryLinhasDoDocumento.Where.Add(new QueryParam(linha.Collumns[Obberel.DI.B1.Documents.Line.FieldsName.DocEntry], eCondition.Equals, doc.DocEntry));
            return linha.FillCollection<Obberel.DI.B1.Documents.Line>(queryLinhasDoDocumento);
        }

        /// <summary>
        /// Returns ORIGEM_MESMA_UF when the partner's State1 equals the entity's UF, and
        /// ORIGEM_OUTRA_UF otherwise, including when either value is null and the other is not.
        /// </summary>
        private int ObterOrigem(BusinessPartner parceiro)
        {
            if (parceiro.State1 == this._entidade.UF)
            {
                return ORIGEM_MESMA_UF;
            }
            return ORIGEM_OUTRA_UF;
        }
    }
}
