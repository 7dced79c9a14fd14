/*
 * Builds record type 41, listing apurated fiscal obligations, with one line per entry in
 * ParametroDac.ResumoApuracaoIcmsDetalhe. Each line repeats the period bounds and carries that
 * entry's obligation code, due date and amount. An empty detail list produces no lines.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo41_Obrigacoes_Fiscais_Apuradas : RegistroDacWithDefaults
    {
        private readonly NumericoPeriodoDac _periodoInicial = new NumericoPeriodoDac("PERIODO_INICIAL", true, "yyyyMM");
        private readonly NumericoPeriodoDac _periodoFinal = new NumericoPeriodoDac("PERIODO_FINAL", true, "yyyyMM");

        private readonly NumericoDac _codigoReceita = new NumericoDac("CODIGO_RECEITA", 5, true, true, 0);
        private readonly NumericoPeriodoDac _dataVencimento = new NumericoPeriodoDac("DATA_VENCIMENTO", true, "yyyyMMdd");
        private readonly NumericoDac _valordaReceita = new NumericoDac("VL_RECEITA", 14, true, true, 2);
        public Tipo41_Obrigacoes_Fiscais_Apuradas()
            : base("41")
        {
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_periodoInicial);
            this.AddField(_periodoFinal);

            this.AddField(_codigoReceita);
            this.AddField(_dataVencimento);
            this.AddField(_valordaReceita);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var param = ParametroDac;
            // The same field instances are refilled for each item, and every field is reassigned
            // before AppendLine. Nothing carries over from the previous item's line.
            foreach (var item in param.ResumoApuracaoIcmsDetalhe)
            {
                _periodoInicial.Value = param.DataInicio;
                _periodoFinal.Value = param.DataFinal;

                // The revenue code comes from CodigoObrigacao here, whereas record 42 fills its
                // same-named field from CodigoReceita.
                _codigoReceita.Value = item.CodigoObrigacao;
                _dataVencimento.Value = item.DataVencimentoObrigacao;
                _valordaReceita.Value = item.ValorRecolher;

                AppendLine(stringBuilder);
            }
        }
    }
}
