/*
 * Writes one line of record "14" by copying seven values from the ResumoApuracaoIcms summary of
 * the IParametroDmaBA passed to the constructor. The values cover the debit side (fiscal-movement
 * debits, debit adjustments, credit reversals) and the credit side (fiscal-movement credits,
 * credit adjustments, debit reversals, prior credit balance). No arithmetic is done here; the
 * summary must already hold the computed figures when Append runs.
 */
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.DmaBA.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo14_Apuracao_De_Imposto : RegistroDmaBaWithDefaults
    {
        /// <summary>
        /// Held so that Append can read the period summary when the line is written, not when the
        /// record is built.
        /// </summary>
        private readonly IParametroDmaBA _parametroDmaBa;

        private readonly NumericoZeroEsquerda
            _valorDebitoImpSaidasTrib = new NumericoZeroEsquerda("VALOR_SAIDAS_TRIB", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorDebitoOutrosDebitos = new NumericoZeroEsquerda("VL_OUTROS_DEBITOS", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorDebitoEstornoCredito = new NumericoZeroEsquerda("VL_ESTORNO_CREDITO", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorCreditoEntradasTrib = new NumericoZeroEsquerda("VL_ENTRADAS_TRIB", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorCreditoOutrosCreditos = new NumericoZeroEsquerda("VL_OUTROS_CREDITO", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorCreditoEstornoDebito = new NumericoZeroEsquerda("VL_ESTORNO_DEBITO", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorCreditoSaldoCredorAnterior =
                new NumericoZeroEsquerda("VL_SALDO_CREDOR_", 12, true, true, 2);

        /// <summary>
        /// Registers the record code "14" with the base and fixes the field order before any Append
        /// call.
        /// </summary>
        public Tipo14_Apuracao_De_Imposto(IParametroDmaBA parametroDmaBa) : base("14")
        {
            _parametroDmaBa = parametroDmaBa;
            AddFields();
        }

        /// <summary>
        /// The three debit-side fields come first, then the four credit-side fields.
        /// </summary>
        private void AddFields()
        {
            AddField(_valorDebitoImpSaidasTrib);
            AddField(_valorDebitoOutrosDebitos);
            AddField(_valorDebitoEstornoCredito);
            AddField(_valorCreditoEntradasTrib);
            AddField(_valorCreditoOutrosCreditos);
            AddField(_valorCreditoEstornoDebito);
            AddField(_valorCreditoSaldoCredorAnterior);
        }

        /// <summary>
        /// Each call writes exactly one line from the current summary values.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The summary is read through the constructor-supplied parameter instance.
            var apuracaoPeriodo = _parametroDmaBa.ResumoApuracaoIcms;
            _valorDebitoImpSaidasTrib.Value = apuracaoPeriodo.ValorDebitoMovFiscal;
            _valorDebitoOutrosDebitos.Value = apuracaoPeriodo.ValorAjusteDebito;
            _valorDebitoEstornoCredito.Value = apuracaoPeriodo.ValorEstornoCredito;
            _valorCreditoEntradasTrib.Value = apuracaoPeriodo.ValorCreditoMovFiscal;
            _valorCreditoOutrosCreditos.Value = apuracaoPeriodo.ValorAjusteCredito;
            _valorCreditoEstornoDebito.Value = apuracaoPeriodo.ValorEstornoDebito;
            _valorCreditoSaldoCredorAnterior.Value = apuracaoPeriodo.ValorSaldoCredorAnterior;
            // All seven fields are assigned above, so each line reflects only the current summary.
            AppendLine(stringBuilder);
        }
    }
}
