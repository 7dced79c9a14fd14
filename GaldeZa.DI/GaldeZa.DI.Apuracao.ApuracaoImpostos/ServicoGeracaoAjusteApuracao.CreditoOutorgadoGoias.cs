/*
 * Builds Goiás ICMS apuration adjustments and period additional-information entries from the data
 * held in an IApuracaoStore. Two methods compute a value, round it to two decimals and, when it is
 * positive, create an AjusteApuracaoMovimento that goes both to the adjustment field and to the
 * store's AjusteDaApuracaoMov list. The other two only create ApuracaoPeriodoInfAdicional entries
 * through DBTaxOne. Several methods read AjusteDaApuracaoMov, so their results depend on which
 * adjustments earlier calls have already appended to the store.
 */
using System;
using System.Linq;
using LinqToDB.Tools;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos {
    /// <summary>
    /// Classe que contem todos os códigos de ajustes apurações que são geridos pelo sistema, para gerar os ajustes apurações podem ser por função ou para processo.
    /// </summary>
    public partial class ServicoGeracaoAjusteApuracao {
        /// <summary>
        /// Receives every adjustment movement generated here through Incluir, in parallel with the
        /// store's in-memory AjusteDaApuracaoMov list.
        /// </summary>
        private readonly TaxOne.Infra.AjusteApuracaoMov.TodosOsAjustesApuracaoMovimento _todosOsAjustesApuracaoMovimento;
        /// <summary>
        /// Adiciona o IcmsCreditoOutorgado no apuração store para a geração no final do processo.
        /// </summary>
        /// <param name="apuracaoStore"></param>
        /// <param name="movimentoAjusteVinculado"></param>
        /// <param name="codigoSefaz"></param>
        public void AdicionarIcmsCreditoOutorgado(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, string codigoSefaz) {
            // Entity flag that decides whether outputs at 4% are added to the 12% outputs in the
            // credit base.
            var PermLancaCreditoOutorgado = DBTaxOne.GetByKey<Entidades.Entidade>(apuracaoStore.EntidadeId).AplicarCreditoSaidasInterestaduais;

            // Base is the ICMS base of output movements with the linked CFOPs, filtered by the
            // rate rounded to two decimals; with the flag off a 4.00 rate is excluded and only
            // 12.00 counts.
            var baseCreditoOutorgado = apuracaoStore.Movimentos
                .SomenteSaidas().SomenteComCfops(movimentoAjusteVinculado.CFOP)
                .Where(c => PermLancaCreditoOutorgado ? Math.Round(c.AliqIcms, 2).In(12.00M, 04.00M) : Math.Round(c.AliqIcms, 2).In(12.00M)).Sum(c => c.BaseIcms);
            
            // For example, a base of 10,000.00 with AliqBase 3 gives 10,000 × 0.03 = 300.00.
            var valorAjuste = Math.Round(baseCreditoOutorgado * (movimentoAjusteVinculado.AliqBase / 100), 2);

            // A zero or negative result, including an empty or fully filtered movement set,
            // creates no adjustment.
            if (valorAjuste <= 0m) return;

            var Ajuste = new Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento();
            Ajuste.Entidade = apuracaoStore.EntidadeId;
            Ajuste.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
            Ajuste.Imposto = apuracaoStore.ImpostoId;
            Ajuste.UF = apuracaoStore.Estabelecimento.UF;
            // Marks the adjustment as generated from movements rather than entered by hand.
            Ajuste.OrigemMovimentoAjuste = true;
            Ajuste.AjusteApuracao = movimentoAjusteVinculado.CodAjusteId.ToString();
            Ajuste.CodigoAjusteSefaz = codigoSefaz;
            Ajuste.DataDocumento = apuracaoStore.DataFinal;
            Ajuste.Complemento = movimentoAjusteVinculado.Complemento;
            Ajuste.ValorOutros = 0;

            Ajuste.BaseImposto = baseCreditoOutorgado;
            Ajuste.AliqImposto = movimentoAjusteVinculado.AliqBase;
            Ajuste.Valor = valorAjuste;
            Ajuste.CodInfAdicional = movimentoAjusteVinculado.CodigoInfAdicional;
            Ajuste.DescInfAdicional = movimentoAjusteVinculado.DescricaoInfAdicional;
            Ajuste.TipoImposto = (int)TipoImpostoEnum.ICMS;
            
            // The same object is registered with the adjustment field and then appended to the
            // store, so later methods reading AjusteDaApuracaoMov can see it.
            _todosOsAjustesApuracaoMovimento.Incluir(Ajuste);
            apuracaoStore.AjusteDaApuracaoMov.Add(Ajuste);
        }

        /// <summary>
        /// Records the percentage, surplus stock and previous credit balance as period info
        /// entries, then posts an adjustment equal to AliqBase percent of the net incentivised ICMS
        /// when that value is positive.
        /// </summary>
        public void AdicionarIcmsCreditoOutorgadoProGoias(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, string codigoSefaz)
        {
            //codigos das informações adicionais para controle on tela RelCreditoOutorgadoProGoias
            string condinfadicionalPercentual = "GO100001";
            string condinfadicionalIcmsIncentivadoSaidas = "GO100002";
            string condinfadicionalIcmsIncentivadoEntradas = "GO100003";
            string condinfadicionaloutroscreditos = "GO100004";
            string condinfadicionaloutrosdebitos = "GO100005";
            string condinfadicionalEstoqueExcedente = "GO100006";
            string condinfadicionalSaldoCredorAnterior = "GO100007";

            // Previous credit balance is the sum of ValorSaldoCredorTransp over the prior period's
            // summaries; it is zero when there are none.
            decimal icmsSaldoCredorAnterior = apuracaoStore.ResumoApuracaoicmsperiodoanterior.Sum(c => c.ValorSaldoCredorTransp); //valor do saldo credor do mês anterior
            // Incentivised output and input ICMS come from info entries of the current period,
            // matched only by their codes.
            decimal icmsIncentivadoSaidas = apuracaoStore.ApuracaoPeriodoInfAdicionalICMS.Where(c => c.PeriodoId == apuracaoStore.ApuracaoPeriodoId && c.CodInfAdicional == condinfadicionalIcmsIncentivadoSaidas).Sum(c => c.Valor);
            decimal icmsIncentivadoEntradas = apuracaoStore.ApuracaoPeriodoInfAdicionalICMS.Where(c => c.PeriodoId == apuracaoStore.ApuracaoPeriodoId && c.CodInfAdicional == condinfadicionalIcmsIncentivadoEntradas).Sum(c => c.Valor);
            // Other credits and debits are taken from adjustments already in the store for the
            // same tax and UF, so adjustments appended after this call are not counted.
            decimal icmsOutroCredito = apuracaoStore.AjusteDaApuracaoMov.Where(c => c.Imposto == apuracaoStore.ImpostoId && c.UF == apuracaoStore.Estabelecimento.UF && c.CodInfAdicional == condinfadicionaloutroscreditos).Sum(c => c.Valor);
            decimal icmsOutroDebito = apuracaoStore.AjusteDaApuracaoMov.Where(c => c.Imposto == apuracaoStore.ImpostoId && c.UF == apuracaoStore.Estabelecimento.UF && c.CodInfAdicional == condinfadicionaloutrosdebitos).Sum(c => c.Valor);
            // The surplus stock value comes straight from the linked fixed value, not from
            // movements.
            decimal icmsEstoqueExcedente = movimentoAjusteVinculado.ValorFixoAjuste;

            // For example, outputs 50,000, inputs 20,000, other credit 1,000, other debit 500,
            // surplus stock 2,000 and previous balance 3,000 give 30,000 − 1,000 + 500 − 2,000 −
            // 3,000 = 24,500.
            decimal baseAjustePercentual = ((icmsIncentivadoSaidas - icmsIncentivadoEntradas) - icmsOutroCredito + icmsOutroDebito - icmsEstoqueExcedente) - icmsSaldoCredorAnterior;
            // With AliqBase 10 the example gives 2,450.00; a negative base gives a negative value.
            var valorProtegeGoiasPercentual = Math.Round(baseAjustePercentual * (movimentoAjusteVinculado.AliqBase / 100), 2);

            //lança a aliquota (percentual) para ajuste
            if (movimentoAjusteVinculado.AliqBase > 0)
            {
                // Stores the percentage itself as the entry value, not an amount, whenever the
                // rate is positive.
                var ajusteBase = DBTaxOne.CreateObject<Apuracao.InormacoesAdicionais.ApuracaoPeriodoInfAdicional>();
                ajusteBase.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
                ajusteBase.CodInfAdicional = condinfadicionalPercentual;
                ajusteBase.Valor = movimentoAjusteVinculado.AliqBase;
                ajusteBase.DescInfAdicional = "Percentual do crédito Outorgado ProGoiás";
                ajusteBase.Complemento = "Percentual do crédito Outorgado ProGoiás";
                ajusteBase.Origem = OrigemStatusEnum.Automatico;
                ajusteBase.Add();
            }

            //lança o valor do estoque excedente como informação adicional do período
            if (movimentoAjusteVinculado.ValorFixoAjuste > 0)
            {
                // Written only when the fixed value is positive.
                var ajuste = DBTaxOne.CreateObject<Apuracao.InormacoesAdicionais.ApuracaoPeriodoInfAdicional>();
                ajuste.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
                ajuste.CodInfAdicional = condinfadicionalEstoqueExcedente;
                ajuste.Valor = icmsEstoqueExcedente;
                ajuste.DescInfAdicional = "ICMS Média (Produzir)";
                ajuste.Complemento = "ICMS Média (Produzir)";
                ajuste.Origem = OrigemStatusEnum.Automatico;
                ajuste.Add();
            }

            //lança o saldo credor de ICMS do mês anterior como informação adicional do período
            if (icmsSaldoCredorAnterior > 0)
            {
                // Written only when the previous credit balance is positive.
                var ajuste = DBTaxOne.CreateObject<Apuracao.InormacoesAdicionais.ApuracaoPeriodoInfAdicional>();
                ajuste.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
                ajuste.CodInfAdicional = condinfadicionalSaldoCredorAnterior;
                ajuste.Valor = icmsSaldoCredorAnterior;
                ajuste.DescInfAdicional = "ICMS Saldo Credor Anterior";
                ajuste.Complemento = "ICMS Saldo Credor Anterior";
                ajuste.Origem = OrigemStatusEnum.Automatico;
                ajuste.Add();
            }

            var valorAjuste = valorProtegeGoiasPercentual;
            // The info entries above are already created even when this return skips the
            // adjustment.
            if (valorAjuste <= 0) return;

            var Ajuste = new Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento();
            Ajuste.Entidade = apuracaoStore.EntidadeId;
            Ajuste.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
            Ajuste.Imposto = apuracaoStore.ImpostoId;
            Ajuste.UF = apuracaoStore.Estabelecimento.UF;
            Ajuste.OrigemMovimentoAjuste = true;
            Ajuste.AjusteApuracao = movimentoAjusteVinculado.CodAjusteId.ToString();
            Ajuste.CodigoAjusteSefaz = codigoSefaz;
            Ajuste.DataDocumento = apuracaoStore.DataFinal;
            Ajuste.Complemento = movimentoAjusteVinculado.Complemento;
            // Unlike the first method, this adjustment also carries the linked declaration number.
            Ajuste.NumeroDeclaracao = movimentoAjusteVinculado.NumeroDeclaracao;
            Ajuste.ValorOutros = 0;

            // The stored base is the net amount before the percentage, which can differ from any
            // single movement total.
            Ajuste.BaseImposto = baseAjustePercentual;
            Ajuste.AliqImposto = movimentoAjusteVinculado.AliqBase;
            Ajuste.Valor = valorAjuste;
            Ajuste.CodInfAdicional = movimentoAjusteVinculado.CodigoInfAdicional;
            Ajuste.DescInfAdicional = movimentoAjusteVinculado.DescricaoInfAdicional;
            Ajuste.TipoImposto = (int)TipoImpostoEnum.ICMS;

            _todosOsAjustesApuracaoMovimento.Incluir(Ajuste);
            apuracaoStore.AjusteDaApuracaoMov.Add(Ajuste);
        }

        /// <summary>
        /// Takes AliqBase percent of the adjustments already in the store under SEFAZ code GO020158
        /// for this tax and UF and records it as an info entry, without creating an adjustment.
        /// </summary>
        public void AdicionarIcmsProtegeProGoias(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado)
        {
            string codigosefazcreditoortogadoprogoias = "GO020158";
            // The product is not rounded, so the entry value can carry more than two decimals; for
            // example, adjustments of 2,450.00 with AliqBase 15 give 367.50.
            var icmsOutorgado = apuracaoStore.AjusteDaApuracaoMov
                .Where(c => c.Imposto == apuracaoStore.ImpostoId && c.UF == apuracaoStore.Estabelecimento.UF && c.CodigoAjusteSefaz == codigosefazcreditoortogadoprogoias).Sum(c => c.Valor)
                * (movimentoAjusteVinculado.AliqBase / 100);

            //codigo da informação adicionais para controle on tela RelCreditoOutorgadoProGoias
            if (icmsOutorgado > 0)
            {
                // Created only for a positive result, so no entry is written when no matching
                // adjustment exists yet.
                var ajuste = DBTaxOne.CreateObject<Apuracao.InormacoesAdicionais.ApuracaoPeriodoInfAdicional>();
                ajuste.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
                ajuste.CodInfAdicional = movimentoAjusteVinculado.CodigoInfAdicional;
                ajuste.Valor = icmsOutorgado;
                ajuste.DescInfAdicional = movimentoAjusteVinculado.DescricaoInfAdicional;
                ajuste.Complemento = movimentoAjusteVinculado.DescricaoInfAdicional;
                ajuste.Origem = OrigemStatusEnum.Automatico;
                ajuste.Add();
            }
        }

        /// <summary>
        /// Sums the ProtegeGO ICMS of movements with the linked CFOPs and records it as an info
        /// entry, but only if the store lists the linked adjustment code for the establishment's
        /// UF.
        /// </summary>
        public void AdicionarIcmsProtegeGO(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado) {
            // Filters the configured UF adjustments by the establishment's UF and the linked
            // adjustment code.
            var ajusteProtegeGo = apuracaoStore.AjusteApuracaoUfs.Where(c => c.UF == apuracaoStore.Estabelecimento.UF && c.AjusteApuracaoID == movimentoAjusteVinculado.CodAjusteId).ToList();
            // No configured match means nothing is recorded.
            if (!ajusteProtegeGo.Any()) return;
            foreach (var ajusteUf in ajusteProtegeGo) {
                // The sum does not use ajusteUf, so each matching configuration entry yields a
                // record with the same value.
                var baseProteGo = apuracaoStore.Movimentos.SomenteComProtegeGO().SomenteComCfops(movimentoAjusteVinculado.CFOP).Sum(v => v.ValorICMSProtege);
                // A zero total, including when no movement qualifies, writes no entry.
                if (baseProteGo > 0) {
                    var ajuste = DBTaxOne.CreateObject<Apuracao.InormacoesAdicionais.ApuracaoPeriodoInfAdicional>();
                    ajuste.PeriodoId = apuracaoStore.ApuracaoPeriodoId;
                    ajuste.CodInfAdicional = movimentoAjusteVinculado.CodigoInfAdicional;
                    ajuste.Valor = baseProteGo;
                    ajuste.DescInfAdicional = movimentoAjusteVinculado.DescricaoInfAdicional;
                    ajuste.Complemento = movimentoAjusteVinculado.DescricaoInfAdicional;
                    ajuste.Origem = OrigemStatusEnum.Automatico;
                    ajuste.Add();
                }
            }
        }
    }
}
