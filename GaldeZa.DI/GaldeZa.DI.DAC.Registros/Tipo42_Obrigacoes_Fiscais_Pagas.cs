/*
 * Builds record type 42, fiscal obligations paid, with one line per entry of
 * ResumoApuracaoIcmsDetalhe. Unlike the WithDefaults records, it receives its IParametroDac
 * through the constructor and keeps it in a field. When NaoPossuiMovimento is true, nothing is
 * written, even if the detail list has entries.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Extenstions;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo42_Obrigacoes_Fiscais_Pagas : RegistroDac
    {
        private readonly IParametroDac _parametroDac;

        private readonly NumericoDac _codigoReceita = new NumericoDac("CODIGO_RECEITA", 5);

        private readonly NumericoPeriodoDac _dataPagamento = new NumericoPeriodoDac("DATA_PAGAMENTO", true, "yyyyMMdd");
        private readonly NumericoDac _valorTotalPago = new NumericoDac("VL_TOTAL_PAGO", 14, true, true, 2);

        private readonly NumericoDac _agenteArrecadador = new NumericoDac("CODIGO_AGENTE_ARRECADADOR", 3, true, true);
        private readonly AlphaDac _descricaoAgente = new AlphaDac("DESCRICAO_AGENTE", 40);

        public Tipo42_Obrigacoes_Fiscais_Pagas(IParametroDac parametroDac)
            : base("42")
        {
            AddFields();
            _parametroDac = parametroDac;
        }

        private void AddFields()
        {
            this.AddField(_codigoReceita);
            this.AddField(_dataPagamento);
            this.AddField(_valorTotalPago);
            this.AddField(_agenteArrecadador);
            this.AddField(_descricaoAgente);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var parametroDac = _parametroDac;
            var listaPeriodoApuracoDetalhe = parametroDac.ResumoApuracaoIcmsDetalhe;

            if (parametroDac.NaoPossuiMovimento())
                return;

            foreach (var item in listaPeriodoApuracoDetalhe)
            {
                _codigoReceita.Value = item.CodigoReceita;
                // Every line uses the period's final date as the payment date and the entry's
                // ValorRecolher as the amount paid. The paid total therefore equals the amount
                // that the detail entry has to collect.
                _dataPagamento.Value = parametroDac.DataFinal;
                _valorTotalPago.Value = item.ValorRecolher;
                // The collecting agent code and description are fixed at zero and an empty string
                // on every line.
                _agenteArrecadador.Value = 0m;
                _descricaoAgente.Value = string.Empty;

                AppendLine(stringBuilder);
            }
        }
    }
}
