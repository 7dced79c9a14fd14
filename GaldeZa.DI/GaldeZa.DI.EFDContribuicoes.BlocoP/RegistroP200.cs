/*
 * Computes the total contribution on gross revenue for the period and writes it as a single P200
 * line. Movements and returns are grouped by an activity code taken from their item, each code's
 * rate is looked up, and net revenue per code is multiplied by that rate. Adjustments are written
 * as zero.
 */
using System;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Dominio;
using GaldeZa.Tipos;
using NumericoPeriodo = GaldeZa.DI.Sped.Campos.NumericoPeriodo;

namespace GaldeZa.DI.EFDContribuicoes.BlocoP
{
    public class RegistroP200 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly NumericoPeriodo _periodoReferencia = new("PER_REF", isMandatory: true);
        private readonly Numerico _valorTotalApurado = new("VL_TOT_CONT_APU", 19, true, scale:2);
        private readonly Numerico _valorTotalAjusteReducao = new("VL_TOT_AJ_REDUC", 19, true, scale: 2);
        private readonly Numerico _valorTotalAjusteAcrescimo = new("VL_TOT_AJ_ACRES", 19, true, scale: 2);
        private readonly Numerico _valorTotalContribuicaoPrevidenciaria = new("VL_TOT_CONT_DEV", 19, true, scale: 2);
        private readonly Numerico _codigoReceita = new("COD_REC", 6, true);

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
            // Stored items and items not listed in 0200 are merged and reduced to the first entry
            // per Item code, so a code present in both lists is used once.
            var itensConsiderados = _storeContrib.Items.Union(_storeContrib.ItemsNaoListadosRegistro0200).GroupBy(c => c.Item).Select(x => x.First()).ToList();
            var movimentosEntrada = ContribuicaoPrevidenciariaExtentions.SomenteMovimentosContribuicaoPrevidenciaria(_storeContrib, null).ToList()
                    .GroupBy(c =>
                    {
                        // Movements whose item is not found fall into a group with a null key,
                        // which later gets rate zero and is skipped.
                        var item = itensConsiderados.FirstOrDefault(i => i.Item == c.Item);
                        if (item != null)
                        {
                            return new
                            {
                                CodigoAtividade = GetCodigoAtividade(item.Ncm, item.CodigoAtividadeEconomica)
                            };
                        }
                        return null;
                    }).ToList();

            // Returns are grouped the same way so they can be matched to movements by activity
            // code.
            var devolucoes = ContribuicaoPrevidenciariaExtentions.SomenteDevolucaoMovimentosContribuicaoPrevidenciaria(_storeContrib, null, true).GroupBy(m =>
            {
                var item = itensConsiderados.FirstOrDefault(i => i.Item == m.Item);
                if (item != null)
                {
                    return new
                    {
                        CodigoAtividade = GetCodigoAtividade(item.Ncm, item.CodigoAtividadeEconomica)
                    };
                }
                return null;
            }).ToList();

            var valorTotalApurado = 0m;
            foreach (var movimento in movimentosEntrada)
            {
                var aliquota = 0m;
                if (movimento.Key != null)
                {
                    var aliqSetting = DBGaldeZa.GetByKey<CodigoAtividadeContribuicaoReceitaBruta>(movimento.Key.CodigoAtividade);
                    aliquota = aliqSetting.Aliquota;
                }

                // Codes with no rate, and the null-key group, contribute nothing.
                if (aliquota == 0m)
                {
                    continue;
                }

                // Returns of other activity codes, and returns whose item was not found, are left
                // out of this code's deduction.
                var devolucoesCodigoAtividade = devolucoes.Where(c => c.Key != null && c.Key.CodigoAtividade == movimento.Key.CodigoAtividade).SelectMany(c => c.ToList()).ToList();

                var basePCEntrada = movimento.SomenteAtividadesSujeitas(_storeContrib).CalculoReceita();
                var basePCDevolucao = devolucoesCodigoAtividade.SomenteAtividadesSujeitas(_storeContrib).CalculoReceita();

                // Example: revenue 1000.00 and returns 200.00 give a base of 800.00; returns above
                // revenue give a negative base, which is clamped to zero.
                var basePCFinal = basePCEntrada - basePCDevolucao;

                basePCFinal = basePCFinal < 0 ? 0 : basePCFinal;

                // Rounding happens per activity code before summing; with a base of 800.00 and a
                // rate of 1.5, 800.00 * 0.015 = 12.00 is added.
                valorTotalApurado += Math.Round(basePCFinal * (aliquota / 100), 2);
            }

            _periodoReferencia.Value = _storeContrib.DataInicio;
            _valorTotalApurado.Value = valorTotalApurado;
            _valorTotalAjusteReducao.Value = 0;
            _valorTotalAjusteAcrescimo.Value = 0;
            // With both adjustments zero, VL_TOT_CONT_DEV equals VL_TOT_CONT_APU.
            _valorTotalContribuicaoPrevidenciaria.Value = _valorTotalApurado.Value.To<decimal>() - _valorTotalAjusteReducao.Value.To<decimal>() + _valorTotalAjusteAcrescimo.Value.To<decimal>();
            _codigoReceita.Value = _storeContrib.ContribuicaoPrevidenciariaCodigoReceita;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Uses the item's activity code when present and its NCM otherwise, passed through
        /// NoSimbols and NoAccents; the result is both the grouping key and the rate lookup key.
        /// </summary>
        private static string GetCodigoAtividade(string codigoNcm, string codigoAtividade)
        {
            if (string.IsNullOrWhiteSpace(codigoAtividade))
            {
                return codigoNcm.NoSimbols().NoAccents();
            }

            return codigoAtividade.NoSimbols().NoAccents();
        }
    }
}
