/*
 * Emits DMA-BA register 89. From the loaded movements it keeps those whose CFOP is in
 * CfopsDma.cfopsSaidasExterior89, filtered further by SomenteExportacao and CstSuspensao, then
 * groups them by Estado. It writes one line per state with the summed ICMS base, exempt/non-taxed
 * and other values. The three numeric fields are added once in the constructor and reused, so
 * Append overwrites their values before each AppendLine.
 */
using Obberel.Framework;
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo89_Saidas_Para_Exterior : RegistroDmaBaWithDefaults
    {
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, 2);

        public Tipo89_Saidas_Para_Exterior() : base("89")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorIcmsBaseCalculo);
            AddField(_valorIcmsIsentasNaoTribt);
            AddField(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = ParametroDmaBa.Movimentos.SomenteComCfops(CfopsDma.cfopsSaidasExterior89)
                .SomenteExportacao().CstSuspensao().ToList();
            // No matching movement means no register 89 line at all.
            if (movimentos.Count == 0)
                return;
            // Each distinct Estado yields one line, ordered by Estado. For example, three
            // movements spread over two states produce two lines, each with its own sums.
            foreach (var grupo in movimentos.GroupBy(c => new { c.Estado }).OrderBy(c => c.Key.Estado))
            {
                if (!grupo.IsEmpty())
                {
                    _valorIcmsBaseCalculo.Value = grupo.Sum(c => c.BaseIcms);
                    _valorIcmsIsentasNaoTribt.Value = grupo.Sum(c => c.ValorIcsmIsentas);
                    _valorOutras.Value = grupo.Sum(c => c.ValorIcmsOutras);
                    AppendLine(stringBuilder);
                }
            }
        }
    }
}
