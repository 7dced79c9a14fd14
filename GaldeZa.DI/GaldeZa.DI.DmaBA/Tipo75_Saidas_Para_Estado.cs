/*
 * Builds register 75: from ParametroDmaBa.Movimentos it keeps internal outputs with CFOPs in
 * CfopsDma.cfopsSaidasEstado75, drops those that SemCstSuspensao and SemNCMRegistro66 filter out,
 * sums three ICMS amounts and writes one line, or nothing when no movement is left.
 */
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DmaBA
{



    //REGISTRO 75

    public class Tipo75_Saidas_Para_Estado : RegistroDmaBaWithDefaults
    {
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, scale: 2);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, true, true, scale: 2);
        private readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, scale: 2);

        public Tipo75_Saidas_Para_Estado() : base("75")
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
            // Register 74 runs this same chain to exclude these documents from its own totals, so
            // a change here needs the same change there.
            var movimentos = ParametroDmaBa.Movimentos.SomenteComCfops(CfopsDma.cfopsSaidasEstado75).SomenteSaidasInternas().SemCstSuspensao().SemNCMRegistro66().ToList();

            if (movimentos.Count == 0)
            {
                return;
            }

            _valorIcmsBaseCalculo.Value = movimentos.Sum(c => c.BaseIcms);
            _valorIcmsIsentasNaoTribt.Value = movimentos.Sum(c => c.ValorIcsmIsentas);
            // Each Sum runs over the whole list, e.g. ValorIcmsOutras of 10.00, 0 and 5.25 give
            // VL_OUTRAS 15.25.
            _valorOutras.Value = movimentos.Sum(c => c.ValorIcmsOutras);

            AppendLine(stringBuilder);
        }
    }

}
