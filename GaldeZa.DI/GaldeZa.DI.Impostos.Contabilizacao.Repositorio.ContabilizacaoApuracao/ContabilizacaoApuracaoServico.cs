/*
 * Turns a closed tax assessment period into SAP Business One documents through the SAPbobsCOM API,
 * and keeps local history tables in step with those documents. CriarContabilizacaoImposto
 * validates the period and then builds balanced journal entries (LCMs) for each accounting
 * scenario. It builds one entry per scenario, or one per state resumo for the three
 * multi-assessment tax types. It logs each outcome and finally writes the period's accounting
 * status. CriarProvisionamento instead adds service purchase invoices from provisioning settings.
 * Every created document is recorded as an open HistoricoContabilizacaoDocumentoGerado row, which
 * the cancel and sync methods later mark Cancelado; DefinirUsuario must set _usuario before any
 * such row is written.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Users;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.Tipos;
using GaldeZa.Ecf.UI;
using GaldeZa.DI.Impostos.Contabilizacao.Dominio;

namespace GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao
{
    /// <summary>
    /// Its two mutable fields are set during a public call and read by later private steps, so
    /// calls on one instance must not overlap.
    /// </summary>
    public class ContabilizacaoApuracaoServico
    {
        /// <summary>
        /// Source of SAP journal-entry lines, resolved once in the constructor and read only by
        /// AtualizarLancamentosContabeis to learn which generated LCMs were cancelled in SAP.
        /// </summary>
        private GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes.ITodasAsLinhasDoLCMDoSAP _todasAsLinhasDoLCMDoSap;
        /// <summary>
        /// SAP user found in the entity's company database by DefinirUsuario. Its USERID is stamped
        /// on every generated-document history row, so it must be set before AdicionarHistoricoLCM
        /// or AdicionarHistoricoNotaEntrada runs.
        /// </summary>
        private User _usuario;
        /// <summary>
        /// Cleared by either LCM generator when a journal entry's Add fails.
        /// CriarContabilizacaoImposto reads it once at the end to choose between Contabilizado and
        /// ContabilizadoComErros, then resets it to true.
        /// </summary>
        private bool _lcmsSemErros = true;

        public ContabilizacaoApuracaoServico()
        {
            // Resolves the implementation through the application's container, passing this
            // instance as context.
            _todasAsLinhasDoLCMDoSap = AppExtentions.Resolve<GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes.ITodasAsLinhasDoLCMDoSAP>(this);
        }

        /// <summary>
        /// Creates one purchase invoice for every pair of provisioning configuration and period
        /// detail, each valued at the detail's ValorRecolher: two configurations and three details
        /// yield six invoices. A missing tax throws before anything is created. An Add failure
        /// throws and stops both loops; invoices already added stay in SAP and keep their history
        /// rows.
        /// </summary>
        public void CriarProvisionamento(ApuracaoPeriodo apuracaoPeriodo, Company company)
        {
            // Details are read before the tax check; an empty list simply produces no invoices.
            var periodoDetalhes = DBGaldeZa.CreateObject<ApuracaoPeriodoDetalhe>().GetByPeriodoDetalhes(apuracaoPeriodo.ID).ToList();

            var entidade = DBGaldeZa.GetByKey<Entidades.Entidade>(apuracaoPeriodo.Entidade, "Entidade");
            var imposto = DBGaldeZa.GetByKey<Imposto>(apuracaoPeriodo.Imposto, "Imposto");

            if (imposto == null)
            {
                throw new Exception($"Não foi encontrado o imposto com ID {apuracaoPeriodo.Imposto} na apuração {apuracaoPeriodo.ID}.");
            }

            // Sets _usuario before the loop because AdicionarHistoricoNotaEntrada reads it for
            // every invoice.
            DefinirUsuario(entidade);

            // Configurations are filtered only by the period's tax id, so every configuration of
            // that tax is applied to this entity.
            var configuracoesProvisionamento = ObterConfiguracaoProvisionamento(apuracaoPeriodo);

            foreach (var provisionamento in configuracoesProvisionamento)
            {
                foreach (var periodoDetalhe in periodoDetalhes)
                {
                    // A fresh business object per invoice, so header and line values from the
                    // previous iteration are not carried into the next document.
                    var notaEntrada = company.GetBusinessObject(BoObjectTypes.oPurchaseInvoices) as Documents;

                    DefinirCabecalhoNotaEntrada(apuracaoPeriodo, provisionamento, notaEntrada, entidade);
                    DefinirLinhasNotaEntrada(apuracaoPeriodo, provisionamento, notaEntrada, imposto, periodoDetalhe.ValorRecolher);

                    // Add returns zero on success; any other code is reported together with the
                    // company's last error text.
                    if (notaEntrada.Add() != 0)
                    {
                        throw new Exception(string.Format("Erro ao tentar adicionar nota de provisinamento da entidade [{0}] - {1}", apuracaoPeriodo.Entidade, company.GetLastErrorDescription()));
                    }

                    // Must follow the successful Add directly, since the history takes the new key
                    // from GetNewObjectKey, which refers to the most recently added object.
                    AdicionarHistoricoNotaEntrada(apuracaoPeriodo, provisionamento, company, entidade, imposto, periodoDetalhe.ValorRecolher);
                }
            }
        }

        /// <summary>
        /// Looks up the connected user name in the entity's CompanyDb, so the stored USERID belongs
        /// to that company database.
        /// </summary>
        private void DefinirUsuario(Entidade entidade)
        {
            _usuario = B1Helper.GetUser(Connection.Instance.ConnectionParameter.UserName, entidade.CompanyDb);
        }

        /// <summary>
        /// Fills the invoice header: document, tax and due dates all take the period's last day,
        /// while partner, sequence, model and comments come from the configuration.
        /// </summary>
        private void DefinirCabecalhoNotaEntrada(ApuracaoPeriodo apuracaoPeriodo,
                                                 ConfiguracaoProvisionamentoImposto configuracao,
                                                 Documents notaEntrada,
                                                 Entidade entidade)
        {
            notaEntrada.DocDate = apuracaoPeriodo.DataFinal;
            notaEntrada.TaxDate = apuracaoPeriodo.DataFinal;
            notaEntrada.DocDueDate = apuracaoPeriodo.DataFinal;
            notaEntrada.CardCode = configuracao.CodParceiro;
            notaEntrada.CardName = configuracao.NomeParceiro;

            // Control account and payment method are assigned only when configured; otherwise the
            // object's own values are left untouched.
            if (!string.IsNullOrEmpty(configuracao.CodigoContaControle))
            {
                notaEntrada.ControlAccount = configuracao.CodigoContaControle;
            }

            // Service type lets the single line carry an account and a description instead of an
            // item code.
            notaEntrada.DocType = SAPbobsCOM.BoDocumentTypes.dDocument_Service;
            notaEntrada.SequenceCode = configuracao.CodSeq;
            // ModelId is numeric in the configuration but the API property takes a string.
            notaEntrada.SequenceModel = Convert.ToString(configuracao.ModelId);

            if (!string.IsNullOrEmpty(configuracao.CodPagamento))
            {
                notaEntrada.PaymentMethod = configuracao.CodPagamento;
            }
            notaEntrada.Comments = configuracao.Obervacoes;

            // A zero BusinessPlaceId is treated as unset, so the branch is assigned only when the
            // entity has one.
            if (entidade.BusinessPlaceId != 0)
            {
                notaEntrada.BPL_IDAssignedToInvoice = entidade.BusinessPlaceId;
            }
        }

        /// <summary>
        /// Writes the single line of the invoice. Quantity is 1, so Price and LineTotal carry the
        /// same amount, both rounded to two places: 1234.567 becomes 1234.57. Tax code, account and
        /// CFOP come from the configuration.
        /// </summary>
        private void DefinirLinhasNotaEntrada(ApuracaoPeriodo apuracaoPeriodo,
                                              ConfiguracaoProvisionamentoImposto configuracao,
                                              Documents notaEntrada,
                                              Imposto imposto,
                                              decimal valorImposto)
        {
            notaEntrada.Lines.ItemDescription = imposto.Descricao;
            notaEntrada.Lines.Quantity = 1;
            notaEntrada.Lines.Price = Math.Round(valorImposto.To<double>(), 2);
            notaEntrada.Lines.LineTotal = Math.Round(valorImposto.To<double>(), 2);
            notaEntrada.Lines.TaxCode = configuracao.CodigoImposto;
            notaEntrada.Lines.AccountCode = configuracao.CodigoConta;
            notaEntrada.Lines.CFOPCode = configuracao.CFOP;
            // Marks the line as subject to withholding tax.
            notaEntrada.Lines.WTLiable = SAPbobsCOM.BoYesNoEnum.tYES;
        }

        /// <summary>
        /// Records the invoice just added as an open generated document for the period, with its
        /// value and the user from _usuario. It takes the DocEntry from GetNewObjectKey, so it must
        /// run before any other object is added on the same company.
        /// </summary>
        private void AdicionarHistoricoNotaEntrada(ApuracaoPeriodo apuracaoPeriodo,
                                                   ConfiguracaoProvisionamentoImposto configuracao,
                                                   Company company,
                                                   Entidade entidade,
                                                   Imposto imposto,
                                                   decimal valorNota)
        {
            var historico = DBGaldeZa.CreateObject<HistoricoContabilizacaoDocumentoGerado>();

            historico.ApuracaoId = apuracaoPeriodo.ID;
            historico.Imposto = imposto.Descricao;
            historico.StatusId = (int)Dominio.StatusHistoricoContabilizacaoDocumentoGeradoEnum.EmAberto;
            // GetNewObjectKey returns the key as a string; it is converted to int for the history
            // column.
            historico.DocEntry = company.GetNewObjectKey().To<int>();
            historico.ObjType = (int)BoObjectTypes.oPurchaseInvoices;
            // Creation time comes from the database server rather than from the local machine.
            historico.DataCriacao = DataBaseAdapter.GetServerDate();
            historico.UserId = this._usuario.USERID;
            historico.EntidadeId = entidade.ID;
            historico.Valor = valorNota;
            historico.Add();
        }

        /// <summary>
        /// Returns every generated-document row of the period whatever its status or ObjType;
        /// callers filter by StatusId themselves.
        /// </summary>
        public List<HistoricoContabilizacaoDocumentoGerado> ObterHistoricoDocumentosGeradosPorApuracao(ApuracaoPeriodo apuracaoPeriodo)
        {
            var historico = DBGaldeZa.CreateObject<HistoricoContabilizacaoDocumentoGerado>();
            var tableQuery = new TableQuery(historico);

            // The only filter is the assessment period ID.
            tableQuery.Where.Add(new QueryParam(historico.Collumns[HistoricoContabilizacaoDocumentoGerado.FieldsName.ApuracaoId], eCondition.Equal, apuracaoPeriodo.ID));

            return historico.FillCollection<HistoricoContabilizacaoDocumentoGerado>(tableQuery).ToList();
        }

        /// <summary>
        /// Returns the period's log messages, newest first by Data.
        /// </summary>
        public List<HistoricoContabilizacao> ObterHistoricoContabilizacaoPorApuracao(ApuracaoPeriodo apuracaoPeriodo)
        {
            var historico = DBGaldeZa.CreateObject<HistoricoContabilizacao>();
            var tableQuery = new TableQuery(historico);

            tableQuery.Where.Add(new QueryParam(historico.Collumns[HistoricoContabilizacao.FieldsName.ApuracaoId], eCondition.Equal, apuracaoPeriodo.ID));
            tableQuery.OrderBy.Add(new OrderBy(new QueryParam(new HistoricoContabilizacao().Collumns[HistoricoContabilizacao.FieldsName.Data], eOrder.Desc)) { Order = eOrder.Desc });

            return historico.FillCollection<HistoricoContabilizacao>(tableQuery).ToList();
        }

        /// <summary>
        /// True when the period still has at least one EmAberto generated-document row. Cancelled
        /// rows don't count, so cancelling every LCM allows accounting to run again.
        /// </summary>
        public bool ExisteAlgumDocumentoGeradoNoPeriodo(ApuracaoPeriodo apuracaoPeriodo)
        {
            var historico = DBGaldeZa.CreateObject<HistoricoContabilizacaoDocumentoGerado>();
            var tableQuery = new TableQuery(historico);

            tableQuery.Where.Add(new QueryParam(historico.Collumns[HistoricoContabilizacaoDocumentoGerado.FieldsName.ApuracaoId], eCondition.Equal, apuracaoPeriodo.ID));
            tableQuery.Where.Add(new QueryParam(historico.Collumns[HistoricoContabilizacaoDocumentoGerado.FieldsName.StatusId], eCondition.Equal, (int)Dominio.StatusHistoricoContabilizacaoDocumentoGeradoEnum.EmAberto));

            return historico.FillCollection<HistoricoContabilizacaoDocumentoGerado>(tableQuery).ToList().Any();
        }

        /// <summary>
        /// Reads the provisioning configurations through a single key/value filter on the tax id.
        /// </summary>
        private List<ConfiguracaoProvisionamentoImposto> ObterConfiguracaoProvisionamento(ApuracaoPeriodo apuracaoPeriodo)
        {
            var filtros = new KeyValuePair<string, object>(ConfiguracaoProvisionamentoImposto.FieldsName.ImpostoId, apuracaoPeriodo.Imposto);
            return DBGaldeZa.GetAll<ConfiguracaoProvisionamentoImposto>(new[] { filtros });
        }

        /// <summary>
        /// Cancels each generated document not yet Cancelado: it opens the document as a purchase
        /// invoice, adds its cancellation document and then marks the history row Cancelado. The
        /// first failure throws. Rows handled before it stay cancelled, and a rerun skips them by
        /// status.
        /// </summary>
        public void CancelarNotasEntradaGeradas(ApuracaoPeriodo apuracaoPeriodo, Company company)
        {
            var documentosGeradosPorApuracoes = ObterHistoricoDocumentosGeradosPorApuracao(apuracaoPeriodo);

            foreach (var documentoGerado in documentosGeradosPorApuracoes)
            {
                if (documentoGerado.StatusId != (int)Dominio.StatusHistoricoContabilizacaoDocumentoGeradoEnum.Cancelado)
                {
                    var docGeradoParaCancelar = company.GetBusinessObject(BoObjectTypes.oPurchaseInvoices) as Documents;

                    // GetByKey returns false when the stored DocEntry no longer resolves to a
                    // purchase invoice.
                    if (!docGeradoParaCancelar.GetByKey(documentoGerado.DocEntry))
                    {
                        throw new Exception($"Não foi encontrado nota de entrada com o ID: {documentoGerado.DocEntry}");
                    }

                    Documents notaCancelamento = docGeradoParaCancelar.CreateCancellationDocument();

                    // The error text is captured right after CreateCancellationDocument and
                    // replaced with a generic message when empty. The null check below can then
                    // report something meaningful.
                    var erro = company.GetLastErrorDescription();
                    erro = string.IsNullOrEmpty(erro) ? "Erro não catalogado." : erro;

                    if (notaCancelamento == default(Documents))
                    {
                        throw new Exception("Erro ao cancelar a nota: " + erro);
                    }

                    // Creating the cancellation document only prepares it; nothing is posted until
                    // this Add succeeds.
                    if (notaCancelamento.Add() != 0)
                    {
                        throw new Exception(
                            string.Format("Erro ao tentar cancelar contas a receber da nota [{0}] - {1}", documentoGerado.DocEntry, company.GetLastErrorDescription())
                        );
                    }

                    // The row is flagged Modified before Update, the same order used for every
                    // update in this class.
                    documentoGerado.StateRecord = eState.Modified;
                    documentoGerado.StatusId = (int)Dominio.StatusHistoricoContabilizacaoDocumentoGeradoEnum.Cancelado;
                    documentoGerado.Update();
                }
            }
        }

        /// <summary>
        /// Entry point for accounting a period. Order matters: the user is set before any history
        /// row, validation throws before any LCM is built, each scenario is then generated, and
        /// only afterwards is the period status written from _lcmsSemErros. Exceptions raised
        /// inside a generator propagate to the caller.
        /// </summary>
        public void CriarContabilizacaoImposto(ParametrosContabilizacao parametrosContabilizacao, Company company)
        {
            var entidade = DBGaldeZa.GetByKey<Entidade>(parametrosContabilizacao.ApuracaoPeriodo.Entidade, "Entidade");

            DefinirUsuario(entidade);

            ValidarInformacoes(parametrosContabilizacao);

            foreach (var cenarioContabilizacao in parametrosContabilizacao.CenariosContabilizacao)
            {
                // ST and DIFAL types take the per-state path, which decides per state whether to
                // generate. The period-wide VerificarSeCenarioDeveSerGerado check is therefore not
                // applied to them.
                if (EhTipoImpostoComMaisDeUmaApuracao(parametrosContabilizacao.Imposto.Tipo))
                {
                    GerarVariosLCMSPorImposto(cenarioContabilizacao, company, parametrosContabilizacao, entidade);
                    // Logs a message for each resumo state that has no line in this scenario, but
                    // only if the scenario has at least one line with a state.
                    AdicionarHistoricoCasoApuracaoNaoTenhaCenario(parametrosContabilizacao, cenarioContabilizacao);
                    continue;
                }

                // For single-assessment taxes, the whole scenario is skipped when the period
                // totals point to the other scenario type.
                if (!VerificarSeCenarioDeveSerGerado(cenarioContabilizacao, parametrosContabilizacao))
                {
                    continue;
                }

                GerarUmLCMPorImposto(cenarioContabilizacao, company, parametrosContabilizacao, entidade);
            }

            // Any failed Add in any scenario turns the whole period into ContabilizadoComErros,
            // even if other LCMs were created.
            var statusContabilizacao = _lcmsSemErros ? Apuracao.StatusPeriodoContabilizacaoEnum.Contabilizado : Apuracao.StatusPeriodoContabilizacaoEnum.ContabilizadoComErros;

            AtualizarStatusContabilizacaoPeriodo(parametrosContabilizacao.ApuracaoPeriodo, statusContabilizacao);

            // Reset so a later call on the same instance starts without errors.
            _lcmsSemErros = true;
        }

        /// <summary>
        /// Builds one journal entry for the whole scenario. Each scenario line with a non-zero
        /// value adds a debit/credit pair of equal amount: lines worth 100, 0 and 40 give four
        /// journal lines D100, C100, D40, C40 and totals of 140 per side. An unbalanced total
        /// throws. A failed Add is logged and flagged through _lcmsSemErros instead of throwing,
        /// and the method returns without writing success history.
        /// </summary>
        private void GerarUmLCMPorImposto(Dominio.CenarioContabilizacao cenarioContabilizacao,
                                          Company company,
                                          ParametrosContabilizacao parametrosContabilizacao,
                                          Entidade entidade)
        {
            string mensegem = string.Empty;

            var lcm = company.GetBusinessObject(BoObjectTypes.oJournalEntries) as JournalEntries;

            // Header first, because DefinirInformacoesLinhaLCM copies the header's DueDate and
            // TaxDate onto every line.
            DefinirInformacoesCabecalhoLCM(lcm, parametrosContabilizacao, cenarioContabilizacao);

            var valorCredito = 0M;
            var valorDebito = 0M;
            // Tells DefinirInformacoesLinhaLCM whether the entry's initial line is still unused.
            var primeiraLinha = true;
            foreach (var cenarioContabilizacaoLinha in cenarioContabilizacao.CenarioContabilizacaoLinhas)
            {
                var valorLinha = ObterValorLinhaAPartirDaApuracaoOuAjuste(parametrosContabilizacao, cenarioContabilizacao, cenarioContabilizacaoLinha, cenarioContabilizacaoLinha.CenarioContabilizacaoAjustes);

                // Zero-valued lines are skipped. If every line is zero, no line is filled and Add
                // is still attempted.
                if (valorLinha == 0)
                {
                    continue;
                }

                DefinirInformacoesLinhaLCM(lcm, parametrosContabilizacao.Imposto, cenarioContabilizacao, cenarioContabilizacaoLinha, entidade, valorLinha, ref primeiraLinha, ref valorCredito, ref valorDebito);
            }

            // Compares the accumulated sides before calling Add and throws with the scenario name
            // and entity, which stops the whole run.
            if (valorCredito - valorDebito != 0)
            {
                throw new Exception($"A contabilização do cenário [{ObterNomeCenario(cenarioContabilizacao.TipoCenario)}] da entidade [{entidade.ID}]-[{entidade.RazaoSocial}] está inválida: valor da contabilização (crédito - débito) [{valorCredito - valorDebito}].");
            }

            if (lcm.Add() != 0)
            {
                var mensagemErro = string.Format("Erro ao tentar adicionar o LCM da entidade [{0}] - do cenário [{1}] - {2}", parametrosContabilizacao.ApuracaoPeriodo.Entidade, ObterNomeCenario(cenarioContabilizacao.TipoCenario), company.GetLastErrorDescription());
                _lcmsSemErros = false;
                AdicionarHistoricoContabilizacao(parametrosContabilizacao.ApuracaoPeriodo, mensagemErro);
                return;
            }

            // Records the new journal entry as an open generated document, storing the absolute
            // credit total as its value.
            AdicionarHistoricoLCM(parametrosContabilizacao.ApuracaoPeriodo, company, entidade, parametrosContabilizacao.Imposto, Math.Abs(valorCredito));
            // Runs only after a successful Add, so missing-state messages are not logged when the
            // entry failed.
            AdicionarHistoricoCasoApuracaoNaoTenhaCenario(parametrosContabilizacao, cenarioContabilizacao);

            mensegem = $"LCM criado com sucesso para o cenário [{ObterNomeCenario(cenarioContabilizacao.TipoCenario)}].";

            AdicionarHistoricoContabilizacao(parametrosContabilizacao.ApuracaoPeriodo, mensegem);
        }

        /// <summary>
        /// For the multi-assessment types, builds a separate journal entry per
        /// ApuracaoPeriodoResumo. It uses the scenario line whose Estado equals that resumo's UF,
        /// or an empty line when none matches. Each entry holds exactly one debit/credit pair. A
        /// failed Add is logged and flagged as in GerarUmLCMPorImposto, but the loop continues with
        /// the next state; an unbalanced pair throws.
        /// </summary>
        private void GerarVariosLCMSPorImposto(Dominio.CenarioContabilizacao cenarioContabilizacao,
                                               Company company,
                                               ParametrosContabilizacao parametrosContabilizacao,
                                               Entidade entidade)
        {
            foreach (var apuracaoResumo in parametrosContabilizacao.ApuracoesPeriodoResumo)
            {
                string mensegem = string.Empty;

                var lcm = company.GetBusinessObject(BoObjectTypes.oJournalEntries) as JournalEntries;

                var valorCredito = 0M;
                var valorDebito = 0M;
                var primeiraLinha = true;

                // Every line needs a non-null Estado, since Equals is called on it. If a state has
                // several lines, the first one wins.
                var cenarioContabilizacaoLinha = cenarioContabilizacao.CenarioContabilizacaoLinhas.FirstOrDefault(c => c.Estado.Equals(apuracaoResumo.UF))
                                                 ?? new Dominio.CenarioContabilizacaoLinha();

                // Decides from this state's own totals with strict comparisons. Equal non-zero
                // totals therefore generate nothing for either scenario type.
                if (VerificarSeCenarioDeveSerGeradoVariosRecolhimentos(parametrosContabilizacao, cenarioContabilizacaoLinha, cenarioContabilizacao, apuracaoResumo) && cenarioContabilizacaoLinha != null)
                {
                    // Passing the line and UF makes the header pick that state's recolhimento and
                    // due day.
                    DefinirInformacoesCabecalhoLCM(lcm, parametrosContabilizacao, cenarioContabilizacao, cenarioContabilizacaoLinha, apuracaoResumo.UF);

                    // The value helper narrows resumos to the line's Estado when the scenario's
                    // TipoImpostoId is one of the three multi-state types. The amount then comes
                    // from this state's resumo rather than from all of them.
                    var valorLinha = ObterValorLinhaAPartirDaApuracaoOuAjuste(parametrosContabilizacao, cenarioContabilizacao, cenarioContabilizacaoLinha, cenarioContabilizacaoLinha.CenarioContabilizacaoAjustes);

                    if (valorLinha == 0)
                    {
                        // Skips this state only; the journal entry object built so far is dropped
                        // without Add.
                        continue;
                    }

                    DefinirInformacoesLinhaLCM(lcm, parametrosContabilizacao.Imposto, cenarioContabilizacao, cenarioContabilizacaoLinha, entidade, valorLinha, ref primeiraLinha, ref valorCredito, ref valorDebito);

                    if (valorCredito - valorDebito != 0)
                    {
                        throw new Exception($"A contabilização do cenário [{ObterNomeCenario(cenarioContabilizacao.TipoCenario)}] da entidade [{entidade.ID}]-[{entidade.RazaoSocial}] está inválida: valor da contabilização (crédito - débito) [{valorCredito - valorDebito}].");
                    }

                    // Each state's entry is added independently, so earlier states stay posted
                    // when a later one fails.
                    if (lcm.Add() != 0)
                    {
                        var mensagemErro = string.Format("Erro ao tentar adicionar o LCM da entidade [{0}] - do cenário [{1}] - {2}", parametrosContabilizacao.ApuracaoPeriodo.Entidade, ObterNomeCenario(cenarioContabilizacao.TipoCenario), company.GetLastErrorDescription());
                        AdicionarHistoricoContabilizacao(parametrosContabilizacao.ApuracaoPeriodo, mensagemErro);
                        _lcmsSemErros = false;
                    }
                    else
                    {
                        AdicionarHistoricoLCM(parametrosContabilizacao.ApuracaoPeriodo, company, entidade, parametrosContabilizacao.Imposto, Math.Abs(valorCredito));
                        mensegem = $"LCM criado com sucesso para o cenário [{ObterNomeCenario(cenarioContabilizacao.TipoCenario)}] - [{apuracaoResumo.UF}]";

                        AdicionarHistoricoContabilizacao(parametrosContabilizacao.ApuracaoPeriodo, mensegem);
                    }
                }
            }
        }

        /// <summary>
        /// Readable scenario name for messages. Unknown types give an empty string, leaving empty
        /// brackets in the text.
        /// </summary>
        private string ObterNomeCenario(int tipoCenario)
        {
            switch (tipoCenario)
            {
                case (int)TipoCenarioContabilizacaoEnum.ImpostoApagar:
                    return "Imposto a Pagar";
                case (int)TipoCenarioContabilizacaoEnum.SaldoTransportar:
                    return "Saldo a Transportar";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Period-wide check for single-assessment taxes. Debits are TotalDebitos plus
        /// ValorImpostoRecolher and credits are TotalCreditos plus ValorSaldoCredorTransp, each
        /// summed over all resumos. If both are zero, every scenario is generated. Otherwise
        /// ImpostoApagar runs when debits are at least credits and SaldoTransportar when credits
        /// are at least debits. Debits 150 against credits 100 run only ImpostoApagar, and 120
        /// against 120 run both. Other scenario types never run.
        /// </summary>
        private bool VerificarSeCenarioDeveSerGerado(Dominio.CenarioContabilizacao cenarioContabilizacao, ParametrosContabilizacao parametrosContabilizacao)
        {
            var totalDebitoApuracao = parametrosContabilizacao.ApuracoesPeriodoResumo.Sum(c => c.TotalDebitos) +
                                      parametrosContabilizacao.ApuracoesPeriodoResumo.Sum(c => c.ValorImpostoRecolher);

            var totalCreditoApuracao = parametrosContabilizacao.ApuracoesPeriodoResumo.Sum(c => c.TotalCreditos) +
                                       parametrosContabilizacao.ApuracoesPeriodoResumo.Sum(c => c.ValorSaldoCredorTransp);

            if ((totalDebitoApuracao + totalCreditoApuracao) == 0)
            {
                return true;
            }

            switch (cenarioContabilizacao.TipoCenario)
            {
                case (int)TipoCenarioContabilizacaoEnum.ImpostoApagar:
                    return totalDebitoApuracao >= totalCreditoApuracao;
                case (int)TipoCenarioContabilizacaoEnum.SaldoTransportar:
                    return totalCreditoApuracao >= totalDebitoApuracao;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Per-state version for the multi-assessment path. Debits also include
        /// ValorDebitoEspecial, and the comparisons are strict: a state with debits 90 and credits
        /// 90 generates neither scenario, while 90 against 60 generates only ImpostoApagar. Zero on
        /// both sides still returns true.
        /// </summary>
        private bool VerificarSeCenarioDeveSerGeradoVariosRecolhimentos(ParametrosContabilizacao parametrosContabilizacao, Dominio.CenarioContabilizacaoLinha cenarioContabilizacaoLinha, Dominio.CenarioContabilizacao cenarioContabilizacao, ApuracaoPeriodoResumo apuracoesPeriodoResumo)
        {
            var totalDebitoApuracao = apuracoesPeriodoResumo.TotalDebitos + apuracoesPeriodoResumo.ValorImpostoRecolher + apuracoesPeriodoResumo.ValorDebitoEspecial;

            var totalCreditoApuracao = apuracoesPeriodoResumo.TotalCreditos + apuracoesPeriodoResumo.ValorSaldoCredorTransp;

            if ((totalDebitoApuracao + totalCreditoApuracao) == 0)
            {
                return true;
            }

            switch (cenarioContabilizacao.TipoCenario)
            {
                case (int)TipoCenarioContabilizacaoEnum.ImpostoApagar:
                    return totalDebitoApuracao > totalCreditoApuracao;
                case (int)TipoCenarioContabilizacaoEnum.SaldoTransportar:
                    return totalCreditoApuracao > totalDebitoApuracao;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Picks the amount for one scenario line from the field named by CampoApuracao and sums it
        /// across resumos. For ST and DIFAL scenarios the resumos are first narrowed to the line's
        /// Estado. With resumos SP 100 and RJ 50, a line for RJ on Divida yields 50. Unknown fields
        /// give 0, which both callers treat as nothing to post.
        /// </summary>
        private decimal ObterValorLinhaAPartirDaApuracaoOuAjuste(ParametrosContabilizacao parametrosContabilizacao, Dominio.CenarioContabilizacao cenarioContabilizacao, Dominio.CenarioContabilizacaoLinha cenarioContabilizacaoLinha, List<Dominio.CenarioContabilizacaoAjuste> cenarioContabilizacaoAjustes)
        {
            var apuracoesPeriodoResumo = parametrosContabilizacao.ApuracoesPeriodoResumo;

            if (cenarioContabilizacao.TipoImpostoId == (int)TipoImpostoEnum.ICMSSubstituicao ||
                cenarioContabilizacao.TipoImpostoId == (int)TipoImpostoEnum.DifAlqInterEstadual ||
                cenarioContabilizacao.TipoImpostoId == (int)TipoImpostoEnum.DifDIFALEmenda87 )
            {
                apuracoesPeriodoResumo = apuracoesPeriodoResumo.Where(c => c.UF == cenarioContabilizacaoLinha.Estado).ToList();
            }

            switch (cenarioContabilizacaoLinha.CampoApuracao)
            {
                case (int)CamposApuracaoContabilizacaoEnum.Divida:
                    return apuracoesPeriodoResumo.Sum(c => c.ValorImpostoRecolher);
                case (int)CamposApuracaoContabilizacaoEnum.Apuracao:
                    return apuracoesPeriodoResumo.Sum(c => c.ValorSaldoApuracao);
                case (int)CamposApuracaoContabilizacaoEnum.DocMovFiscal:
                    return apuracoesPeriodoResumo.Sum(c => c.ValorCreditoMovFiscal);
                case (int)CamposApuracaoContabilizacaoEnum.ISSRetido:
                    return apuracoesPeriodoResumo.Sum(c => c.ValorIssRetido);
                case (int)CamposApuracaoContabilizacaoEnum.DocMovFiscalDebito:
                    return apuracoesPeriodoResumo.Sum(c => c.ValorDebitoMovFiscal);
                case (int)CamposApuracaoContabilizacaoEnum.SaldoCredorPeriodoAnterior:
                    return apuracoesPeriodoResumo.Sum(c => c.ValorSaldoCredorAnterior);
                case (int)CamposApuracaoContabilizacaoEnum.SaldoCredorPeriodoSeguinte:
                    return apuracoesPeriodoResumo.Sum(c => c.ValorSaldoCredorTransp);
                // Both adjustment fields sum the period's adjustment movements whose
                // AjusteApuracao code is listed on the line. The state filter above does not apply
                // to them, and a line with no codes gives 0.
                case (int)CamposApuracaoContabilizacaoEnum.AjusteApuracaoMovimento:
                    string[] codigosAjustes = cenarioContabilizacaoAjustes.Select(c => c.CodigoAjuste).ToArray();
                    return
                        parametrosContabilizacao.AjustesApuracaoMovimentos.Where(c => codigosAjustes.Contains(c.AjusteApuracao)).Sum(c => c.Valor);
                case (int)CamposApuracaoContabilizacaoEnum.DebitoEspecial:
                    string[] codigosAjustesEsp = cenarioContabilizacaoAjustes.Select(c => c.CodigoAjuste).ToArray();
                    return
                        parametrosContabilizacao.AjustesApuracaoMovimentos.Where(c => codigosAjustesEsp.Contains(c.AjusteApuracao)).Sum(c => c.Valor);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Guards run before any LCM, in this order: the period must be Fechado, there must be at
        /// least one scenario and at least one resumo, no open generated document may remain, some
        /// total must be non-zero, and each state needs a due day. Each failure throws with a
        /// message for the user.
        /// </summary>
        private void ValidarInformacoes(ParametrosContabilizacao parametrosContabilizacao)
        {
            if (parametrosContabilizacao.ApuracaoPeriodo.Status != (int)Apuracao.StatusPeriodoEnum.Fechado)
            {
                throw new Exception("É necessário fechar o período antes de realizar a contabilização.");
            }

            if (!parametrosContabilizacao.CenariosContabilizacao.Any())
            {
                throw new Exception(
                    $"Não existe nenhum cenário cadastrado para a entidade [{parametrosContabilizacao.Entidade.ID}] - [{parametrosContabilizacao.Entidade.RazaoSocial}].");
            }

            if (parametrosContabilizacao.ApuracoesPeriodoResumo == null ||
                !parametrosContabilizacao.ApuracoesPeriodoResumo.Any())
            {
                throw new Exception("Selecione o período para carregar o resumo da apuração.");
            }

            // Blocks a second accounting until every open generated row has been cancelled, which
            // keeps each period to one live set of entries.
            if (ExisteAlgumDocumentoGeradoNoPeriodo(parametrosContabilizacao.ApuracaoPeriodo))
            {
                throw new Exception("Foram gerados LCM's nesse periodo. Cancele eles antes de realizar outra contabilização.");
            }

            // These totals differ from the generation checks: credits here add
            // ValorCreditoMovFiscal instead of ValorSaldoCredorTransp.
            var totalDebitoApuracao = parametrosContabilizacao.ApuracoesPeriodoResumo.Sum(c => c.TotalDebitos) +
                                      parametrosContabilizacao.ApuracoesPeriodoResumo.Sum(c => c.ValorImpostoRecolher) +
                                       parametrosContabilizacao.ApuracoesPeriodoResumo.Sum(c => c.ValorDebitoEspecial);

            var totalCreditoApuracao = parametrosContabilizacao.ApuracoesPeriodoResumo.Sum(c => c.TotalCreditos) +
                                       parametrosContabilizacao.ApuracoesPeriodoResumo.Sum(c => c.ValorCreditoMovFiscal);

            // Only when both totals are zero does accounting stop; a period with only credits or
            // only debits passes.
            if (totalDebitoApuracao == 0 && totalCreditoApuracao == 0)
            {
                throw new Exception("Não existe valor para realizar a contabilização. Tente reabrir o período.");
            }

            ValidarImpostoRecolhimento(parametrosContabilizacao.Imposto.ImpostoRecolhimentos, parametrosContabilizacao.ApuracoesPeriodoResumo);
        }

        /// <summary>
        /// For each resumo state, uses the recolhimento of the same Estado or, failing that, the
        /// first one, and requires its DiasVencimento to convert to a non-zero number. With
        /// recolhimentos only for SP, a resumo for RJ falls back to the SP record and passes if
        /// that has a due day.
        /// </summary>
        private void ValidarImpostoRecolhimento(List<ImpostoRecolhimento> impostoRecolhimentos, List<ApuracaoPeriodoResumo> apuracoesPeriodoResumo)
        {
            if (impostoRecolhimentos.IsEmpty() || apuracoesPeriodoResumo.IsEmpty())
            {
                throw new Exception("A Data de vencimento não foi definida na aba \"Configurações de Recolhimento\" no Cadastro do Imposto");
            }

            foreach (var apuracao in apuracoesPeriodoResumo)
            {
                var impostoRecolhimento = impostoRecolhimentos.FirstOrDefault(x => x.Estado == apuracao.UF) ?? impostoRecolhimentos.FirstOrDefault();

                // The exception names the state whose fallback record still has no due day.
                if (impostoRecolhimento == null || impostoRecolhimento.DiasVencimento.To<int>() == 0)
                {
                    throw new Exception("A Data de vencimento não foi definida na aba \"Configurações de Recolhimento\" no Cadastro do Imposto para o estado " + apuracao.UF);
                }
            }
        }

        /// <summary>
        /// Sets the memo and the three header dates. The recolhimento is chosen by entity and
        /// state, then by state alone, then the first one, then an empty object. The state is the
        /// given UF or, without one, the first resumo's UF. The due date uses that day number in
        /// the period's month and moves it one month forward.
        /// </summary>
        private void DefinirInformacoesCabecalhoLCM(JournalEntries lcm,
                                          ParametrosContabilizacao parametrosContabilizacao,
                                          Dominio.CenarioContabilizacao cenarioContabilizacao,
                                          Dominio.CenarioContabilizacaoLinha cenarioContabilizacaoLinha = null,
                                          string estadoRecolhimento = null)
        {
            lcm.Memo = cenarioContabilizacao.Observacao;

            var estadoAtual = estadoRecolhimento ?? parametrosContabilizacao.ApuracoesPeriodoResumo.FirstOrDefault()?.UF;
            var impostoRecolhimento = parametrosContabilizacao.Imposto.ImpostoRecolhimentos.FirstOrDefault(x => x.EntidadeId == parametrosContabilizacao.Entidade.ID && x.Estado == estadoAtual) ??
                                      parametrosContabilizacao.Imposto.ImpostoRecolhimentos.FirstOrDefault(x => x.Estado == estadoAtual) ??
                                      parametrosContabilizacao.Imposto.ImpostoRecolhimentos.FirstOrDefault() ?? new ImpostoRecolhimento();

            // Example: DiasVencimento 15 in a period month of any length gives the 15th of the
            // next month.
            int diasVencimento = impostoRecolhimento.DiasVencimento.To<int>();
            DateTime ultimoDiaMes = new DateTime(
                parametrosContabilizacao.ApuracaoPeriodo.DataFinal.Year,
                parametrosContabilizacao.ApuracaoPeriodo.DataFinal.Month, 1).AddMonths(1).AddDays(-1);

            // A day beyond the month's end is cut to its last day before the DateTime is built,
            // because an out-of-range day would throw. The later AddMonths also clamps, so the
            // 31st moved into a 30-day month lands on the 30th.
            diasVencimento = (diasVencimento > ultimoDiaMes.Day) ? ultimoDiaMes.Day : diasVencimento;
            var dataVencimento = new DateTime(parametrosContabilizacao.ApuracaoPeriodo.DataFinal.Year, parametrosContabilizacao.ApuracaoPeriodo.DataFinal.Month, diasVencimento).AddMonths(1);
            // For multi-assessment types with a line, the due date is rebuilt from the line's own
            // state recolhimento. When none is found, that helper returns the period's last day
            // unshifted.
            if (EhTipoImpostoComMaisDeUmaApuracao(parametrosContabilizacao.Imposto.Tipo) && cenarioContabilizacaoLinha != null)
            {
                dataVencimento = ObterDataVencimentoPeloRecolhimento(parametrosContabilizacao.Imposto, parametrosContabilizacao.Entidade, cenarioContabilizacaoLinha, parametrosContabilizacao.ApuracaoPeriodo.DataFinal);
            }

            // TipoDataContabilizacao decides which header dates take the due date: all three, only
            // DueDate, or none. Unknown values behave like UltimoDiaDoPeriodo.
            switch (cenarioContabilizacao.TipoDataContabilizacao)
            {
                case (int)TipoDataContabilizacaoEnum.UltimoDiaDoPeriodo:
                    lcm.DueDate = parametrosContabilizacao.ApuracaoPeriodo.DataFinal;
                    lcm.ReferenceDate = parametrosContabilizacao.ApuracaoPeriodo.DataFinal;
                    lcm.TaxDate = parametrosContabilizacao.ApuracaoPeriodo.DataFinal;
                    break;
                case (int)TipoDataContabilizacaoEnum.DiaDoVencimento:
                    lcm.DueDate = dataVencimento;
                    lcm.ReferenceDate = dataVencimento;
                    lcm.TaxDate = dataVencimento;
                    break;
                case (int)TipoDataContabilizacaoEnum.DiaDoVencimentoDataLancamentoUltimoDiaPeriodo:
                    lcm.DueDate = dataVencimento;
                    lcm.ReferenceDate = parametrosContabilizacao.ApuracaoPeriodo.DataFinal;
                    lcm.TaxDate = parametrosContabilizacao.ApuracaoPeriodo.DataFinal;
                    break;
                default:
                    lcm.DueDate = parametrosContabilizacao.ApuracaoPeriodo.DataFinal;
                    lcm.ReferenceDate = parametrosContabilizacao.ApuracaoPeriodo.DataFinal;
                    lcm.TaxDate = parametrosContabilizacao.ApuracaoPeriodo.DataFinal;
                    break;
            }
        }

        /// <summary>
        /// Appends one debit line on CodigoContaDebito and one credit line on CodigoContaCredito,
        /// both for valorLinha, and adds valorLinha to both running totals. A new journal entry's
        /// Lines already sit on one empty line, so the first call writes its debit there. Later
        /// calls open a new line first. Partner codes, memo, project, the five cost dimensions and
        /// the branch are copied only when set.
        /// </summary>
        private void DefinirInformacoesLinhaLCM(JournalEntries lcm,
                                                Imposto imposto,
                                                Dominio.CenarioContabilizacao cenarioContabilizacao,
                                                Dominio.CenarioContabilizacaoLinha cenarioContabilizacaoLinha,
                                                Entidade entidade,
                                                decimal valorLinha,
                                                ref bool primeiraLinha,
                                                ref decimal valorCredito,
                                                ref decimal valorDebito)
        {
            if (!primeiraLinha)
            {
                // Skipped for the first pair so no blank line is left at the top of the entry.
                lcm.Lines.Add();
            }

            lcm.Lines.AccountCode = cenarioContabilizacaoLinha.CodigoContaDebito;
            // ShortName is set only when a partner code is configured for the debit side.
            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.CodigoParceiroDebito))
            {
                lcm.Lines.ShortName = cenarioContabilizacaoLinha.CodigoParceiroDebito;
            }
            lcm.Lines.Debit = valorLinha.To<double>();
            lcm.Lines.Credit = 0;
            valorDebito = valorDebito + valorLinha;
            // Line dates copy the header, which is why the header must be filled first;
            // ReferenceDate1 takes the tax date.
            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.Observacoes))
            {
                lcm.Lines.LineMemo = cenarioContabilizacaoLinha.Observacoes;
            }

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.CodigoProjeto))
            {
                lcm.Lines.ProjectCode = cenarioContabilizacaoLinha.CodigoProjeto;
            }

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.Dimensao1))
            {
                lcm.Lines.CostingCode = cenarioContabilizacaoLinha.Dimensao1;
            }

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.Dimensao2))
            {
                lcm.Lines.CostingCode2 = cenarioContabilizacaoLinha.Dimensao2;
            }

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.Dimensao3))
            {
                lcm.Lines.CostingCode3 = cenarioContabilizacaoLinha.Dimensao3;
            }

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.Dimensao4))
            {
                lcm.Lines.CostingCode4 = cenarioContabilizacaoLinha.Dimensao4;
            }

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.Dimensao5))
            {
                lcm.Lines.CostingCode5 = cenarioContabilizacaoLinha.Dimensao5;
            }

            if (entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = entidade.BusinessPlaceId;
            }

            // Opens the credit line. The cursor now points at it, so the following assignments
            // fill the credit side.
            lcm.Lines.Add();

            lcm.Lines.AccountCode = cenarioContabilizacaoLinha.CodigoContaCredito;
            // Same optional partner rule as the debit side, using the credit partner code.
            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.CodigoParceiroCredito))
            {
                lcm.Lines.ShortName = cenarioContabilizacaoLinha.CodigoParceiroCredito;
            }
            lcm.Lines.Debit = 0;
            lcm.Lines.Credit = valorLinha.To<double>();
            valorCredito = valorCredito + valorLinha;
            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.Observacoes))
            {
                lcm.Lines.LineMemo = cenarioContabilizacaoLinha.Observacoes;
            }

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.CodigoProjeto))
            {
                lcm.Lines.ProjectCode = cenarioContabilizacaoLinha.CodigoProjeto;
            }

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.Dimensao1))
            {
                lcm.Lines.CostingCode = cenarioContabilizacaoLinha.Dimensao1;
            }

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.Dimensao2))
            {
                lcm.Lines.CostingCode2 = cenarioContabilizacaoLinha.Dimensao2;
            }

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.Dimensao3))
            {
                lcm.Lines.CostingCode3 = cenarioContabilizacaoLinha.Dimensao3;
            }

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.Dimensao4))
            {
                lcm.Lines.CostingCode4 = cenarioContabilizacaoLinha.Dimensao4;
            }

            if (!string.IsNullOrEmpty(cenarioContabilizacaoLinha.Dimensao5))
            {
                lcm.Lines.CostingCode5 = cenarioContabilizacaoLinha.Dimensao5;
            }

            if (entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = entidade.BusinessPlaceId;
            }

            // Tells the next call to add a line before writing its debit.
            primeiraLinha = false;
        }

        /// <summary>
        /// Recolhimentos for ST and DIFAL types are matched to the scenario line's Estado; every
        /// other type uses the entity's own UF.
        /// </summary>
        private List<ImpostoRecolhimento> ObterImpostoRecolhimentoPeloEstado(Imposto imposto, Entidade entidade, Dominio.CenarioContabilizacaoLinha cenarioContabilizacaoLinha)
        {
            if (imposto.Tipo == (int)TipoImpostoEnum.ICMSSubstituicao ||
                imposto.Tipo == (int)TipoImpostoEnum.DifAlqInterEstadual ||
                imposto.Tipo == (int)TipoImpostoEnum.DifDIFALEmenda87 )
            {
                return imposto.ImpostoRecolhimentos.Where(c => c.Estado == cenarioContabilizacaoLinha.Estado).ToList();
            }

            return imposto.ImpostoRecolhimentos.Where(c => c.Estado == entidade.UF).ToList();
        }

        /// <summary>
        /// Due date for the multi-assessment path, computed from the period's last day. Without a
        /// matching recolhimento that date is returned as is, with no month shift, and an empty
        /// DiasVencimento keeps its day. The day is capped at the month's length and then moved one
        /// month, so a base on the 31st with DiasVencimento 10 gives the 10th of the next month.
        /// </summary>
        private DateTime ObterDataVencimentoPeloRecolhimento(Imposto imposto, Entidade entidade, Dominio.CenarioContabilizacaoLinha cenarioContabilizacaoLinha, DateTime dataVencimentoAntiga)
        {
            var recolhimento = ObterImpostoRecolhimentoPeloEstado(imposto, entidade, cenarioContabilizacaoLinha).FirstOrDefault();

            if (recolhimento == null)
            {
                return dataVencimentoAntiga;
            }

            int diasVencimento = string.IsNullOrEmpty(recolhimento.DiasVencimento) ? dataVencimentoAntiga.Day : recolhimento.DiasVencimento.To<int>();
            diasVencimento = Math.Min(diasVencimento, DateTime.DaysInMonth(dataVencimentoAntiga.Year, dataVencimentoAntiga.Month));
            DateTime dataVencimento
                = new DateTime(dataVencimentoAntiga.Year, dataVencimentoAntiga.Month, diasVencimento);

            dataVencimento = dataVencimento.AddMonths(1);

            return dataVencimento;
        }

        /// <summary>
        /// Same record as for invoices but with the journal-entry ObjType. DocEntry holds the key
        /// just returned by GetNewObjectKey, which AtualizarLancamentosContabeis later matches
        /// against SAP TransIds.
        /// </summary>
        private void AdicionarHistoricoLCM(ApuracaoPeriodo apuracaoPeriodo, Company company, Entidade entidade, Imposto imposto, decimal valorApuracao)
        {
            var historico = DBGaldeZa.CreateObject<HistoricoContabilizacaoDocumentoGerado>();

            historico.ApuracaoId = apuracaoPeriodo.ID;
            historico.Imposto = imposto.Descricao;
            historico.StatusId = (int)Dominio.StatusHistoricoContabilizacaoDocumentoGeradoEnum.EmAberto;
            historico.DocEntry = company.GetNewObjectKey().To<int>();
            historico.ObjType = (int)BoObjectTypes.oJournalEntries;
            historico.DataCriacao = DataBaseAdapter.GetServerDate();
            historico.UserId = this._usuario.USERID;
            historico.EntidadeId = entidade.ID;
            historico.Valor = valorApuracao;
            historico.Add();
        }

        /// <summary>
        /// Appends a free-text log row to the period with the server date;
        /// ObterHistoricoContabilizacaoPorApuracao reads these back newest first.
        /// </summary>
        private void AdicionarHistoricoContabilizacao(ApuracaoPeriodo apuracaoPeriodo, string mensagem)
        {
            var historico = DBGaldeZa.CreateObject<HistoricoContabilizacao>();

            historico.ApuracaoId = apuracaoPeriodo.ID;
            historico.Data = DataBaseAdapter.GetServerDate();
            historico.Descricao = mensagem;
            historico.Add();
        }

        /// <summary>
        /// Logs, for each resumo UF, that the scenario has no line for it. Scenarios whose lines
        /// carry no Estado at all log nothing. Lines for SP and RJ with resumos SP, RJ and MG
        /// produce one message, for MG.
        /// </summary>
        private void AdicionarHistoricoCasoApuracaoNaoTenhaCenario(ParametrosContabilizacao parametrosContabilizacao, Dominio.CenarioContabilizacao cenarioContabilizacao)
        {
            var cenariosCadastrados = cenarioContabilizacao.CenarioContabilizacaoLinhas.Where(c => !string.IsNullOrEmpty(c.Estado)).Select(c => c.Estado).ToList();

            if (!cenariosCadastrados.Any())
            {
                return;
            }

            foreach (var apuracaoPeriodoResumo in parametrosContabilizacao.ApuracoesPeriodoResumo)
            {
                if (!cenarioContabilizacao.CenarioContabilizacaoLinhas.Any(c => c.Estado.Equals(apuracaoPeriodoResumo.UF)))
                {
                    var mensagem = "Não existe cenário para o estado " + apuracaoPeriodoResumo.UF + ".";

                    AdicionarHistoricoContabilizacao(parametrosContabilizacao.ApuracaoPeriodo, mensagem);
                }
            }
        }

        /// <summary>
        /// Writes the status straight to the database through Update. Callers pass Contabilizado,
        /// ContabilizadoComErros or NaoContabilizado.
        /// </summary>
        private void AtualizarStatusContabilizacaoPeriodo(ApuracaoPeriodo apuracaoPeriodo, Apuracao.StatusPeriodoContabilizacaoEnum statusPeriodoContabilizacao)
        {
            apuracaoPeriodo.StatusContabilizacao = (int)statusPeriodoContabilizacao;
            apuracaoPeriodo.StateRecord = eState.Modified;
            apuracaoPeriodo.Update();
        }

        /// <summary>
        /// All scenarios of a tax type, with CarregarLinhas called on each before returning.
        /// </summary>
        public List<Dominio.CenarioContabilizacao> ObterTodosCenariosContabilizacoesPor(int tipoImposto)
        {
            var cenarios = DBGaldeZa.CreateObject<Dominio.CenarioContabilizacao>();
            var tableQuery = new TableQuery(cenarios);

            tableQuery.Where.Add(new QueryParam(cenarios.Collumns[Dominio.CenarioContabilizacao.FieldsName.TipoImpostoId], eCondition.Equal, tipoImposto));

            var oCenarios = cenarios.FillCollection<Dominio.CenarioContabilizacao>(tableQuery).ToList();

            oCenarios.ForEach(c => c.CarregarLinhas());

            return oCenarios;
        }

        /// <summary>
        /// Same query narrowed to Status 1 and a single entity; these are the scenarios with lines
        /// loaded.
        /// </summary>
        public List<Dominio.CenarioContabilizacao> ObterTodosCenariosContabilizacoesAtivosPorImpostoEEntidade(int tipoImposto, int entidade)
        {
            var cenarios = DBGaldeZa.CreateObject<Dominio.CenarioContabilizacao>();
            var tableQuery = new TableQuery(cenarios);

            tableQuery.Where.Add(new QueryParam(cenarios.Collumns[Dominio.CenarioContabilizacao.FieldsName.TipoImpostoId], eCondition.Equal, tipoImposto));
            tableQuery.Where.Add(new QueryParam(cenarios.Collumns[Dominio.CenarioContabilizacao.FieldsName.Status], eCondition.Equal, 1));
            tableQuery.Where.Add(new QueryParam(cenarios.Collumns[Dominio.CenarioContabilizacao.FieldsName.EntidadeId], eCondition.Equal, entidade));

            var oCenarios = cenarios.FillCollection<Dominio.CenarioContabilizacao>(tableQuery).ToList();

            oCenarios.ForEach(c => c.CarregarLinhas());

            return oCenarios;
        }

        /// <summary>
        /// Builds an unsaved copy of a scenario with fresh line and adjustment objects; nothing
        /// here calls Add. Only the assigned fields are copied. Values such as Observacao,
        /// TipoDataContabilizacao, a line's Estado or ContabilizarAjuste stay at the new objects'
        /// defaults.
        /// </summary>
        public Dominio.CenarioContabilizacao ObterCenarioDpulicado(Dominio.CenarioContabilizacao cenarioParaDuplicar)
        {
            var cenario = DBGaldeZa.CreateObject<Dominio.CenarioContabilizacao>();

            cenario.TipoImpostoId = cenarioParaDuplicar.TipoImpostoId;
            cenario.EntidadeId = cenarioParaDuplicar.EntidadeId;
            cenario.TipoCenario = cenarioParaDuplicar.TipoCenario;
            cenario.Status = cenarioParaDuplicar.Status;
            cenario.CodigoProjeto = cenarioParaDuplicar.CodigoProjeto;

            foreach (var linha in cenarioParaDuplicar.CenarioContabilizacaoLinhas)
            {
                var linhaCenario = DBGaldeZa.CreateObject<Dominio.CenarioContabilizacaoLinha>();

                linhaCenario.CodigoContaCredito = linha.CodigoContaCredito;
                linhaCenario.CodigoParceiroCredito = linha.CodigoParceiroCredito;
                linhaCenario.CodigoContaDebito = linha.CodigoContaDebito;
                linhaCenario.CodigoParceiroDebito = linha.CodigoParceiroDebito;
                linhaCenario.CampoApuracao = linha.CampoApuracao;
                linhaCenario.Observacoes = linha.Observacoes;
                linhaCenario.Dimensao1 = linha.Dimensao1;
                linhaCenario.Dimensao2 = linha.Dimensao2;
                linhaCenario.Dimensao3 = linha.Dimensao3;
                linhaCenario.Dimensao4 = linha.Dimensao4;
                linhaCenario.Dimensao5 = linha.Dimensao5;
                linhaCenario.CodigoProjeto = linha.CodigoProjeto;

                foreach (var ajuste in linha.CenarioContabilizacaoAjustes)
                {
                    var ajusteCenario = DBGaldeZa.CreateObject<Dominio.CenarioContabilizacaoAjuste>();
                    ajusteCenario.CodigoAjuste = ajuste.CodigoAjuste;
                    ajusteCenario.DescricaoAjuste = ajuste.DescricaoAjuste;

                    linhaCenario.CenarioContabilizacaoAjustes.Add(ajusteCenario);
                }

                cenario.CenarioContabilizacaoLinhas.Add(linhaCenario);
            }

            return cenario;
        }

        /// <summary>
        /// Brings the history in line with SAP. Open LCM rows whose entries were cancelled in SAP
        /// are marked Cancelado and logged, and the period is set back to NaoContabilizado. It
        /// returns before querying SAP when no open row exists.
        /// </summary>
        public void AtualizarLancamentosContabeis(ApuracaoPeriodo apuracaoPeriodo,
                                                  Company company)
        {
            var entidade = DBGaldeZa.GetByKey<Entidade>(apuracaoPeriodo.Entidade, "Entidade");

            // Search parameters: company database, period range, branch, journal-entry object type
            // and entity.
            var paramsLCM = new GaldeZa.Dominio.Sbo.LancamentosContabeis.ParametrosBuscaLCM(
                company.CompanyDB,
                apuracaoPeriodo.DataInicial,
                apuracaoPeriodo.DataFinal,
                entidade.BusinessPlaceId,
                ((int)BoObjectTypes.oJournalEntries).ToString(),
                entidade.ID
            );

            var documentosGeradosPorApuracoes = ObterHistoricoDocumentosGeradosPorApuracao(apuracaoPeriodo);

            documentosGeradosPorApuracoes = documentosGeradosPorApuracoes
                                            .Where(c => c.StatusId == (int)Dominio.StatusHistoricoContabilizacaoDocumentoGeradoEnum.EmAberto).ToList();

            if (!documentosGeradosPorApuracoes.Any())
            {
                return;
            }

            // Stored DocEntry values are sent, and the returned TransIds are compared with them
            // directly.
            var transIdsDosLCMsCancelados = this._todasAsLinhasDoLCMDoSap.ObterTransIdsDeLCMSCanceladosPorDocEntry(paramsLCM, documentosGeradosPorApuracoes.Select(x => x.DocEntry).ToArray());

            documentosGeradosPorApuracoes.Where(x => transIdsDosLCMsCancelados.Contains(x.DocEntry)).ToList().ForEach(historico =>
            {
                historico.StatusId = (int)Dominio.StatusHistoricoContabilizacaoDocumentoGeradoEnum.Cancelado;
                historico.StateRecord = eState.Modified;
                historico.Update();

                var mensagem = string.Format("LCM [{0}] cancelado.", historico.DocEntry);
                AdicionarHistoricoContabilizacao(apuracaoPeriodo, mensagem);
                // Runs once per cancelled row; a single cancellation is enough to mark the period
                // as not accounted.
                AtualizarStatusContabilizacaoPeriodo(apuracaoPeriodo, StatusPeriodoContabilizacaoEnum.NaoContabilizado);
            });
        }

        /// <summary>
        /// Cancels each generated document not yet Cancelado as a journal entry through Cancel. It
        /// then marks the row Cancelado, logs it and resets the period status. The first failure
        /// throws and leaves earlier cancellations in place; a rerun skips them by status.
        /// </summary>
        public void CancelarLancamentosContabeisGerados(ApuracaoPeriodo apuracaoPeriodo, Company company)
        {
            var documentosGeradosPorApuracoes = ObterHistoricoDocumentosGeradosPorApuracao(apuracaoPeriodo);

            foreach (var documentoGerado in documentosGeradosPorApuracoes)
            {
                if (documentoGerado.StatusId != (int)Dominio.StatusHistoricoContabilizacaoDocumentoGeradoEnum.Cancelado)
                {
                    var docGeradoParaCancelar = company.GetBusinessObject(BoObjectTypes.oJournalEntries) as JournalEntries;

                    if (!docGeradoParaCancelar.GetByKey(documentoGerado.DocEntry))
                    {
                        throw new Exception($"Não foi encontrado lançamento com o ID: {documentoGerado.DocEntry}");
                    }

                    // Cancel returns zero on success; otherwise the last company error is included
                    // in the exception.
                    if (docGeradoParaCancelar.Cancel() != 0)
                    {
                        throw new Exception(
                            string.Format("Erro ao tentar cancelar contas a receber da nota [{0}] - {1}", documentoGerado.DocEntry, company.GetLastErrorDescription())
                        );
                    }

                    documentoGerado.StateRecord = eState.Modified;
                    documentoGerado.StatusId = (int)Dominio.StatusHistoricoContabilizacaoDocumentoGeradoEnum.Cancelado;
                    documentoGerado.Update();

                    var mensagem = string.Format("LCM [{0}] cancelado.", documentoGerado.DocEntry);
                    AdicionarHistoricoContabilizacao(apuracaoPeriodo, mensagem);
                    AtualizarStatusContabilizacaoPeriodo(apuracaoPeriodo, StatusPeriodoContabilizacaoEnum.NaoContabilizado);
                }
            }
        }

        /// <summary>
        /// Collects, as strings, the CodAjusteId of linked adjustment movements for each given tax
        /// category; duplicates across categories are kept.
        /// </summary>
        private List<string> ObtercodigosAjustesPorTiposDeImpostos(ApuracaoPeriodo apuracaoPeriodo, Imposto imposto, params TipoImpostoEnum[] tipos)
        {
            var codigos = new List<string>();
            foreach (var tipo in tipos)
            {
                var movimentoAjusteVinculados = this.ObterMovimentoAjusteVinculado(apuracaoPeriodo, imposto, tipo);
                codigos.AddRange(movimentoAjusteVinculados.Select(c => c.CodAjusteId.ToString()));
            }

            return codigos;
        }

        /// <summary>
        /// Gathers the period's adjustment movements for the tax from three sources. The first is
        /// manual movements (OrigemMovimentoAjuste false). The second is automatic movements whose
        /// codes are linked to the CreditoCIAP, ICMSCreditoOutorgadoProGoias or
        /// ICMSCreditoOutorgado categories. The third is automatic movements whose codes are
        /// flagged on scenario lines with ContabilizarAjuste. The third excludes the codes of the
        /// second and the first excludes all automatic movements, so no movement is returned twice.
        /// </summary>
        public List<AjusteApuracaoMovimento> ObterAjustesMovimentosDoImposto(ApuracaoPeriodo apuracaoPeriodo,
                                                                             Imposto imposto,
                                                                             List<Dominio.CenarioContabilizacao> cenarios)
        {
            var ajustes = new List<AjusteApuracaoMovimento>();

            var movimentoAjusteVinculados = this.ObtercodigosAjustesPorTiposDeImpostos(apuracaoPeriodo, imposto,
                TipoImpostoEnum.CreditoCIAP,
                TipoImpostoEnum.ICMSCreditoOutorgadoProGoias,
                TipoImpostoEnum.ICMSCreditoOutorgado);

            ajustes.AddRange(this.ObterAjustesMovimentosDosImpostosFeitosManualmente(apuracaoPeriodo, imposto));
            ajustes.AddRange(this.ObterAjustesMovimentosDosImpostosPorCodigos(apuracaoPeriodo, imposto, movimentoAjusteVinculados));
            ajustes.AddRange(this.ObterAjustesMovimentosDosImpostosPelaFlagDaLinhaDaContabilizacao(apuracaoPeriodo, imposto, cenarios, movimentoAjusteVinculados));

            return ajustes;
        }

        private List<AjusteApuracaoMovimento> ObterAjustesMovimentosDosImpostosFeitosManualmente(ApuracaoPeriodo apuracaoPeriodo, Imposto imposto)
        {
            // Each source calls GetByPeriod separately, so the period's movements are read once
            // per source.
            return DBGaldeZa.CreateObject<AjusteApuracaoMovimento>().GetByPeriod(apuracaoPeriodo.Entidade, apuracaoPeriodo.DataInicial, apuracaoPeriodo.DataFinal)
                .Where(c => c.Imposto == imposto.ID && !c.OrigemMovimentoAjuste).ToList();
        }

        /// <summary>
        /// Single-category variant: takes codes from ObterMovimentoAjusteVinculado for tipoImposto
        /// and keeps only automatic movements of this tax with those codes.
        /// </summary>
        private List<AjusteApuracaoMovimento> ObterAjustesMovimentosDosImpostosPeloTipoDeImposto(ApuracaoPeriodo apuracaoPeriodo, Imposto imposto, TipoImpostoEnum tipoImposto)
        {
            var movimentoAjusteVinculados = this.ObterMovimentoAjusteVinculado(apuracaoPeriodo, imposto, tipoImposto);
            string[] codigosAjustes = movimentoAjusteVinculados.Select(c => c.CodAjusteId.ToString()).ToArray();
            return DBGaldeZa.CreateObject<AjusteApuracaoMovimento>().GetByPeriod(apuracaoPeriodo.Entidade, apuracaoPeriodo.DataInicial, apuracaoPeriodo.DataFinal)
                .Where(c => c.Imposto == imposto.ID && codigosAjustes.Contains(c.AjusteApuracao) && c.OrigemMovimentoAjuste).ToList();
        }

        private List<AjusteApuracaoMovimento> ObterAjustesMovimentosDosImpostosPorCodigos(ApuracaoPeriodo apuracaoPeriodo, Imposto imposto, List<string> codigosAjustes)
        {
            return DBGaldeZa.CreateObject<AjusteApuracaoMovimento>().GetByPeriod(apuracaoPeriodo.Entidade, apuracaoPeriodo.DataInicial, apuracaoPeriodo.DataFinal)
                .Where(c => c.Imposto == imposto.ID && codigosAjustes.Contains(c.AjusteApuracao) && c.OrigemMovimentoAjuste).ToList();
        }

        /// <summary>
        /// Links for the entity, tax and category whose DataVigencia is on or after the period's
        /// first day.
        /// </summary>
        private List<MovimentoAjusteVinculado> ObterMovimentoAjusteVinculado(ApuracaoPeriodo apuracaoPeriodo, Imposto imposto, TipoImpostoEnum tipoImposto)
        {
            var movimentoAjusteVinculado = DBGaldeZa.CreateObject<MovimentoAjusteVinculado>();
            var tableQuery = new TableQuery(movimentoAjusteVinculado);

            tableQuery.Where.Add(new QueryParam(movimentoAjusteVinculado.Collumns[MovimentoAjusteVinculado.FieldsName.EntidadeId], eCondition.Equal, apuracaoPeriodo.Entidade));
            tableQuery.Where.Add(new QueryParam(movimentoAjusteVinculado.Collumns[MovimentoAjusteVinculado.FieldsName.ImpostoId], eCondition.Equal, imposto.ID));
            tableQuery.Where.Add(new QueryParam(movimentoAjusteVinculado.Collumns[MovimentoAjusteVinculado.FieldsName.CatImposto], eCondition.Equal, (int)tipoImposto));
            tableQuery.Where.Add(new QueryParam(movimentoAjusteVinculado.Collumns[MovimentoAjusteVinculado.FieldsName.DataVigencia], eCondition.GreaterEqual, apuracaoPeriodo.DataInicial));

            return movimentoAjusteVinculado.FillCollection<MovimentoAjusteVinculado>(tableQuery).ToList();
        }

        /// <summary>
        /// Uses codes from the flagged lines of every scenario, minus codes already taken through
        /// the linked categories, and keeps only automatic movements of this tax.
        /// </summary>
        private List<AjusteApuracaoMovimento> ObterAjustesMovimentosDosImpostosPelaFlagDaLinhaDaContabilizacao(ApuracaoPeriodo apuracaoPeriodo, Imposto imposto, List<Dominio.CenarioContabilizacao> cenarios, List<string> codigosJaContabilizados)
        {
            var cenarioContabilizacaoLinhas = new List<Dominio.CenarioContabilizacaoLinha>();
            foreach (var cenario in cenarios)
            {
                cenarioContabilizacaoLinhas.AddRange(cenario.CenarioContabilizacaoLinhas.Where(c => c.ContabilizarAjuste).ToList());
            }

            var codigosAjuste = new List<string>();
            foreach (var linha in cenarioContabilizacaoLinhas)
            {
                foreach (var ajuste in linha.CenarioContabilizacaoAjustes.Select(c => c.CodigoAjuste))
                {
                    if (!codigosJaContabilizados.Contains(ajuste))
                    {
                        codigosAjuste.Add(ajuste);
                    }
                }
            }

            // GroupBy removes repeated codes when several lines flag the same adjustment.
            codigosAjuste = codigosAjuste.GroupBy(c => c).Select(c => c.Key.To<string>()).ToList();

            return DBGaldeZa.CreateObject<AjusteApuracaoMovimento>().GetByPeriod(apuracaoPeriodo.Entidade, apuracaoPeriodo.DataInicial, apuracaoPeriodo.DataFinal)
                .Where(c => c.Imposto == imposto.ID && codigosAjuste.Contains(c.AjusteApuracao) && c.OrigemMovimentoAjuste).ToList();
        }

        /// <summary>
        /// Reads the resumo rows stored for the period by its ID.
        /// </summary>
        public List<ApuracaoPeriodoResumo> ObterApuracaoPeriodoResumo(ApuracaoPeriodo apuracaoPeriodo)
        {
            var resumo = DBGaldeZa.CreateObject<ApuracaoPeriodoResumo>();
            var tableQuery = new TableQuery(resumo);

            tableQuery.Where.Add(new QueryParam(resumo.Collumns[GaldeZa.DI.Apuracao.ApuracaoPeriodoResumo.FieldsName.PeriodoApuracao], eCondition.Equal, apuracaoPeriodo.ID));

            return resumo.FillCollection<GaldeZa.DI.Apuracao.ApuracaoPeriodoResumo>(tableQuery).ToList();
        }

        /// <summary>
        /// The three types assessed per state. The same set is tested inline in
        /// ObterValorLinhaAPartirDaApuracaoOuAjuste and ObterImpostoRecolhimentoPeloEstado, so a
        /// new type must be added in all three places.
        /// </summary>
        public bool EhTipoImpostoComMaisDeUmaApuracao(int tipoImpostoId)
        {
            switch (tipoImpostoId)
            {
                case (int)TipoImpostoEnum.ICMSSubstituicao:
                case (int)TipoImpostoEnum.DifAlqInterEstadual:
                case (int)TipoImpostoEnum.DifDIFALEmenda87:
                    return true;
                default:
                    return false;
            }
        }
    }
}
