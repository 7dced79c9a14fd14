/*
 * Closes an ICMS DIFAL assessment period for one establishment by computing a per-UF balance and
 * persisting a summary row for each UF that has anything to report. EncerramentoApuracaoICMSDifal
 * resolves the DIFAL and FCP taxes and their periods, then loops over every state found in the
 * store's Brazilian municipalities. For each state it sums movement credits and debits and adds
 * manual adjustments by group code, then derives either an amount to pay or a credit balance to
 * carry forward. From that summary it emits payment guides, one per UF or one per note, and hands
 * FCP off to its own closing. Both periods are marked closed only after every UF has been
 * processed without an exception. The helpers pick credit totals according to the entity's C101
 * setting and build guide detail rows.
 */
namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.Entidades;
    using GaldeZa.DI.Impostos;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Extentions;
    using GaldeZa.Dominio.AjusteApuracaoMov;
    using GaldeZa.Dominio.Apuracao;
    using TaxOne.Tipos;

    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        /// <summary>
        /// Adds at most one FECOP special-debit adjustment, taking the SEFAZ code that matches the
        /// configuration's adjustment code and UF. It returns early for the two UFs in the list and
        /// when no configuration matches. It throws when more than one configuration of this entity
        /// and tax with that category takes effect on or before the period start.
        /// </summary>
        private void GerarAjustesFECOPDebitoEspecial(IApuracaoStore apuracaoStore)
        {
            if (new List<string> { "PE", "RJ" }.Contains(apuracaoStore.Estabelecimento.UF)) return;

            var movimentosVinculados = apuracaoStore.ImpostosMovimentoAjuste
                .Where(c => c.EntidadeId == apuracaoStore.EntidadeId &&
                            c.ImpostoId == apuracaoStore.ImpostoId &&
                            c.CatImposto == TipoImpostoEnum.AdicionalFECOPDebitoEspecial.To<Int32>() &&
                            c.DataVigencia <= apuracaoStore.DataInicio)
                .OrderBy(c => c.DataVigencia)
                .ToList();

            if (!movimentosVinculados.Any()) return;

            if (movimentosVinculados.Count > 1)
            {
                throw new Exception(
                    $"Existem duas configurações para FCP ICMS Débito Especial nas configurações do imposto do TaxOne.");
            }

            _servicoGeracaoAjusteApuracao.AdicionarAjusteFECOPDecucaoOuDebitoEspecial(apuracaoStore, movimentosVinculados.First(),
                ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, movimentosVinculados.FirstOrDefault().CodAjusteId,
                    apuracaoStore.Estabelecimento.UF));
        }

        /// <summary>
        /// Builds an adjustment movement prefilled only with the store's entity, period, tax and
        /// establishment UF, with OrigemMovimentoAjuste set to true.
        /// </summary>
        private static AjusteApuracaoMovimento
            ObterNovoMovimentoAjusteVinculado(IApuracaoStore _ApuracaoStore)
        {
            return new AjusteApuracaoMovimento
            {
                Entidade = _ApuracaoStore.EntidadeId,
                PeriodoApuracao = _ApuracaoStore.ApuracaoPeriodoId,
                Imposto = _ApuracaoStore.ImpostoId,
                UF = _ApuracaoStore.Estabelecimento.UF,
                OrigemMovimentoAjuste = true
            };
        }

        /// <summary>
        /// Returns the GIA code configured for the adjustment in the establishment's UF, but only
        /// for SP and RJ. Any other UF, or a missing row, yields 0, because FirstOrDefault on an
        /// int sequence returns 0.
        /// </summary>
        private static int ObterCodigoGia(IApuracaoStore _ApuracaoStore, string codigoAjusteId, string ufEstabelecimento)
        {
            var codigoGia = 0;

            if (ufEstabelecimento == "SP" || ufEstabelecimento == "RJ")
            {
                codigoGia = _ApuracaoStore.AjusteApuracaoUfs
                    .Where(c => c.AjusteApuracaoID == codigoAjusteId && c.UF == ufEstabelecimento)
                    .Select(c => c.Gia.To<int>()).FirstOrDefault();
            }

            return codigoGia;
        }

        /// <summary>
        /// Runs the whole DIFAL closing for the store's period. It does nothing when the DIFAL tax
        /// or its period cannot be resolved, which shows up as 0, or when that period is already
        /// closed.
        /// </summary>
        private void EncerramentoApuracaoICMSDifal(IApuracaoStore _ApuracaoStore)
        {
            var imposto = ObterImpostoPorTipo(_ApuracaoStore, (int)ImpostoTipoEnum.CodigoImpostoIcmsDifal);
            if (imposto == 0) return;

            var periodoApuracaoAteAbrilDe2016 = ObterPeriodoApuracaoPorImposto(_ApuracaoStore, imposto);
            if (periodoApuracaoAteAbrilDe2016 == 0) return;

            var impostoFcpDifal = ObterImpostoPorTipo(_ApuracaoStore, (int)ImpostoTipoEnum.CodigoImpostoFcp);
            // The FCP tax and period may resolve to 0. The call is still made, and a 0 period
            // leaves the blank object created below.
            var periodoFcpApuracaoDifalApartirMaio2016 = ObterPeriodoApuracaoPorImposto(_ApuracaoStore, impostoFcpDifal);

            var periodoApuracao = DBTaxOne.GetByKey<ApuracaoPeriodo>(periodoApuracaoAteAbrilDe2016);
            // Returning on an already closed period stops a second run from adding summary rows
            // and guides again.
            if (periodoApuracao.StatusEnum == StatusPeriodoEnum.Fechado) return;

            var periodoFcpApuracao = new ApuracaoPeriodo();
            if (periodoFcpApuracaoDifalApartirMaio2016 != 0) periodoFcpApuracao = DBTaxOne.GetByKey<ApuracaoPeriodo>(periodoFcpApuracaoDifalApartirMaio2016);

            var pais = "BRASIL";

            // Each group key is one State, so the loop below runs once per distinct state among
            // the municipalities whose country name is "BRASIL". The establishment's own UF is
            // handled by the same loop.
            var ufs = _ApuracaoStore.Municipios
                .Where(c => c.NomePais == pais)
                .GroupBy(c => new { c.State })
                .ToList();

            var codigoObrigacaoPadrao = "000";
            var dataApuracao = _ApuracaoStore.DataFinal;

            var dataCorteObrigatoriedade = new DateTime(2017, 1, 1);

            var entidade = DBTaxOne.GetByKey<Entidade>(_ApuracaoStore.EntidadeId);
            var estabelecimentoUf = _ApuracaoStore.Estabelecimento.UF;

            // Keeps only movements of model "55" in situations "00" or "06" whose state differs
            // from the establishment's UF. Because of this filter, the lookup below has no entries
            // for the establishment's own UF.
            var movimentos = _ApuracaoStore.Movimentos
                .SomenteModelos("55")
                .Where(c => c.Estado != estabelecimentoUf)
                .SomenteSituacoes("00", "06")
                .ToList();

            var movimentosDifalNaoAutorizadas = movimentos.ToLookup(c => c.Estado);

            // Outgoing movements delivered to a UF other than the document's state, with a
            // positive DIFAL delivery value, keyed by the delivery UF.
            var movimentosDifalSaidaNaUFEntrega = movimentos
                .Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Saida && c.UFEntrega != c.Estado &&
                            c.ValorICMSDifalDEntrega > 0).ToLookup(c => c.UFEntrega);

            // Built from all store movements, not only from the filtered list above, so it also
            // includes movements of the establishment's own state. It is keyed by delivery UF and
            // feeds the FCP closing.
            var movimentosFCPSaidaNaUFEntrega = _ApuracaoStore.Movimentos.SomenteModelos("55")
                .SomenteSituacoes("00", "06").Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Saida &&
                                                           c.UFEntrega != c.Estado &&
                                                           c.ValorICMSFCPDEntrega > 0)
                .ToLookup(c => c.UFEntrega);
            try
            {
                foreach (var uf in ufs)
                {
                    // Created for every UF but saved only when the condition further down holds.
                    var resumoApuracao = DBTaxOne.CreateObject<ApuracaoPeriodoResumo>();
                    string estadoDifal = uf.Key.State;
                    var ieST = ObterIeStUF(_ApuracaoStore, estadoDifal);
                    var impostosRecolhimento = ObterImpostosRecolhimentos(_ApuracaoStore, estadoDifal, imposto);

                    var valordecredito = 0m;
                    var debExtornoMovSistema = 0m;
                    var valorFcpDebito = 0m;
                    var valorFcpCredito = 0m;
                    var valorCredDevolu = 0m;
                    // Credit carried forward from the previous period for this UF, summed over all
                    // of its summary rows.
                    var valorSaldoCredorAnterior = _ApuracaoStore.ResumoApuracaoicmsdifalperiodoanterior.Where(c => c.UF == estadoDifal).Sum(c => c.ValorSaldoCredorTransp);

                    // Indexing an ILookup with a key it lacks returns an empty sequence, so UFs
                    // without movements get zero totals rather than an error.
                    var movimentosPorUFDif = movimentosDifalNaoAutorizadas[estadoDifal].ToList();
                    var movimentosDecolucoes = movimentosPorUFDif.Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Saida);
                    // For the establishment's own UF, credits, debits and returns come from every
                    // interstate movement in the filtered list, using the ICUFR fields, and the
                    // FCP values stay zero. Any other UF uses only its own movements and the ICUFD
                    // and FCUFD fields.
                    if (estadoDifal == estabelecimentoUf)
                    {
                        valordecredito = ObterValorCreditoDifalValorIcmsPartilhaICUFR(movimentos, ieST);
                        debExtornoMovSistema = movimentos
                            .Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Saida)
                            .Sum(c => c.ValorIcmsPartilhaICUFR);

                        valorCredDevolu = movimentos.SomenteDecolucoesSaida().Sum(c => c.ValorIcmsPartilhaICUFR);
                    }
                    else
                    {
                        valordecredito = ObterValorCreditoDifalValorIcmsICUFD(movimentosDifalNaoAutorizadas[estadoDifal].ToList(), ieST, estadoDifal);
                        debExtornoMovSistema = movimentosPorUFDif
                            .Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Saida)
                            .Sum(c => c.ValorIcmsICUFD);

                        valorFcpCredito = movimentosPorUFDif.Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada).Sum(c => c.ValorIcmsPobrezaFCUFD);
                        valorFcpDebito = movimentosDecolucoes.Sum(c => c.ValorIcmsPobrezaFCUFD);

                        valorCredDevolu = movimentosPorUFDif.SomenteDecolucoesSaida().Sum(c => c.ValorIcmsICUFD);
                    }

                    var movimentosDifalNaoAutorizadasEntregas = movimentosDifalSaidaNaUFEntrega[estadoDifal].ToList();
                    // Delivery-location adjustments are generated only when the entity settles
                    // DIFAL by delivery UF and this UF has such movements.
                    if (entidade.ApurarDifalUfEntrega && movimentosDifalNaoAutorizadasEntregas.Any())
                    {
                        GerarAjustesLocalDeEntrega(_ApuracaoStore, movimentosDifalNaoAutorizadasEntregas, TipoImpostoEnum.ICMSDIFALLocaldeEntrega, imposto, (int)TipoImpostoEnum.ICMSDifal);
                    }

                    // Before the cutoff date, FCP credit and debit are folded into this balance as
                    // special credit and debit. From the cutoff on, they count here as zero and
                    // EncerrarApuracaoFcp closes FCP separately further down.
                    var debitoEspecial = dataApuracao < dataCorteObrigatoriedade ? valorFcpDebito : 0m;
                    var creditoEspecial = dataApuracao < dataCorteObrigatoriedade ? valorFcpCredito : 0m;
                    // Each group code returns this UF's adjustment total for the DIFAL period. The
                    // code-to-meaning mapping is the one shown by the variable names.
                    var outrosCreditos = ObterAjustesApuracaoGrupoPorUF("2", imposto, _ApuracaoStore, estadoDifal, periodoApuracaoAteAbrilDe2016);
                    var estornosDebito = ObterAjustesApuracaoGrupoPorUF("3", imposto, _ApuracaoStore, estadoDifal, periodoApuracaoAteAbrilDe2016);
                    var outrosDebitos = ObterAjustesApuracaoGrupoPorUF("0", imposto, _ApuracaoStore, estadoDifal, periodoApuracaoAteAbrilDe2016);
                    var estornosCredito = ObterAjustesApuracaoGrupoPorUF("1", imposto, _ApuracaoStore, estadoDifal, periodoApuracaoAteAbrilDe2016);
                    var deducoes = ObterAjustesApuracaoGrupoPorUF("4", imposto, _ApuracaoStore, estadoDifal, periodoApuracaoAteAbrilDe2016);
                    var debitosEspeciais = ObterAjustesApuracaoGrupoPorUF("5", imposto, _ApuracaoStore, estadoDifal, periodoApuracaoAteAbrilDe2016);

                    var outrosDebitosECreditos = debExtornoMovSistema + outrosDebitos + estornosCredito + debitoEspecial;
                    var totalDebitosECreditos = valorSaldoCredorAnterior + valordecredito + outrosCreditos + estornosDebito + creditoEspecial;

                    // Worked example: debits 100 + 20 + 0 + 0 = 120, credits 30 + 40 + 0 + 0 + 0 =
                    // 70, so the balance is 50. With deductions of 10 the amount below is 40.
                    var saldoMovAndAjustesApuracao = outrosDebitosECreditos - totalDebitosECreditos;

                    var valorIcmsServicosEmitidos = saldoMovAndAjustesApuracao - deducoes;

                    var valorSaldoApuracao = saldoMovAndAjustesApuracao;
                    var valorSaldoCredorTransp = 0m;
                    var valorDeducoesApuracao = 0m;
                    var valorImpostoRecolher = 0m;
                    var valorEstornoDebito = 0m;

                    var valorIcmsServicosEmitidosCalculo = valorIcmsServicosEmitidos;
                    // A negative result becomes the credit carried to the next period and the
                    // balance is set to zero. For example, a balance of 50 and deductions of 60
                    // carry 10. On this path the summary records zero for debit reversals and
                    // deductions.
                    if (valorIcmsServicosEmitidosCalculo < 0)
                    {
                        valorSaldoCredorTransp = Math.Abs(valorIcmsServicosEmitidosCalculo);
                        valorSaldoApuracao = 0;
                    }
                    else
                    {
                        valorImpostoRecolher = valorIcmsServicosEmitidosCalculo;
                        if (estadoDifal == estabelecimentoUf)
                        {
                            var valorEstornoDebitoExtornado = 0m;
                            var valorEstornoCreditoExtornado = 0m;

                            // Only for the establishment's own UF, reversal adjustments of the
                            // amount to pay may be generated, and their values come back through
                            // the out parameters.
                            GerarAjusteEstornoValorRecolherDifalRementente(_ApuracaoStore, imposto,
                                periodoApuracaoAteAbrilDe2016, valorImpostoRecolher, out valorEstornoDebitoExtornado,
                                out valorEstornoCreditoExtornado);

                            // Worked example: balance 50, deductions 10, reversed credit 5 and
                            // reversed debit 3 give a saldo of 45, deductions of 13 and 32 to pay.
                            if (valorEstornoDebitoExtornado > 0 || valorEstornoCreditoExtornado > 0)
                            {
                                valorEstornoDebito = (estornosDebito + valorEstornoCreditoExtornado);
                                valorSaldoApuracao = (saldoMovAndAjustesApuracao - valorEstornoCreditoExtornado);

                                valorDeducoesApuracao = (deducoes + valorEstornoDebitoExtornado);
                                valorImpostoRecolher = (valorSaldoApuracao - valorDeducoesApuracao);
                            }
                            else
                            {
                                valorEstornoDebito = (estornosDebito);
                                valorDeducoesApuracao = (deducoes);
                            }
                        }
                        else
                        {
                            valorEstornoDebito = (estornosDebito);
                            valorSaldoApuracao = (saldoMovAndAjustesApuracao);

                            valorDeducoesApuracao = (deducoes);
                        }
                    }

                    resumoApuracao.Entidade = _ApuracaoStore.EntidadeId;
                    resumoApuracao.Imposto = imposto;
                    resumoApuracao.PeriodoApuracao = periodoApuracaoAteAbrilDe2016;
                    resumoApuracao.UF = estadoDifal;
                    resumoApuracao.ValorSaldoCredorAnterior = valorSaldoCredorAnterior;
                    resumoApuracao.ValorCreditoMovFiscal = valordecredito;
                    resumoApuracao.ValorAjusteCreditoDocFiscal = 0m;
                    resumoApuracao.ValorAjusteCredito = outrosCreditos;
                    resumoApuracao.ValorEstornoDebito = valorEstornoDebito;
                    resumoApuracao.ValorAjusteDebitoDocFiscal = 0m;
                    resumoApuracao.ValorDebitoMovFiscal = debExtornoMovSistema;
                    resumoApuracao.ValorAjusteDebito = outrosDebitos;
                    resumoApuracao.ValorEstornoCredito = estornosCredito;
                    resumoApuracao.ValorDeducoesApuracao = valorDeducoesApuracao;
                    resumoApuracao.ValorDebitoEspecial = debitosEspeciais;
                    resumoApuracao.ValorCreditoFCP = valorFcpCredito;
                    resumoApuracao.ValorDebitoFCP = valorFcpDebito;
                    resumoApuracao.ValorSaldoApuracao = valorSaldoApuracao;
                    resumoApuracao.ValorSaldoCredorTransp = valorSaldoCredorTransp;
                    resumoApuracao.ValorImpostoRecolher = valorImpostoRecolher;
                    resumoApuracao.ValorDevolucoes = valorCredDevolu;

                    // The summary is saved when there is any amount, balance or carried credit, or
                    // when the UF has an IE-ST. It is also saved for the establishment's own UF
                    // when the entity does not settle by delivery UF, or when the entity settles
                    // by delivery UF and special debits are positive.
                    if (resumoApuracao.ValorImpostoRecolher > 0 || outrosDebitosECreditos > 0 || totalDebitosECreditos > 0 || resumoApuracao.ValorSaldoCredorTransp > 0 || ieST.IsEmpty() == false || ((estadoDifal == estabelecimentoUf && entidade.ApurarDifalUfEntrega == false) || (entidade.ApurarDifalUfEntrega && resumoApuracao.ValorDebitoEspecial > 0)))
                        resumoApuracao.Add();

                    #region Gerar guias de acordo com a entidade e o cliente
                    // Gerar as guias de Recolhimento DIFAL
                    if (resumoApuracao.ValorImpostoRecolher > 0)
                    {
                        // The non-short-circuit | evaluates both sides. A single guide is used
                        // when the UF has an IE-ST or the establishment holds a simplified
                        // registration there. Otherwise one guide is emitted per note.
                        var podeEmitirUmaGuiaParaCadaUfDestino = ieST.IsEmpty() == false | _ApuracaoStore.Estabelecimento.InscricaoSimplificada
                            .Any(e => e.UF == estadoDifal && e.InscricaoSimplificada);

                        if (podeEmitirUmaGuiaParaCadaUfDestino)
                        {
                            GerarUmaGuiaRecolhimentoDifal(resumoApuracao, codigoObrigacaoPadrao, dataApuracao, impostosRecolhimento.ToList());
                        }
                        else
                        {
                            GerarVariasGuiasRecolhimentoDifalAPartirDasNotas(_ApuracaoStore, resumoApuracao, codigoObrigacaoPadrao, impostosRecolhimento.ToList(), movimentosPorUFDif, estadoDifal);
                        }
                    }

                    // Special-debit guides for delivery-UF settlement need at least one configured
                    // payment record for this UF.
                    if (resumoApuracao.ValorDebitoEspecial > 0 && entidade.ApurarDifalUfEntrega && impostosRecolhimento.Any())
                    {
                        GerarRecolhimentoDifalAjusteEntrega(_ApuracaoStore, resumoApuracao, impostosRecolhimento.ToList(), movimentosDifalNaoAutorizadasEntregas);
                    }
                    #endregion

                    // From the cutoff date on, FCP is closed per UF with this UF's outgoing
                    // movements and its FCP delivery movements.
                    if (dataApuracao >= dataCorteObrigatoriedade)
                    {
                        EncerrarApuracaoFcp(
                            _ApuracaoStore,
                            impostoFcpDifal,
                            periodoFcpApuracaoDifalApartirMaio2016,
                            ieST,
                            resumoApuracao,
                            movimentosDecolucoes,
                            movimentosFCPSaidaNaUFEntrega[estadoDifal].ToList());
                    }
                }

                // Both periods are closed only after every UF succeeds. An exception skips these
                // updates and is rethrown, which leaves the periods open.
                periodoApuracao.StatusEnum = StatusPeriodoEnum.Fechado;
                periodoApuracao.Update();

                periodoFcpApuracao.StatusEnum = StatusPeriodoEnum.Fechado;
                periodoFcpApuracao.Update();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sums the ICUFR value of incoming movements and applies the entity's C101 setting. 0
        /// returns the full total, 1 returns it only when the IE-ST is present, and 2 returns zero.
        /// Any other value falls through to the full total.
        /// </summary>
        private decimal ObterValorCreditoDifalValorIcmsPartilhaICUFR(IEnumerable<Movimento> movimentos, string IEST)
        {
            var totalCredito = movimentos.Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada)
                .Sum(c => c.ValorIcmsPartilhaICUFR);

            switch (_entidade.ApuracaoDIFALRegistroC101)
            {
                case 0:
                    return totalCredito;

                case 1:
                    return string.IsNullOrEmpty(IEST) ? 0m : totalCredito;

                case 2:
                    return 0m;
            }

            return totalCredito;
        }

        /// <summary>
        /// Same C101 rule as above, but it sums ICUFD on incoming movements of the given state
        /// only.
        /// </summary>
        private decimal ObterValorCreditoDifalValorIcmsICUFD(IEnumerable<Movimento> movimentos, string IEST, string estadoDifal)
        {
            var totalCredito = movimentos.Where(c => c.Estado == estadoDifal && c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada)
                .Sum(c => c.ValorIcmsICUFD);

            switch (_entidade.ApuracaoDIFALRegistroC101)
            {
                case 0:
                    return totalCredito;

                case 1:
                    return string.IsNullOrEmpty(IEST) ? 0m : totalCredito;

                case 2:
                    return 0m;
            }

            return totalCredito;
        }

        private void GerarUmaGuiaRecolhimentoDifal(ApuracaoPeriodoResumo apuracaoPeriodoResumo, string codigoRecolhimentoPadrao, DateTime dataApuracao,
            List<ImpostoRecolhimento> icmsRecolhimento)
        {
            // The obligation code and due date set here are overwritten below from the payment
            // record, so the default code only remains when that record carries none.
            var novoDetalhedaApuracao = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();
            novoDetalhedaApuracao.PeriodoApuracaoId = apuracaoPeriodoResumo.PeriodoApuracao;
            novoDetalhedaApuracao.UF = apuracaoPeriodoResumo.UF;
            novoDetalhedaApuracao.CodigoObrigacao = codigoRecolhimentoPadrao;
            novoDetalhedaApuracao.DataVencimentoObrigacao = dataApuracao;
            novoDetalhedaApuracao.ValorRecolher = apuracaoPeriodoResumo.ValorImpostoRecolher;

            // Uses the first configured payment record, or a new empty one when none exists. Its
            // DiasVencimento is added to the assessment date, so 10 days on the period end gives a
            // due date ten days later.
            var guia = icmsRecolhimento.Any() ? icmsRecolhimento.FirstOrDefault() : new ImpostoRecolhimento();
            novoDetalhedaApuracao.CodigoObrigacao = guia.CodigoRecolhimento;
            novoDetalhedaApuracao.CodigoReceita = guia.CodigoReceita;
            novoDetalhedaApuracao.DataVencimentoObrigacao = dataApuracao.AddDays(guia.DiasVencimento.To<int>());

            novoDetalhedaApuracao.Add();
        }

        /// <summary>
        /// Emits one guide detail per distinct DocLanc and Serial pair among this UF's outgoing
        /// movements with a positive ICUFD. For example, rows of 30 and 20 on the same note become
        /// one detail of 50 with the complement "NF:" plus the serial.
        /// </summary>
        private void GerarVariasGuiasRecolhimentoDifalAPartirDasNotas(IApuracaoStore apuracaoStore, ApuracaoPeriodoResumo apuracaoPeriodoResumo, string codigoRecolhimentoPadrao,
            List<ImpostoRecolhimento> icmsRecolhimento, List<Movimento> movimentosdifal, string estadoDifal)
        {
            var detalhesApuracao = new List<DetalheDaApuracaoPeriodo>();
            var detalhesApuracaoUnicos = movimentosdifal.Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Saida && c.Estado == estadoDifal && c.ValorIcmsICUFD > 0)
                .GroupBy(c => new { c.DocLanc, c.Serial });

            var guia = icmsRecolhimento.Any() ? icmsRecolhimento.FirstOrDefault() : new ImpostoRecolhimento();

            foreach (var detalheApuracao in detalhesApuracaoUnicos)
            {
                var valorImpostoRecolher = detalheApuracao.Sum(c => c.ValorIcmsICUFD);
                detalhesApuracao.Add(new DetalheDaApuracaoPeriodo()
                {
                    PeriodoApuracaoId = apuracaoPeriodoResumo.PeriodoApuracao,
                    UF = apuracaoPeriodoResumo.UF,
                    CodigoObrigacao = guia.CodigoRecolhimento,
                    DataVencimentoObrigacao = detalheApuracao.Key.DocLanc,
                    ValorRecolher = valorImpostoRecolher,
                    Complemento = $"NF:{detalheApuracao.Key.Serial}",
                    CodigoReceita = guia.CodigoReceita
                });
            }
            // All details are written together after the loop, so a UF with no qualifying notes
            // passes an empty list.
            IncluirDetalhesEmLote(detalhesApuracao);
        }
    }
}
