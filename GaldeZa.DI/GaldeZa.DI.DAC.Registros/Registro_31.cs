/*
 * Writes the type 31 ICMS assessment line for the period. Append reads the summary in
 * ParametroDac.ResumoApuracaoIcms and copies its balances, debits and credits into sixteen field
 * objects registered in the constructor. It computes the debit and credit totals itself and calls
 * AppendLine once per call. Nothing is filtered or grouped, and the three history text fields are
 * always written empty.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo31_Apuracao_Do_Icms : RegistroDacWithDefaults
    {
        private readonly NumericoPeriodoDac _periodoInicial =
            new NumericoPeriodoDac("PERIODO_INICIAL", true, "yyyyMM");

        private readonly NumericoPeriodoDac _periodoFinal =
            new NumericoPeriodoDac("PERIODO_FINAL", true, "yyyyMM");

        private readonly NumericoDac _valorCreditoSaldoCredorAnterior =
            new NumericoDac("VL_SALDO_CREDOR_", 14, true, true, 2);

        private readonly NumericoDac _valorDeducoes =
            new NumericoDac("VL_DEDUCOES", 14, true, true, 2);

        private readonly AlphaDac _historicoDeducoes =
            new AlphaDac("HIST_DEDUCOES", 100, false, false);

        private readonly NumericoDac _valorSaldoIcmsPeriodoSequinte =
            new NumericoDac("VL_SALDO_ICMS_PERIODO_SEGUINTE", 14, true, true, 2);
        private readonly NumericoDac _valorDebitoImpSaidasTrib =
            new NumericoDac("VALOR_SAIDAS_TRIB", 14, true, true, 2);
        private readonly NumericoDac _valorDebitoOutrosDebitos =
            new NumericoDac("VL_OUTROS_DEBITOS", 14, true, true, 2);
        private readonly NumericoDac _valorDebitoEstornoCredito =
            new NumericoDac("VL_ESTORNO_CREDITO", 14, true, true, 2);
        private readonly AlphaDac _historicoEstornoCredito =
            new AlphaDac("HIST_ESTORNO", 100, false, false);

        private readonly NumericoDac _valorTotalDebitoIcms =
            new NumericoDac("VL_TOTAL_DEBITOS", 14, true, true, 2);

        private readonly NumericoDac _valorCreditoEntradasTrib =
            new NumericoDac("VL_ENTRADAS_TRIB", 14, true, true, 2);

        private readonly NumericoDac _valorOutrosCreditos =
            new NumericoDac("VL_OUTROS_CREDITO", 14, true, true, 2);
        private readonly NumericoDac _valorCreditoEstornoDebito =
            new NumericoDac("VL_ESTORNO_DEBITO", 14, true, true, 2);
        private readonly AlphaDac _historicoEstornoDebito =
            new AlphaDac("HIST_ESTORNO_DEBITO", 100, false, false);
        private readonly NumericoDac _valorTotalCreditoIcms =
            new NumericoDac("VL_TOTAL_CREDITO", 14, true, true, 2);

        public Tipo31_Apuracao_Do_Icms()
            : base("31")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_periodoInicial);
            AddField(_periodoFinal);
            AddField(_valorCreditoSaldoCredorAnterior);
            AddField(_valorDeducoes);
            AddField(_historicoDeducoes);
            AddField(_valorSaldoIcmsPeriodoSequinte);
            AddField(_valorDebitoImpSaidasTrib);
            AddField(_valorDebitoOutrosDebitos);
            AddField(_valorDebitoEstornoCredito);
            AddField(_historicoEstornoCredito);
            AddField(_valorTotalDebitoIcms);
            AddField(_valorCreditoEntradasTrib);
            AddField(_valorOutrosCreditos);
            AddField(_valorCreditoEstornoDebito);
            AddField(_historicoEstornoDebito);
            AddField(_valorTotalCreditoIcms);
        }


        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var parametro = ParametroDac;
            var resumoApuracao = parametro.ResumoApuracaoIcms;

            _periodoInicial.Value = parametro.DataInicio;
            _periodoFinal.Value = parametro.DataFinal;
            // The previous creditor balance and the balance carried to the next period both come
            // straight from the summary; they are not derived from the totals computed below.
            _valorCreditoSaldoCredorAnterior.Value = resumoApuracao.ValorSaldoCredorAnterior;
            _valorDeducoes.Value = resumoApuracao.ValorDeducoesApuracao;
            // History fields are set to empty text on every call, so no text from an earlier use
            // of the instance remains.
            _historicoDeducoes.Value = string.Empty;
            _valorSaldoIcmsPeriodoSequinte.Value = resumoApuracao.ValorSaldoCredorTransp;
            _valorDebitoImpSaidasTrib.Value = resumoApuracao.ValorDebitoMovFiscal;
            _valorDebitoOutrosDebitos.Value = resumoApuracao.ValorAjusteDebito;

            // Credit reversals are placed on the debit side and count toward the debit total
            // below.
            _valorDebitoEstornoCredito.Value = resumoApuracao.ValorEstornoCredito;
            _historicoEstornoCredito.Value = string.Empty;
            // Debit total = movement debits + debit adjustments + credit reversals. For example,
            // 1000.00 + 50.00 + 10.00 gives 1060.00. It is recomputed here rather than read as a
            // total from the summary.
            _valorTotalDebitoIcms.Value = resumoApuracao.ValorDebitoMovFiscal + resumoApuracao.ValorAjusteDebito +
                                          resumoApuracao.ValorEstornoCredito;

            _valorCreditoEntradasTrib.Value = resumoApuracao.ValorCreditoMovFiscal;
            _valorOutrosCreditos.Value = resumoApuracao.ValorAjusteCredito;
            // Debit reversals sit on the credit side, mirroring the debit block above.
            _valorCreditoEstornoDebito.Value = resumoApuracao.ValorEstornoDebito;
            _historicoEstornoDebito.Value = string.Empty;
            // Credit total = movement credits + credit adjustments + debit reversals. For example,
            // 800.00 + 0.00 + 20.00 gives 820.00.
            _valorTotalCreditoIcms.Value = resumoApuracao.ValorCreditoMovFiscal + resumoApuracao.ValorAjusteCredito +
                                           resumoApuracao.ValorEstornoDebito;


            // All sixteen values are set before this single AppendLine call, so the line reflects
            // only the current summary.
            AppendLine(stringBuilder);
        }
    }
}
