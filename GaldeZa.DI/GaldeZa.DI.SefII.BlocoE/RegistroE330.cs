/*
 * Builds E330 lines that total movement amounts by group, one line per non-empty group, each
 * tagged with a totalization indicator from 1 to 8. Only the movement-list Append overload does
 * this; the params overload throws. Append runs eight filters over the list in a fixed order, and
 * AppendIfNotEmpty skips any filter that yields nothing. AppendLines writes all thirteen shared
 * field instances and then calls AppendLine, so the values of each line live in this object's
 * fields until the next group overwrites them, and calls on one instance can't overlap without
 * mixing lines.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE330 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _indicadorTotalizacao = new Numerico("IND_TOT", 1, true);
        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1, false, false, 2);
        private readonly Numerico _valorOperacoesIss = new Numerico("VL_OP_ISS", 1, false, false, 2);
        private readonly Numerico _valorBaseCalculoIcms = new Numerico("VL_BC_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 1, false, false, 2);
        private readonly Numerico _valorIcmsStEntrada = new Numerico("VL_ST_ENT", 1, false, false, 2);
        private readonly Numerico _valorIcmsStRetido = new Numerico("VL_ST_FNT", 1, false, false, 2);
        private readonly Numerico _valorIcmsStInternas = new Numerico("VL_ST_UF", 1, false, false, 2);
        private readonly Numerico _valorIcmsStInterestaduais = new Numerico("VL_ST_OE", 1, false, false, 2);
        private readonly Numerico _valorIcmsAntecipacaoTributaria = new Numerico("VL_AT", 1, false, false, 2);
        private readonly Numerico _valorIsentasIcms = new Numerico("VL_ISNT_ICMS", 1, false, false, 2);
        private readonly Numerico _valorOutrasIcms = new Numerico("VL_OUT_ICMS", 1, false, false, 2);

        public RegistroE330() : base("E330")
        {
            AddField();
        }

        /// <summary>
        /// Runs once, from the constructor, so every line written later reuses these same field
        /// instances with new values.
        /// </summary>
        private void AddField()
        {
            AddField(_indicadorTotalizacao);
            AddField(_valorContabil);
            AddField(_valorOperacoesIss);
            AddField(_valorBaseCalculoIcms);
            AddField(_valorIcms);
            AddField(_valorIcmsSt);
            AddField(_valorIcmsStEntrada);
            AddField(_valorIcmsStRetido);
            AddField(_valorIcmsStInternas);
            AddField(_valorIcmsStInterestaduais);
            AddField(_valorIcmsAntecipacaoTributaria);
            AddField(_valorIsentasIcms);
            AddField(_valorOutrasIcms);
        }

        /// <summary>
        /// The generic overload has no movement data to total, so callers must use the overload
        /// that takes a list of movements.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Each filter runs over the full list, not over what earlier filters left, so the groups
        /// are not made disjoint here. The call order fixes the line order: indicator 1 comes first
        /// and indicator 8 last.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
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
        /// The third argument is the value written to IND_TOT for this group.
        /// </summary>
        private void AppendIfNotEmpty(IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos, int codigoEntradaInternas)
        {
            // A group with no movements writes no line at all, rather than a line of zeros.
            if (!movimentos.IsEmpty())
            {
                // ToList materializes the filter once, so the many Sum calls below enumerate a
                // list instead of re-running the filter each time.
                AppendLines(stringBuilder, movimentos.ToList(), codigoEntradaInternas);
            }
        }

        private void AppendLines(IStringBuilder stringBuilder, List<Movimento> movimentoAgrupado, int indicadorTotalizacao)
        {
            // Every field is assigned before AppendLine, so no value from the previous group can
            // leak into this line.
            _indicadorTotalizacao.Value = indicadorTotalizacao;
            _valorContabil.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
            _valorOperacoesIss.Value = movimentoAgrupado.Sum(c => c.ValorIss);
            _valorBaseCalculoIcms.Value = movimentoAgrupado.Sum(c => c.BaseIcms);
            _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
            _valorIcmsSt.Value = movimentoAgrupado.Sum(c => c.ValorIcmsSt);
            // VL_ST_ENT and VL_ST_FNT filter the group again by direction, so they split the
            // group's ICMS ST total between entries and exits.
            _valorIcmsStEntrada.Value = movimentoAgrupado.SomenteEntradas().Sum(c => c.ValorIcmsSt);
            _valorIcmsStRetido.Value = movimentoAgrupado.SomenteSaidas().Sum(c => c.ValorIcmsSt);
            // VL_ST_UF and VL_AT are always written as zero, whatever the movements hold.
            _valorIcmsStInternas.Value = 0d;
            _valorIcmsStInterestaduais.Value = movimentoAgrupado.SomenteSaidasInterestaduais().Sum(c => c.ValorIcmsSt);
            _valorIcmsAntecipacaoTributaria.Value = 0d;
            _valorIsentasIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcsmIsentas);
            _valorOutrasIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcmsOutras);

            AppendLine(stringBuilder);
        }
    }
}
