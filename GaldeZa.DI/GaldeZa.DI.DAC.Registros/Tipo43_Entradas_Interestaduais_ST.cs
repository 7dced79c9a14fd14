/*
 * Builds record type "43" lines from entry movements, one line per distinct supplier state
 * registration (InscrEstadual). Append filters the parameter's movements to entries, groups and
 * orders them by registration, and fills six numeric fields with each group's totals before
 * writing a line. The fields are created once and registered in the constructor. Append then
 * overwrites their values on every pass.
 */
using System.Linq;
using Obberel.Framework;
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Extenstions;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo43_Entradas_Interestaduais_ST : RegistroDacWithDefaults
    {
        private readonly NumericoDac _caceal = new NumericoDac("CACEAL_FORNECEDOR", 9);

        private readonly NumericoDac _valorBaseCalculo = new NumericoDac("VL_BASE_CALCULO_ST", 14, true, true, 2);
        private readonly NumericoDac _valorDoIcms = new NumericoDac("VL_ICMS_ST", 14, true, true, 2);
        private readonly NumericoDac _valorDevolucoes = new NumericoDac("VL_DEVOLUCOES", 14, true, true, 2);
        private readonly NumericoDac _valorIcmsDevolucao = new NumericoDac("VL_ICMS_DEVOLUCAO", 14, true, true, 2);
        private readonly NumericoDac _valorRessarcimentos = new NumericoDac("VL_RESSARCIMENTOS", 14, true, true, 2);

        public Tipo43_Entradas_Interestaduais_ST()
            : base("43")
        {
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_caceal);
            this.AddField(_valorBaseCalculo);
            this.AddField(_valorDoIcms);
            this.AddField(_valorDevolucoes);
            this.AddField(_valorIcmsDevolucao);
            this.AddField(_valorRessarcimentos);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var parametroDac = ParametroDac;
            var estabelecimento = parametroDac.Estabelecimento;
            var listaDeMovimentos = parametroDac.Movimentos.SomenteEntradas().ToList();
            // Grouping on an anonymous-type key compares InscrEstadual by value, so each distinct
            // registration forms exactly one group, and the groups are emitted in ascending
            // registration order.
            var movimentosAgrupadosPorFornecedor = listaDeMovimentos.GroupBy(c => new { c.InscrEstadual }).OrderBy(c => c.Key.InscrEstadual);

            foreach (var movimento in movimentosAgrupadosPorFornecedor)
            {
                if (movimento.IsEmpty())
                    continue;

                // These field instances are shared across iterations, so each AppendLine writes
                // the values assigned in this pass.
                _caceal.Value = movimento.Key.InscrEstadual;
                _valorBaseCalculo.Value = movimento.Sum(c => c.BaseIcmsSt);
                _valorDoIcms.Value = movimento.Sum(c => c.ValorIcmsSt);
                // Devolutions reuse the same ST base and ICMS ST sums as above, limited to
                // movements whose CFOP is in the devolution/annulment set.
                _valorDevolucoes.Value = movimento.SomenteComCfops(CfopsDac.cfopsEntradasDevolucoesAnulacoes).Sum(c => c.BaseIcmsSt);
                _valorIcmsDevolucao.Value = movimento.SomenteComCfops(CfopsDac.cfopsEntradasDevolucoesAnulacoes).Sum(c => c.ValorIcmsSt);
                // Only movements with positive ICMS ST in the establishment's own UF count. For
                // example, ICMS ST of 10 in that UF plus 5 from another state gives 10.
                _valorRessarcimentos.Value = movimento.SomenteComCfops(CfopsDac.cfopRessarcimentoIcmsSt).Where(c => c.ValorIcmsSt > 0 && c.Estado == estabelecimento.UF).Sum(c => c.ValorIcmsSt);

                AppendLine(stringBuilder);
            }
        }
    }
}
