/*
 * Emits type 65 lines, one per state. Movements in the cfopsSaidasOutrasUf65 CFOP list that pass
 * SomenteSaidasInternas are grouped by Estado. Each group's three ICMS totals are then written
 * through the same three fields. The fields are shared across loop iterations, so each group
 * overwrites the previous group's values just before its own line is appended.
 */
using System.Linq;
using Obberel.Framework;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DmaBA {
    public class Tipo65_Saidas_Para_Outras_UF : RegistroDmaBaWithDefaults {
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, 2, true);

        public Tipo65_Saidas_Para_Outras_UF() : base("65") {
            AddFields();
        }

        private void AddFields() {
            AddField<NumericoZeroEsquerda>(_valorIcmsBaseCalculo);
            AddField<NumericoZeroEsquerda>(_valorIcmsIsentasNaoTribt);
            AddField<NumericoZeroEsquerda>(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
            var movimentoInvalido = ParametroDmaBa.Movimentos.SomenteComCfops(CfopsDma.cfopsSaidasOutrasUf65)
                .SomenteSaidasInternas().ToList();
            // No lines are produced when no movement matches.
            if (movimentoInvalido.Count == 0) return;
            
            // Ordering by the state key keeps the line order stable. Movements for states X, Y, X
            // give two lines: X first, with its two movements summed, then Y.
            foreach (var movimentosAgrupado in movimentoInvalido.GroupBy(c => new { c.Estado }).OrderBy(c => c.Key.Estado)) {
                if (movimentosAgrupado.IsEmpty()) continue;
                // All three fields are set before AppendLine, so a line never mixes totals from
                // two groups.
                _valorIcmsBaseCalculo.Value = movimentosAgrupado.Sum(c => c.BaseIcms);
                _valorIcmsIsentasNaoTribt.Value = movimentosAgrupado.Sum(c => c.ValorIcsmIsentas);
                _valorOutras.Value = movimentosAgrupado.Sum(c => c.ValorIcmsOutras);
                AppendLine(stringBuilder);
            }
        }
    }
}
