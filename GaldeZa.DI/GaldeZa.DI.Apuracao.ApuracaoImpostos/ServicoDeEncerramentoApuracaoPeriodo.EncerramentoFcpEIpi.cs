/*
 * Closes a tax assessment period in two ways: FCP per UF of a given DIFAL summary, and IPI for the
 * store's establishment. Both net debits against credits and the prior carried credit, then
 * subtract deductions. A negative result becomes a credit carried forward; a positive one becomes
 * the amount to pay, saved as payment details. Movements and adjustments are read from the
 * IApuracaoStore, and new adjustment movements are appended to it as well as batch-inserted. The
 * small lookups at the end return 0 or an empty string when nothing matches, and
 * EncerrarApuracaoFcp checks for that before doing anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Comum.Extentions;
using GaldeZa.Dominio.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using Obberel.DI;
using TaxOne.Tipos.Extentions;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Impostos;
using TaxOne.Tipos;
using GaldeZa.DI.Entidades;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        /// <summary>
        /// Builds and persists one FCP summary for apuracaoResumoDIFAL.UF, optionally creating
        /// delivery-location adjustments and payment details. movDebitoFCPEndEntrega may be passed
        /// in already filtered; when null, it is derived from the store's movements.
        /// </summary>
        private void EncerrarApuracaoFcp(IApuracaoStore _ApuracaoStore, int impostoFcpId, int periodoApuracaoFcpId, string ieSt, ApuracaoPeriodoResumo apuracaoResumoDIFAL, IEnumerable<Movimento> movDebitoFCP, List<Movimento> movDebitoFCPEndEntrega = null)
        {
            // A zero id is what ObterImpostoPorTipo and ObterPeriodoApuracaoPorImposto return when
            // nothing matches, so no summary is created without a valid tax and period.
            if (impostoFcpId == 0 || periodoApuracaoFcpId == 0)
                return;

            var entidade = DBTaxOne.GetByKey<Entidades.Entidade>(_ApuracaoStore.EntidadeId);

            // Fallback filter: model "55", situations "00" or "06", outgoing, delivery UF
            // differing from the movement's state and equal to the summary UF, and a positive
            // delivery FCP value.
            movDebitoFCPEndEntrega =
                movDebitoFCPEndEntrega
                ?? _ApuracaoStore.Movimentos
                    .SomenteModelos("55")
                    .SomenteSituacoes("00", "06")
                    .Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Saida && c.UFEntrega != c.Estado && c.UFEntrega == apuracaoResumoDIFAL.UF && c.ValorICMSFCPDEntrega > 0)
                    .ToList();

            // Delivery-location adjustments are generated only when the entity flag is on and at
            // least one qualifying movement exists; 9 is passed through unchanged.
            if (entidade.ApurarDifalUfEntrega && movDebitoFCPEndEntrega.Any())
                GerarAjustesLocalDeEntrega(_ApuracaoStore, movDebitoFCPEndEntrega, TipoImpostoEnum.ICMSFCPLocaldeEntrega, impostoFcpId, 9);


            // Payment codes for this UF and FCP tax, shared by both payment generators called at
            // the end.
            var fcpRecolhimento = ObterImpostosRecolhimentos(_ApuracaoStore, apuracaoResumoDIFAL.UF, impostoFcpId);

            #region Cálculos

            // Sums the carried credit of every previous-period FCP summary with the same UF; with
            // none it is 0.
            var valorSaldoCredorPeriodoAnterior = _ApuracaoStore.ResumoApuracaoFcpperiodoanterior.Where(c => c.UF == apuracaoResumoDIFAL.UF).Sum(c => c.ValorSaldoCredorTransp);

            // The DIFAL credit may be used in full, kept only when ieSt is set, or dropped,
            // depending on the entity setting read in ObterValorCreditoFCP.
            var valorCressoFCP = ObterValorCreditoFCP(apuracaoResumoDIFAL.ValorCreditoFCP, ieSt);

            // Groups "2" and "3" add to credits, "0" and "1" add to debits, "4" is subtracted
            // after netting, and "5" is only recorded on the summary.
            var valorAjusteCreditoTotal = ObterAjustesApuracaoGrupoPorUF("2", impostoFcpId, _ApuracaoStore, apuracaoResumoDIFAL.UF);
            var valorEstornoDebito = ObterAjustesApuracaoGrupoPorUF("3", impostoFcpId, _ApuracaoStore, apuracaoResumoDIFAL.UF);
            // Kept at zero, so ValorAjusteCreditoDocFiscal is saved as 0 and ValorAjusteCredito
            // receives the whole group "2" total.
            decimal valorAjusteCreditoNaoCompoemApuracao = 0;

            var valorEstornoCredito = ObterAjustesApuracaoGrupoPorUF("0", impostoFcpId, _ApuracaoStore, apuracaoResumoDIFAL.UF);
            // Group "1" is held under this name and saved as ValorEstornoCredito.
            var valorEstornoDebitoGrupo3 = ObterAjustesApuracaoGrupoPorUF("1", impostoFcpId, _ApuracaoStore, apuracaoResumoDIFAL.UF);
            decimal valorEstornoDebitoNaoCompoemApuracao = 0;

            var valorDeducoesCalculoFCP = ObterAjustesApuracaoGrupoPorUF("4", impostoFcpId, _ApuracaoStore, apuracaoResumoDIFAL.UF);
            var valorDebitoEspecial = ObterAjustesApuracaoGrupoPorUF("5", impostoFcpId, _ApuracaoStore, apuracaoResumoDIFAL.UF);

            // Example: DIFAL debit 100, group "0" 10, group "1" 0 gives totalDebitos 110.
            var totalDebitos = apuracaoResumoDIFAL.ValorDebitoFCP + valorEstornoCredito + valorEstornoDebitoGrupo3;
            var totalCreditos = valorSaldoCredorPeriodoAnterior + valorCressoFCP + valorAjusteCreditoTotal + valorEstornoDebito;

            var valorApuracaoFCP = totalDebitos - totalCreditos;
            // Example: totalDebitos 110, totalCreditos 70, deductions 50 gives valorApuracaoFCP 40
            // and valorSaldoApuracaoFCP -10.
            var valorSaldoApuracaoFCP = valorApuracaoFCP - valorDeducoesCalculoFCP;

            decimal TransportarSaldoCredorProxPeriodo = 0;
            decimal valorICMSRecolher = 0;

            // Negative balance: its absolute value is carried to the next period and nothing is
            // payable. In the example above, 10 is carried.
            if (valorSaldoApuracaoFCP < 0)
            {
                TransportarSaldoCredorProxPeriodo = Math.Abs(valorSaldoApuracaoFCP);
                valorSaldoApuracaoFCP = 0;

                // Clamped only when the result before deductions is itself negative. When
                // deductions alone cause the negative balance, the positive 40 stays as
                // ValorSaldoApuracao.
                if (valorApuracaoFCP < 0)
                    valorApuracaoFCP = 0;
            }
            else
            {
                valorICMSRecolher = valorSaldoApuracaoFCP;
                TransportarSaldoCredorProxPeriodo = 0;
            }
            #endregion

            var apuracaoPeriodoResumo = DBTaxOne.CreateObject<ApuracaoPeriodoResumo>();
            apuracaoPeriodoResumo.Entidade = _ApuracaoStore.EntidadeId;
            apuracaoPeriodoResumo.Imposto = impostoFcpId;
            apuracaoPeriodoResumo.PeriodoApuracao = periodoApuracaoFcpId;
            apuracaoPeriodoResumo.UF = apuracaoResumoDIFAL.UF;
            apuracaoPeriodoResumo.ValorSaldoCredorAnterior = valorSaldoCredorPeriodoAnterior;
            apuracaoPeriodoResumo.ValorCreditoMovFiscal = valorCressoFCP;
            apuracaoPeriodoResumo.ValorEstornoDebito = valorEstornoDebito;
            apuracaoPeriodoResumo.ValorAjusteCreditoDocFiscal = valorAjusteCreditoNaoCompoemApuracao;
            apuracaoPeriodoResumo.ValorAjusteCredito = valorAjusteCreditoTotal - valorAjusteCreditoNaoCompoemApuracao;
            apuracaoPeriodoResumo.ValorDebitoMovFiscal = apuracaoResumoDIFAL.ValorDebitoFCP;
            apuracaoPeriodoResumo.ValorAjusteDebitoDocFiscal = valorEstornoDebitoNaoCompoemApuracao;
            apuracaoPeriodoResumo.ValorAjusteDebito = valorEstornoCredito - valorEstornoDebitoNaoCompoemApuracao;
            apuracaoPeriodoResumo.ValorEstornoCredito = valorEstornoDebitoGrupo3;
            apuracaoPeriodoResumo.ValorDeducoesApuracao = valorDeducoesCalculoFCP;
            apuracaoPeriodoResumo.ValorDebitoEspecial = valorDebitoEspecial;
            // These are zero on the FCP summary. The DIFAL figures went into ValorCreditoMovFiscal
            // and ValorDebitoMovFiscal instead.
            apuracaoPeriodoResumo.ValorCreditoFCP = 0;
            apuracaoPeriodoResumo.ValorDebitoFCP = 0;
            apuracaoPeriodoResumo.ValorSaldoApuracao = valorApuracaoFCP;
            apuracaoPeriodoResumo.ValorSaldoCredorTransp = TransportarSaldoCredorProxPeriodo;
            apuracaoPeriodoResumo.ValorImpostoRecolher = valorICMSRecolher;

            // An all-zero period without ieSt is not persisted, unless delivery-location
            // assessment applies and there is a special debit. Any positive amount to pay passes
            // this test, so GerarRecolhimentoFCP only writes details for a summary that was added.
            if (apuracaoPeriodoResumo.ValorImpostoRecolher > 0 || totalDebitos > 0 || totalCreditos > 0 || apuracaoPeriodoResumo.ValorSaldoCredorTransp > 0 || !ieSt.IsEmpty() || (entidade.ApurarDifalUfEntrega && (apuracaoPeriodoResumo.ValorDebitoEspecial > 0)))
                apuracaoPeriodoResumo.Add();

            // The delivery-location payment needs a special debit (group "5"), the entity flag and
            // at least one payment code.
            if (apuracaoPeriodoResumo.ValorDebitoEspecial > 0 && entidade.ApurarDifalUfEntrega && fcpRecolhimento.Any())
                GerarRecolhimentoFcpAjusteEntrega(_ApuracaoStore, apuracaoPeriodoResumo, fcpRecolhimento, movDebitoFCPEndEntrega);

            // Always called; it returns without effect unless ValorImpostoRecolher is positive.
            GerarRecolhimentoFCP(_ApuracaoStore, ieSt, movDebitoFCP, fcpRecolhimento, apuracaoPeriodoResumo);
        }

        /// <summary>
        /// Writes payment details for a positive FCP amount. Without ieSt, it writes one detail per
        /// (DocLanc, Serial) group, valued from the movements rather than from the summary total.
        /// With ieSt, it writes one detail for the summary's full amount.
        /// </summary>
        private void GerarRecolhimentoFCP(IApuracaoStore _ApuracaoStore, string ieSt, IEnumerable<Movimento> movDebitoFCP, List<ImpostoRecolhimento> fcpRecolhimento, ApuracaoPeriodoResumo ApuracaoResumo)
        {
            if (ApuracaoResumo.ValorImpostoRecolher > 0)
            {
                if (ieSt.IsEmpty())
                {
                    var listaDetalhesApuracao = new List<DetalheDaApuracaoPeriodo>();
                    // Movements sharing a DocLanc and Serial are summed into a single detail whose
                    // due date is that DocLanc.
                    foreach (var movimento in movDebitoFCP.GroupBy(x => new { x.DocLanc, x.Serial }))
                    {
                        var codigoObrigacao = "000";
                        var codigoReceita = string.Empty;
                        var dataVencimento = movimento.Key.DocLanc;
                        var valorRecolher = movimento.Sum(x => x.ValorIcmsPobrezaFCUFD);

                        // Each pass overwrites the codes, so the last payment entry wins. With no
                        // entries, the defaults "000" and an empty revenue code stay. The due date
                        // remains DocLanc either way.
                        foreach (var fcpr in fcpRecolhimento)
                        {
                            codigoObrigacao = fcpr.CodigoRecolhimento;
                            codigoReceita = fcpr.CodigoReceita;
                            dataVencimento = movimento.Key.DocLanc;
                        }

                        // Groups whose summed value is zero or negative produce no detail.
                        if (valorRecolher <= 0)
                            continue;

                        listaDetalhesApuracao.Add(new DetalheDaApuracaoPeriodo
                        {
                            PeriodoApuracaoId = ApuracaoResumo.PeriodoApuracao,
                            UF = ApuracaoResumo.UF,
                            CodigoObrigacao = codigoObrigacao,
                            DataVencimentoObrigacao = dataVencimento,
                            ValorRecolher = valorRecolher,
                            Complemento = $"NF:{movimento.Key.Serial}",
                            CodigoReceita = codigoReceita
                        });
                    }

                    // All per-document details are inserted together after the loop.
                    IncluirDetalhesEmLote(listaDetalhesApuracao);
                }
                else
                {
                    // With ieSt, a single detail carries ValorImpostoRecolher due at DataFinal,
                    // unless a payment entry shifts the date.
                    var detalheApuracao = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();
                    detalheApuracao.PeriodoApuracaoId = ApuracaoResumo.PeriodoApuracao;
                    detalheApuracao.UF = ApuracaoResumo.UF;
                    detalheApuracao.CodigoObrigacao = "000";
                    detalheApuracao.DataVencimentoObrigacao = _ApuracaoStore.DataFinal;
                    detalheApuracao.ValorRecolher = ApuracaoResumo.ValorImpostoRecolher;

                    // The last entry wins. Example: DataFinal on the 31st with DiasVencimento 10
                    // gives a due date ten days later. With no entries, the due date is DataFinal,
                    // the code is "000" and CodigoReceita is left unset.
                    foreach (var fcpr in fcpRecolhimento)
                    {
                        detalheApuracao.CodigoObrigacao = fcpr.CodigoRecolhimento;
                        detalheApuracao.CodigoReceita = fcpr.CodigoReceita;
                        detalheApuracao.DataVencimentoObrigacao = _ApuracaoStore.DataFinal.AddDays(fcpr.DiasVencimento.To<int>());
                    }

                    detalheApuracao.Add();
                }
            }
        }

        /// <summary>
        /// Reads the instance field _entidade, not the entity loaded inside EncerrarApuracaoFcp.
        /// Setting 0 or any unlisted value keeps the full credit, 1 keeps it only when IEST has
        /// text, and 2 discards it.
        /// </summary>
        private decimal ObterValorCreditoFCP(decimal valorCreditosFCP, string IEST)
        {
            switch (_entidade.ApuracaoDIFALRegistroC101)
            {
                case 0:
                    return valorCreditosFCP;
                case 1:
                    return string.IsNullOrEmpty(IEST) ? 0 : valorCreditosFCP;
                case 2:
                    return 0;
                default:
                    return valorCreditosFCP;
            }
        }

        /// <summary>
        /// Posts the remitter's amount to pay as a DIFAL adjustment when the code in force belongs
        /// to group "3" or "4". Its value is reported back through the out parameters, exactly one
        /// of which receives it. A matching offset movement is then added under the store's own
        /// tax, and every created movement is batch-inserted.
        /// </summary>
        private void GerarAjusteEstornoValorRecolherDifalRementente(IApuracaoStore _ApuracaoStore, int impostoDifalId, int periodoApuracaoDifalId, decimal valorRecolher, out decimal valorDeducoesRem, out decimal valorEstornoDebitoRem)
        {
            // Despite its name, this holds the period end date and is used as DataDocumento of
            // every movement created here.
            DateTime valorCalculado = _ApuracaoStore.DataFinal;
            var entidadeId = _ApuracaoStore.EntidadeId;
            var ufApuracao = _ApuracaoStore.Estabelecimento.UF;
            var impostoicmsid = _ApuracaoStore.ImpostoId;
            var periodoApuracaoDifalFcpId = _ApuracaoStore.ApuracaoPeriodoId;

            decimal valorDeducoesRemetente = 0;
            decimal valorEstornoDebitoRemetente = 0;

            // Ordering by DataVigencia descending and taking one keeps only the link most recently
            // in force at the period start. With none, nothing is created and both outputs are 0.
            var vinculos = _ApuracaoStore.ImpostosMovimentoAjuste.Where(apar => apar.EntidadeId == entidadeId && apar.ImpostoId == impostoDifalId && apar.CatImposto == TipoImpostoEnum.ICMSDifal.To<int>() && apar.DataVigencia <= _ApuracaoStore.DataInicio).OrderByDescending(c => c.DataVigencia).Take(1);

            List<AjusteApuracaoMovimento> ajusteApuracaoMovimento = new List<AjusteApuracaoMovimento>();

            foreach (var estornoDifal in vinculos)
            {
                // Keeps only the adjustment code named by the link that also has a UF entry for
                // ufApuracao.
                var codigoAjustesRementente = _ApuracaoStore.AjusteDaApuracao.Where(apat => apat.ID == estornoDifal.CodAjusteId && _ApuracaoStore.AjusteApuracaoUfs.Any(u => u.AjusteApuracaoID == apat.ID && u.UF == ufApuracao)).Select(c => new
                {
                    Grupo = c.Grupo,
                    ID = c.ID
                });

                string codigoSefazEntr = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, estornoDifal.CodAjusteId, ufApuracao);

                foreach (var codigoAjuste in codigoAjustesRementente)
                {
                    // A code outside groups "3" and "4" resets both outputs and creates no
                    // movement.
                    if (codigoAjuste.Grupo != "4" && codigoAjuste.Grupo != "3")
                    {
                        valorDeducoesRemetente = 0;
                        valorEstornoDebitoRemetente = 0;
                        continue;
                    }

                    // A zero or negative amount creates nothing and leaves the outputs as they
                    // were.
                    if (valorRecolher <= 0)
                        continue;

                    var inserirAjusteApuracaoMovimento = new AjusteApuracaoMovimento();
                    var codigoGIARem = ObterCodigoGia(_ApuracaoStore, codigoAjuste.ID, ufApuracao);
                    var valorAjuste = valorRecolher;

                    inserirAjusteApuracaoMovimento.Entidade = entidadeId;
                    inserirAjusteApuracaoMovimento.PeriodoApuracao = periodoApuracaoDifalId;
                    inserirAjusteApuracaoMovimento.Imposto = impostoDifalId;
                    inserirAjusteApuracaoMovimento.UF = ufApuracao;
                    inserirAjusteApuracaoMovimento.DataDocumento = valorCalculado;
                    inserirAjusteApuracaoMovimento.Valor =  valorAjuste;
                    inserirAjusteApuracaoMovimento.GIA = codigoGIARem;
                    inserirAjusteApuracaoMovimento.AjusteApuracao = codigoAjuste.ID;
                    inserirAjusteApuracaoMovimento.Complemento = estornoDifal.Complemento;
                    inserirAjusteApuracaoMovimento.OrigemMovimentoAjuste = true;
                    inserirAjusteApuracaoMovimento.CodigoAjusteSefaz = codigoSefazEntr;
                    inserirAjusteApuracaoMovimento.TipoImposto = (int)TipoImpostoEnum.ICMSDifal;

                    ajusteApuracaoMovimento.Add(inserirAjusteApuracaoMovimento);
                    // Adding to the store's collection lets later reads of AjusteDaApuracaoMov in
                    // this same store see the new movement.
                    _ApuracaoStore.AjusteDaApuracaoMov.Add(inserirAjusteApuracaoMovimento);

                    // Example: valorRecolher 250 under a group "4" code gives deductions 250 and
                    // reversal 0. Under group "3` it gives the reverse.
                    if (codigoAjuste.Grupo == "4")
                    {
                        valorDeducoesRemetente = valorAjuste;
                        valorEstornoDebitoRemetente = 0;
                    }
                    else if (codigoAjuste.Grupo == "3")
                    {
                        valorDeducoesRemetente = 0;
                        valorEstornoDebitoRemetente = valorAjuste;
                    }
                }
            }

            valorDeducoesRem = valorDeducoesRemetente;
            valorEstornoDebitoRem = valorEstornoDebitoRemetente;

            // Both zero means no movement was created, so returning here skips an empty batch
            // insert.
            if (valorDeducoesRem == 0 && valorEstornoDebitoRem == 0)
                return;

            // The second link is looked up for the store's ImpostoId, with the same category and
            // validity rule. Its movement is posted to the store's period for the sum of both
            // outputs, which equals valorRecolher.
            foreach (var estornoFCP in _ApuracaoStore.ImpostosMovimentoAjuste.Where(apas => apas.EntidadeId == entidadeId && apas.ImpostoId == impostoicmsid && apas.CatImposto == TipoImpostoEnum.ICMSDifal.To<int>() && apas.DataVigencia <= _ApuracaoStore.DataInicio).OrderByDescending(c => c.DataVigencia).Take(1))
            {
                var codigoGIARemFcp = ObterCodigoGia(_ApuracaoStore, estornoFCP.CodAjusteId, ufApuracao);

                string codigoSefazFcpRem = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, estornoFCP.CodAjusteId, ufApuracao);

                var inserirAjusteApuracaoMovimento = new AjusteApuracaoMovimento();

                inserirAjusteApuracaoMovimento.Entidade = entidadeId;
                inserirAjusteApuracaoMovimento.PeriodoApuracao = periodoApuracaoDifalFcpId;
                inserirAjusteApuracaoMovimento.Imposto = impostoicmsid;
                inserirAjusteApuracaoMovimento.UF = ufApuracao;
                inserirAjusteApuracaoMovimento.DataDocumento = valorCalculado;
                inserirAjusteApuracaoMovimento.Valor = valorDeducoesRem + valorEstornoDebitoRem;
                inserirAjusteApuracaoMovimento.GIA = codigoGIARemFcp;
                inserirAjusteApuracaoMovimento.AjusteApuracao = estornoFCP.CodAjusteId;
                inserirAjusteApuracaoMovimento.Complemento = estornoFCP.Complemento;
                inserirAjusteApuracaoMovimento.OrigemMovimentoAjuste = true;
                inserirAjusteApuracaoMovimento.CodigoAjusteSefaz = codigoSefazFcpRem;
                inserirAjusteApuracaoMovimento.TipoImposto = (int)TipoImpostoEnum.ICMSDifal;

                ajusteApuracaoMovimento.Add(inserirAjusteApuracaoMovimento);
                _ApuracaoStore.AjusteDaApuracaoMov.Add(inserirAjusteApuracaoMovimento);
            }

            // Persists every movement created above in one batch.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajusteApuracaoMovimento.ToArray());
        }

        /// <summary>
        /// Closes the store's IPI period unless it is already closed. Its summary is always added,
        /// unlike the FCP one. All writes and the status change happen inside one transaction,
        /// which is completed only after the status update.
        /// </summary>
        private void EncerrarApuracaoIPI(IApuracaoStore _ApuracaoStore)
        {
            var periododeApuracaoId = _ApuracaoStore.ApuracaoPeriodoId;
            var apuraçãomensalipi = DBTaxOne.GetByKey<ApuracaoPeriodo>(periododeApuracaoId);

            if (apuraçãomensalipi.StatusEnum == StatusPeriodoEnum.Fechado)
                return;

            var apuracaoPeriodoResumo = DBTaxOne.CreateObject<ApuracaoPeriodoResumo>();
            // Previous-period IPI summaries whose carried credits open this period's balance.
            var resumoApuracao = _ApuracaoStore.ResumoApuracaoipiperiodoanterior;

            using (TransManager DBTrans = TransManager.GetTrans("default", true))
            {
                var ufApuracao = _ApuracaoStore.Estabelecimento.UF;
                var impostoIpiId = _ApuracaoStore.ImpostoId;
                var recolhimento = ObterImpostosRecolhimentos(_ApuracaoStore);
                var codigoObrigacao = "000";


                #region Cálculos
                var valorSaldoCredorPeriodoAnterior = resumoApuracao.Sum(c => c.ValorSaldoCredorTransp);
                // Credits are the IPI of incoming movements; debits are the IPI of outgoing ones,
                // both excluding ModelosDocumentoServico.
                var valorCreditos = _ApuracaoStore.Movimentos.SomenteEntradas().SomenteSemModelos(ModelosDocumentoServico).Sum(c => c.ValorIpi);
                // The document-linked part of group "2", found by the IPI tax type. It is
                // subtracted later, so for a group total of 80 with 30 linked, ValorAjusteCredito
                // is saved as 50.
                var valorAjusteCreditoDocFiscalTotal = ObterAjustesApuracaoGrupoDocFiscal(_ApuracaoStore, _ApuracaoStore.Impostos.Where(c => c.ID == impostoIpiId).Select(c => (int)c.Tipo).FirstOrDefault(), ufApuracao, "2");
                var valorAjusteCreditoTotal = ObterAjustesApuracaoGrupo("2", _ApuracaoStore);
                var valorEstornoDebito = ObterAjustesApuracaoGrupo("3", _ApuracaoStore);
                var valorDebitos = _ApuracaoStore.Movimentos.SomenteSaidas().SomenteSemModelos(ModelosDocumentoServico).Sum(c => c.ValorIpi);
                // Same split for group "0", stored as ValorAjusteDebitoDocFiscal, with the
                // remainder in ValorAjusteDebito.
                var valorAjusteDebitoDocFiscalTotal = ObterAjustesApuracaoGrupoDocFiscal(_ApuracaoStore, _ApuracaoStore.Impostos.Where(c => c.ID == impostoIpiId).Select(c => (int)c.Tipo).FirstOrDefault(), ufApuracao, "0");
                var valorAjusteDebitoTotal = ObterAjustesApuracaoGrupo("0", _ApuracaoStore);
                var valorEstornoCredito = ObterAjustesApuracaoGrupo("1", _ApuracaoStore);
                var valorDeducoesCalculoICMS = ObterAjustesApuracaoGrupo("4", _ApuracaoStore);
                var valorDebitoEspecial = ObterAjustesApuracaoGrupo("5", _ApuracaoStore);
                var totalDebitosIpi = valorDebitos + valorAjusteDebitoTotal + valorEstornoCredito;
                var totalCreditosIpi = valorSaldoCredorPeriodoAnterior + valorCreditos + valorAjusteCreditoTotal + valorEstornoDebito;
                var valorApuracaoIpi = totalDebitosIpi - totalCreditosIpi;
                // Group "4" is subtracted only after debits and credits are netted. The sign
                // handling below matches the FCP rules, including keeping a positive pre-deduction
                // balance.
                var valorSaldoApuracaoIpi = valorApuracaoIpi - valorDeducoesCalculoICMS;
                decimal TransportarSaldoCredorProxPeriodo = 0;
                decimal valorICMSRecolher = 0;

                if (valorSaldoApuracaoIpi < 0)
                {
                    TransportarSaldoCredorProxPeriodo = Math.Abs(valorSaldoApuracaoIpi);
                    valorSaldoApuracaoIpi = 0;
                    if (valorApuracaoIpi < 0)
                        valorApuracaoIpi = 0;
                }
                else
                {
                    valorICMSRecolher = valorSaldoApuracaoIpi;
                }
                #endregion
                apuracaoPeriodoResumo.Entidade = _ApuracaoStore.EntidadeId;
                apuracaoPeriodoResumo.Imposto = impostoIpiId;
                apuracaoPeriodoResumo.PeriodoApuracao = periododeApuracaoId;
                apuracaoPeriodoResumo.UF = ufApuracao;
                apuracaoPeriodoResumo.ValorSaldoCredorAnterior = valorSaldoCredorPeriodoAnterior;
                apuracaoPeriodoResumo.ValorCreditoMovFiscal = valorCreditos;
                apuracaoPeriodoResumo.ValorAjusteCreditoDocFiscal = valorAjusteCreditoDocFiscalTotal;
                apuracaoPeriodoResumo.ValorAjusteCredito = valorAjusteCreditoTotal - valorAjusteCreditoDocFiscalTotal;
                apuracaoPeriodoResumo.ValorEstornoDebito = valorEstornoDebito;
                apuracaoPeriodoResumo.ValorDebitoMovFiscal = valorDebitos;
                apuracaoPeriodoResumo.ValorAjusteDebitoDocFiscal = valorAjusteDebitoDocFiscalTotal;
                apuracaoPeriodoResumo.ValorAjusteDebito = valorAjusteDebitoTotal - valorAjusteDebitoDocFiscalTotal;
                apuracaoPeriodoResumo.ValorEstornoCredito = valorEstornoCredito;
                apuracaoPeriodoResumo.ValorDeducoesApuracao = valorDeducoesCalculoICMS;
                apuracaoPeriodoResumo.ValorDebitoEspecial = valorDebitoEspecial;
                apuracaoPeriodoResumo.ValorSaldoApuracao = valorApuracaoIpi;
                apuracaoPeriodoResumo.ValorSaldoCredorTransp = TransportarSaldoCredorProxPeriodo;
                apuracaoPeriodoResumo.ValorImpostoRecolher = valorICMSRecolher;
                apuracaoPeriodoResumo.TotalDebitos = totalDebitosIpi;
                apuracaoPeriodoResumo.TotalCreditos = totalCreditosIpi;
                // Added unconditionally, so a closed IPI period always has a summary, even when
                // every value is zero.
                apuracaoPeriodoResumo.Add();

                // Created for every closing but persisted only when there is an amount to pay.
                var detalheApuracao = DBTaxOne.CreateObject<ApuracaoPeriodoDetalhe>();

                //GERA RECOLHIMENTO
                if (apuracaoPeriodoResumo.ValorImpostoRecolher > 0)
                {
                    detalheApuracao.PeriodoApuracaoId = apuracaoPeriodoResumo.PeriodoApuracao;
                    detalheApuracao.UF = apuracaoPeriodoResumo.UF;
                    detalheApuracao.CodigoObrigacao = codigoObrigacao;
                    detalheApuracao.DataVencimentoObrigacao = _ApuracaoStore.DataFinal;
                    detalheApuracao.ValorRecolher = apuracaoPeriodoResumo.ValorImpostoRecolher;

                    // The last payment entry sets the code, revenue code and due date (DataFinal
                    // plus DiasVencimento). With none, the code is "000" and the due date is
                    // DataFinal.
                    foreach (var recol in recolhimento)
                    {
                        detalheApuracao.CodigoObrigacao = recol.CodigoRecolhimento;
                        detalheApuracao.CodigoReceita = recol.CodigoReceita;
                        detalheApuracao.DataVencimentoObrigacao = _ApuracaoStore.DataFinal.AddDays(recol.DiasVencimento.To<int>());
                    }

                    detalheApuracao.Add();
                }

                // Marking the period closed makes a later call return at the status check above.
                apuraçãomensalipi.StatusEnum = StatusPeriodoEnum.Fechado;
                apuraçãomensalipi.Update();
                DBTrans.Complete();
            }
        }

        /// <summary>
        /// Takes the first period of the tax whose dates fall inside the store's range; 0 when none
        /// matches.
        /// </summary>
        private int ObterPeriodoApuracaoPorImposto(IApuracaoStore _ApuracaoStore, int codigoImpostoId)
        {
            return _ApuracaoStore.ApuracaoPeriodos.Where(c => c.Imposto == codigoImpostoId && c.DataInicial >= _ApuracaoStore.DataInicio && c.DataFinal <= _ApuracaoStore.DataFinal).Select(c => c.ID).FirstOrDefault();
        }

        /// <summary>
        /// The first tax of the given type; 0 when none matches.
        /// </summary>
        private int ObterImpostoPorTipo(IApuracaoStore _ApuracaoStore, int tipoimpostoid)
        {
            return _ApuracaoStore.Impostos.Where(c => c.Tipo == tipoimpostoid).Select(c => c.ID).FirstOrDefault();
        }

        /// <summary>
        /// Returns the establishment's IE for the UF, or an empty string when none is registered.
        /// An empty result selects per-document payment details and can keep an all-zero FCP
        /// summary from being saved.
        /// </summary>
        private string ObterIeStUF(IApuracaoStore apuracaoStore, string estadoDifal)
        {
            return apuracaoStore.Estabelecimento.EntidadeSubstitutoTributarios.Where(c => c.UF == estadoDifal).Select(c => c.IE).FirstOrDefault() ?? string.Empty;
        }

    }
}
