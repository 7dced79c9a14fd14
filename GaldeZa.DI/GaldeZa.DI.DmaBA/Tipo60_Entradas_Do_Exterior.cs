/*
 * Writes record type 60 as one line per Estado among the movements that pass three filters in
 * turn: SomenteComCfops with CfopsDma.cfopsEntradasExterior60, then SomenteEntradasExterior, then
 * CstIsentas. The three numeric fields are registered once in the constructor and reused for every
 * line. For each group, Append sets their Value to that group's sums and then calls AppendLine.
 */
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;
using System.Linq;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo60_Entradas_Do_Exterior : RegistroDmaBaWithDefaults
    {
        /// <summary>
        /// Each field has length 12 and scale 2 and is marked mandatory and fixed. A single set of
        /// fields serves every state line, so its values are overwritten group by group.
        /// </summary>
        readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, isMandatory: true, isFixed: true, scale: 2, semSeparadorDecimal: true);
        readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, isMandatory: true, isFixed: true, scale: 2, semSeparadorDecimal: true);
        readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, isMandatory: true, isFixed: true, scale: 2, semSeparadorDecimal: true);

        public Tipo60_Entradas_Do_Exterior() : base("60") => AddFields();


        void AddFields()
        {
            AddField(_valorIcmsBaseCalculo);
            AddField(_valorIcmsIsentasNaoTribt);
            AddField(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var cfopsPermitidas = ParametroDmaBa.Movimentos.SomenteComCfops(CfopsDma.cfopsEntradasExterior60);
            var cstsPermitidas = cfopsPermitidas.SomenteEntradasExterior().CstIsentas();

            var movimentosPermitidos = cstsPermitidas.ToList();

            // With no matching movement, Append writes no type 60 line at all.
            if(movimentosPermitidos.Count == 0) return;

            // Grouping on Estado and ordering by that key fixes the line order. For example,
            // movements in states X, Y and X, where X orders before Y, give two lines: first X,
            // holding both X movements summed, then Y.
            var cstIsentasAgrupadasPorEstado = movimentosPermitidos.GroupBy(c => new { c.Estado }).OrderBy(c => c.Key.Estado);

            foreach(var isentasAgrupadasPorEstado in cstIsentasAgrupadasPorEstado)
            {
                if(isentasAgrupadasPorEstado.IsEmpty()) continue;

                _valorIcmsBaseCalculo.Value = isentasAgrupadasPorEstado.Sum(c => c.BaseIcms);
                _valorIcmsIsentasNaoTribt.Value = isentasAgrupadasPorEstado.Sum(c => c.ValorIcsmIsentas);
                _valorOutras.Value = isentasAgrupadasPorEstado.Sum(c => c.ValorIcmsOutras);

                // This runs inside the loop, after the three assignments, so each state gets its
                // own line with only its own totals.
                AppendLine(stringBuilder);
            }
        }
    }
}
