/*
 * Turns configured movement adjustments and ICMS movements into per-document apuration adjustments
 * and payment details for DIFAL and FCP owed at the delivery state. It also holds helpers that
 * fill adjustment amounts from grouped movements and sum stored adjustments by tax category.
 * Everything reads and writes through the shared IApuracaoStore for the current entity, tax and
 * period. New rows go both to the store's in-memory list and, in batch, to the repositories held
 * by the class.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Impostos;
using GaldeZa.Dominio.Apuracao;
using TaxOne.Infra.Versao;
using GaldeZa.DI.Impostos.CSTCOFINS;
using GaldeZa.DI.Impostos.CSTPIS;
using TaxOne.Infra.Extensions;
using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.DI.Util.Extensions;
using GaldeZa.DI.Forms;
using GaldeZa.DI;
using System.Windows.Forms;
using GaldeZa.DI.Apuracao.SubstituicaoTributaria;
using GaldeZa.DI.Lei_5005_DF;
using TaxOne.Tipos;
using GaldeZa.DI.TelaApuracao.Impostos;
using System.Data.OleDb;
using System.Data;
using GaldeZa.Dominio;


namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
        public static string[] CfopsDevolucaoCompraProducao = new string[] { "5201", "6201" };
        private static readonly string[] CfopDevolucaoIcmsSt = { "1207", "1410", "1411", "1414", "1415", "1660", "1661", "1662", "2207", "2410", "2411", "2414", "2415", "2660", "2661", "2662" };
        private static readonly string[] CfopRessarcimentoIcmsSt = { "1603", "2603" };
        private static readonly string[] CfopSubstituicaoTributaria = { "1403", "2403" };
        private static readonly decimal aliquotaprodutosimportados = 4m;
        private static readonly decimal ALIQ_7_POR_CENTO = 7m;
        private static readonly decimal ALIQ_12_POR_CENTO = 12m;
        private static readonly decimal ALIQ_ENT_INTERESTADUAL_4_POR_CENT0 = 4m;
        private static readonly string[] CFOPS_V3_LEI_DF = { "6107", "6108" };
        private static readonly char[] InicioCfopInterna = { '1', '5' };
        private static readonly char[] InicioCfopInterestaduais = { '2', '6' };
        private static readonly char[] InicioCfopExterior = { '3', '7' };
        public static readonly string[] ModelosComunicacao = new[] { "22", "21" };
        public static readonly string[] UnidadesFederativasInfAdicionalAutomatico = { "RS", "MT" };
        /// <summary>
        /// Built once, when the type is initialised, by joining the model lists of two other
        /// registers into one array.
        /// </summary>
        public static string[] ModelosCat66SP = GaldeZa.DI.EFDContribuicoes.BlocoC.RegistroC100.ModelosRegistroC100
                                   .Concat(GaldeZa.DI.EFDContribuicoes.BlocoD.RegistroD100.ModelosRegistroD100).ToArray();
        /// <summary>
        /// Picks the movement-adjustment settings for this entity, tax id and category that took
        /// effect on or before the period start, and narrows the movements with them. It then
        /// writes one adjustment per remaining movement. Nothing is generated when no setting
        /// matches.
        /// </summary>
        private void GerarAjustesLocalDeEntrega(IApuracaoStore apuracaoStore, List<GaldeZa.DI.Sped.Movimento> movimentos, TipoImpostoEnum impostoLocalEntrega, int impostoId, int tipoImposto)
        {

            var movimentosAjustesDifal = apuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == apuracaoStore.EntidadeId
                && c.ImpostoId == impostoId
                 && c.CatImposto == impostoLocalEntrega.To<int>()
                && c.DataVigencia <= apuracaoStore.DataInicio).ToList();

            if (!movimentosAjustesDifal.Any()) return;

            // Only the first matching setting is used, in the store's own order, because no sort
            // is applied; any other matches are ignored.
            var movAjuste = movimentosAjustesDifal.First();

            // A zero indicator, zero usage code or empty CFOP means "no filter", so each filter
            // below narrows the list only when the setting fills it in.
            if (movAjuste.IndicadorApuracaoICMSid != 0)
            {
                movimentos = movimentos.Where(c => c.IndCreditoEst == movAjuste.IndicadorApuracaoICMSid).ToList();
            }

            if (movAjuste.CodigoUtilizacao != 0)
            {
                movimentos = movimentos.Where(c => c.Utilizacao == movAjuste.CodigoUtilizacao).ToList();
            }

            if (movAjuste.CFOP.Any())
            {
                movimentos = movimentos.Where(c => c.Cfop == movAjuste.CFOP).ToList();
            }

            var ajustes = new List<AjusteApuracaoMovimento>();

            foreach (var mov in movimentos)
            {
                var ajuste = new AjusteApuracaoMovimento();

                ajuste.Entidade = apuracaoStore.EntidadeId;
                ajuste.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
                ajuste.Imposto = impostoId;
                ajuste.UF = mov.UFEntrega;
                ajuste.OrigemMovimentoAjuste = true;
                ajuste.DocEntry = (mov.DocEntry);
                ajuste.ObjType = (mov.ObjType);
                ajuste.NumeroDocumento = mov.DocNum.ToString();
                ajuste.AjusteApuracao = movAjuste.CodAjusteId.ToString();
                ajuste.DataDocumento = apuracaoStore.DataInicio;
                ajuste.NumeroDeclaracao = movAjuste.NumeroDeclaracao;
                // Joins the setting's complement and the movement serial with a space, e.g. "ABC"
                // and 123 give "ABC 123".
                ajuste.Complemento = string.Format("{0} {1}", movAjuste.Complemento, mov.Serial);
                // The category passed in decides the amount: the DIFAL delivery value for
                // ICMSDIFALLocaldeEntrega, otherwise the FCP delivery value.
                ajuste.Valor = impostoLocalEntrega == TipoImpostoEnum.ICMSDIFALLocaldeEntrega
                                                ? mov.ValorICMSDifalDEntrega
                                                : mov.ValorICMSFCPDEntrega;
                // The SEFAZ code depends on both the adjustment code and the movement's delivery
                // UF, so it is looked up per movement.
                ajuste.CodigoAjusteSefaz = ObterCodigoSefazConformeCodAjusteEUf(apuracaoStore, movAjuste.CodAjusteId, mov.UFEntrega);


                ajuste.TipoImposto = tipoImposto;
                ajuste.NaoGerarDebEspec = true;

                ajustes.Add(ajuste);
                // Kept in the store as well, so later steps of the same run see these adjustments
                // without reloading them.
                apuracaoStore.AjusteDaApuracaoMov.Add(ajuste);
            }

            _todosOsAjustesApuracaoMovimento.IncluirEmLote(ajustes.ToArray());
        }

        /// <summary>
        /// Returns the SEFAZ code of the first row matching both adjustment id and UF, or an empty
        /// string when no row matches or its code is null.
        /// </summary>
        public static string ObterCodigoSefazConformeCodAjusteEUf(IApuracaoStore _ApuracaoStore, string codAjuste, string UF)
        {
            var ajusteApuracaoUF = _ApuracaoStore.AjusteApuracaoUfs.FirstOrDefault(c => c.AjusteApuracaoID == codAjuste && c.UF == UF);
            return ajusteApuracaoUF?.Sefaz ?? string.Empty;
        }

        /// <summary>
        /// Creates one payment detail per movement whose DIFAL delivery value is positive; zero or
        /// negative values are skipped. Codes come only from the first recolhimento entry. An empty
        /// CodigoRecolhimento falls back to "000".
        /// </summary>
        private void GerarRecolhimentoDifalAjusteEntrega(IApuracaoStore apuracaoStore, ApuracaoPeriodoResumo apuracaoPeriodoResumo, List<ImpostoRecolhimento> icmsRecolhimento, List<GaldeZa.DI.Sped.Movimento> movimentosdifal)
        {

            var recolhimentos = new List<DetalheDaApuracaoPeriodo>();
            var recolhimento = icmsRecolhimento.FirstOrDefault();

            foreach (var mov in movimentosdifal)
            {

                var valorICMSDifalEntrega = mov.ValorICMSDifalDEntrega;

                if (valorICMSDifalEntrega <= 0) continue;

                recolhimentos.Add(new DetalheDaApuracaoPeriodo
                {
                    PeriodoApuracaoId = apuracaoPeriodoResumo.PeriodoApuracao,
                    UF = mov.UFEntrega,
                    DataVencimentoObrigacao = mov.DocLanc,
                    ValorRecolher = valorICMSDifalEntrega,
                    Complemento = $"DIFAL NF:{mov.Serial}",
                    CodigoObrigacao = !string.IsNullOrEmpty(recolhimento.CodigoRecolhimento) ? recolhimento.CodigoRecolhimento : "000",
                    CodigoReceita = recolhimento.CodigoReceita
                });

            };

            IncluirDetalhesEmLote(recolhimentos);
        }

        /// <summary>
        /// Same flow as the DIFAL version, but it reads the FCP delivery value and prefixes the
        /// complement with "FCP NF:".
        /// </summary>
        private void GerarRecolhimentoFcpAjusteEntrega(IApuracaoStore apuracaoStore, ApuracaoPeriodoResumo apuracaoPeriodoResumo, List<ImpostoRecolhimento> icmsRecolhimento, List<GaldeZa.DI.Sped.Movimento> movimentosdifal)
        {

            var recolhimentos = new List<DetalheDaApuracaoPeriodo>();
            var recolhimento = icmsRecolhimento.FirstOrDefault();

            foreach (var mov in movimentosdifal)
            {

                var valorICMSDifalEntrega = mov.ValorICMSFCPDEntrega;

                if (valorICMSDifalEntrega <= 0) continue;

                recolhimentos.Add(new DetalheDaApuracaoPeriodo
                {
                    PeriodoApuracaoId = apuracaoPeriodoResumo.PeriodoApuracao,
                    UF = mov.UFEntrega,
                    DataVencimentoObrigacao = mov.DocLanc,
                    ValorRecolher = valorICMSDifalEntrega,
                    Complemento = $"FCP NF:{mov.Serial}",
                    CodigoObrigacao = !string.IsNullOrEmpty(recolhimento.CodigoRecolhimento) ? recolhimento.CodigoRecolhimento : "000",
                    CodigoReceita = recolhimento.CodigoReceita
                });

            };

            IncluirDetalhesEmLote(recolhimentos);
        }

        /// <summary>
        /// Clears base and rate and puts the summed exempt ICMS of the whole group into Valor.
        /// </summary>
        private static void ProcessarICMSIsentas(AjusteApuracaoMovimento ajuste, IGrouping<object, GaldeZa.DI.Sped.Movimento> movdata)
        {
            ajuste.BaseImposto = 0;
            ajuste.AliqImposto = 0;
            ajuste.Valor = movdata.Sum(c => c.ValorIcsmIsentas);
        }

        /// <summary>
        /// Unlike the other helpers, it fills ValorOutros and leaves Valor as it was.
        /// </summary>
        private static void ProcessarICMSOutras(AjusteApuracaoMovimento ajuste, IGrouping<object, GaldeZa.DI.Sped.Movimento> movdata)
        {
            ajuste.BaseImposto = 0;
            ajuste.AliqImposto = 0;
            ajuste.ValorOutros = movdata.Sum(c => c.ValorIcmsOutras);
        }

        private static void ProcessarICMSStDestacado(AjusteApuracaoMovimento ajuste, IGrouping<object, GaldeZa.DI.Sped.Movimento> movdata)
        {
            ajuste.BaseImposto = 0;
            ajuste.AliqImposto = 0;
            // A movement's highlighted ST counts only when its ValorIcmsSt is not positive. For
            // example, (St 10, highlighted 5) and (St 0, highlighted 8) sum to 8.
            ajuste.Valor = movdata.Sum(c => c.ValorIcmsSt > 0 ? 0 : c.ValorICMSSTDestacado);
        }

        private static void ProcessarOutrosImpostos(AjusteApuracaoMovimento ajuste, IGrouping<object, GaldeZa.DI.Sped.Movimento> movdata, MovimentoAjusteVinculado movAjuste)
        {
            // Remainder is accounting value minus ICMS base, other, exempt and highlighted ST. For
            // example, 1000 - (600 + 100 + 50 + 50) = 200.
            var valorTotal = movdata.Sum(c => c.ValorContabil) -
                             (movdata.Sum(c => c.BaseIcms) + movdata.Sum(c => c.ValorIcmsOutras) + movdata.Sum(c => c.ValorIcsmIsentas) + movdata.Sum(c => c.ValorICMSSTDestacado));

            // Only a positive remainder changes the adjustment: it takes the setting's rate with
            // zero value. Otherwise the adjustment is left untouched.
            if (valorTotal > 0)
            {
                ajuste.BaseImposto = 0;
                ajuste.AliqImposto = movAjuste.AliqBase;
                ajuste.Valor = decimal.Zero;
            }
        }

        /// <summary>
        /// An adjustment is dropped only when value, other value and rate are all zero. A rate set
        /// by ProcessarOutrosImpostos therefore keeps it even with zero value.
        /// </summary>
        private static bool DeveIgnorarAjuste(AjusteApuracaoMovimento ajuste)
        {
            return ajuste.Valor == 0 && ajuste.ValorOutros == 0 && ajuste.AliqImposto == 0;
        }

        /// <summary>
        /// Sums Valor of the in-memory adjustments for the store's current period, tax, entity and
        /// the given category. Returns 0 when none match.
        /// </summary>
        private decimal ObterValorAjustesApuracaoPorCatImposto(int categoriaImposto, IApuracaoStore apuracaoStore)
        {
            var ajustesApuracaoPorCatImpostoEstado = apuracaoStore.AjusteDaApuracaoMov.Where(c => c.PeriodoApuracao == apuracaoStore.ApuracaoPeriodoId
                && c.Imposto == apuracaoStore.ImpostoId
                && c.Entidade == apuracaoStore.EntidadeId
                && c.CatImposto == categoriaImposto);

            if (ajustesApuracaoPorCatImpostoEstado == null || !ajustesApuracaoPorCatImpostoEstado.Any()) return 0;

            return ajustesApuracaoPorCatImpostoEstado.Sum(x => x.Valor);
        }

        private void GerarAjustesICMSAntecipadoSaldoATransportar(IApuracaoStore apuracaoStore)
        {
            // Settings are sorted by effective date, so they are handed on oldest first.
            var movimentosAjustesDifal = apuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == apuracaoStore.EntidadeId
                && c.ImpostoId == apuracaoStore.ImpostoId
                && c.CatImposto == TipoImpostoEnum.ICMSAntecipadoSaldoATransportar.To<int>()
                && c.DataVigencia <= apuracaoStore.DataInicio).OrderBy(c => c.DataVigencia).ToList();

            if (!movimentosAjustesDifal.Any()) return;

            // A missing previous-period summary counts as zero balance, and nothing is generated
            // when the balance is not positive.
            var saldoCredorAnterior = apuracaoStore.ResumoApuracaoicmsperiodoanterior?.Sum(c => c.ValorSaldoCredorTranspAnt) ?? 0;

            if (saldoCredorAnterior <= 0) return;

            // Each setting receives the same full previous credit balance; it is not split or
            // reduced between them.
            foreach (var movAjuste in movimentosAjustesDifal)
            {
                _servicoGeracaoAjusteApuracao.AdicionarAjustesICMSAntecipadoSaldoATransportar(apuracaoStore, movAjuste, saldoCredorAnterior);
            }
        }

        private void IncluirDetalhesEmLote(List<DetalheDaApuracaoPeriodo> detalhes)
        {
            // Skips the batch insert when there is nothing to write.
            if (detalhes == null || !detalhes.Any())
            {
                return;
            }

            _todosOsDetalhesDaApuracaoPeriodo.IncluirEmLote(detalhes);
        }

        /// <summary>
        /// Static, so every service instance shares this one calculator.
        /// </summary>
        private static CalculoApuracaoLei5005DF _calculoApuracaoLei5005DF = new CalculoApuracaoLei5005DF();
    }
}
