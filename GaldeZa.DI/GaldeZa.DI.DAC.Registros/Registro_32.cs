/*
 * Writes the type 32 ICMS assessment line from the same summary in ParametroDac.ResumoApuracaoIcms
 * that feeds the type 31 record. Append copies the summary balances, debits and credits into
 * seventeen field objects and computes the debit and credit totals from three summary values each.
 * It then calls AppendLine once. The field order matches type 31 up to the credit total. One more
 * field, the ICMS retained by substitution, comes last and is always written as zero.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo32_Apuracao_Do_Icms : RegistroDacWithDefaults
    {
        private readonly NumericoPeriodoDac _periodoInicial =
            new NumericoPeriodoDac("PERIODO_INICIAL", true, "yyyyMM");

        private readonly NumericoPeriodoDac _periodoFinal =
            new NumericoPeriodoDac("PERIODO_FINAL", true, "yyyyMM");

        private readonly NumericoDac _saldoIcmsPeriodoAnterior =
            new NumericoDac("VL_SALDO_ICMS_PERIODO_ANTERIOR", 14, true, true, 2);

        private readonly NumericoDac _valorDeducoes =
            new NumericoDac("VL_DEDUCOES", 14, true, true, 2);

        private readonly AlphaDac _historicoDeducoes =
            new AlphaDac("HIST_DEDUCOES", 100, false, false);

        private readonly NumericoDac _valorSaldoIcmsPeriodoSequinte =
            new NumericoDac("VL_SALDO_ICMS_PERIODO_SEGUINTE", 14, true, true, 2);

        private readonly NumericoDac _valorIcmsDebitado =
            new NumericoDac("VALOR_ICMS_DEBITADO", 14, true, true, 2);

        private readonly NumericoDac _valorTotalOutrosDebitos =
            new NumericoDac("VL_TOTAL_OUTROS_DEBITOS", 14, true, true, 2);

        private readonly NumericoDac _valorEstornoCredito =
            new NumericoDac("VL_ESTORNO_CREDITO", 14, true, true, 2);

        private readonly AlphaDac _historicoEstornoCredito =
            new AlphaDac("HIST_ESTORNO", 100, false, false);

        private readonly NumericoDac _valorTotalDebitos =
            new NumericoDac("VL_TOTAL_DEBITOS", 14, true, true, 2);

        private readonly NumericoDac _valorIcmsCreditado =
            new NumericoDac("VL_ICMS_CREDITADO", 14, true, true, 2);

        private readonly NumericoDac _valorTotalOutrosCreditos =
            new NumericoDac("VL_TOTAL_OUTROS_CREDITOS", 14, true, true, 2);

        private readonly NumericoDac _valorEstornoDebito =
            new NumericoDac("VL_ESTORNO_DEBITO", 14, true, true, 2);

        private readonly AlphaDac _historicoEstornoDebito =
            new AlphaDac("HIST_ESTORNO_DEBITO", 100, false, false);

        private readonly NumericoDac _valorTotalCreditos =
            new NumericoDac("VL_TOTAL_CREDITOS", 14, true, true, 2);

        private readonly NumericoDac _valorIcmsRetidoPorSt =
            new NumericoDac("VL_ICMS_RETIDO_POR_ST", 14, true, true, 2);

        public Tipo32_Apuracao_Do_Icms()
            : base("32")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_periodoInicial);
            AddField(_periodoFinal);
            AddField(_saldoIcmsPeriodoAnterior);
            AddField(_valorDeducoes);
            AddField(_historicoDeducoes);
            AddField(_valorSaldoIcmsPeriodoSequinte);
            AddField(_valorIcmsDebitado);
            AddField(_valorTotalOutrosDebitos);
            AddField(_valorEstornoCredito);
            AddField(_historicoEstornoCredito);
            AddField(_valorTotalDebitos);
            AddField(_valorIcmsCreditado);
            AddField(_valorTotalOutrosCreditos);
            AddField(_valorEstornoDebito);
            AddField(_historicoEstornoDebito);
            AddField(_valorTotalCreditos);
            AddField(_valorIcmsRetidoPorSt);
        }


        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var parametro = ParametroDac;
            var resumoApuracao = parametro.ResumoApuracaoIcms;

            _periodoInicial.Value = parametro.DataInicio;
            _periodoFinal.Value = parametro.DataFinal;
            // The previous-period balance takes the summary's ValorSaldoCredorAnterior, and the
            // next-period balance takes ValorSaldoCredorTransp. These are the same sources type 31
            // uses.
            _saldoIcmsPeriodoAnterior.Value = resumoApuracao.ValorSaldoCredorAnterior;
            _valorDeducoes.Value = resumoApuracao.ValorDeducoesApuracao;
            // All three history fields are set to empty text on each call.
            _historicoDeducoes.Value = string.Empty;
            _valorSaldoIcmsPeriodoSequinte.Value = resumoApuracao.ValorSaldoCredorTransp;
            _valorIcmsDebitado.Value = resumoApuracao.ValorDebitoMovFiscal;
            _valorTotalOutrosDebitos.Value = resumoApuracao.ValorAjusteDebito;
            // As in type 31, credit reversals are counted on the debit side and enter the debit
            // total.
            _valorEstornoCredito.Value = resumoApuracao.ValorEstornoCredito;
            _historicoEstornoCredito.Value = string.Empty;
            // Debit total example: ValorDebitoMovFiscal 500.00, ValorAjusteDebito 25.00 and
            // ValorEstornoCredito 0.00 give 525.00.
            _valorTotalDebitos.Value = resumoApuracao.ValorDebitoMovFiscal + resumoApuracao.ValorAjusteDebito +
                                       resumoApuracao.ValorEstornoCredito;

            _valorIcmsCreditado.Value = resumoApuracao.ValorCreditoMovFiscal;
            _valorTotalOutrosCreditos.Value = resumoApuracao.ValorAjusteCredito;
            // Debit reversals count on the credit side and enter the credit total below.
            _valorEstornoDebito.Value = resumoApuracao.ValorEstornoDebito;
            _historicoEstornoDebito.Value = string.Empty;
            // Credit total example: 300.00 + 10.00 + 5.00 gives 315.00. The total is computed
            // here, not read from the summary.
            _valorTotalCreditos.Value = resumoApuracao.ValorCreditoMovFiscal + resumoApuracao.ValorAjusteCredito +
                                        resumoApuracao.ValorEstornoDebito;

            // The retained-by-substitution value is always zero; nothing from the summary or the
            // movements is read for it.
            _valorIcmsRetidoPorSt.Value = 0m;


            // The single line is written only after all seventeen values are set.
            AppendLine(stringBuilder);
        }
    }
}
