/*
 * Closes and reopens tax assessment periods for FUST, FUNTTEL and ISS, and holds helpers for CFOP
 * matching and FCP ICMS adjustments. Each Apurar method routes on the store's Processo: Fechado
 * runs the Encerrar path, which sums the store's movements, writes one ApuracaoPeriodoResumo, adds
 * one ApuracaoPeriodoDetalhe when there is tax to pay and marks the ApuracaoPeriodo Fechado; any
 * other value runs the Abrir path, which removes the period's summaries and copies Processo into
 * the period status. Both paths read the period first and return early when it is already Fechado
 * (closing) or Aberto (opening), so repeated calls write nothing. The writes of each path run
 * inside a "default" transaction whose Complete call is the last step. The FCP part filters
 * configured adjustment entries, rejects duplicates and passes computed amounts to
 * _servicoGeracaoAjusteApuracao.
 */
namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    using global::Obberel.DI;
    using global::GaldeZa.DI.Entidades;
    using global::GaldeZa.DI.Entidades.Ajustes;
    using global::GaldeZa.DI.Impostos;
    using global::GaldeZa.DI.Sped;
    using global::GaldeZa.DI.Sped.Extentions;
    using global::TaxOne.Tipos;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao;

    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        /// <summary>
        /// Returns the rate configured on the entity as a decimal: P03 gives 3.0 and P35 gives 3.5,
        /// and any other stored value, including one outside the enum, also falls back to 3.5.
        /// </summary>
        private decimal ObterAliquota1980(int entidadeId)
        {
            // The entity is created empty, given the key and then loaded with GetByKey, so
            // AliquotaGIAF1980 reflects the stored row for entidadeId.
            Entidade entidade = DBTaxOne.CreateObject<Entidade>();
            entidade.ID = entidadeId;
            entidade.GetByKey();
            // The stored field is an int, so each case casts the enum member to int for the
            // comparison.
            switch (entidade.AliquotaGIAF1980)
            {
                case (int)AliquotaGIAF1980Enum.P03:
                    return (decimal)(3.0);
                case (int)AliquotaGIAF1980Enum.P35:
                    return (decimal)(3.5);
                default:
                    return (decimal)(3.5);
            }
        }

        #region FUST
        /// <summary>
        /// Dispatches on the requested process: Fechado closes the FUST period, every other status
        /// reopens it.
        /// </summary>
        private void ApurarFUST(IApuracaoStore apuracaoStore)
        {
            if (apuracaoStore.Processo == StatusPeriodoEnum.Fechado)
            {
                EncerrarApuracaoFUST(apuracaoStore);
            }
            else
            {
                AbrirApuracaoFUST(apuracaoStore);
            }
        }

        /// <summary>
        /// Builds the FUST summary for the period from outgoing movements only; credits,
        /// adjustments and the prior credit balance are all written as zero, so the payable amount
        /// equals the summed FUST debit unless that sum is negative.
        /// </summary>
        private void EncerrarApuracaoFUST(IApuracaoStore _ApuracaoStore)
        {
            int periodoId = _ApuracaoStore.ApuracaoPeriodoId;
            ApuracaoPeriodo apuracaoPeriodo = DBTaxOne.GetByKey<ApuracaoPeriodo>(periodoId);

            // Returning here when the period is already closed keeps a second close from adding a
            // duplicate summary and detail.
            if (apuracaoPeriodo.StatusEnum == StatusPeriodoEnum.Fechado)
            {
                return;
            }

            ApuracaoPeriodoResumo apuracaoPeriodoResumo = DBTaxOne.CreateObject<ApuracaoPeriodoResumo>();
            var resumoApuracaoAnterior = _ApuracaoStore.ResumoApuracaoipiperiodoanterior;
            try
            {
                using (var trans = TransManager.GetTrans("default", true))
                {
                    string uf = _ApuracaoStore.Estabelecimento.UF;
                    int impostoId = _ApuracaoStore.ImpostoId;

                    // Payment settings are read before the summary is built because the detail row
                    // below takes its codes and due date from them.
                    var impostoRecolhimentos = this.ObterImpostosRecolhimentos(_ApuracaoStore);

                    // The debit is the FUST value of movements that are outgoing, not cancelled
                    // and not from providers; an empty movement list sums to 0.
                    decimal valorDebito = _ApuracaoStore.Movimentos
                        .SomenteSaidas()
                        .SomenteNaoCancelados()
                        .SomenteNaoPrestadores()
                        .Sum(c => c.ValorFUST);


                    decimal valorSaldoApurado = valorDebito - 0;

                    decimal valorSaldoCredorTransporte = 0;
                    decimal valorImpostoRecolher = 0;
                    // A negative balance is moved, as a positive number, into the credit carried
                    // forward and the balance is set to 0; otherwise the whole balance is payable.
                    // Example: a debit of 1500.00 gives balance 1500.00, payable 1500.00 and
                    // carried credit 0.
                    if (valorSaldoApurado < 0)
                    {
                        valorSaldoCredorTransporte = Math.Abs(valorSaldoApurado);
                        valorSaldoApurado = 0;
                    }
                    else
                    {
                        valorImpostoRecolher = valorSaldoApurado;
                    }

                    apuracaoPeriodoResumo.Entidade = _ApuracaoStore.EntidadeId;
                    apuracaoPeriodoResumo.Imposto = impostoId;
                    apuracaoPeriodoResumo.PeriodoApuracao = periodoId;
                    apuracaoPeriodoResumo.UF = uf;

                    apuracaoPeriodoResumo.ValorSaldoCredorAnterior = 0;
                    apuracaoPeriodoResumo.ValorCreditoMovFiscal = 0;
                    apuracaoPeriodoResumo.ValorAjusteCreditoDocFiscal = 0;
                    apuracaoPeriodoResumo.ValorAjusteCredito = 0;
                    apuracaoPeriodoResumo.ValorEstornoDebito = 0;
                    apuracaoPeriodoResumo.ValorDebitoMovFiscal = valorDebito;
                    apuracaoPeriodoResumo.ValorAjusteDebitoDocFiscal = 0;
                    apuracaoPeriodoResumo.ValorAjusteDebito = 0;
                    apuracaoPeriodoResumo.ValorEstornoCredito = 0;
                    apuracaoPeriodoResumo.ValorDeducoesApuracao = 0;
                    apuracaoPeriodoResumo.ValorDebitoEspecial = 0;
                    apuracaoPeriodoResumo.ValorSaldoApuracao = valorSaldoApurado;
                    apuracaoPeriodoResumo.ValorSaldoCredorTransp = valorSaldoCredorTransporte;
                    apuracaoPeriodoResumo.ValorImpostoRecolher = valorImpostoRecolher;

                    // The summary is added before the detail because the detail copies its period,
                    // UF and payable amount from this object.
                    apuracaoPeriodoResumo.Add();

                    ApuracaoPeriodoDetalhe periodoDetalhe = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();

                    // A detail row is written only when something is payable; a zero balance
                    // leaves only the summary.
                    if (apuracaoPeriodoResumo.ValorImpostoRecolher > 0)
                    {
                        periodoDetalhe.PeriodoApuracaoId = apuracaoPeriodoResumo.PeriodoApuracao;
                        periodoDetalhe.UF = apuracaoPeriodoResumo.UF;

                        // DataFinal is the due date used when the payment list is empty; each loop
                        // pass below replaces it.
                        periodoDetalhe.DataVencimentoObrigacao = _ApuracaoStore.DataFinal;

                        periodoDetalhe.ValorRecolher = apuracaoPeriodoResumo.ValorImpostoRecolher;


                        // Every pass writes into the same detail object, so the codes and due date
                        // that remain are those of the last entry. Example: DataFinal on the 31st
                        // and DiasVencimento 10 give a due date ten days after the 31st.
                        foreach (var recolhimento in impostoRecolhimentos)
                        {
                            periodoDetalhe.CodigoObrigacao = recolhimento.CodigoRecolhimento;
                            periodoDetalhe.CodigoReceita = recolhimento.CodigoReceita;
                            periodoDetalhe.DataVencimentoObrigacao = _ApuracaoStore.DataFinal.AddDays(recolhimento.DiasVencimento.To<int>());
                        }
                        periodoDetalhe.Add();
                    }
                    // The period is marked closed inside the same transaction as the inserted
                    // rows, and Complete runs only after the summary, the detail and this update
                    // have all run without throwing.
                    apuracaoPeriodo.StatusEnum = StatusPeriodoEnum.Fechado;
                    apuracaoPeriodo.Update();
                    trans.Complete();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reopens the FUST period by removing its summaries and storing the requested status; an
        /// already open period is left untouched.
        /// </summary>
        private void AbrirApuracaoFUST(IApuracaoStore apuracaoStore)
        {
            ApuracaoPeriodo apuracaoPeriodo = DBTaxOne.GetByKey<ApuracaoPeriodo>(apuracaoStore.ApuracaoPeriodoId);

            if (apuracaoPeriodo.StatusEnum == StatusPeriodoEnum.Aberto)
            {
                return;
            }

            try
            {
                using (var trans = TransManager.GetTrans("default", true))
                {
                    // Each FUST summary in the store is passed to
                    // RemoverResumoExceptoDetalhesManuais before the status changes, so the
                    // removals and the status update share one transaction.
                    apuracaoStore.ResumoApuracaoFUST.ForEach(resumo =>
                    {
                        RemoverResumoExceptoDetalhesManuais(resumo);
                    });

                    // Processo is stored as given, so the period takes whatever non-closed status
                    // reached this method through ApurarFUNTTEL's sibling dispatch in ApurarFUST.
                    apuracaoPeriodo.StatusEnum = apuracaoStore.Processo;
                    apuracaoPeriodo.Update();
                    trans.Complete();
                }
            }

            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region FUNTTEL
        /// <summary>
        /// Dispatches on the requested process: Fechado closes the FUNTTEL period, every other
        /// status reopens it.
        /// </summary>
        private void ApurarFUNTTEL(IApuracaoStore apuracaoStore)
        {
            if (apuracaoStore.Processo == StatusPeriodoEnum.Fechado)
            {
                EncerrarApuracaoFUNTTEL(apuracaoStore);
            }
            else
            {
                AbrirApuracaoFUNTTEL(apuracaoStore);
            }
        }

        /// <summary>
        /// Same flow as the FUST close, except that the debit sums ValorFUNTTEL and keeps only
        /// movements whose model is in ModelosComunicacao.
        /// </summary>
        private void EncerrarApuracaoFUNTTEL(IApuracaoStore _ApuracaoStore)
        {
            int periodoId = _ApuracaoStore.ApuracaoPeriodoId;
            ApuracaoPeriodo apuracaoPeriodo = DBTaxOne.GetByKey<ApuracaoPeriodo>(periodoId);

            // An already closed period returns at once, so repeating the close adds no second
            // summary or detail.
            if (apuracaoPeriodo.StatusEnum == StatusPeriodoEnum.Fechado)
            {
                return;
            }

            ApuracaoPeriodoResumo apuracaoPeriodoResumo = DBTaxOne.CreateObject<ApuracaoPeriodoResumo>();
            var resumoApuracaoAnterior = _ApuracaoStore.ResumoApuracaoipiperiodoanterior;
            try
            {
                using (var trans = TransManager.GetTrans("default", true))
                {
                    string uf = _ApuracaoStore.Estabelecimento.UF;
                    int impostoId = _ApuracaoStore.ImpostoId;

                    var impostoRecolhimentos = this.ObterImpostosRecolhimentos(_ApuracaoStore);

                    // Movements must be outgoing, not cancelled, of a model in ModelosComunicacao
                    // and not from providers; the FUNTTEL values left are summed, 0 when none
                    // match.
                    decimal valorDebito = _ApuracaoStore.Movimentos
                        .SomenteSaidas()
                        .SomenteNaoCancelados()
                        .SomenteModelos(ModelosComunicacao)
                        .SomenteNaoPrestadores()
                        .Sum(c => c.ValorFUNTTEL);


                    decimal valorSaldoApurado = valorDebito - 0;

                    decimal valorSaldoCredorTransporte = 0;
                    decimal valorImpostoRecolher = 0;
                    // A negative sum becomes carried credit with a zero balance; otherwise the
                    // whole balance is payable. Example: a sum of -40.00 gives carried credit
                    // 40.00, balance 0 and payable 0, so no detail row is written.
                    if (valorSaldoApurado < 0)
                    {
                        valorSaldoCredorTransporte = Math.Abs(valorSaldoApurado);
                        valorSaldoApurado = 0;
                    }
                    else
                    {
                        valorImpostoRecolher = valorSaldoApurado;
                    }

                    apuracaoPeriodoResumo.Entidade = _ApuracaoStore.EntidadeId;
                    apuracaoPeriodoResumo.Imposto = impostoId;
                    apuracaoPeriodoResumo.PeriodoApuracao = periodoId;
                    apuracaoPeriodoResumo.UF = uf;

                    apuracaoPeriodoResumo.ValorSaldoCredorAnterior = 0;
                    apuracaoPeriodoResumo.ValorCreditoMovFiscal = 0;
                    apuracaoPeriodoResumo.ValorAjusteCreditoDocFiscal = 0;
                    apuracaoPeriodoResumo.ValorAjusteCredito = 0;
                    apuracaoPeriodoResumo.ValorEstornoDebito = 0;
                    apuracaoPeriodoResumo.ValorDebitoMovFiscal = valorDebito;
                    apuracaoPeriodoResumo.ValorAjusteDebitoDocFiscal = 0;
                    apuracaoPeriodoResumo.ValorAjusteDebito = 0;
                    apuracaoPeriodoResumo.ValorEstornoCredito = 0;
                    apuracaoPeriodoResumo.ValorDeducoesApuracao = 0;
                    apuracaoPeriodoResumo.ValorDebitoEspecial = 0;
                    apuracaoPeriodoResumo.ValorSaldoApuracao = valorSaldoApurado;
                    apuracaoPeriodoResumo.ValorSaldoCredorTransp = valorSaldoCredorTransporte;
                    apuracaoPeriodoResumo.ValorImpostoRecolher = valorImpostoRecolher;

                    // The summary must exist before the detail, which copies its period, UF and
                    // payable amount.
                    apuracaoPeriodoResumo.Add();

                    ApuracaoPeriodoDetalhe periodoDetalhe = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();

                    if (apuracaoPeriodoResumo.ValorImpostoRecolher > 0)
                    {
                        periodoDetalhe.PeriodoApuracaoId = apuracaoPeriodoResumo.PeriodoApuracao;
                        periodoDetalhe.UF = apuracaoPeriodoResumo.UF;

                        periodoDetalhe.DataVencimentoObrigacao = _ApuracaoStore.DataFinal;

                        periodoDetalhe.ValorRecolher = apuracaoPeriodoResumo.ValorImpostoRecolher;


                        // All passes overwrite the same detail fields, so only the last payment
                        // entry's codes and due date are stored; with no entries the due date
                        // stays DataFinal.
                        foreach (var recolhimento in impostoRecolhimentos)
                        {
                            periodoDetalhe.CodigoObrigacao = recolhimento.CodigoRecolhimento;
                            periodoDetalhe.CodigoReceita = recolhimento.CodigoReceita;
                            periodoDetalhe.DataVencimentoObrigacao = _ApuracaoStore.DataFinal.AddDays(recolhimento.DiasVencimento.To<int>());
                        }
                        periodoDetalhe.Add();
                    }
                    // Closing the period, updating it and completing the transaction come last,
                    // after both rows have been added.
                    apuracaoPeriodo.StatusEnum = StatusPeriodoEnum.Fechado;
                    apuracaoPeriodo.Update();
                    trans.Complete();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reopens the FUNTTEL period; a period already Aberto returns without opening a
        /// transaction.
        /// </summary>
        private void AbrirApuracaoFUNTTEL(IApuracaoStore apuracaoStore)
        {
            ApuracaoPeriodo apuracaoPeriodo = DBTaxOne.GetByKey<ApuracaoPeriodo>(apuracaoStore.ApuracaoPeriodoId);

            if (apuracaoPeriodo.StatusEnum == StatusPeriodoEnum.Aberto)
            {
                return;
            }

            try
            {
                using (var trans = TransManager.GetTrans("default", true))
                {
                    // Every FUNTTEL summary in the store goes through
                    // RemoverResumoExceptoDetalhesManuais before the period status is written.
                    apuracaoStore.ResumoApuracaoFUNTTEL.ForEach(resumo =>
                    {
                        RemoverResumoExceptoDetalhesManuais(resumo);
                    });

                    apuracaoPeriodo.StatusEnum = apuracaoStore.Processo;
                    apuracaoPeriodo.Update();
                    trans.Complete();
                }
            }

            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region ISS

        /// <summary>
        /// Dispatches on the requested process: Fechado closes the ISS period, every other status
        /// reopens it.
        /// </summary>
        private void ApurarISS(IApuracaoStore apuracaoStore)
        {
            if (apuracaoStore.Processo == StatusPeriodoEnum.Fechado)
            {
                EncerrarApuracaoISS(apuracaoStore);
            }
            else
            {
                AbrirApuracaoISS(apuracaoStore);
            }
        }

        /// <summary>
        /// Computes the full ISS balance for the period, unlike the FUST and FUNTTEL closes: debits
        /// are the ISS on service documents plus debit adjustments, and credits are withheld ISS,
        /// the credit carried from earlier periods and credit adjustments. All sums are computed
        /// before the transaction opens, so only the inserts and the status update run inside it.
        /// </summary>
        private void EncerrarApuracaoISS(IApuracaoStore apuracaoStore)
        {
            try
            {
                int periodoId = apuracaoStore.ApuracaoPeriodoId;
                ApuracaoPeriodo apuracaoPeriodo = DBTaxOne.GetByKey<ApuracaoPeriodo>(periodoId);

                // An already closed period returns, so no second summary is written.
                if (apuracaoPeriodo.StatusEnum == StatusPeriodoEnum.Fechado)
                {
                    return;
                }

                List<ApuracaoPeriodoResumo> resumoAnteriores = apuracaoStore.ResumoApuracaoISSAnterior;
                List<Movimento> movimentos = apuracaoStore.Movimentos;

                // The prior credit is the sum of the carried credit on every earlier ISS summary
                // in the store; an empty list gives 0.
                decimal _ValorSaldoCredorAnterior = resumoAnteriores.Sum(c => c.ValorSaldoCredorTransp);
                // The entradas base is taken from BaseIssRetido of the same outgoing,
                // non-cancelled, service-model movements used for every other ISS sum here.
                decimal _ValorBaseCalculoEntradas = movimentos
                                                    .SomenteSaidas()
                                                    .SomenteNaoCancelados()
                                                    .SomenteModelos(ModelosDocumentoServico)
                                                    .Sum(c => c.BaseIssRetido);
                decimal _valorIsentasEntradas = 0;
                decimal _valorOutrasEntradas = 0;
                decimal _ValorIssRetido = movimentos
                                                    .SomenteSaidas()
                                                    .SomenteNaoCancelados()
                                                    .SomenteModelos(ModelosDocumentoServico)
                                                    .Sum(c => c.ValorIssRetido);
                decimal _ValorBaseCalculoSaidas = movimentos
                                                    .SomenteSaidas()
                                                    .SomenteNaoCancelados()
                                                    .SomenteModelos(ModelosDocumentoServico)
                                                    .Sum(c => c.ValorBaseIss);
                decimal _valorIsentasSaidas = movimentos
                                                    .SomenteSaidas()
                                                    .SomenteNaoCancelados()
                                                    .SomenteModelos(ModelosDocumentoServico)
                                                    .Sum(c => c.ValorIssIsentas);
                decimal _valorOutrasSaidas = 0;
                decimal _ValorDebitoMovFiscal = movimentos
                                                    .SomenteSaidas()
                                                    .SomenteNaoCancelados()
                                                    .SomenteModelos(ModelosDocumentoServico)
                                                    .Sum(c => c.ValorIss);

                // Debit and credit adjustments come from ObterAjustesApuracaoGrupo through the two
                // helpers below.
                decimal _ValorTotalAjustesDebito = ObterValorAjustesDebitoISS(apuracaoStore);
                decimal totalDebitos = _ValorDebitoMovFiscal + _ValorTotalAjustesDebito;

                decimal _ValorTotalAjustesCredito = ObterValorAjustesCreditoISS(apuracaoStore);

                decimal totalCreditos = _ValorIssRetido + _ValorSaldoCredorAnterior + _ValorTotalAjustesCredito;

                // Example: ISS 1000.00 plus debit adjustments 50.00 gives debits 1050.00; withheld
                // 200.00, prior credit 100.00 and credit adjustments 0 give credits 300.00, so the
                // balance is 750.00 and all of it is payable.
                decimal valorSaldoApurado = totalDebitos - totalCreditos;

                decimal _ValorSaldoApurado = valorSaldoApurado;
                decimal _ValorSaldoCredorTransporte = 0;
                decimal valorImpostoRecolher = 0;

                // When credits exceed debits the excess is carried forward and both balance
                // variables are set to 0. Example: debits 1050.00 and credits 1200.00 give carried
                // credit 150.00, balance 0 and payable 0.
                if (_ValorSaldoApurado < 0)
                {
                    _ValorSaldoCredorTransporte = Math.Abs(_ValorSaldoApurado);
                    _ValorSaldoApurado = 0;
                    if (valorSaldoApurado < 0)
                        valorSaldoApurado = 0;
                }
                else
                {
                    valorImpostoRecolher = _ValorSaldoApurado;
                }

                string uf = apuracaoStore.Estabelecimento.UF;
                int impostoId = apuracaoStore.ImpostoId;
                var impostoRecolhimentos = this.ObterImpostosRecolhimentos(apuracaoStore);

                // "000" is the obligation code left on the detail when the payment list is empty;
                // any entry in the list replaces it.
                string _CodigoObrigacao = "000";

                // The summary and detail inserts and the period update share this transaction,
                // whose Complete call comes last.
                using (var trans = TransManager.GetTrans("default", true))
                {
                ApuracaoPeriodoResumo apuracaoPeriodoResumo = DBTaxOne.CreateObject<ApuracaoPeriodoResumo>();

                apuracaoPeriodoResumo.Entidade = apuracaoStore.EntidadeId;
                apuracaoPeriodoResumo.Imposto = impostoId;
                apuracaoPeriodoResumo.PeriodoApuracao = periodoId;
                apuracaoPeriodoResumo.UF = uf;

                apuracaoPeriodoResumo.ValorSaldoCredorAnterior = _ValorSaldoCredorAnterior;
                apuracaoPeriodoResumo.BaseCalculoEntradas = _ValorBaseCalculoEntradas;
                apuracaoPeriodoResumo.ValorIsentasEntradas = _valorIsentasEntradas;
                apuracaoPeriodoResumo.ValorOutrasEntradas = _valorOutrasEntradas;
                apuracaoPeriodoResumo.ValorCreditoMovFiscal = 0;
                apuracaoPeriodoResumo.ValorIssRetido = _ValorIssRetido;
                apuracaoPeriodoResumo.ValorAjusteCreditoDocFiscal = 0;
                apuracaoPeriodoResumo.ValorAjusteCredito = _ValorTotalAjustesCredito;
                apuracaoPeriodoResumo.ValorEstornoDebito = 0;
                apuracaoPeriodoResumo.BaseCalculoSaidas = _ValorBaseCalculoSaidas;
                apuracaoPeriodoResumo.ValorIsentasSaidas = _valorIsentasSaidas;
                apuracaoPeriodoResumo.ValorOutrasSaidas = _valorOutrasSaidas;
                apuracaoPeriodoResumo.ValorDebitoMovFiscal = _ValorDebitoMovFiscal;
                apuracaoPeriodoResumo.ValorAjusteDebitoDocFiscal = 0;
                apuracaoPeriodoResumo.ValorAjusteDebito = _ValorTotalAjustesDebito;
                apuracaoPeriodoResumo.ValorEstornoCredito = 0;
                apuracaoPeriodoResumo.ValorDeducoesApuracao = 0;
                apuracaoPeriodoResumo.ValorDebitoEspecial = 0;
                // valorSaldoApurado was clamped at 0 above, so the stored balance is never
                // negative; a credit excess appears only in ValorSaldoCredorTransp.
                apuracaoPeriodoResumo.ValorSaldoApuracao = valorSaldoApurado;
                apuracaoPeriodoResumo.ValorSaldoCredorTransp = _ValorSaldoCredorTransporte;
                apuracaoPeriodoResumo.ValorImpostoRecolher = valorImpostoRecolher;
                // Storing the gross totals lets a reader of the summary rebuild the balance as
                // TotalDebitos minus TotalCreditos before clamping.
                apuracaoPeriodoResumo.TotalDebitos = totalDebitos;
                apuracaoPeriodoResumo.TotalCreditos = totalCreditos;
                apuracaoPeriodoResumo.Add();

                ApuracaoPeriodoDetalhe periodoDetalhe = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();

                // A detail row is written only when there is ISS to pay.
                if (apuracaoPeriodoResumo.ValorImpostoRecolher > 0)
                {
                    periodoDetalhe.PeriodoApuracaoId = apuracaoPeriodoResumo.PeriodoApuracao;
                    periodoDetalhe.UF = apuracaoPeriodoResumo.UF;
                    periodoDetalhe.CodigoObrigacao = _CodigoObrigacao;
                    periodoDetalhe.DataVencimentoObrigacao = apuracaoStore.DataFinal;
                    periodoDetalhe.ValorRecolher = apuracaoPeriodoResumo.ValorImpostoRecolher;

                    // Every pass overwrites the same detail fields, so the last payment entry
                    // decides the codes and due date saved.
                    foreach (var recolhimento in impostoRecolhimentos)
                    {
                        periodoDetalhe.CodigoObrigacao = recolhimento.CodigoRecolhimento;
                        periodoDetalhe.CodigoReceita = recolhimento.CodigoReceita;
                        periodoDetalhe.DataVencimentoObrigacao = apuracaoStore.DataFinal.AddDays(recolhimento.DiasVencimento.To<int>());
                    }
                    periodoDetalhe.Add();
                }

                apuracaoPeriodo.StatusEnum = StatusPeriodoEnum.Fechado;
                apuracaoPeriodo.Update();
                trans.Complete();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Credit adjustments are the sum of groups "2" and "3" returned by
        /// ObterAjustesApuracaoGrupo for this store.
        /// </summary>
        private decimal ObterValorAjustesCreditoISS(IApuracaoStore _ApuracaoStore)
        {
            return this.ObterAjustesApuracaoGrupo("2", _ApuracaoStore) +
                   this.ObterAjustesApuracaoGrupo("3", _ApuracaoStore);
        }

        /// <summary>
        /// Debit adjustments are the sum of groups "0" and "1" returned by
        /// ObterAjustesApuracaoGrupo for this store.
        /// </summary>
        private decimal ObterValorAjustesDebitoISS(IApuracaoStore _ApuracaoStore)
        {
            return this.ObterAjustesApuracaoGrupo("0", _ApuracaoStore) +
                   this.ObterAjustesApuracaoGrupo("1", _ApuracaoStore);
        }

        /// <summary>
        /// Reopens the ISS period, but first refuses when accounting documents exist for it.
        /// </summary>
        private void AbrirApuracaoISS(IApuracaoStore apuracaoStore)
        {
            ApuracaoPeriodo apuracaoPeriodo = DBTaxOne.GetByKey<ApuracaoPeriodo>(apuracaoStore.ApuracaoPeriodoId);

            // This check runs before the Aberto test, so even a period that is already open throws
            // while such documents exist.
            if (_contabilizacaoApuracaoServico.ExisteAlgumDocumentoGeradoNoPeriodo(apuracaoPeriodo))
            {
                throw new Exception("Existem documentos de contabilização gerados. Cancele antes de abrir o periodo.");
            }

            if (apuracaoPeriodo.StatusEnum == StatusPeriodoEnum.Aberto)
            {
                return;
            }

            try
            {
                using (var trans = TransManager.GetTrans("default", true))
                {

                    // Each ISS summary in the store goes through
                    // RemoverResumoExceptoDetalhesManuais inside the transaction, before the
                    // status update.
                    apuracaoStore.ResumoApuracaoISS.ForEach(resumo =>
                    {
                        RemoverResumoExceptoDetalhesManuais(resumo);
                    });

                    apuracaoPeriodo.StatusEnum = apuracaoStore.Processo;
                    apuracaoPeriodo.Update();

                    trans.Complete();
                }
            }

            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Returns true when the configured entry does not match the given CFOP or usage code. An
        /// empty configured CFOP or a usage code of 0 counts as no restriction for that field. When
        /// the entry has an operation type, the CFOP comparison is replaced by a check of the
        /// CFOP's first digit against that type. Example: configured CFOP "5102", usage 0, type
        /// NaoDefinido and a given CFOP "5405" returns true.
        /// </summary>
        private static bool FiltrarPorCfopOuUtilizacaoCasoExista(string cfop, int utilizacao, GaldeZa.DI.Impostos.MovimentoAjusteVinculado movCredPresumido)
        {
            var naoExisteCfop = !String.IsNullOrEmpty(movCredPresumido.CFOP) && cfop != movCredPresumido.CFOP;
            var naoExisteUtilizacao = movCredPresumido.CodigoUtilizacao != 0 && utilizacao != movCredPresumido.CodigoUtilizacao;

            if (movCredPresumido.OperacaoEnum != IndTipoApuracaoEnum.NaoDefinido)
            {
                // cfop must be non-empty here, since First throws on an empty string.
                var validacaoCfop = VerificarCfopPorTipo(cfop.First(), movCredPresumido.OperacaoEnum);
                return !validacaoCfop || naoExisteUtilizacao;
            }
            return naoExisteCfop || naoExisteUtilizacao;
        }

        /// <summary>
        /// Checks the first CFOP digit against the digit set for the operation type; NaoDefinido
        /// and any other value return false.
        /// </summary>
        private static bool VerificarCfopPorTipo(char primeiroDígito, IndTipoApuracaoEnum tipoOperacao) =>
            tipoOperacao switch
            {
                IndTipoApuracaoEnum.Interna => InicioCfopInterna.Contains(primeiroDígito),
                IndTipoApuracaoEnum.Interestadual => InicioCfopInterestaduais.Contains(primeiroDígito),
                IndTipoApuracaoEnum.Exterior => InicioCfopExterior.Contains(primeiroDígito),
                _ => false
            };

        /// <summary>
        /// Builds the FCP ICMS deduction and special-debit adjustments for the period. Only entries
        /// for the store's entity and tax, of those two categories and in force on or before
        /// DataInicio, are used, ordered by category.
        /// </summary>
        private void GerarAjustesFECPRJ(IApuracaoStore apuracaoStore, decimal saldoApuradoDevedor)
        {
            var impostosFECOP = apuracaoStore.ImpostosMovimentoAjuste
                                 .Where(c => c.EntidadeId == apuracaoStore.EntidadeId
                                 && c.ImpostoId == apuracaoStore.ImpostoId
                                 && (c.CatImposto == TipoImpostoEnum.AdicionalFECOPDeducao.To<int>() || c.CatImposto == TipoImpostoEnum.AdicionalFECOPDebitoEspecial.To<int>())
                                 && c.DataVigencia <= apuracaoStore.DataInicio
                             )
                             .OrderBy(c => c.CatImposto)
                             .ToList();

            // With no matching entry nothing is validated, processed or reported.
            if (!impostosFECOP.Any()) return;

            // Validation runs before any amount is computed, so a duplicated category throws
            // before adjustments are added.
            ValidarConfiguracoesFECOP(impostosFECOP);

            var (valorSaidas, valorEntradas) = CalcularValoresTotaisFCP(apuracaoStore, impostosFECOP);

            // Only movements whose Situacao differs from "02" and whose FCP ICMS value is positive
            // reach the two processors.
            var movimentos = apuracaoStore.Movimentos
                        .Where(c => c.Situacao != "02" && c.ValorFcpIcms > 0)
                        .ToList();


            // Both processors receive the same saldoApuradoDevedor; it is a decimal passed by
            // value, so the deduction step cannot change the amount the special-debit step sees.
            ProcessarAjustesFECOPDeducao(apuracaoStore, impostosFECOP, saldoApuradoDevedor, movimentos);
            ProcessarAjustesFECOPDebitoEspecial(apuracaoStore, impostosFECOP, saldoApuradoDevedor, movimentos);

            GerarRelatorioAjustesFCP(apuracaoStore, valorSaidas, valorEntradas, "FCP ICMS");
        }

        /// <summary>
        /// Throws when more than one entry exists for either the deduction or the special-debit
        /// category; zero or one of each passes.
        /// </summary>
        private void ValidarConfiguracoesFECOP(List<GaldeZa.DI.Impostos.MovimentoAjusteVinculado> impostosFECOP)
        {
            var quantidadeFecopDeducao = impostosFECOP.Count(c => c.CatImposto == TipoImpostoEnum.AdicionalFECOPDeducao.To<int>());
            var quantidadeFecopDebitoEspecial = impostosFECOP.Count(c => c.CatImposto == TipoImpostoEnum.AdicionalFECOPDebitoEspecial.To<int>());

            if (quantidadeFecopDeducao > 1 || quantidadeFecopDebitoEspecial > 1)
            {
                throw new Exception("Existem duas configurações para FCP ICMS Dedução ou FCP ICMS Debito Especial nas configurações do imposto do TaxOne.");
            }
        }

        /// <summary>
        /// Adds the FCP deduction adjustment from the first deduction entry, only when a debtor
        /// balance exists and the FCP amount to deduct is positive.
        /// </summary>
        private void ProcessarAjustesFECOPDeducao(IApuracaoStore apuracaoStore, List<MovimentoAjusteVinculado> impostosFECOP, decimal saldoApuradoDevedor, List<Movimento> movimentos, bool considerarEntrada = true)
        {
            var impostoFECOPDeducao = impostosFECOP
                .FirstOrDefault(c => c.CatImposto == TipoImpostoEnum.AdicionalFECOPDeducao.To<int>());

            // Returns when no deduction entry is configured or the debtor balance is zero or
            // negative.
            if (impostoFECOPDeducao is null || saldoApuradoDevedor <= 0) return;

            // The movements are filtered by the entry's operation type before the outgoing and
            // incoming FCP sums are taken.
            var queryMovimentos = movimentos.AplicarFiltroApuracao(impostoFECOPDeducao.OperacaoEnum);
            var valorTotalSaida = queryMovimentos.SomenteSaidas()
                                                 .Sum(x => x.ValorFcpIcms);
            var valorTotalEntrada = queryMovimentos.SomenteEntradas()
                                                   .Sum(x => x.ValorFcpIcms);
            // Example: outgoing FCP 800.00 and incoming 300.00 give 500.00 to deduct; with
            // considerarEntrada false the amount is 800.00.
            var valorApuradoParaDeduzir = considerarEntrada ? valorTotalSaida - valorTotalEntrada : valorTotalSaida;

            // A zero or negative amount, such as incoming FCP above outgoing, adds no adjustment.
            if (valorApuradoParaDeduzir <= 0) return;

            // The service gets the full movimentos list rather than queryMovimentos, plus the
            // debtor balance, the amount to deduct and the SEFAZ code looked up from the entry's
            // CodAjusteId and the establishment's UF.
            _servicoGeracaoAjusteApuracao.AdicionarAjustesFECPRJouPE(
                apuracaoStore,
                impostoFECOPDeducao,
                movimentos,
                saldoApuradoDevedor,
                valorApuradoParaDeduzir,
                ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, impostoFECOPDeducao.CodAjusteId, apuracaoStore.Estabelecimento.UF)
            );
        }
    }
}
