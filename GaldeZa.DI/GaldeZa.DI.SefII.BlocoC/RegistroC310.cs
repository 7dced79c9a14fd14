/*
 * Writes at most one C310 line per call to the list overload of Append, carrying ISS data for a
 * group of movements; the params override writes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoC
{
    public class RegistroC310 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _cstIss = new Numerico("CTISS", 2, true);
        private readonly Numerico _valorBaseIss = new Numerico("VL_BC_ISS_I", 1, true);
        private readonly Numerico _aliquotaIss = new Numerico("ALIQ_ISS", 1, true);
        private readonly Numerico _valorIss = new Numerico("VL_ISS_I", 1, true);

        public RegistroC310() : base("C310")
        {
            AddField();
        }

        private void AddField()
        {
            AddField(_cstIss);
            AddField(_valorBaseIss);
            AddField(_aliquotaIss);
            AddField(_valorIss);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The line is skipped unless some movement has HasServico. An empty list also returns
            // here, so First below is never reached on it.
            if (!movimentos.Any(c => c.HasServico))
                return;

            // CST and rate come from the first movement, which need not be the one with
            // HasServico, while the base and ISS value are summed over all movements in the list.
            _cstIss.Value = movimentos.First().CstIss;
            _valorBaseIss.Value = movimentos.Sum(c => c.ValorBaseIss);
            _aliquotaIss.Value = movimentos.First().AliqIss;
            _valorIss.Value = movimentos.Sum(c => c.ValorIss);

            AppendLine(stringBuilder);
        }
    }
}
