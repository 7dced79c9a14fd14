/*
 * Writes a single P200 line that sums the contribution due per activity code across the whole
 * store, not per establishment. Movements and returns are grouped by activity code as in P100. For
 * each group, subject revenue minus matching returns is clamped at zero, multiplied by the code's
 * rate and rounded. The rounded amounts are then added into the total.
 */
using System;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoP
{
    public class RegistroP200 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly NumericoPeriodo _periodoReferencia = new NumericoPeriodo("PER_REF", true);
        private readonly Numerico _valorTotalApurado = new Numerico("VL_TOT_CONT_APU", 19, true, false, 2);
        private readonly Numerico _valorTotalAjusteReducao = new Numerico("VL_TOT_AJ_REDUC", 19, true, false, 2);
        private readonly Numerico _valorTotalAjusteAcrescimo = new Numerico("VL_TOT_AJ_ACRES", 19, true, false, 2);
        private readonly Numerico _valorTotalContribuicaoPrevidenciaria = new Numerico("VL_TOT_CONT_DEV", 19, true, false, 2);
        private readonly Numerico _codigoReceita = new Numerico("COD_REC", 6, true, false, 0);

        public RegistroP200(IContribStore storeContrib) : base("P200")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_periodoReferencia);
            AddField(_valorTotalApurado);
            AddField(_valorTotalAjusteReducao);
            AddField(_valorTotalAjusteAcrescimo);
            AddField(_valorTotalContribuicaoPrevidenciaria);
            AddField(_codigoReceita);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var itensConsiderados = _storeContrib.Items.Union(_storeContrib.ItemsNaoListadosRegistro0200).ToList();

            // Items are matched by code only, taking the first match in any establishment;
            // unmatched movements get a null key and a zero rate.
            var movimentos = _storeContrib.SomenteMovimentosContribuicaoPrevidenciaria().AsEnumerable().GroupBy(c =>
            {
                var item = itensConsiderados.FirstOrDefault(i => i.Codigo == c.Item);
                return item != null ? new { CodigoAtividade = GetCodigoAtividade(item.CodigoNcm, item.CodigoAtividadeEconomica) } : null;
            }).ToList();

            // Returns are grouped with the same first-match rule as movements, so keys compare
            // equal across both lists.
            var movimentosDevolucao = _storeContrib.SomenteDevolucaoMovimentosContribuicaoPrevidenciaria(null, true).GroupBy(m =>
            {
                var item = itensConsiderados.FirstOrDefault(i => i.Codigo == m.Item);
                return item != null ? new { CodigoAtividade = GetCodigoAtividade(item.CodigoNcm, item.CodigoAtividadeEconomica) } : null;
            }).ToList();

            // Running total of the rounded contributions; with no rated group, the line is still
            // written with a total of 0.
            var receitaBruta = 0M;
            foreach (var movimento in movimentos)
            {
                decimal aliquota = 0M;
                if (movimento.Key != null)
                {
                    var codigoAtividade = movimento.Key.CodigoAtividade;
                    var atividade = DBGaldeZa.GetByKey<CodigoAtividadeContribuicaoReceitaBruta>(codigoAtividade);
                    aliquota = atividade.Aliquota;
                }

                if (aliquota != 0)
                {
                    var movimentoDevolucao = movimentosDevolucao.Where(c => c.Key != null && c.Key.CodigoAtividade == movimento.Key.CodigoAtividade).SelectMany(c => c).ToList();

                    var receitaV = movimento.SomenteAtividadesSujeitas(_storeContrib).CalculoReceita();
                    var receitaD = movimentoDevolucao.SomenteAtividadesSujeitas(_storeContrib).CalculoReceita();
                    // Example: sales of 1000.00 and returns of 200.00 give 800.00; returns above
                    // sales give a negative value, which is clamped to 0.
                    var receita = receitaV - receitaD;

                    receita = receita < 0 ? 0 : receita;

                    // Each group is rounded before summing: 800.00 at 1.5 gives 12.00, and 333.33
                    // at 2.5 gives 8.33325, rounded to 8.33, so the total is 20.33.
                    var receitaApurada = Math.Round(receita * (aliquota / 100), 2);

                    receitaBruta += receitaApurada;
                }
            }

            // The reference period is taken from the store's start date.
            _periodoReferencia.Value = _storeContrib.DataInicio;
            _valorTotalApurado.Value = receitaBruta;
            // Both adjustments are fixed at zero, so the amount due always equals the computed
            // total.
            _valorTotalAjusteReducao.Value = 0;
            _valorTotalAjusteAcrescimo.Value = 0;
            _valorTotalContribuicaoPrevidenciaria.Value = _valorTotalApurado.Value.To<decimal>()
                - _valorTotalAjusteReducao.Value.To<decimal>()
                + _valorTotalAjusteAcrescimo.Value.To<decimal>();
            _codigoReceita.Value = _storeContrib.ContribuicaoPrevidenciariaCodigoReceita;

            AppendLine(stringBuilder);
        }

        private static string GetCodigoAtividade(string codigoNcm, string codigoAtividade)
        {
            return string.IsNullOrWhiteSpace(codigoAtividade) ? codigoNcm.NoSimbols().NoAccents() : codigoAtividade.NoSimbols().NoAccents();
        }
    }
}
