/*
 * Writes P100 lines for one establishment, one line per activity code whose rate is non-zero.
 * Movements and returns are grouped by an activity code taken from the matching item: its
 * economic-activity code, or its NCM code when that is blank. The rate for each code is read
 * through DBGaldeZa. Each line carries the establishment's gross revenue, the subject revenue, the
 * returns as exclusions, the resulting base and the contribution. The establishment must be set
 * through the two-argument Append first, because the item and movement lookups filter by its code.
 */
using System;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoP
{
    public class RegistroP100 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Set on each call by Append(stringBuilder, estabelecimento) and read by the override.
        /// Field values persist between lines and are overwritten for each line written.
        /// </summary>
        private Estabelecimento _estabelecimento;
        private readonly NumericoData _dataInicio = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFim = new NumericoData("DT_FIN", true);
        private readonly Numerico _valorReceita = new Numerico("VL_REC_TOT_EST", 19, true, false, 2);
        private readonly Alpha _codigoIndicadorReceita = new Alpha("COD_ATIV_ECON", 8, false, false, null);
        private readonly Numerico _valorReceitaAtividades = new Numerico("VL_REC_ATIV_EST_AB", 19, true, false, 2);
        private readonly Numerico _valorExclusaoReceitaAtividades = new Numerico("VL_EXC", 19, true, false, 2);
        private readonly Numerico _valorBaseCalculo = new Numerico("VL_BC_CONT", 19, true, false, 2);
        private readonly Numerico _aliquota = new Numerico("ALIQ_CONT", 19, true, false, 2);
        private readonly Numerico _valorContribuicaoApurada = new Numerico("VL_CONT_APU", 19, true, false, 2);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60, false, false, null);
        private readonly Alpha _informacoesComplementares = new Alpha("INFO_COMPL", 255, false, false, null);

        public RegistroP100(IContribStore storeContrib) : base("P100")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_dataInicio);
            AddField(_dataFim);
            AddField(_valorReceita);
            AddField(_codigoIndicadorReceita);
            AddField(_valorReceitaAtividades);
            AddField(_valorExclusaoReceitaAtividades);
            AddField(_valorBaseCalculo);
            AddField(_aliquota);
            AddField(_valorContribuicaoApurada);
            AddField(_codigoConta);
            AddField(_informacoesComplementares);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Items from both store lists; Union drops duplicates according to the items'
            // equality.
            var itensConsiderados = _storeContrib.Items.Union(_storeContrib.ItemsNaoListadosRegistro0200).ToList();

            // Each movement is matched to the first item with the same code in this establishment;
            // movements with no match fall into one group with a null key.
            var movimentos = _storeContrib.SomenteMovimentosContribuicaoPrevidenciaria(_estabelecimento).AsEnumerable().GroupBy(c =>
            {
                var item = itensConsiderados.FirstOrDefault(i => i.Codigo == c.Item && i.EstabelecimentoId == _estabelecimento.Codigo);
                return item != null ? new { CodigoAtividade = GetCodigoAtividade(item.CodigoNcm, item.CodigoAtividadeEconomica) } : null;
            }).ToList();

            // Returns are grouped the same way, but with SingleOrDefault, which throws if two
            // items match one return.
            var movimentosDevolucao = _storeContrib.SomenteDevolucaoMovimentosContribuicaoPrevidenciaria(_estabelecimento, true).ToList()
                .GroupBy(m =>
                {
                    var item = itensConsiderados.SingleOrDefault(i => i.Codigo == m.Item && i.EstabelecimentoId == _estabelecimento.Codigo);
                    return item != null ? new { CodigoAtividade = GetCodigoAtividade(item.CodigoNcm, item.CodigoAtividadeEconomica) } : null;
                }).ToList();

            // Gross revenue is the sum of ValorContabil over all the establishment's filtered
            // movements. It is computed once, written unchanged on every line, and clamped at
            // zero.
            var receitaBruta = _storeContrib.SomenteMovimentosContribuicaoPrevidenciaria().SomenteEstabelecimento(_estabelecimento).Sum(c => c.ValorContabil);

            foreach (var movimento in movimentos)
            {
                _dataInicio.Value = _storeContrib.DataInicio;
                _dataFim.Value = _storeContrib.DataFinal;

                decimal aliquota = 0M;
                // A null key leaves the rate at zero, so unmatched movements never produce a line.
                if (movimento.Key != null)
                {
                    var codigoAtividade = movimento.Key.CodigoAtividade;
                    var atividade = DBGaldeZa.GetByKey<CodigoAtividadeContribuicaoReceitaBruta>(codigoAtividade);
                    aliquota = atividade.Aliquota;
                }

                if (aliquota != 0)
                {
                    // The key is non-null here because a zero rate skips this branch. Returns with
                    // the same activity code are flattened into one list.
                    var movimentoDevolucao = movimentosDevolucao.Where(c => c.Key != null && c.Key.CodigoAtividade == movimento.Key.CodigoAtividade).SelectMany(c => c).ToList();

                    _valorReceita.Value = receitaBruta < 0 ? 0 : receitaBruta;
                    if (movimento.Key != null)
                    {
                        _codigoIndicadorReceita.Value = movimento.Key.CodigoAtividade;
                    }

                    var receitaAtividadesSujeitas = movimento.SomenteAtividadesSujeitas(_storeContrib).CalculoReceita();
                    _valorReceitaAtividades.Value = receitaAtividadesSujeitas < 0 ? 0 : receitaAtividadesSujeitas;
                    _valorExclusaoReceitaAtividades.Value = movimentoDevolucao.SomenteAtividadesSujeitas(_storeContrib).CalculoReceita();

                    // Example: subject revenue 1000.00 and exclusions 200.00 give a base of
                    // 800.00; a negative difference is written as 0.
                    var vbc = _valorReceitaAtividades.Value.To<decimal>() - _valorExclusaoReceitaAtividades.Value.To<decimal>();

                    _valorBaseCalculo.Value = vbc < 0 ? 0 : vbc;

                    _aliquota.Value = aliquota;

                    // The rate is a percentage: a base of 800.00 at 1.5 gives 800 × 1.5 / 100 =
                    // 12.00, rounded to two places.
                    _valorContribuicaoApurada.Value = Math.Round(_valorBaseCalculo.Value.To<decimal>() * aliquota / 100, 2);
                    // The account code comes from the first movement in the group.
                    _codigoConta.Value = movimento.First().AccountCode;
                    AppendLine(stringBuilder);
                }
            }
        }

        private static string GetCodigoAtividade(string codigoNcm, string codigoAtividade)
        {
            // A blank or whitespace activity code falls back to the NCM code; either one is passed
            // through NoSimbols and NoAccents before it is used as a key.
            return string.IsNullOrWhiteSpace(codigoAtividade) ? codigoNcm.NoSimbols().NoAccents() : codigoAtividade.NoSimbols().NoAccents();
        }
    }
}
