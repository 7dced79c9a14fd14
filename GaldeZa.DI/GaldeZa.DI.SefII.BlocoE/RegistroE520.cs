/*
 * Writes one E520 line per distinct CFOP among the movements it receives. Each line holds that
 * CFOP's totals of accounting value, IPI base, IPI value, exempt IPI and other IPI. The six field
 * instances are overwritten for each group before the line is written, and an empty movement list
 * writes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Campos.@base;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE520 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, isMandatory: true, isFixed: false);
        private readonly Numerico _valorBaseCalculoIpi = new Numerico("VL_BC_IPI", 1);
        private readonly Numerico _valorIpi = new Numerico("VL_IP", 1);
        private readonly Numerico _valorIsentasIpi = new Numerico("VL_ISNT_IPI", 1);
        private readonly Numerico _valorOutrasIpi = new Numerico("VL_OUT_IPI", 1);

        public RegistroE520() : base("E520")
        {
            AddField();
        }

        private void AddField()
        {
            AddField(_valorContabil);
            AddField(_cfop);
            AddField(_valorBaseCalculoIpi);
            AddField(_valorIpi);
            AddField(_valorIsentasIpi);
            AddField(_valorOutrasIpi);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotImplementedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The key is an anonymous type, whose equality compares its Cfop member, so movements
            // with the same CFOP form one group; for example, two 5102 movements worth 100 and 50
            // plus one 6102 worth 30 give a 5102 line with VL_CONT 150 and a 6102 line with 30, in
            // order of first appearance.
            foreach (var movimentosAgrupados in
                movimentos.GroupBy(c => new
                {
                    c.Cfop
                }))
            {
                _valorContabil.Value = movimentosAgrupados.Sum(c => c.ValorContabil);
                _cfop.Value = movimentosAgrupados.Key.Cfop;
                _valorBaseCalculoIpi.Value = movimentosAgrupados.Sum(c => c.BaseIpi);
                _valorIpi.Value = movimentosAgrupados.Sum(c => c.ValorIpi);
                _valorIsentasIpi.Value = movimentosAgrupados.Sum(c => c.ValorIpiIsentas);
                _valorOutrasIpi.Value = movimentosAgrupados.Sum(c => c.ValorIpiOutras);

                AppendLine(stringBuilder);
            }
        }
    }
}
