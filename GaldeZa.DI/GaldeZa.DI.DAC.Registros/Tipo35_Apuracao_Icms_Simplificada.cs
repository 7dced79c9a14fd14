/*
 * Builds record type 35, a simplified ICMS settlement summary, as exactly one line per Append
 * call. Values come from the inherited ParametroDac: the period bounds and presumed credit come
 * from the parameter itself, and the rest come from its ResumoApuracaoIcms summary. The field
 * objects are instance members reused across calls, so Append sets all eight of them before
 * AppendLine.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Extenstions;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo35_Apuracao_Icms_Simplificada : RegistroDacWithDefaults
    {
        private readonly NumericoPeriodoDac _periodoInicial = new NumericoPeriodoDac("PERIODO_INICIAL", true, "yyyyMM");
        private readonly NumericoPeriodoDac _periodoFinal = new NumericoPeriodoDac("PERIODO_FINAL", true, "yyyyMM");

        private readonly NumericoDac _valorDebitoIcms = new NumericoDac("VL_DEBITO_ICMS", 14, true, true, 2);
        private readonly NumericoDac _valorCreditoPresumidoI = new NumericoDac("VL_CREDITO_PRESUMIDO_I", 14, true, true, 2);
        private readonly NumericoDac _valorCreditoPresumidoII = new NumericoDac("VL_CREDITO_PRESUMIDO_II", 14, true, true, 2);
        private readonly NumericoDac _valorAbatimentoAntecipacaoIcms = new NumericoDac("VL_ABATIMENTO_ANTECIPADO_ICMS", 14, true, true, 2);
        private readonly NumericoDac _valorOutrasDeducoes = new NumericoDac("VL_OUTRAS_DEDUCOES", 14, true, true, 2);
        private readonly NumericoDac _valorImpostoDevido = new NumericoDac("VL_IMPOSTO_DEVIDO", 14, true, true, 2);

        public Tipo35_Apuracao_Icms_Simplificada()
            : base("35")
        {
            AddFields();
        }

        /// <summary>
        /// Registers the eight fields: the two period fields first, then the six monetary values.
        /// </summary>
        private void AddFields()
        {
            this.AddField(_periodoInicial);
            this.AddField(_periodoFinal);

            this.AddField(_valorDebitoIcms);
            this.AddField(_valorCreditoPresumidoI);
            this.AddField(_valorCreditoPresumidoII);
            this.AddField(_valorAbatimentoAntecipacaoIcms);
            this.AddField(_valorOutrasDeducoes);
            this.AddField(_valorImpostoDevido);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var parametroDac = ParametroDac;
            var apurado = parametroDac.ResumoApuracaoIcms;

            _periodoInicial.Value = parametroDac.DataInicio;
            _periodoFinal.Value = parametroDac.DataFinal;

            // Debit is the sum of three summary values. For example, movement debits 1000.00 plus
            // debit adjustments 50.00 plus credit reversals 25.00 gives 1075.00.
            _valorDebitoIcms.Value = apurado.ValorDebitoMovFiscal + apurado.ValorAjusteDebito + apurado.ValorEstornoCredito;
            _valorCreditoPresumidoI.Value = parametroDac.CreditoPresumido;
            // The second presumed credit and other deductions are always written as zero and are
            // not read from the summary.
            _valorCreditoPresumidoII.Value = 0m;
            _valorAbatimentoAntecipacaoIcms.Value = apurado.ValorDeducoesApuracao;
            _valorOutrasDeducoes.Value = 0m;
            // Tax due is copied from ValorImpostoRecolher rather than recomputed from the fields
            // above. It therefore need not equal the debit minus the deductions written on this
            // line.
            _valorImpostoDevido.Value = apurado.ValorImpostoRecolher;

            AppendLine(stringBuilder);
        }
    }
}
