/*
 * Helpers for closing a tax-assessment period, covering two cases: state-specific collection of
 * the Fundap balance for ES and adjustment entries for MG sub-assessments. The Fundap path groups
 * linked credit movements by revenue code and indicator, nets each group, carries any negative
 * balance into the next group, and writes one summary detail per non-negative result. The MG and
 * incentive-credit generators each build AjusteApuracaoMovimento entries. They add each entry to
 * the store's AjusteDaApuracaoMov collection so later steps of the closing see it, then persist
 * the whole list in one batch through _todosOsAjustesApuracaoMovimento.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;
using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;
using TaxOne.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {

        private void AtribuirValoresResumoDetalheComoFundap(ParametrosRecolhimentos param)
        {
            // Each group is one revenue code paired with one ICMS assessment indicator, so the
            // same revenue code can yield several details when it appears under different
            // indicators.
            var movimentosVinculados = param.MovCreditoVinculado
                .GroupBy(group => new {group.CodigoReceita, group.IndApuracaoICMSid})
                .ToList();

            var obrigacoesRecolher = ObterConfiguracoesImpostosFundap(param.ApuracaoStore);
            decimal saldoDev = 0;

            foreach (var dadosrecolher in movimentosVinculados)
            {
                // When no Fundap configuration matches the revenue code, a fresh
                // MovimentoAjusteVinculado stands in, so the obligation code and due-day offset
                // come from that object's initial values.
                var receitaConf = obrigacoesRecolher.FirstOrDefault(c => c.CodigoReceita == dadosrecolher.Key.CodigoReceita) ?? new MovimentoAjusteVinculado();

                var dtVencimento = param.ApuracaoStore.DataInicio;

                // Net amount is the sum of incoming-operation values minus the sum of values whose
                // ObjType is 14. For example, entries 100 and 50 with an ObjType 14 value of 30
                // give 120.
                var valorRecolher = dadosrecolher
                    .Where(x => x.IndicadorOperacaoEnum == GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.IndicadorOperacaoEnum.Entrada)
                    .Sum(x => x.Valor) 
                    - dadosrecolher.Where(x => x.ObjType == 14).Sum(x => x.Valor);
                
                // saldoDev holds the negative remainder of earlier groups. Example: a group
                // netting -50 is skipped and a following group netting 80 is recorded as 30. A
                // negative remainder left after the last group produces no detail.
                valorRecolher += saldoDev;

                if (valorRecolher < 0)
                {
                    saldoDev = valorRecolher;
                    continue;
                }

                // The carried deficit is consumed once a group absorbs it, so it must be reset
                // before the next group.
                saldoDev = 0;

                var apuracaoResumoDetalhe = ObterObjectoResumoDetalhe(param);

                apuracaoResumoDetalhe.CodigoReceita = dadosrecolher.Key.CodigoReceita;
                apuracaoResumoDetalhe.ValorRecolher = valorRecolher;
                apuracaoResumoDetalhe.CodigoObrigacao = receitaConf.CodigoObrigacao;
                // Due date counts from the period start, with the start day itself treated as day
                // one. With DiasVencimento 10 and start on the 1st, the due date is the 10th.
                apuracaoResumoDetalhe.DataVencimentoObrigacao = dtVencimento.AddDays(receitaConf.DiasVencimento - 1);
                apuracaoResumoDetalhe.Add();
            }
        }

        private static DateTime ObterDataVencimentoObrigacao(IApuracaoStore apuracaoStore, ImpostoRecolhimento dadosrecolher)
        {
            // Unlike the Fundap path, this due date counts from the period end and adds the full
            // configured number of days.
            return apuracaoStore.DataFinal.AddDays(dadosrecolher.DiasVencimento.To<int>());
        }

        private void AtribuirRecolhimentoPorCodigoReceita(
            ApuracaoPeriodoDetalhe apuracaoResumoDetalhe,
            IEnumerable<AjusteApuracaoMovimento> movCreditoVinculado)
        {
            // The Select runs only because ToList forces it. Every group writes into the same
            // detail object, so only the last group's revenue code and sum remain. The returned
            // empty strings are discarded.
            movCreditoVinculado.GroupBy(group => group.CodigoReceita)
                .Select(linha =>
                {
                    apuracaoResumoDetalhe.CodigoReceita = linha.Key;
                    apuracaoResumoDetalhe.ValorRecolher = linha.Sum(x => x.Valor);
                    return string.Empty;
                }).ToList();
        }
        private bool EhFundapEs(IApuracaoStore apuracaoStore)
        {
            // The establishment's state must be ES and at least one Fundap configuration must
            // exist; the configuration lookup is only reached for ES.
            return apuracaoStore.Estabelecimento.UF == "ES"
                   && ObterConfiguracoesImpostosFundap(apuracaoStore).Any();
        }

        private string ObterCodigoReceita(IApuracaoStore apuracaoStore, int icmsId)
        {
            // Type 8 is the same tax-type value stamped on the adjustment entries this class
            // generates.
            const int tipoImposto = 8;
            var impostosCompray = ObterImpostoPorTipo(apuracaoStore, tipoImposto);
            var impostosSubstComp = ObterImpostosRecolhimentos(apuracaoStore,
                null,
                impostosCompray);

            // With no matching collection entries, an empty code is returned instead of null, so
            // callers can test with string.IsNullOrEmpty.
            if (!impostosSubstComp.Any())
            {
                return string.Empty;
            }

            return impostosSubstComp.FirstOrDefault().CodigoReceita;
        }

        /// <summary>
        /// An adjustment with a null or empty SEFAZ code is rejected before the inner check runs.
        /// apuracaoIcmsId defaults to 0, which then only matches adjustments whose indicator is
        /// also 0.
        /// </summary>
        private bool VerificarSeEhAjusteEspecialMG(AjusteApuracaoMovimento ajusteApuracao, int icmsId, int apuracaoIcmsId = 0) =>
            string.IsNullOrEmpty(ajusteApuracao?.CodigoAjusteSefaz)
                ? false
                : new Func<AjusteApuracaoMovimento, bool>(ajuste =>
                {
                    // Requiring more than four characters keeps Substring(2, 2) within range.
                    if (ajuste.UF == "MG"
                        && !string.IsNullOrEmpty(ajuste.CodigoAjusteSefaz)
                        && ajuste.CodigoAjusteSefaz.Length > 4
                        && ajuste.Imposto == icmsId
                        && ajuste.IndApuracaoICMSid == apuracaoIcmsId)
                    {
                        // Characters three and four of the SEFAZ code decide the result, so
                        // "AB53C" returns true and "AB54C" returns false.
                        return ajuste.CodigoAjusteSefaz.Substring(2, 2).Equals("53");
                    }

                    return false;

                }).Invoke(ajusteApuracao);

        private bool ConsiderarValorRegimeEspecialMgComoCredito(IApuracaoStore _ApuracaoStore, int icmsId, int indicadorApuracaoId)
        {
            // Establishments outside MG never get this treatment, and the configuration lookup is
            // skipped for them.
            if (!_ApuracaoStore.Estabelecimento.UF.Equals("MG"))
            {
                return false;
            }

            var impostosSelecionados = new[] { 35, 42, 36 };
            var impostos = ObterImpostosComAjustesMg(_ApuracaoStore, impostosSelecionados, indicadorApuracaoId, icmsId);
            // Configurations of categories 35 and 42 are loaded too, but only a category 36 entry
            // for this tax in MG makes the result true.
            return impostos.Any(x => x.CatImposto == 36 && x.ImpostoId == icmsId && x.UF == "MG");
        }

        private void GerarAjustesRegimeEspecialMGSubApuracao(
            IApuracaoStore _ApuracaoStore,
            int impostoSubApuracaoId,
            int periodoSubApuracaoId,
            int indicadorApuracao)
        {
            var imposto = new[] { 33 };
            var impostos = ObterImpostosComAjustesMg(_ApuracaoStore, imposto, indicadorApuracao, impostoSubApuracaoId).ToList();
            // Without a category 33 configuration there is nothing to generate, and no batch
            // insert is attempted.
            if (!impostos.Any())
            {
                return;
            }

            var ajustesApuracoesMovimentos = new List<AjusteApuracaoMovimento>();

            foreach (var impostosComAJuste in impostos)
            {
                // The movement query restarts from the full set for each configuration, so one
                // configuration's filters never narrow another's. Only non-cancelled outgoing
                // documents with a positive presumed ICMS value take part.
                var movimentos = _ApuracaoStore.Movimentos.SomenteNaoCancelados()
                    .SomenteSaidas()
                    .Where(c => c.ValorIcmsPresumido > 0)
                    .ToList();

                // A zero indicator or usage code in the configuration means that filter is not
                // applied.
                if (impostosComAJuste.IndicadorApuracaoICMSid != 0)
                {
                    movimentos = movimentos.Where(c => c.IndCreditoEst == impostosComAJuste.IndicadorApuracaoICMSid).ToList();
                }

                if (impostosComAJuste.CodigoUtilizacao != 0)
                {
                    movimentos = movimentos.Where(c => c.Utilizacao == impostosComAJuste.CodigoUtilizacao).ToList();
                }

                // Item lines are collapsed into one entry per fiscal document, identified by type,
                // entry, operation, model, access key, series, number and participant, with their
                // presumed ICMS summed. DocLanc is projected but not part of the key.
                var movimentosAgrupados = movimentos
                    .Select(c => new
                    {
                        c.ObjType,
                        c.DocEntry,
                        c.DocLanc,
                        c.IndOper,
                        c.SeriesStr,
                        c.SubStr,
                        c.Serial,
                        c.ChaveNfe,
                        c.CardCode,
                        c.CodigoParticipante,
                        c.Model,
                        c.ValorIcmsPresumido
                    })
                    .GroupBy(c => new
                    {
                        c.ObjType,
                        c.DocEntry,
                        c.IndOper,
                        c.Model,
                        c.ChaveNfe,
                        c.SeriesStr,
                        c.Serial,
                        c.SubStr,
                        c.CardCode,
                        c.CodigoParticipante
                    })
                    .OrderBy(c => c.Key.DocEntry);

                foreach (var linha in movimentosAgrupados)
                {
                    try
                    {
                        var itemAjusteApuracaoMovimento = new AjusteApuracaoMovimento
                        {
                            Entidade = _ApuracaoStore.EntidadeId,
                            PeriodoApuracao = periodoSubApuracaoId,
                            Imposto = impostoSubApuracaoId,
                            UF = "MG",
                            OrigemMovimentoAjuste = true,
                            DataDocumento = _ApuracaoStore.DataFinal,
                            Serie = linha.Key.SeriesStr,
                            SubSerie = linha.Key.SubStr,
                            NumeroDocumento = linha.Key.Serial.ToString(),
                            AjusteApuracao = impostosComAJuste.CodAjusteId.ToString(),
                            CodigoAjusteSefaz = impostosComAJuste.Sefaz,
                            Valor = linha.Sum(c => c.ValorIcmsPresumido),
                            Complemento = impostosComAJuste.Complemento,
                            IndicadorOperacao = int.TryParse(linha.Key.IndOper, out var indicadorOperacao) ? indicadorOperacao : 0,
                            IndApuracaoICMSid = impostosComAJuste.IndicadorApuracaoICMSid,
                            BPCode = linha.Key.CardCode,
                            Participante = linha.Key.CodigoParticipante,
                            ModeloFiscal = linha.Key.Model,
                            ChaveAcesso = linha.Key.ChaveNfe,
                            TipoImposto = 8
                        };

                        // Entries whose summed value is zero or less are skipped, so only positive
                        // adjustments are stored or persisted.
                        if (itemAjusteApuracaoMovimento.Valor <= 0)
                        {
                            continue;
                        }

                        ajustesApuracoesMovimentos.Add(itemAjusteApuracaoMovimento);

                        // The entry goes into the in-memory store right away, while persistence
                        // waits for the batch call after every configuration is processed.
                        _ApuracaoStore.AjusteDaApuracaoMov.Add(itemAjusteApuracaoMovimento);
                    }
                    catch (Exception exception)
                    {
                        // Any failure while building an entry is rethrown with a message naming
                        // the presumed credit sub-assessment, keeping the cause as the inner
                        // exception.
                        throw new Exception("Falha ao adicionar documento de Credito Presumido Sub Apuracao", exception);
                    }
                }
            }

            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajustesApuracoesMovimentos);
        }

        private void GerarDeducaoICMSCreditoEstimulo(IApuracaoStore _ApuracaoStore,
            int impostoSubApuracaoId,
            int periodoSubApuracaoId,
            int indicadorApuracaoId,
            decimal valorDebitos,
            decimal valorCreditos)
        {
            // Among configurations of the incentive-credit category for outgoing operations that
            // are valid by the period start, only the one with the latest validity date is used.
            var movimentosAjusteVinculados = _ApuracaoStore.ImpostosMovimentoAjuste
                .Where(c => c.EntidadeId == _ApuracaoStore.EntidadeId
                            && c.ImpostoId == impostoSubApuracaoId
                            && c.CatImposto == TipoImpostoEnum.ICMSCreditoEstimulo.To<int>()
                            && c.DataVigencia <= _ApuracaoStore.DataInicio
                            && c.IndOperacao == GaldeZa.DI.Sped.IndicadorOperacaoEnum.Saida.To<int>()
                            && c.IndicadorApuracaoICMSid == indicadorApuracaoId)
                .OrderByDescending(c => c.DataVigencia)
                .Take(1);

            // The deduction percentage comes from the assessment indicator. If no indicator
            // matches, FirstOrDefault yields the type's default value.
            var percentualDeducaoCreditoEstimulo = _ApuracaoStore.IndicadorApuracao
                .Where(c => c.Id == indicadorApuracaoId)
                .Select(c => c.PercCreditoEstimulo)
                .FirstOrDefault();
            var ajusteApuracoesMovimentos = new List<AjusteApuracaoMovimento>();
            foreach (var movAjuste in movimentosAjusteVinculados)
            {
                // The configured adjustment code must exist in group "4" of the assessment
                // adjustments. Otherwise the method returns without reaching the batch insert, and
                // nothing is generated.
                if (!_ApuracaoStore.AjusteDaApuracao.Any(c => c.ID == movAjuste.CodAjusteId && c.Grupo == "4"))
                {
                    return;
                }

                // Deduction is the net balance times the percentage, rounded to two places with
                // Math.Round's default midpoint-to-even rule. Example: debits 1000, credits 400
                // and 30 percent give 600 × 0.30 = 180.00.
                var totalAdicionar = Math.Round((valorDebitos - valorCreditos) * (percentualDeducaoCreditoEstimulo / 100), 2);
                // A negative result, meaning credits exceed debits, creates no entry, while a zero
                // result is still recorded.
                if (totalAdicionar < 0)
                {
                    continue;
                }

                var movAjustesApuracao = new AjusteApuracaoMovimento()
                {
                    Entidade = _ApuracaoStore.EntidadeId,
                    Imposto = impostoSubApuracaoId,
                    PeriodoApuracao = periodoSubApuracaoId,
                    UF = _ApuracaoStore.Estabelecimento.UF,
                    DataDocumento = _ApuracaoStore.DataFinal,
                    AjusteApuracao = movAjuste.CodAjusteId,
                    CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, movAjuste.CodAjusteId, _ApuracaoStore.Estabelecimento.UF),
                    Valor = totalAdicionar,
                    Complemento = movAjuste.Complemento,
                    IndApuracaoICMSid = indicadorApuracaoId,
                    OrigemMovimentoAjuste = true,
                    TipoImposto = 8
                };
                ajusteApuracoesMovimentos.Add(movAjustesApuracao);
                _ApuracaoStore.AjusteDaApuracaoMov.Add(movAjustesApuracao);
            }

            // Persistence happens once for the collected list. Because of Take(1), that list holds
            // at most one entry.
            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajusteApuracoesMovimentos.ToArray());
        }
    }
}
