/*
 * Writes one line of record "15" from the ResumoApuracaoIcms summary. Deductions and tax payable
 * are copied directly. Total debit and total credit are added up from the same components that
 * record "14" writes separately. Their difference fills either the debit-balance field or the
 * credit-balance field, and the rate-differential field is fixed at zero.
 */
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.DmaBA.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo15_Apuracao_De_Imposto : RegistroDmaBaWithDefaults
    {
        private IParametroDmaBA _parametroDmaBa;

        private readonly NumericoZeroEsquerda
            _valorContaCorrenteDeducoes = new NumericoZeroEsquerda("VALOR_CC_DEDUCOES", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorContaCorrenteImpRecolher = new NumericoZeroEsquerda("VL_CC_IMP_RECOLHER", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorTotalDebito = new NumericoZeroEsquerda("VL_TOTAL_DEBITO", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorTotalCredito = new NumericoZeroEsquerda("VL_TOTAL_CREDITO", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorSaldoDevedor = new NumericoZeroEsquerda("VL_SALDO_DEVEDOR", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorSaldoCredor = new NumericoZeroEsquerda("VL_SALDO_CREDOR", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorDiferencialAliquota = new NumericoZeroEsquerda("VL_DIF_ALIQ", 12, true, true, 2);

        public Tipo15_Apuracao_De_Imposto(IParametroDmaBA parametroDmaBa) : base("15")
        {
            _parametroDmaBa = parametroDmaBa;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorContaCorrenteDeducoes);
            AddField(_valorContaCorrenteImpRecolher);
            AddField(_valorTotalDebito);
            AddField(_valorTotalCredito);
            AddField(_valorSaldoDevedor);
            AddField(_valorSaldoCredor);
            AddField(_valorDiferencialAliquota);
        }

        /// <summary>
        /// Writes one line per call, computed from ParametroDmaBa.ResumoApuracaoIcms.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var apuracaoPeriodo = ParametroDmaBa.ResumoApuracaoIcms;
            _valorContaCorrenteDeducoes.Value = apuracaoPeriodo.ValorDeducoesApuracao;
            _valorContaCorrenteImpRecolher.Value = apuracaoPeriodo.ValorImpostoRecolher;
            // Total debit = fiscal-movement debits + credit reversals + debit adjustments. For
            // example, 1000 + 200 + 300 gives 1500.
            _valorTotalDebito.Value = apuracaoPeriodo.ValorDebitoMovFiscal + apuracaoPeriodo.ValorEstornoCredito + apuracaoPeriodo.ValorAjusteDebito;
            // Total credit = fiscal-movement credits + prior credit balance + debit reversals +
            // credit adjustments. For example, 600 + 300 + 50 + 50 gives 1000.
            _valorTotalCredito.Value = apuracaoPeriodo.ValorCreditoMovFiscal + apuracaoPeriodo.ValorSaldoCredorAnterior + apuracaoPeriodo.ValorEstornoDebito + apuracaoPeriodo.ValorAjusteCredito;

            // The field Values are cast back to decimal to take the difference between the two
            // totals just assigned.
            decimal saldo = ((decimal)_valorTotalDebito.Value - (decimal)_valorTotalCredito.Value);
            // Only one balance field is assigned per call. A positive difference is a debit
            // balance, so 1500 - 1000 sets VL_SALDO_DEVEDOR to 500.
            if (saldo > 0)
            {
                _valorSaldoDevedor.Value = saldo;
            }
            else
            {
                // Zero or negative goes to the credit side as a positive amount. For example,
                // debit 800 and credit 1000 set VL_SALDO_CREDOR to 200, and equal totals give 0.
                _valorSaldoCredor.Value = ((decimal)_valorTotalCredito.Value - (decimal)_valorTotalDebito.Value);
            }

            // The rate differential is always written as zero and does not come from the summary.
            _valorDiferencialAliquota.Value = 0m;

            AppendLine(stringBuilder);
        }
    }
}
