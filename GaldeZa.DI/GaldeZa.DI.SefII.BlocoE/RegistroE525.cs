/*
 * Writes up to eight E525 total lines from one movement list. Each line applies a different
 * extension filter and carries its own IND_TOT code from 1 to 8. A filter that yields no movements
 * writes no line. Every written line sums accounting value, IPI base, IPI, exempt IPI and other
 * IPI over the filtered movements.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Campos.@base;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE525 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _indicadorTotalizacao = new Numerico("IND_TOT", 1, true);
        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1);
        private readonly Numerico _valorBaseCalculoIpi = new Numerico("VL_BC_IPI", 1);
        private readonly Numerico _valorIpi = new Numerico("VL_IPI", 1);
        private readonly Numerico _valorIsentasIpi = new Numerico("VL_ISNT_IPI", 1);
        private readonly Numerico _valorOutrasIpi = new Numerico("VL_OUT_IPI", 1);

        public RegistroE525() : base("E525")
        {
            AddField();
        }

        private void AddField()
        {
            AddField(_indicadorTotalizacao);
            AddField(_valorContabil);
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
            // The calls run in code order 1 through 8, so the lines come out sorted by indicator,
            // with any empty subsets skipped.
            AppendIfNotEmpty(stringBuilder, movimentos.SomenteEntradasInternas(), 1);
            AppendIfNotEmpty(stringBuilder, movimentos.SomenteEntradasInterestaduais(), 2);
            AppendIfNotEmpty(stringBuilder, movimentos.SomenteImportacao(), 3);
            AppendIfNotEmpty(stringBuilder, movimentos.SomenteEntradas(), 4);
            AppendIfNotEmpty(stringBuilder, movimentos.SomenteSaidasInternas(), 5);
            AppendIfNotEmpty(stringBuilder, movimentos.SomenteSaidasInterestaduais(), 6);
            AppendIfNotEmpty(stringBuilder, movimentos.SomenteExportacao(), 7);
            AppendIfNotEmpty(stringBuilder, movimentos.SomenteSaidas(), 8);
        }

        /// <summary>
        /// codigoEntradaInternas receives whichever code from 1 to 8 the caller passes and is
        /// forwarded as the totalization indicator; the subset is materialized with ToList only
        /// when it is not empty.
        /// </summary>
        private void AppendIfNotEmpty(IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos, int codigoEntradaInternas)
        {
            if (!movimentos.IsEmpty()) AppendLines(stringBuilder, movimentos.ToList(), codigoEntradaInternas);
        }

        /// <summary>
        /// All six fields are assigned before AppendLine, so no value from a previous indicator's
        /// line remains.
        /// </summary>
        private void AppendLines(IStringBuilder stringBuilder, List<Movimento> movimentoAgrupado,
            int indicadorTotalizacao)
        {
            _valorContabil.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
            _indicadorTotalizacao.Value = indicadorTotalizacao;
            _valorBaseCalculoIpi.Value = movimentoAgrupado.Sum(c => c.BaseIpi);
            _valorIpi.Value = movimentoAgrupado.Sum(c => c.ValorIpi);
            _valorIsentasIpi.Value = movimentoAgrupado.Sum(c => c.ValorIpiIsentas);
            _valorOutrasIpi.Value = movimentoAgrupado.Sum(c => c.ValorIpiOutras);

            AppendLine(stringBuilder);
        }
    }
}
