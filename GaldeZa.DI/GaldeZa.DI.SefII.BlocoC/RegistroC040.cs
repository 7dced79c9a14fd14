/*
 * Writes one C040 line with ISS service totals for a group of movements that a parent register
 * hands in. The field objects are registered once in constructor order, then refilled and emitted
 * by the list overload of Append. The params overload writes nothing, so output only comes from
 * the list overload.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;


namespace GaldeZa.DI.SefII.BlocoC
{
    public class RegistroC040 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _codigoMunicipio = new Numerico("COD_MUN_SERV", 7, true, scale: 0);
        private readonly Numerico _valorBaseIss = new Numerico("VL_BC_ISS", 1, true, scale: 2);
        private readonly Numerico _valorIss = new Numerico("VL_ISS", 1, true, scale: 2);
        private readonly Numerico _valorBaseRetencaoIss = new Numerico("VL_BC_RT_ISS", 1, true, scale: 2);
        private readonly Numerico _valorRetencaoIss = new Numerico("VL_RT_ISS", 1, true, scale: 2);

        public RegistroC040() : base("C040")
        {
            AddField();
        }

        private void AddField()
        {
            AddField(_codigoMunicipio);
            AddField(_valorBaseIss);
            AddField(_valorIss);
            AddField(_valorBaseRetencaoIss);
            AddField(_valorRetencaoIss);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// Emits nothing when no movement has HasServico set, and an empty list also returns early
        /// because Any is false. Otherwise the municipality comes from the list's first movement,
        /// whichever it is. Each ISS value is summed over every movement in the list, not only the
        /// service ones.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            if (!movimentos.Any(c => c.HasServico))
                return;

            _codigoMunicipio.Value = movimentos.First().CodigoIbgeMunicipio;

            _valorBaseIss.Value = movimentos.Sum(c => c.ValorBaseIss);
            _valorIss.Value = movimentos.Sum(c => c.ValorIss);
            _valorBaseRetencaoIss.Value = movimentos.Sum(c => c.ValorBaseIssRetido);
            _valorRetencaoIss.Value = movimentos.Sum(c => c.ValorIssRetido);

            AppendLine(stringBuilder);
        }
    }
}
