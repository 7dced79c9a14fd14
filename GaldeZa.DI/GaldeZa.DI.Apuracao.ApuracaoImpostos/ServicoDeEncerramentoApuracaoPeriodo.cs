/*
 * Runs the closing and reopening of a tax assessment period for the entity and tax selected in an
 * IApuracaoStore. Each public entry point loads the store's movements and the entity, then sends
 * each tax to a handler chosen by its type. For ICMS-ST, closing first generates adjustment
 * movements, then computes one summary per Brazilian state, then writes payment details, all in
 * one transaction that ends by marking the period closed. Reopening deletes the generated
 * summaries and adjustments but keeps manually entered details. The repositories and the loaded
 * entity sit in static fields, so they are shared by every instance of the class.
 */
namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    using Obberel.DI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.ApuracaoAjustes;
    using GaldeZa.DI.Entidades;
    using GaldeZa.DI.Extentions;
    using GaldeZa.DI.Impostos;
    using GaldeZa.DI.Impostos.Contabilizacao.Repositorio.ContabilizacaoApuracao;
    using GaldeZa.DI.Saneamento;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Extentions;
    using GaldeZa.DI.SpedFiscal.SpedFiscalGIAF;
    using GaldeZa.DI.TabelasTemporarias;
    using GaldeZa.Dominio.AjusteApuracaoMov;
    using GaldeZa.Dominio.Apuracao;
    using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
    using Entidade = GaldeZa.DI.Entidades.Entidade;
    using TaxOne.Ecf.UI;
    using TaxOne.Tipos;

    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        /// <summary>
        /// Static repositories: every new instance overwrites all three, so all instances use the
        /// ones resolved most recently.
        /// </summary>
        private static ITodosOsAjusteApuracaoMovimento _todosOsAjustesApuracaoMovimento;
        private static ITodosOsDetalhesDaApuracaoPeriodo _todosOsDetalhesDaApuracaoPeriodo;
        private static ITodosOsSubstitutosTributariosDasEntidades _todosOsSubstitutosTributariosDasEntidades;
        /// <summary>
        /// Set by DefinirEntidade before any tax is assessed; EncerrarApuracaoICMSST reads its UF,
        /// SubstitutoTributario flag and SubstitutoTributarios lines.
        /// </summary>
        private static Entidade _entidade = null;
        /// <summary>
        /// Document model codes whose movements are left out of the ICMS-ST credit and debit sums
        /// from fiscal movements.
        /// </summary>
        public static readonly string[] ModelosDocumentoServico = "07;08;8B;8C;8F;8H;09;11;26;27;57;67;8M;8P;8Q;8R;VC".SplitEx(";");
        private decimal ValorAjusteRegistroE111 { get; set; }
        private readonly int[] _tipoImpostoIcmsDebitoEspecial = new[] { ((TipoImpostoEnum.IcmsDifAliquota).To<int>()), ((TipoImpostoEnum.ICMSAntecipado).To<int>()) };
        private ContabilizacaoApuracaoServico _contabilizacaoApuracaoServico = new ContabilizacaoApuracaoServico();
        private ServicoGeracaoAjusteApuracao _servicoGeracaoAjusteApuracao = new ServicoGeracaoAjusteApuracao();
        private SpedFiscalGIAFService _spedFiscalGIAFService = new SpedFiscalGIAFService();

        /// <summary>
        /// Each construction resolves the repositories again and replaces the static references.
        /// </summary>
        public ServicoDeEncerramentoApuracaoPeriodo()
        {
            ServicoDeEncerramentoApuracaoPeriodo._todosOsAjustesApuracaoMovimento = this.Resolve<ITodosOsAjusteApuracaoMovimento>();
            ServicoDeEncerramentoApuracaoPeriodo._todosOsDetalhesDaApuracaoPeriodo = this.Resolve<ITodosOsDetalhesDaApuracaoPeriodo>();
            ServicoDeEncerramentoApuracaoPeriodo._todosOsSubstitutosTributariosDasEntidades = this.Resolve<ITodosOsSubstitutosTributariosDasEntidades>();
        }

        /// <summary>
        /// Assesses every period listed in ApuracaoPeriodosEntidades for one entity, reusing the
        /// movements loaded once at the start.
        /// </summary>
        public void ApuracaoPeriodoEmLote(IApuracaoStore apuracaoStore)
        {
            apuracaoStore.LoadMoviment();
            DefinirEntidade(apuracaoStore.EntidadeId);
            foreach (var periodo in apuracaoStore.ApuracaoPeriodosEntidades)
            {
                // The handlers read the period and tax from the store, so these two properties
                // must be set before each dispatch.
                apuracaoStore.ApuracaoPeriodoId = periodo.ID;
                apuracaoStore.ImpostoId = periodo.Imposto;

                // Normally matches one tax; if several taxes share the ID, each one is assessed
                // against the same period.
                foreach (var impostos in apuracaoStore.Impostos.Where(c => c.ID == apuracaoStore.ImpostoId))
                {
                    ApurarImpostoPorTipo(impostos, apuracaoStore);
                }
            }
        }

        /// <summary>
        /// Assesses the single period and tax already set in the store and throws when the tax ID
        /// is not among the loaded taxes.
        /// </summary>
        public void ApuracaoPeriodo(IApuracaoStore apuracaoStore)
        {
            apuracaoStore.LoadMoviment();
            DefinirEntidade(apuracaoStore.EntidadeId);
            var imposto = apuracaoStore.Impostos.Where(c => c.ID == apuracaoStore.ImpostoId).FirstOrDefault();
            if (imposto == null)
                throw new Exception($"Não foi encontrado imposto ID {apuracaoStore.ImpostoId}.");
            
            ApurarImpostoPorTipo(imposto, apuracaoStore);
        }

        private void DefinirEntidade(int entidadeId)
        {
            // The entity is loaded again on every call; FillLines runs before use because the
            // ICMS-ST closing reads the entity's substitute-taxpayer lines.
            _entidade = DBTaxOne.GetByKey<Entidade>(entidadeId, nameof(Entidade));
            _entidade.FillLines();
        }

        /// <summary>
        /// The cases mix values from TipoImpostoEnum and ImpostoTipoEnum, both cast to int and
        /// compared with imposto.Tipo.
        /// </summary>
        private void ApurarImpostoPorTipo(Imposto imposto, IApuracaoStore apuracaoStore)
        {
            switch (imposto.Tipo)
            {
                case (int)TipoImpostoEnum.Icms:
                    ApurarICMS(apuracaoStore);
                    break;
                case (int)ImpostoTipoEnum.CodigoImpostoIpi:
                    ApurarIPI(apuracaoStore);
                    break;
                case (int)ImpostoTipoEnum.CodigoImpostoIcmsSt:
                    ApurarICMSST(apuracaoStore);
                    break;
                // DIFAL, sub-assessment and FCP cannot be assessed alone; asking for any of them
                // on its own throws.
                case (int)ImpostoTipoEnum.CodigoImpostoIcmsDifal:
                    throw new Exception("Apuração do ICMS Difal deve ser realizado em conjunto com a apuração do ICMS");
                case (int)ImpostoTipoEnum.CodigoImpostosIcmsSubApuracao:
                    throw new Exception("Apuração da SubApuração deve ser realizado em conjunto com a apuração do ICMS");
                case (int)ImpostoTipoEnum.CodigoImpostoFcp:
                    throw new Exception("Apuração do Fundo de Apoio a Pobreza deve ser realizado em conjunto com a apuração do ICMS");
                case (int)TipoImpostoEnum.FUST:
                    ApurarFUST(apuracaoStore);
                    break;
                case (int)TipoImpostoEnum.FUNTTEL:
                    ApurarFUNTTEL(apuracaoStore);
                    break;
                case (int)ImpostoTipoEnum.CodigoImpostoIss:
                    ApurarISS(apuracaoStore);
                    break;
                // Any other tax type only has its period status changed, with no values computed.
                default:
                    ApurarOutrosImpostos(apuracaoStore);
                    break;
            }

        }

        /// <summary>
        /// Throws when a movement adjustment of the current tax has no SEFAZ code for the UF it is
        /// checked against, listing every missing adjustment ID in the message.
        /// </summary>
        private void ValidarCodigosAjustesDaApuracao(IApuracaoStore _ApuracaoStore, bool ehIcmsSt = false)
        {
            var estadoEstabelecimento = _ApuracaoStore.Estabelecimento.UF;
            var ajustesApuracaoUf = _ApuracaoStore.AjusteApuracaoUfs;
            var movAjustesImposto = _ApuracaoStore.AjusteDaApuracaoMov.Where(c => c.Imposto == _ApuracaoStore.ImpostoId);
            var movAjustes = movAjustesImposto.GroupBy(c => new { c.AjusteApuracao, c.UF });

            string sufixoAjusteApuracao = string.Empty;
            string virgula = string.Empty;

            // Establishments in DF or PE skip this check entirely.
            if (estadoEstabelecimento == "DF" || estadoEstabelecimento == "PE")
                return;

            // Groups are keyed by adjustment ID and UF, so an adjustment used for two UFs is
            // checked twice.
            foreach (var ajustes in movAjustes)
            {
                // Only for ICMS-ST, an adjustment tied to RJ is checked against RJ; for example,
                // with an SP establishment, group (10, RJ) checks RJ while group (10, SP) checks
                // SP.
                var ufParaValidacao = (ajustes.Key.UF == "RJ" && ehIcmsSt) ? "RJ" : estadoEstabelecimento;

                if (!ajustesApuracaoUf.Any(c =>
                    c.AjusteApuracaoID == ajustes.Key.AjusteApuracao
                    && c.UF == ufParaValidacao))
                {
                    sufixoAjusteApuracao = sufixoAjusteApuracao +
                        virgula + ajustes.Key.AjusteApuracao;
                }
                // The separator is set after the first group whether or not that group was
                // appended.
                virgula = ", ";
            }

            if (sufixoAjusteApuracao != string.Empty)
                throw new Exception(
                    $"Não Definido o código da Sefaz para o Estado {estadoEstabelecimento} nos Códigos de Ajustes {sufixoAjusteApuracao} ");
        }

        /// <summary>
        /// Writes the requested process status onto the period in its own transaction; no values
        /// are computed.
        /// </summary>
        private void ApurarOutrosImpostos(IApuracaoStore apuracaoStore)
        {
            var periodoApuracaoId = apuracaoStore.ApuracaoPeriodoId;
            var processo = apuracaoStore.Processo;
            var periodoApuracao = DBTaxOne.GetByKey<ApuracaoPeriodo>(periodoApuracaoId);

            try
            {
                using (var trans = TransManager.GetTrans())
                {
                    periodoApuracao.StatusEnum = processo;
                    periodoApuracao.Update();
                    trans.Complete();
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Only Fechado and Aberto lead to work; any other process status leaves the period
        /// untouched.
        /// </summary>
        private void ApurarICMSST(IApuracaoStore apuracaoStore)
        {
            if (apuracaoStore.Processo == StatusPeriodoEnum.Fechado)
            {
                EncerrarApuracaoICMSST(apuracaoStore);
                return;
            }

            if (apuracaoStore.Processo == StatusPeriodoEnum.Aberto)
            {
                AbrirApuracaoICMSST(apuracaoStore);
            }
        }

        /// <summary>
        /// Reopens a closed ICMS-ST period by removing what closing generated, then saving the new
        /// status in the same transaction.
        /// </summary>
        private void AbrirApuracaoICMSST(IApuracaoStore apuracaoStore)
        {
            var periodoApuracaoId = apuracaoStore.ApuracaoPeriodoId;
            var periodoApuracao = DBTaxOne.GetByKey<ApuracaoPeriodo>(periodoApuracaoId);

            // An already open period is left as it is, so calling this twice does nothing the
            // second time.
            if (periodoApuracao.StatusEnum == StatusPeriodoEnum.Aberto)
                return;

            try
            {
                using (var trans = TransManager.GetTrans())
                {
                    // Each ICMS-ST summary is deleted, but its manual details are saved again, so
                    // user entries survive a reopen and close cycle.
                    apuracaoStore
                        .ResumoApuracaoIcmsSt
                        .ForEach(resumo => RemoverResumoExceptoDetalhesManuais(resumo));

                    // Only adjustments flagged as generated from movements for this period's tax
                    // are removed; manual adjustments stay.
                    var ajustesApuracoes = apuracaoStore.AjusteDaApuracaoMov.Where(c => c.OrigemMovimentoAjuste && c.Imposto == periodoApuracao.Imposto);
                    _todosOsAjustesApuracaoMovimento.Remover(ajustesApuracoes.ToArray());
                    periodoApuracao.StatusEnum = apuracaoStore.Processo;
                    periodoApuracao.Update();
                    trans.Complete();
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// The manual details are taken from the in-memory summary before the stored copy, reloaded
        /// by ID, is removed; marking them Added makes SaveLines insert them as new records.
        /// </summary>
        private void RemoverResumoExceptoDetalhesManuais(ApuracaoPeriodoResumo resumo)
        {
            List<ApuracaoPeriodoDetalhe> apuracaoPeriodoDetalheManual =
                resumo.ObterApuracaoPeriodoDetalhePorOrigem(OrigemStatusEnum.Manual);

            var resumoDb = DBTaxOne.GetByKey<ApuracaoPeriodoResumo>(resumo.ID);
            resumoDb.Remove();

            apuracaoPeriodoDetalheManual.ForEach(x => x.StateRecord = eState.Added);
            DBTaxOne.SaveLines(apuracaoPeriodoDetalheManual);
        }

        /// <summary>
        /// Closes an ICMS-ST period with one summary per Brazilian state, adjustment generation,
        /// payment details and the status change, all inside a single transaction.
        /// </summary>
        private void EncerrarApuracaoICMSST(IApuracaoStore _ApuracaoStore)
        {
            var impostoId = _ApuracaoStore.ImpostoId;
            var periodoApuracaoId = _ApuracaoStore.ApuracaoPeriodoId;
            var periodoApuracao = DBTaxOne.GetByKey<ApuracaoPeriodo>(periodoApuracaoId);

            // An already closed period returns at once, so closing twice does not duplicate
            // summaries.
            if (periodoApuracao.StatusEnum == StatusPeriodoEnum.Fechado)
                return;

            // Municipalities of this country are grouped by state, giving one loop pass per state
            // that appears in the store's municipalities.
            var nomePais = "BRASIL";
            var estados = from c in _ApuracaoStore.Municipios.Where(c => c.NomePais == nomePais)
                          group c by new { c.State } into nf
                          select nf;

            // UF of the entity's RJ substitute-taxpayer registration, or null when there is none;
            // it enables the RJ interstate FCP path.
            var ufSubstituida = _todosOsSubstitutosTributariosDasEntidades.ObterPorEntidadeEEstado(_ApuracaoStore.EntidadeId, "RJ")?.UF;

            try
            {
                // Any exception in any state leaves trans.Complete unreached, so no summaries,
                // details or status are committed.
                using (TransManager trans = TransManager.GetTrans())
                {
                    foreach (var estado in estados)
                    {
                        var resumo = DBTaxOne.CreateObject<ApuracaoPeriodoResumo>();
                        string estadoIcmsSt = estado.Key.State;
                        var estadoEntidade = _ApuracaoStore.Estabelecimento.UF;
                        // The state's ST registration is later one of the conditions that keep an
                        // otherwise all-zero summary.
                        var ieUF = ObterIeStUF(_ApuracaoStore, estadoIcmsSt);
                        var impostoid = _ApuracaoStore.ImpostoId;
                        var impostoRecolhimentoC170 = ObterImpostosRecolhimentos(_ApuracaoStore, estadoIcmsSt);
                        // Default obligation code for states other than the establishment's own;
                        // the own state uses 002.
                        var codigoObrigacao = "999";

                        // True only for RJ when the entity has an RJ substitute registration.
                        var gerarDifal = !string.IsNullOrEmpty(ufSubstituida) && estadoIcmsSt == "RJ" ? true : false;


                        // Antecipated ICMS-ST, internal FCP-ST and antecipated FCP-ST adjustments
                        // are generated only for the establishment's own state.
                        if (estadoIcmsSt == estadoEntidade)
                        {
                            GerarAjustesICMSSTAntecipado(_ApuracaoStore);

                            GerarAjustesFCPSTInterno(_ApuracaoStore, estadoIcmsSt);

                            GerarAjusteFCPSTAntecipado(_ApuracaoStore);

                            codigoObrigacao = "002";
                        }
                        else if (gerarDifal)
                        {
                            // Interstate FCP-ST adjustments are generated only for RJ with a
                            // substitute registration, and only when RJ is not the establishment's
                            // state.
                            GerarAjustesFCPSTInterestadualRJ(_ApuracaoStore, estadoIcmsSt);
                        }

                        GerarAjustesICMSSTRE(_ApuracaoStore, estadoIcmsSt);

                        // Validation runs after generation so that generated adjustments are
                        // checked too; it repeats for every state, and a missing code aborts the
                        // whole closing.
                        ValidarCodigosAjustesDaApuracao(_ApuracaoStore, true);

                        // Credit balance carried from the previous period's summaries for this UF.
                        var valorSaldoCredorAnterior = _ApuracaoStore
                            .ResumoApuracaoIcmStperiodoanterior
                            .Where(c => c.UF == estadoIcmsSt)
                            .Sum(c => c.ValorSaldoCredorTransp);

                        // Returns and refunds are summed from their own CFOP lists, counting only
                        // movements with positive ST value in the current state.
                        var valorDevolucoes = _ApuracaoStore.Movimentos
                            .SomenteComCfops(CfopDevolucaoIcmsSt)
                            .Where(c => c.ValorIcmsSt > 0
                            && c.Estado == estadoIcmsSt)
                            .Sum(c => c.ValorIcmsSt);

                        var valorRessarcimento = _ApuracaoStore.Movimentos
                            .SomenteComCfops(CfopRessarcimentoIcmsSt)
                            .Where(c => c.ValorIcmsSt > 0
                            && c.Estado == estadoIcmsSt)
                            .Sum(c => c.ValorIcmsSt);

                        // Incoming movements outside the return and refund CFOPs and outside the
                        // service models, so no movement is counted twice among the credits.
                        var valorCreditoMovFiscal = _ApuracaoStore.Movimentos
                            .SomenteSemCfops(
                            CfopDevolucaoIcmsSt.Concat(CfopRessarcimentoIcmsSt).ToArray())
                            .SomenteEntradas()
                            .SomenteSemModelos(ModelosDocumentoServico)
                            .Where(c => c.ValorIcmsSt > 0
                            && c.Estado == estadoIcmsSt)
                            .Sum(c => c.ValorIcmsSt);

                        // Adjustment groups used here: 0 debit, 1 credit reversal, 2 credit, 3
                        // debit reversal, 4 deductions, 5 special debit.
                        var valorAjusteCredito =
                            ObterAjustesApuracaoGrupoPorUF("2", impostoid, _ApuracaoStore, estadoIcmsSt);

                        var valorEstornoDebito =
                            ObterAjustesApuracaoGrupoPorUF("3", impostoid, _ApuracaoStore, estadoIcmsSt);

                        // Part of the group 2 and group 0 adjustments that comes from fiscal
                        // documents, stored separately in the summary.
                        var valorAjusteCreditoDocFiscal = ObterAjustesApuracaoGrupoDocFiscal(_ApuracaoStore, 3, estadoIcmsSt, "2");

                        var valorDebitoMovFiscal = _ApuracaoStore.Movimentos
                            .SomenteSemModelos(ModelosDocumentoServico)
                            .SomenteSaidas()
                            .Where(c => c.ValorIcmsSt > 0
                            && c.Estado == estadoIcmsSt)
                            .Sum(c => c.ValorIcmsSt);

                        var valorAjusteDebito =
                            ObterAjustesApuracaoGrupoPorUF("0", impostoid, _ApuracaoStore, estadoIcmsSt);

                        var valorEstornoCredito =
                            ObterAjustesApuracaoGrupoPorUF("1", impostoid, _ApuracaoStore, estadoIcmsSt);

                        var valorAjusteDebitoDocFiscal = ObterAjustesApuracaoGrupoDocFiscal(_ApuracaoStore, 3, estadoIcmsSt, "0");

                        var valorDeducoesApuracao =
                            ObterAjustesApuracaoGrupoPorUF("4", impostoid, _ApuracaoStore, estadoIcmsSt);

                        // Example: debit movements 800, debit adjustments 150 and credit reversals
                        // 50 give total debits of 1000.
                        var tt_debitos = (valorDebitoMovFiscal + valorAjusteDebito + valorEstornoCredito);

                        var tt_creditos = (valorSaldoCredorAnterior + valorAjusteCredito +
                            valorDevolucoes + valorRessarcimento +
                            valorCreditoMovFiscal + valorEstornoDebito);

                        // Example: debits 1000 minus credits 400 give 600; deductions of 100 leave
                        // 500 to pay.
                        var valorSaldoApuracao = (tt_debitos - tt_creditos);
                        var saldoDevers = valorSaldoApuracao - valorDeducoesApuracao;

                        var valorImpostoRecolher = 0.0m;
                        var valorSaldoCredorTransp = 0.0m;

                        // Example: debits 300, credits 400 and deductions 50 give -100 and -150;
                        // 150 is carried forward, both balances become 0 and nothing is payable.
                        if (saldoDevers < 0)
                        {
                            valorSaldoCredorTransp = Math.Abs(saldoDevers);
                            saldoDevers = 0;

                            // With debits 500, credits 400 and deductions 150, the assessment
                            // balance stays at 100 while 50 is carried forward.
                            if (valorSaldoApuracao < 0)
                            {
                                valorSaldoApuracao = 0;
                            }
                        }
                        else
                        {
                            valorImpostoRecolher = saldoDevers;
                        }

                        // Group 5 special debit is outside the balance above and produces its own
                        // payment details below.
                        var valorDebitoEspecial =
                            ObterAjustesApuracaoGrupoPorUF("5", impostoid, _ApuracaoStore, estadoIcmsSt);

                        resumo.Entidade = _ApuracaoStore.EntidadeId;
                        resumo.Imposto = impostoId;
                        resumo.PeriodoApuracao = periodoApuracaoId;
                        resumo.UF = estadoIcmsSt;

                        resumo.ValorSaldoCredorAnterior = valorSaldoCredorAnterior;

                        resumo.ValorDevolucoes = valorDevolucoes;
                        resumo.ValorRessarcimento = valorRessarcimento;

                        resumo.ValorCreditoMovFiscal = valorCreditoMovFiscal;
                        resumo.ValorAjusteCreditoDocFiscal = valorAjusteCreditoDocFiscal;
                        // The totals use the full group value while the summary splits it; a group
                        // 2 total of 300 with 120 from documents stores 120 and 180.
                        resumo.ValorAjusteCredito = (valorAjusteCredito - valorAjusteCreditoDocFiscal);
                        resumo.ValorEstornoDebito = valorEstornoDebito;

                        resumo.ValorDebitoMovFiscal = valorDebitoMovFiscal;
                        resumo.ValorAjusteDebitoDocFiscal = valorAjusteDebitoDocFiscal;
                        resumo.ValorAjusteDebito = (valorAjusteDebito - valorAjusteDebitoDocFiscal);
                        resumo.ValorEstornoCredito = valorEstornoCredito;

                        resumo.ValorDeducoesApuracao = valorDeducoesApuracao;
                        resumo.ValorDebitoEspecial = valorDebitoEspecial;

                        resumo.ValorSaldoApuracao = valorSaldoApuracao;
                        resumo.ValorSaldoCredorTransp = valorSaldoCredorTransp;
                        resumo.ValorImpostoRecolher = valorImpostoRecolher;

                        resumo.TotalDebitos = tt_debitos;
                        resumo.TotalCreditos = tt_creditos;

                        // States with no value and no ST registration are not saved, so closing
                        // does not fill the table with empty rows.
                        if (resumo.ValorImpostoRecolher > 0 ||
                            tt_debitos > 0 || tt_creditos > 0 ||
                            resumo.ValorSaldoCredorTransp > 0 ||
                            resumo.ValorDebitoEspecial > 0 ||
                            !ieUF.IsEmpty())
                        {
                            resumo.Add();
                        }

                        // A new detail object on each pass; it is saved only when there is tax to
                        // pay.
                        var detalhe = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();
                        if (resumo.ValorImpostoRecolher > 0)
                        {
                            detalhe.PeriodoApuracaoId = resumo.PeriodoApuracao;
                            detalhe.UF = estadoIcmsSt;
                            detalhe.CodigoObrigacao = codigoObrigacao;
                            detalhe.DataVencimentoObrigacao = _ApuracaoStore.DataFinal;
                            detalhe.ValorRecolher = resumo.ValorImpostoRecolher;

                            // States where the entity is neither based nor registered as
                            // substitute get their detail filled by
                            // DefineApuracaoDetalheParaUfSubistituida.
                            if (!_entidade.SubstitutoTributarios.Any(v => v.UF == estado.Key.State)
                                && (_entidade.UF != estado.Key.State))
                            {
                                detalhe.CodigoObrigacao = codigoObrigacao;
                                DefineApuracaoDetalheParaUfSubistituida(estado.Key.State, impostoid, impostoRecolhimentoC170, detalhe, _ApuracaoStore);
                            }
                            else
                            {
                                // Substitute codes and due days are used only when the entity has
                                // the substitute flag and a registration for this state.
                                bool substituto = _entidade.SubstitutoTributario &&
                                                  _entidade.SubstitutoTributarios.Any(v => v.UF == estado.Key.State);

                                // With several payment configurations, the entity's own are kept
                                // if present; otherwise those with EntidadeId above zero are
                                // dropped.
                                if (impostoRecolhimentoC170.Count > 1)
                                {
                                    if (impostoRecolhimentoC170.Any(i => i.EntidadeId == _entidade.ID))
                                    {
                                        impostoRecolhimentoC170.RemoveAll(i => i.EntidadeId != _entidade.ID);
                                    }
                                    else
                                    {
                                        impostoRecolhimentoC170.RemoveAll(i => i.EntidadeId > 0);
                                    }
                                }

                                // Each remaining configuration overwrites the same detail, so the
                                // last one sets the final codes and due date; an empty list keeps
                                // the defaults set above.
                                foreach (var empresa in impostoRecolhimentoC170)
                                {
                                    // The configuration's payment code applies only when it
                                    // belongs to the entity's own state; otherwise the obligation
                                    // code chosen above stays.
                                    detalhe.CodigoObrigacao = _entidade.UF != empresa.Estado ? codigoObrigacao : empresa.CodigoRecolhimento;

                                    detalhe.CodigoReceita = substituto ? empresa.CodigoReceitaSubstituto : empresa.CodigoReceita;

                                    // An empty substitute revenue code falls back to the regular
                                    // one.
                                    if (detalhe.CodigoReceita.StringEhNulaOuVazia())
                                    {
                                        detalhe.CodigoReceita = empresa.CodigoReceita;
                                    }

                                    var diaVencimento = substituto ? empresa.DiasVencimentoSubstituto : empresa.DiasVencimento;

                                    // Zero or null substitute due days fall back to the regular
                                    // due days.
                                    if (diaVencimento.IsZeroOrNull())
                                    {
                                        diaVencimento = empresa.DiasVencimento;
                                    }

                                    // Example: 9 due days give DataFinal plus 9 days.
                                    detalhe.DataVencimentoObrigacao = _ApuracaoStore.DataFinal.AddDays(diaVencimento.To<int>());
                                }
                                // Saved once per state, after the configuration loop.
                                detalhe.Add();

                            }
                        }

                        // In the establishment's own state a positive special debit gives the
                        // antecipated ICMS-ST detail, an optional linked detail and the FECOP
                        // detail.
                        if (resumo.ValorDebitoEspecial > 0 && estadoIcmsSt == estadoEntidade)
                        {
                            GerarDetalheDebitoEspecialICMSSTAntecipado(_ApuracaoStore, resumo, codigoObrigacao);

                            // Only the earliest linked adjustment configuration in force from
                            // DataInicio onward is considered.
                            foreach (var movvinculado in _ApuracaoStore.ImpostosMovimentoAjuste
                                .Where(c=> c.EntidadeId == _ApuracaoStore.EntidadeId &&
                                c.ImpostoId == _ApuracaoStore.ImpostoId &&
                                c.CatImposto == (GaldeZa.DI.Impostos.TipoImpostoEnum.IcmsStAnt).To<int>() &&
                                c.DataVigencia >= _ApuracaoStore.DataInicio)
                                .OrderBy(c=> c.DataVigencia).Take(1))
                            {
                                // The linked detail is written only when the configured adjustment
                                // is a group 5 one; its non-empty obligation code replaces the one
                                // chosen for this state.
                                if (_ApuracaoStore.AjusteDaApuracao.Any(c => c.ID == movvinculado.CodAjusteId && c.Grupo == "5")) {

                                    if (!movvinculado.CodigoObrigacao.IsEmpty()) {
                                        codigoObrigacao = movvinculado.CodigoObrigacao;
                                    }
                                    detalhe = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();
                                    detalhe.PeriodoApuracaoId = resumo.PeriodoApuracao;
                                    detalhe.UF = resumo.UF;
                                    detalhe.CodigoObrigacao = codigoObrigacao;
                                    // The due date is DataFinal plus the configuration's days, and
                                    // the amount is the summary's whole special debit.
                                    detalhe.DataVencimentoObrigacao = _ApuracaoStore.DataFinal.AddDays(movvinculado.DiasVencimento);
                                    detalhe.ValorRecolher = resumo.ValorDebitoEspecial;
                                    detalhe.CodigoReceita = movvinculado.CodigoReceita;

                                    detalhe.Add();
                                }
                            }

                            GerarDetalheDebitoEspecialFecop(_ApuracaoStore, resumo, impostoId);

                        }
                        else if (resumo.ValorDebitoEspecial > 0 && gerarDifal)
                        {
                            // For RJ with a substitute registration outside the own state, only
                            // the FECOP detail is generated from the special debit.
                            GerarDetalheDebitoEspecialFecop(_ApuracaoStore, resumo, impostoId);
                        }
                    }

                    // The period is marked closed only after every state is processed, inside the
                    // same transaction.
                    periodoApuracao.StatusEnum = StatusPeriodoEnum.Fechado;
                    periodoApuracao.Update();

                    trans.Complete();
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }
}
