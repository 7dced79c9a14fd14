/*
 * Emits record "46" as one line by keeping the movements of ParametroDmaBa.Movimentos whose CFOP
 * is in cfopsEntradasTipo46 and that SomenteEntradasInternas accepts, and summing three of their
 * amounts into the fields registered in the constructor.
 */
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo46_Entradas_Do_Estado : RegistroDmaBaWithDefaults
    {
        readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, 2, true);
        readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12, true, true, 2, true);
        readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, 2, true);

        public Tipo46_Entradas_Do_Estado() : base("46")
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
            // Materializing once lets Count and the three Sum calls work on one list instead of
            // re-running the filters.
            var movimentos = ParametroDmaBa.Movimentos.SomenteComCfops(CfopsDma.cfopsEntradasTipo46).SomenteEntradasInternas().ToList();

            // An empty match set skips AppendLine entirely, so the record is left out of the
            // output.
            if (movimentos.Count == 0) return;

            // Each field gets a plain total, e.g. BaseIcms 10.00 + 20.00 + 5.25 = 35.25.
            _valorIcmsBaseCalculo.Value = movimentos.Sum(c => c.BaseIcms);
            _valorIcmsIsentasNaoTribt.Value = movimentos.Sum(c => c.ValorIcsmIsentas);
            _valorOutras.Value = movimentos.Sum(c => c.ValorIcmsOutras);

            AppendLine(stringBuilder);
        }
    }
}
