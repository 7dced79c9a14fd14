/*
 * Builds the adjustment records of the PIS and COFINS contribution blocks and recomputes the
 * totals that depend on them. For each tax, a public entry point first generates adjustments from
 * configurations and movements held by the IContribStore. It then attaches the adjustments entered
 * manually and recalculates each per-contribution record from its child lists. Base-of-calculation
 * adjustments (M215/M615) and contribution adjustments (M220/M620, with details M225/M625 and
 * deferrals M230/M630) use separate entry points, and both end with the same recalculation. The
 * M200/M600 entry points recompute the children, save them with Update, and then roll their totals
 * up into the parent summary record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.ConfiguracoesAjustesContribuicaoPISCOFINS;
using GaldeZa.DI.Sped;
using GaldeZa.Ecf.UI;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes;

namespace GaldeZa.DI.EFDContribuicoes
{
    /// <summary>
    /// Every method changes the passed records in place and returns nothing, so callers see results
    /// only through those objects.
    /// </summary>
    public class CalcularAjustesContribuicoesServico
    {
	    private readonly ITodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS _todasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS;
	    /// <summary>
	    /// Configuration source used by all the generators; it is created directly with new and
	    /// reused for every call on this instance.
	    /// </summary>
	    private readonly ConfiguracaoAjusteContribuicaoPISCOFINSServico _configuracaoAjusteContribuicaoPISCOFINSServico = new ConfiguracaoAjusteContribuicaoPISCOFINSServico();

	    public CalcularAjustesContribuicoesServico()
	    {
		    // Resolved once from the container when the service is constructed.
		    _todasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS = this.Resolve<ITodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS>();
	    }

	    /// <summary>
	    /// Order matters. Generated and manual M220 and M230 records must already be in the M210
	    /// child lists before the final recalculation sums them. The generator also caps reductions
	    /// against ValorTotalContribPeriodo as it stands before that recalculation.
	    /// </summary>
	    public void DefinirAjustesContribuicoesPIS(List<PisCofinsM210> registrosM210, IContribStore contribStore)
        {
            GerarRegistroM220_M225(registrosM210, contribStore);
            AdicionarRegistrosM220GeradosManualmente(registrosM210, contribStore);
            AdicionarRegistrosM230GeradosManualmente(registrosM210, contribStore);
            AtualizarValorTotalContribuicaoPISDoRegistroM210NoPeriodo(registrosM210);
        }

        /// <summary>
        /// Each manual deferral goes to the first M210 with the same contribution code. Its Id and
        /// foreign key are zeroed and its state set to Inserted, so it is saved as a new child of
        /// that M210. Entries with no matching M210 are skipped and left untouched.
        /// </summary>
        private void AdicionarRegistrosM230GeradosManualmente(List<PisCofinsM210> registrosM210, IContribStore contribStore)
        {
            foreach (var registroM230 in contribStore.AjustesRegistroM230CriadosManualmente)
            {
                var registroM210 = registrosM210.FirstOrDefault(c => c.CodigoContribSocial == registroM230.CodigoContribSocial);
                if (registroM210 != null)
                {
                    registroM230.StateRecord = eState.Inserted;
                    registroM230.Id = 0;
                    registroM230.PisCofinsM210Id = 0;

                    registroM210.M230List.Add(registroM230);
                }
            }
        }

        /// <summary>
        /// Builds one M220 per configuration group and, beneath it, one M225 per combination of PIS
        /// CST, rate and account among that configuration's movements. The M220 is then attached to
        /// the M210 with the matching contribution code.
        /// </summary>
        private void GerarRegistroM220_M225(List<PisCofinsM210> registrosM210, IContribStore contribStore)
        {
            var configuracoesM220M620 = ObterConviguracoesRegistroM220_M620(contribStore);
            // Id is part of the key, so configurations with different Id never share a group; the
            // other fields are in the key so the loop can read them from Key.
            var configuracoes = configuracoesM220M620.GroupBy(c => new {c.CodigoAjuste, c.TipoAjuste, c.CST, c.CSTAjuste, c.AliqPIS, c.CFOP, c.Utilizacao, c.Modelo, c.TipoDocumento, c.Id}).ToList();
            foreach (var configuracao in configuracoes)
            {
                var registros225 = new List<PisCofinsM225>();
                // Movements are tied to a configuration only through ConfiguracaoId. This list
                // keeps every tax type, so the M220 text fields below list all CFOPs and documents
                // of the configuration.
                var movimentos = contribStore.MovimentosDevolucaoRegistrosM220_M620.Where(c => c.ConfiguracaoId == configuracao.Key.Id).ToList();
                // Equals is an ordinal, case-sensitive comparison, so only the exact text "PIS"
                // matches; a movement with a null TipoImposto would throw here.
                var agrupadosPorCSTfAliqImp = movimentos.Where(c => c.TipoImposto.Equals("PIS")).GroupBy(c => new { c.CSTfPIS, c.AliqImposto, c.AcctCode}).ToList();
                foreach (var agrupadoPorCstfAliqImp in agrupadosPorCSTfAliqImp)
                {
                    // Distinct document serials of the group, in first-seen order; for serials
                    // 101, 101, 205 the text becomes "NFs:101, 205".
                    var serialsCFOP = agrupadoPorCstfAliqImp.GroupBy(c => c.Serial).Select(c => c.Key.ToString()).ToList();
                    // Value and base are the group's sums of ValorImposto and BaseSum. The CST is
                    // the configuration's adjusted CST rather than the movement's, and the
                    // operation date is the period end.
                    var cfopDetalhes = new PisCofinsM225
                    {
                        StateRecord = eState.Inserted,
                        DetalhamentoValorContribuicao = agrupadoPorCstfAliqImp.Sum(c => c.ValorImposto),
                        CSTPIS = configuracao.Key.CSTAjuste,
                        DetalhamentoBaseCalculo = agrupadoPorCstfAliqImp.Sum(c => c.BaseSum),
                        DetalhamentoAliquota = agrupadoPorCstfAliqImp.Key.AliqImposto,
                        ContaContabil = agrupadoPorCstfAliqImp.Key.AcctCode,
                        DataOperacao = contribStore.DataFinal,
                        InformacaoComplementar = "NFs:" + string.Join(", ", serialsCFOP)
                    };
                    registros225.Add(cfopDetalhes);
                }
                // Unlike the per-group list, this covers every movement of the configuration,
                // including those of other tax types.
                var serialsCFOP2 = movimentos.GroupBy(c => c.Serial).Select(c => c.Key.ToString()).ToList();
                // ValorAjuste is the sum of the details just built, so a configuration with no PIS
                // movements ends at zero. The contribution code is derived from the adjusted CST
                // and the configuration's PIS rate.
                var registrosM220 = new PisCofinsM220
                {
                    StateRecord = eState.Inserted,
                    IndTipoAjusteId = configuracao.Key.TipoAjuste,
                    IndicadorTipoAjusteEnum = (IndicadorTipoAjusteEnum)configuracao.Key.TipoAjuste,
                    ValorAjuste = registros225.Sum(c => c.DetalhamentoValorContribuicao),
                    CodAjuste = configuracao.Key.CodigoAjuste,
                    DocDate = contribStore.DataInicio,
                    CodigoContribSocial = EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialPIS(contribStore, configuracao.Key.CSTAjuste, configuracao.Key.AliqPIS),
                    DescricaoAjuste = "CFOPs:" + string.Join(", ", movimentos.GroupBy(c => c.CFOPCode).Select(c => c.Key)),
                    GeradoAutomatico = true,
                    NumProcesso = "NFs:" + string.Join(", ", serialsCFOP2),
                };
                
                // Zero-valued adjustments are dropped here, so they never reach the M210 or its
                // totals.
                if (registrosM220.ValorAjuste == decimal.Zero) continue;
                registrosM220.RegistrosM225.AddRange(registros225);
                var registroM210 = registrosM210.FirstOrDefault(c => c.CodigoContribSocial == registrosM220.CodigoContribSocial);
                // If no M210 has the derived code, the adjustment is discarded together with its
                // details.
                if (registroM210 == null) continue;
                registroM210.M220List.Add(registrosM220);
                // A reduction larger than the M210's current period total is capped to that total:
                // a total of 80 and a reduction of 120 leave a reduction of 80. The total is not
                // lowered inside this loop, so each reduction is compared with the same
                // pre-recalculation value.
                if (registroM210.ValorTotalContribPeriodo < registrosM220.ValorAjuste && registrosM220.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteReducao)
                {
                    AjustarValorDoAjustePIS(registrosM220, registroM210);
                }
            }
        }

        /// <summary>
        /// Configurations for the store's entity; the PIS and COFINS generators share them and read
        /// different rate fields.
        /// </summary>
        private List<ConfiguracaoAjusteContribuicaoM220M620PISCOFINS> ObterConviguracoesRegistroM220_M620(IContribStore contribStore)
        {
            return _configuracaoAjusteContribuicaoPISCOFINSServico.ObterConfiguracoesM220M620(contribStore.EntidadeId);
        }

	    /// <summary>
	    /// Used only by GerarRegistroM615; GerarRegistroM215 queries the service itself and passes
	    /// true.
	    /// </summary>
	    private List<ConfiguracaoAjusteContribuicaoM215M615PISCOFINS> ObterConviguracoesRegistroM215_M615(IContribStore contribStore)
	    {
		    return _configuracaoAjusteContribuicaoPISCOFINSServico.ObterConfiguracoesM215M615(contribStore.EntidadeId, false);
	    }

	    /// <summary>
	    /// Sets the adjustment, and both value fields of every detail, to the M210's period total.
	    /// </summary>
	    private void AjustarValorDoAjustePIS(PisCofinsM220 registroM220, PisCofinsM210 registroM210)
        {
            registroM220.ValorAjuste = registroM210.ValorTotalContribPeriodo;
            foreach (var registroM225 in registroM220.RegistrosM225)
            {
                registroM225.DetalhamentoValorContribuicao = registroM210.ValorTotalContribPeriodo;
                registroM225.DetalhamentoBaseCalculo = registroM210.ValorTotalContribPeriodo;
            }
        }

        /// <summary>
        /// Attaches manual M220 records and their M225 details to the first M210 with the same
        /// contribution code. All of them are marked Inserted, and the parent keys are cleared so
        /// they are saved as new rows under that M210. Unmatched entries are skipped. Unlike
        /// generated adjustments, these are not capped against the period total.
        /// </summary>
        private void AdicionarRegistrosM220GeradosManualmente(List<PisCofinsM210> registrosM210, IContribStore contribStore)
        {
            foreach (var registroM220 in contribStore.AjustesRegistroM220CriadosManualmente)
            {
                var registroM210 = registrosM210.FirstOrDefault(c => c.CodigoContribSocial == registroM220.CodigoContribSocial);
                if (registroM210 != null)
                {
                    registroM220.StateRecord = eState.Inserted;
                    registroM220.PisCofinsM210Id = 0;
                    foreach (var registroM225 in registroM220.RegistrosM225)
                    {
                        registroM225.StateRecord = eState.Inserted;
                        registroM225.PisCofinsM220Id = 0;
                    }
                    registroM210.M220List.Add(registroM220);
                }
            }
        }

        /// <summary>
        /// Recomputes each M210 in place from its child lists: base adjustments from M215,
        /// contribution adjustments from M220 and deferrals from M230. Each derived field is
        /// written before later lines read it, so the order of statements is significant.
        /// </summary>
        private void AtualizarValorTotalContribuicaoPISDoRegistroM210NoPeriodo(List<PisCofinsM210> registrosM210)
        {
            foreach (var registroM210 in registrosM210)
            {
                // M215 entries whose indicator is neither increase nor reduction count in neither
                // sum.
                registroM210.ValorAjusteAcrescimoBaseContribuicao = Math.Round(registroM210.M215List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteAcrescimo).Sum(c => c.ValorAjuste), 2);
                registroM210.ValorAjusteReducaoBaseContribuicao = Math.Round(registroM210.M215List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteReducao).Sum(c => c.ValorAjuste), 2);

                // Example: a base of 1000 with M215 increases of 200 and reductions of 50 gives an
                // adjusted base of 1150. A result at or below zero is floored to zero.
                registroM210.ValorBaseCalculoContribuicaoAjustada = Math.Round(registroM210.ValorBaseCalculoContribuicao + registroM210.ValorAjusteAcrescimoBaseContribuicao - registroM210.ValorAjusteReducaoBaseContribuicao, 2);
                if (registroM210.ValorBaseCalculoContribuicaoAjustada <= decimal.Zero)
                {
                    registroM210.ValorBaseCalculoContribuicaoAjustada = decimal.Zero;
                }

                // The contribution is recalculated only when some base adjustment is positive;
                // otherwise the existing ValorTotalContribuicao is kept. With a base of 1150 and
                // AliqPis 1.65, 1150 × 0.0165 = 18.975, which Math.Round's default to-even rule
                // turns into 18.98.
                registroM210.ValorTotalContribuicao = registroM210.ValorAjusteReducaoBaseContribuicao > decimal.Zero || registroM210.ValorAjusteAcrescimoBaseContribuicao > decimal.Zero 
                    ? Math.Round(registroM210.ValorBaseCalculoContribuicaoAjustada * (registroM210.AliqPis / 100), 2) 
                    : registroM210.ValorTotalContribuicao;

                // These sums are not rounded, unlike the base adjustments above.
                registroM210.ValorAjusteAcrescimo = registroM210.M220List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteAcrescimo).Sum(c => c.ValorAjuste);
                registroM210.ValorAjusteReducao = registroM210.M220List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteReducao).Sum(c => c.ValorAjuste);
                
                // Deferred amounts come from ValorContribDiferida of the M230 children.
                registroM210.ValorContribDiferirPeriodo = registroM210.M230List.Sum(c => c.ValorContribDiferida);

                // Continuing the example with M220 increases of 10, reductions of 5 and deferrals
                // of 2: 18.98 + 10 − 5 − 2 = 21.98. A negative result is floored to zero. This is
                // the field the M220 generator caps reductions against and the M200 roll-up sums.
                registroM210.ValorTotalContribPeriodo = registroM210.ValorTotalContribuicao + registroM210.ValorAjusteAcrescimo 
                    - registroM210.ValorAjusteReducao - registroM210.ValorContribDiferirPeriodo;
                if (registroM210.ValorTotalContribPeriodo < decimal.Zero)
                {
                    registroM210.ValorTotalContribPeriodo = decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Same sequence as the PIS entry point, applied to M610 records and their M620, M625 and
        /// M630 children.
        /// </summary>
        public void DefinirAjustesContribuicoesCOFINS(List<PisCofinsM610> registrosM610, IContribStore contribStore)
        {
            GerarRegistroM620_M625(registrosM610, contribStore);
            AdicionarRegistrosM620GeradosManualmente(registrosM610, contribStore);
            AdicionarRegistrosM630GeradosManualmente(registrosM610, contribStore);
            AtualizarValorTotalContribuicaoCOFINSDoRegistroM610NoPeriodo(registrosM610);
        }

        /// <summary>
        /// Each manual deferral goes to the first M610 with the same contribution code as a new
        /// Inserted record with zeroed keys; unmatched entries are skipped.
        /// </summary>
        private void AdicionarRegistrosM630GeradosManualmente(List<PisCofinsM610> registrosM610, IContribStore contribStore)
        {
            foreach (var registroM630 in contribStore.AjustesRegistroM630CriadosManualmente)
            {
                var registroM610 = registrosM610.FirstOrDefault(c => c.CodigoContribSocial == registroM630.CodigoContribSocial);
                if (registroM610 != null)
                {
                    registroM630.StateRecord = eState.Inserted;
                    registroM630.Id = 0;
                    registroM630.PisCofinsM610Id = 0;

                    registroM610.M630List.Add(registroM630);
                }
            }
        }

        /// <summary>
        /// COFINS counterpart of GerarRegistroM220_M225. It reads AliqCOFINS, CSTfCOFINS and COFINS
        /// movements and produces M620 records with M625 details.
        /// </summary>
        private void GerarRegistroM620_M625(List<PisCofinsM610> registrosM610, IContribStore contribStore)
        {
            var configuracoesM220M620 = ObterConviguracoesRegistroM220_M620(contribStore);
            var configuracoes = configuracoesM220M620.GroupBy(c => new {c.CodigoAjuste, c.TipoAjuste, c.CST, c.CSTAjuste, c.AliqCOFINS, c.CFOP, c.Utilizacao, c.Modelo, c.TipoDocumento, c.Id}).ToList();
            foreach (var configuracao in configuracoes)
            {
                var registros625 = new List<PisCofinsM625>();
                var movimentos = contribStore.MovimentosDevolucaoRegistrosM220_M620.Where(c => c.ConfiguracaoId == configuracao.Key.Id).ToList();
                // Only movements whose TipoImposto is exactly "COFINS" form the details, grouped
                // by the COFINS CST, rate and account.
                var agrupadosPorCSTfAliqImp = movimentos.Where(c => c.TipoImposto.Equals("COFINS")).GroupBy(c => new { c.CSTfCOFINS, c.AliqImposto, c.AcctCode}).ToList();
                foreach (var agrupadoPorCstfAliqImp in agrupadosPorCSTfAliqImp)
                {
                    // Distinct serials of the group; the detail text puts them after an "NF's"
                    // prefix.
                    var serialsCFOP = agrupadoPorCstfAliqImp.GroupBy(c => c.Serial).Select(c => c.Key.ToString()).ToList();
                    var cfopDetalhes = new PisCofinsM625
                    {
                        StateRecord = eState.Inserted,
                        DetalhamentoValorContribuicao = agrupadoPorCstfAliqImp.Sum(c => c.ValorImposto),
                        CSTCOFINS= configuracao.Key.CSTAjuste,
                        DetalhamentoBaseCalculo = agrupadoPorCstfAliqImp.Sum(c => c.BaseSum),
                        DetalhamentoAliquota = agrupadoPorCstfAliqImp.Key.AliqImposto,
                        ContaContabil = agrupadoPorCstfAliqImp.Key.AcctCode,
                        DataOperacao = contribStore.DataFinal,
                        InformacaoComplementar = "NF's" + string.Join(", ", serialsCFOP)
                    };
                    registros625.Add(cfopDetalhes);
                }
                // Covers every movement of the configuration, whatever its tax type.
                var serialsCFOP2 = movimentos.GroupBy(c => c.Serial).Select(c => c.Key.ToString()).ToList();
                // The contribution code comes from the adjusted CST and the configuration's COFINS
                // rate; the value is the sum of the M625 details.
                var registros620 = new PisCofinsM620
                {
                    StateRecord = eState.Inserted,
                    IndTipoAjusteId = configuracao.Key.TipoAjuste,
                    IndicadorTipoAjusteEnum = (IndicadorTipoAjusteEnum)configuracao.Key.TipoAjuste,
                    ValorAjuste = registros625.Sum(c => c.DetalhamentoValorContribuicao),
                    CodAjuste = configuracao.Key.CodigoAjuste,
                    DocDate = contribStore.DataInicio,
                    CodigoContribSocial = EFDContribuicoesAuxiliar.ObterCodigoContribuicaoSocialCOFINS(contribStore, configuracao.Key.CSTAjuste, configuracao.Key.AliqCOFINS),
                    DescricaoAjuste = "CFOP's: " + string.Join(", ", movimentos.GroupBy(c => c.CFOPCode).Select(c => c.Key)),
                    GeradoAutomatico = true,
                    NumProcesso = "NFs:" + string.Join(", ", serialsCFOP2),
                };

                // Zero adjustments are dropped, and adjustments whose code matches no M610 are
                // discarded along with the details already attached to them.
                if (registros620.ValorAjuste == decimal.Zero) continue;
                registros620.RegistrosM625.AddRange(registros625);
                var registroM610 = registrosM610.FirstOrDefault(c => c.CodigoContribSocial == registros620.CodigoContribSocial);
                if (registroM610 == null) continue;
                registroM610.M620List.Add(registros620);
                // Reductions above the M610's current period total are capped to it, as on the PIS
                // side, using the total from before this method's recalculation.
                if (registroM610.ValorTotalContribPeriodo < registros620.ValorAjuste && registros620.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteReducao)
                {
                    AjustarValorDoAjusteCOFINS(registros620, registroM610);
                }
            }
        }

        /// <summary>
        /// Overwrites the adjustment, and both value fields of every M625, with the M610's period
        /// total.
        /// </summary>
        private void AjustarValorDoAjusteCOFINS(PisCofinsM620 registroM620, PisCofinsM610 registroM610)
        {
            registroM620.ValorAjuste = registroM610.ValorTotalContribPeriodo;
            foreach (var registroM625 in registroM620.RegistrosM625)
            {
                registroM625.DetalhamentoValorContribuicao = registroM610.ValorTotalContribPeriodo;
                registroM625.DetalhamentoBaseCalculo = registroM610.ValorTotalContribPeriodo;
            }
        }

        /// <summary>
        /// Manual M620 records and their M625 details become Inserted children of the first M610
        /// with the same code, with parent keys cleared. Unmatched ones are skipped, and none are
        /// capped.
        /// </summary>
        private void AdicionarRegistrosM620GeradosManualmente(List<PisCofinsM610> registrosM610, IContribStore contribStore)
        {
            foreach (var registroM620 in contribStore.AjustesRegistroM620CriadosManualmente)
            {
                var registroM610 = registrosM610.FirstOrDefault(c => c.CodigoContribSocial == registroM620.CodigoContribSocial);
                if (registroM610 != null)
                {
                    registroM620.StateRecord = eState.Inserted;
                    registroM620.PisCofinsM610Id = 0;
                    foreach (var registroM625 in registroM620.RegistrosM625)
                    {
                        registroM625.StateRecord = eState.Inserted;
                        registroM625.PisCofinsM620Id = 0;
                    }
                    registroM610.M620List.Add(registroM620);
                }
            }
        }

        /// <summary>
        /// COFINS counterpart of the M210 recalculation. It reads M615, M620 and M630 and applies
        /// AliqCofins as a percentage, with the same zero floors on the adjusted base and the
        /// period total.
        /// </summary>
        private void AtualizarValorTotalContribuicaoCOFINSDoRegistroM610NoPeriodo(List<PisCofinsM610> registrosM610)
        {
            foreach (var registroM610 in registrosM610)
            {
                registroM610.ValorAjusteAcrescimoBaseContribuicao = Math.Round(registroM610.M615List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteAcrescimo).Sum(c => c.ValorAjuste), 2);
                registroM610.ValorAjusteReducaoBaseContribuicao = Math.Round(registroM610.M615List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteReducao).Sum(c => c.ValorAjuste), 2);

                registroM610.ValorBaseCalculoContribuicaoAjustada = Math.Round(registroM610.ValorBaseCalculoContribuicao + registroM610.ValorAjusteAcrescimoBaseContribuicao - registroM610.ValorAjusteReducaoBaseContribuicao, 2);
                if (registroM610.ValorBaseCalculoContribuicaoAjustada <= decimal.Zero)
                {
                    registroM610.ValorBaseCalculoContribuicaoAjustada = decimal.Zero;
                }

                // For example, an adjusted base of 1000 at AliqCofins 7.6 gives 76.00. Without a
                // positive base adjustment, the existing ValorTotalContribuicao is kept.
                registroM610.ValorTotalContribuicao = registroM610.ValorAjusteReducaoBaseContribuicao > decimal.Zero || registroM610.ValorAjusteAcrescimoBaseContribuicao > decimal.Zero
                    ? Math.Round(registroM610.ValorBaseCalculoContribuicaoAjustada * (registroM610.AliqCofins / 100), 2)
                    : registroM610.ValorTotalContribuicao;

                registroM610.ValorAjusteAcrescimo = registroM610.M620List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteAcrescimo).Sum(c => c.ValorAjuste);
                registroM610.ValorAjusteReducao = registroM610.M620List.Where(c => c.IndicadorTipoAjusteEnum == IndicadorTipoAjusteEnum.AjusteReducao).Sum(c => c.ValorAjuste);

                registroM610.ValorContribDiferirPeriodo = registroM610.M630List.Sum(c => c.ValorContribDiferida);

                // Period total = contribution + increases − reductions − deferrals, floored at
                // zero below.
                registroM610.ValorTotalContribPeriodo = registroM610.ValorTotalContribuicao + registroM610.ValorAjusteAcrescimo
                    - registroM610.ValorAjusteReducao - registroM610.ValorContribDiferirPeriodo;
                if (registroM610.ValorTotalContribPeriodo < decimal.Zero)
                {
                    registroM610.ValorTotalContribPeriodo = decimal.Zero;
                }
            }
        }

        /// <summary>
        /// The M210 recalculation must come first, because the M200 roll-up sums each M210's fresh
        /// ValorTotalContribPeriodo. Every M210 is marked Updated and saved through Update, then
        /// the M200 itself is saved. The Definir methods, by contrast, only change objects in
        /// memory.
        /// </summary>
        public void AtualizarValorTotalContribuicaoPISNoPeriodo(PisCofinsM200 registroM200)
        {
            AtualizarValorTotalContribuicaoPISDoRegistroM210NoPeriodo(registroM200.M210List);
            registroM200.M210List.ForEach(c => c.StateRecord = eState.Updated);
            registroM200.M210List.ForEach(c => c.Update());

            AtualizarValorTotalContribuicaoPISDoRegistroM200(registroM200);
            registroM200.StateRecord = eState.Updated;
            registroM200.Update();
        }

        /// <summary>
        /// Splits the M210 totals into non-cumulative and cumulative subtotals by contribution
        /// code. It subtracts credits, withholdings and other deductions from each subtotal, then
        /// adds the two net amounts. None of these results are floored, so deductions larger than
        /// the contribution produce negative amounts.
        /// </summary>
        private void AtualizarValorTotalContribuicaoPISDoRegistroM200(PisCofinsM200 registroM200)
        {
            // Only M210 rows whose code is in this list count toward the non-cumulative subtotal,
            // which is rounded to two decimals.
            registroM200.ValorContribNaoCumulativa = Math.Round(registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotaBasica ||
                                                                                                c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotasDiferenciadas ||
                                                                                                c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAloquotaUnidadeMedidaProduto ||
                                                                                                c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituiçãoTributariaVendasZonaFrancaManaus ||
                                                                                                c.CodigoContribSocial == Consts.ContribuicaoApuradaSCPIncidenciaNaoCumulativa).Sum(c => c.ValorTotalContribPeriodo), 2);

            // Example: a non-cumulative subtotal of 500, own-period credits of 300 and
            // prior-period credits of 50 give 150 due. Withholdings of 20 and other deductions of
            // 10 then leave 120 to pay.
            registroM200.ValorContribNaoCumulativaDevida = registroM200.ValorContribNaoCumulativa - registroM200.ValorCreditoDescontadoPeriodoProprio - registroM200.ValorCreditoDescontadoPeriodoAnterior;
            registroM200.ValorContribNaoCumulativaRecolherPagar = registroM200.ValorContribNaoCumulativaDevida - registroM200.ValorRetidoFontePeriodoNaoCumulativo - registroM200.ValorOutrasDeducoesNaoCumulativo;

            // Cumulative subtotal from the second list of codes, also rounded to two decimals.
            registroM200.ValorTotalContribCumulativaPeriodo = Math.Round(registroM200.M210List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituicaoTributaria ||
                                                                                                          c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituiçãoTributariaVendasZonaFrancaManaus ||
                                                                                                         c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaBasica ||
                                                                                                         c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotasDiferenciadas ||
                                                                                                         c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaUnidadeMedidaProduto ||
                                                                                                         c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaBasicaAtividadeImobiliaria ||
                                                                                                         c.CodigoContribSocial == Consts.ContribuicaoApuradaSCPIncidenciaCumulativa).Sum(c => c.ValorTotalContribPeriodo), 2);
            // Only withholdings and other deductions are subtracted here; credits apply solely to
            // the non-cumulative side.
            registroM200.ValorContribCumulativaRecolherPagar = registroM200.ValorTotalContribCumulativaPeriodo - registroM200.ValorRetidoFontePeriodoCumulativo - registroM200.ValorOutrasDeducoesCumulativo;

            // The grand total to pay is the sum of the two net amounts.
            registroM200.ValorTotalContribRecolherPagar = registroM200.ValorContribNaoCumulativaRecolherPagar + registroM200.ValorContribCumulativaRecolherPagar;
        }

        /// <summary>
        /// Same sequence as the PIS version: recalculate and save every M610, then roll up and save
        /// the M600.
        /// </summary>
        public void AtualizarValorTotalContribuicaoCOFINSDoNoPeriodo(PisCofinsM600 registroM600)
        {
            AtualizarValorTotalContribuicaoCOFINSDoRegistroM610NoPeriodo(registroM600.M610List);
            registroM600.M610List.ForEach(c => c.StateRecord = eState.Updated);
            registroM600.M610List.ForEach(c => c.Update());

            AtualizarValorTotalContribuicaoCOFINSDoRegistroM600(registroM600);
            registroM600.StateRecord = eState.Updated;
            registroM600.Update();
        }

        /// <summary>
        /// COFINS roll-up with the same code lists and formulas as the M200 version, applied to the
        /// M610 totals.
        /// </summary>
        private void AtualizarValorTotalContribuicaoCOFINSDoRegistroM600(PisCofinsM600 registroM600)
        {
            registroM600.ValorContribNaoCumulativa = Math.Round(registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotaBasica ||
                                                                                                c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAliquotasDiferenciadas ||
                                                                                                c.CodigoContribSocial == Consts.ContribuicaoNaoCumulativaAloquotaUnidadeMedidaProduto ||
                                                                                                c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituiçãoTributariaVendasZonaFrancaManaus ||
                                                                                                c.CodigoContribSocial == Consts.ContribuicaoApuradaSCPIncidenciaNaoCumulativa).Sum(c => c.ValorTotalContribPeriodo), 2);

            registroM600.ValorContribNaoCumulativaDevida = registroM600.ValorContribNaoCumulativa - registroM600.ValorCreditoDescontadoPeriodoProprio - registroM600.ValorCreditoDescontadoPeriodoAnterior;
            registroM600.ValorContribNaoCumulativaRecolherPagar = registroM600.ValorContribNaoCumulativaDevida - registroM600.ValorRetidoFontePeriodoNaoCumulativo - registroM600.ValorOutrasDeducoesNaoCumulativo;

            registroM600.ValorTotalContribCumulativaPeriodo = Math.Round(registroM600.M610List.Where(c => c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituicaoTributaria ||
                                                                                                          c.CodigoContribSocial == Consts.ContribuicaoApuradaSubstituiçãoTributariaVendasZonaFrancaManaus ||
                                                                                                         c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaBasica ||
                                                                                                         c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotasDiferenciadas ||
                                                                                                         c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaUnidadeMedidaProduto ||
                                                                                                         c.CodigoContribSocial == Consts.ContribuicaoCumulativaApuradaAliquotaBasicaAtividadeImobiliaria ||
                                                                                                         c.CodigoContribSocial == Consts.ContribuicaoApuradaSCPIncidenciaCumulativa).Sum(c => c.ValorTotalContribPeriodo), 2);
            registroM600.ValorContribCumulativaRecolherPagar = registroM600.ValorTotalContribCumulativaPeriodo - registroM600.ValorRetidoFontePeriodoCumulativo - registroM600.ValorOutrasDeducoesCumulativo;

            registroM600.ValorTotalContribRecolherPagar = registroM600.ValorContribNaoCumulativaRecolherPagar + registroM600.ValorContribCumulativaRecolherPagar;
        }

        /// <summary>
        /// Adds generated and then manual base-of-calculation adjustments (M215) before the
        /// recalculation. The recalculation turns them into the adjusted base and, when any is
        /// positive, into a new contribution value.
        /// </summary>
        public void DefinirAjustesContribuicoesBaseCalculoPIS(List<PisCofinsM210> registrosM210, IContribStore contribStore)
        {
            GerarRegistroM215(registrosM210, contribStore);
            AdicionarRegistrosMM215GeradosManualmente(registrosM210, contribStore);
            AtualizarValorTotalContribuicaoPISDoRegistroM210NoPeriodo(registrosM210);
        }

        /// <summary>
        /// Manual M215 records become Inserted children of the first M210 with the same
        /// contribution code, with the parent key cleared; unmatched ones are skipped.
        /// </summary>
        private void AdicionarRegistrosMM215GeradosManualmente(List<PisCofinsM210> registrosM210, IContribStore contribStore)
        {
            foreach (var registrosM215 in contribStore.AjustesRegistroM215CriadosManualmente)
            {
                var registroM210 = registrosM210.FirstOrDefault(c => c.CodigoContribSocial == registrosM215.CodigoContribSocial);
                if (registroM210 != null)
                {
                    registrosM215.StateRecord = eState.Inserted;
                    registrosM215.PisCofinsM210Id = 0;

                    registroM210.M215List.Add(registrosM215);
                }
            }
        }

        /// <summary>
        /// COFINS counterpart: generated and manual M615 records first, then the M610
        /// recalculation.
        /// </summary>
        public void DefinirAjustesContribuicoesBaseCalculoCOFINS(List<PisCofinsM610> registrosM610, IContribStore contribStore)
        {
            GerarRegistroM615(registrosM610, contribStore);
            AdicionarRegistrosM615GeradosManualmente(registrosM610, contribStore);
            AtualizarValorTotalContribuicaoCOFINSDoRegistroM610NoPeriodo(registrosM610);
        }

        /// <summary>
        /// Manual M615 records become Inserted children of the first M610 with the same code, with
        /// the parent key cleared; unmatched ones are skipped.
        /// </summary>
        private void AdicionarRegistrosM615GeradosManualmente(List<PisCofinsM610> registrosM610, IContribStore contribStore)
        {
            foreach (var registrosM615 in contribStore.AjustesRegistroM615CriadosManualmente)
            {
                var registroM610 = registrosM610.FirstOrDefault(c => c.CodigoContribSocial == registrosM615.CodigoContribSocial);
                if (registroM610 != null)
                {
                    registrosM615.StateRecord = eState.Inserted;
                    registrosM615.PisCofinsM610Id = 0;

                    registroM610.M615List.Add(registrosM615);
                }
            }
        }

        /// <summary>
        /// Creates one M215 per combination of PIS CST, rate, account and document serial among
        /// each configuration's PIS movements, so every document yields its own record. Unlike the
        /// M220 generator, the contribution code comes straight from the configuration, and there
        /// is no cap against the period total.
        /// </summary>
        private void GerarRegistroM215(List<PisCofinsM210> registrosM210, IContribStore contribStore)
        {
            var configuracoes = _configuracaoAjusteContribuicaoPISCOFINSServico.ObterConfiguracoesM215M615(contribStore.EntidadeId, true);
            foreach (var configuracao in configuracoes)
            {
                // Movements match by configuration Id and by the exact tax type "PIS".
                var movimentos = contribStore.MovimentosRegistrosM215_M615.Where(c => c.ConfiguracaoId == configuracao.Id && c.TipoImposto.Equals("PIS")).ToList();
                var agrupadosPorCSTfAliqImp = movimentos.GroupBy(c => new { c.CSTfPIS, c.AliqImposto, c.AcctCode, c.Serial}).ToList();
                foreach (var agrupadoPorCstfAliqImp in agrupadosPorCSTfAliqImp)
                {
                    var soma = agrupadoPorCstfAliqImp.Sum(c => c.BaseSum);
                    // Groups whose bases sum to zero produce no record; a group of +100 and −100
                    // is skipped too.
                    if (soma == decimal.Zero) continue;
                    // ValorAjuste is the group's base sum and NumProcesso holds its serial.
                    // DocDate comes from the group's first movement, which always exists because
                    // groups are never empty.
                    var registrosM215 = new PisCofinsM215
                    {
                        StateRecord = eState.Inserted,
                        IndTipoAjusteId = configuracao.TipoAjuste,
                        IndicadorTipoAjusteEnum = (IndicadorTipoAjusteEnum)configuracao.TipoAjuste,
                        ValorAjuste = agrupadoPorCstfAliqImp.Sum(c => c.BaseSum),
                        CodAjuste = configuracao.CodigoAjuste,
                        NumProcesso = agrupadoPorCstfAliqImp.Key.Serial.ToString(),
                        DataReferencia = contribStore.DataFinal,
                        DocDate = agrupadoPorCstfAliqImp.FirstOrDefault().DocDate,
                        CodigoDaContaAnalitica = agrupadoPorCstfAliqImp.Key.AcctCode,
                        CodigoContribSocial = configuracao.CodigoContribuicaoSocialApurada,
                        GeradoAutomatico = true,
                        CST = agrupadoPorCstfAliqImp.Key.CSTfPIS,
                        EntidadeId = contribStore.EntidadeId
                    };
                    // Records whose code matches no M210 are built but not attached, so they go
                    // nowhere.
                    var registroM210 = registrosM210.FirstOrDefault(c => c.CodigoContribSocial == registrosM215.CodigoContribSocial);
                    if (registroM210 != null)
                    {
                        registroM210.M215List.Add(registrosM215);
                    }
                }
            }
        }

        /// <summary>
        /// COFINS counterpart of GerarRegistroM215, producing M615 records from COFINS movements.
        /// The configurations come through ObterConviguracoesRegistroM215_M615 and are grouped
        /// first, with Id in the key.
        /// </summary>
        private void GerarRegistroM615(List<PisCofinsM610> registrosM610, IContribStore contribStore)
        {
            var configuracoesM215M615 = ObterConviguracoesRegistroM215_M615(contribStore);
            var configuracoes = configuracoesM215M615.GroupBy(c => new { c.Id, c.CodigoAjuste, c.TipoAjuste, c.CST, c.CSTAjuste, c.AliqCOFINS, c.CFOP, c.Utilizacao, c.Modelo, c.TipoDocumento, c.CodigoContribuicaoSocialApurada}).ToList();
            foreach (var configuracao in configuracoes)
            {
                // Movements match by configuration Id and by the exact tax type "COFINS".
                var movimentos = contribStore.MovimentosRegistrosM215_M615.Where(c => c.ConfiguracaoId == configuracao.Key.Id && c.TipoImposto.Equals("COFINS")).ToList();
                var agrupadosPorCSTfAliqImp = movimentos.GroupBy(c => new { c.CSTfPIS, c.AliqImposto, c.AcctCode, c.Serial }).ToList();
                foreach (var agrupadoPorCstfAliqImp in agrupadosPorCSTfAliqImp)
                {
                    var soma = agrupadoPorCstfAliqImp.Sum(c => c.BaseSum);
                    // Zero-sum groups produce no record.
                    if (soma == decimal.Zero) continue;
                    var registrosM615 = new PisCofinsM615
                    {
                        StateRecord = eState.Inserted,
                        IndTipoAjusteId = configuracao.Key.TipoAjuste,
                        IndicadorTipoAjusteEnum = (IndicadorTipoAjusteEnum)configuracao.Key.TipoAjuste,
                        ValorAjuste = agrupadoPorCstfAliqImp.Sum(c => c.BaseSum),
                        CodAjuste = configuracao.Key.CodigoAjuste,
                        NumProcesso = agrupadoPorCstfAliqImp.Key.Serial.ToString(),
                        DataReferencia = contribStore.DataFinal,
                        DocDate = agrupadoPorCstfAliqImp.FirstOrDefault().DocDate,
                        CodigoDaContaAnalitica = agrupadoPorCstfAliqImp.Key.AcctCode,
                        CodigoContribSocial = configuracao.Key.CodigoContribuicaoSocialApurada,
                        GeradoAutomatico = true,
                        CST = agrupadoPorCstfAliqImp.Key.CSTfPIS,
                        EntidadeId = contribStore.EntidadeId
                    };
                    // Records whose code matches no M610 are not attached.
                    var registroM610 = registrosM610.FirstOrDefault(c => c.CodigoContribSocial == registrosM615.CodigoContribSocial);
                    if (registroM610 != null)
                    {
                        registroM610.M615List.Add(registrosM615);
                    }
                }
            }
        }
    }
}
