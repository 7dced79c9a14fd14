/*
 * Builds record type 42, a single line of ICMS base, exempt/non-taxed and other totals. The totals
 * cover internal entry movements whose CFOP belongs to CfopsDma.cfopsEntradasTipo42. The line is
 * omitted when no movement qualifies.
 */
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.DmaBA.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo42_Entradas_Do_Estado : RegistroDmaBaWithDefaults
    {
        private readonly NumericoZeroEsquerda _valorIcmsBaseCalculo = new NumericoZeroEsquerda("VL_ICMS_BC", 12);
        private readonly NumericoZeroEsquerda _valorIcmsIsentasNaoTribt = new NumericoZeroEsquerda("VL_ICMS_ISENTAS_NAO_TRIBT", 12);
        private readonly NumericoZeroEsquerda _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12);

        public Tipo42_Entradas_Do_Estado() : base("42")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField<NumericoZeroEsquerda>(_valorIcmsBaseCalculo);
            AddField<NumericoZeroEsquerda>(_valorIcmsIsentasNaoTribt);
            AddField<NumericoZeroEsquerda>(_valorOutras);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // ToList fixes the filtered set once, so the emptiness check and the three sums all
            // see the same movements.
            var movimentos = ParametroDmaBa.Movimentos.SomenteEntradasInternas().SomenteComCfops(CfopsDma.cfopsEntradasTipo42).ToList();

            // With no matching movements, nothing is written, so zero totals never appear for this
            // record.
            if (movimentos.Count == 0)
                return;

            _valorIcmsBaseCalculo.Value = movimentos.Sum(c => c.BaseIcms);
            _valorIcmsIsentasNaoTribt.Value = movimentos.Sum(c => c.ValorIcsmIsentas);
            _valorOutras.Value = movimentos.Sum(c => c.ValorIcmsOutras);

            AppendLine(stringBuilder);
        }
    }
}
