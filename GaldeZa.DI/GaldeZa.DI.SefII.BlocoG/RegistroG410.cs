/*
 * Writes up to eight G410 totalization lines for one list of movements, one per indicator from 1
 * to 8 and in that order. Append runs eight filters over the same list. AppendIfNotEmpty drops
 * movements rejected by SomenteNaoCancelados and skips empty groups. AppendLines overwrites every
 * shared field with that group's sums before calling AppendLine. Because each filter runs on the
 * full list, a movement picked by several filters counts toward each of those lines.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SefII.BlocoG
{
    public class RegistroG410 : Registro, IRegistroMovimentoFilho
    {
        private IStoreSef _storeSef;
        /// <summary>
        /// IND_TOT holds the group indicator (1 to 8) that Append passes in.
        /// </summary>
        private readonly Numerico _indicadorTotalizacao = new Numerico("IND_TOT", 1, true, false, 0);
        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1, false, false, 2);
        private readonly Numerico _valorOperTribIss = new Numerico("VL_OP_ISS", 1, false, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 1, false, false, 2);
        private readonly Numerico _valorTotalStEntradas = new Numerico("VL_ST_ENT", 1, false, false, 2);
        private readonly Numerico _valorTotalStRetido = new Numerico("VL_ST_FNT", 1, false, false, 2);
        private readonly Numerico _valorTotalStSaidasInternas = new Numerico("VL_ST_UF", 1, false, false, 2);
        private readonly Numerico _valorTotalStSaidasInterestaduais = new Numerico("VL_ST_OE", 1, false, false, 2);
        private readonly Numerico _valorTotalIcmsAntecipacao = new Numerico("VL_AT", 1, false, false, 2);
        private readonly Numerico _valorIcmsIsentas = new Numerico("VL_ISNT_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcmsOutras = new Numerico("VL_OUT_ICMS", 1, false, false, 2);
        /// <summary>
        /// The "G410" passed to the base is the record code; fields are registered here, before any
        /// Append.
        /// </summary>
        public RegistroG410(IStoreSef storeSef) : base("G410")
        {
            _storeSef = storeSef;
            AddFields();
        }
        private void AddFields()
        {
            AddField(_indicadorTotalizacao);
            AddField(_valorContabil);
            AddField(_valorOperTribIss);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorIcmsSt);
            AddField(_valorTotalStEntradas);
            AddField(_valorTotalStRetido);
            AddField(_valorTotalStSaidasInternas);
            AddField(_valorTotalStSaidasInterestaduais);
            AddField(_valorTotalIcmsAntecipacao);
            AddField(_valorIcmsIsentas);
            AddField(_valorIcmsOutras);
        }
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
        /// The last parameter is the IND_TOT value, despite its name. The cancellation filter runs
        /// per group, after the group filter.
        /// </summary>
        private void AppendIfNotEmpty(IStringBuilder stringBuilder, IEnumerable<Movimento> movimentos, int codigoEntradaInternas)
        {
            var movimentoArray = movimentos.SomenteNaoCancelados().ToArray();
            // Skipping empty groups avoids writing an all-zero line for an indicator with no
            // movements.
            if (!movimentoArray.IsEmpty())
            {
                AppendLines(stringBuilder, movimentoArray.ToList(), codigoEntradaInternas);
            }
        }
        /// <summary>
        /// Every field is assigned on each call, so no value from the previous group reaches the
        /// next line.
        /// </summary>
        private void AppendLines(IStringBuilder stringBuilder, List<Movimento> movimentoAgrupado, int indicadorTotalizacao)
        {
            _indicadorTotalizacao.Value = indicadorTotalizacao;
            // A plain sum over the group. For example, ValorContabil values of 100.00 and 50.50
            // give VL_CONT 150.50.
            _valorContabil.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
            _valorOperTribIss.Value = movimentoAgrupado.Sum(c => c.ValorIss);
            _valorBaseIcms.Value = movimentoAgrupado.Sum(c => c.BaseIcms);
            _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
            _valorIcmsSt.Value = movimentoAgrupado.Sum(c => c.ValorIcmsSt);
            // VL_ST_ENT and VL_ST_FNT split the group's ValorIcmsSt by the SomenteEntradas and
            // SomenteSaidas filters. VL_ST_OE takes only the movements that
            // SomenteSaidasInterestaduais keeps.
            _valorTotalStEntradas.Value = movimentoAgrupado.SomenteEntradas().Sum(c => c.ValorIcmsSt);
            _valorTotalStRetido.Value = movimentoAgrupado.SomenteSaidas().Sum(c => c.ValorIcmsSt);
            // VL_ST_UF here and VL_AT below are always zero.
            _valorTotalStSaidasInternas.Value = decimal.Zero;
            _valorTotalStSaidasInterestaduais.Value = movimentoAgrupado.SomenteSaidasInterestaduais().Sum(c => c.ValorIcmsSt);
            _valorTotalIcmsAntecipacao.Value = decimal.Zero;
            _valorIcmsIsentas.Value = movimentoAgrupado.Sum(c => c.ValorIcsmIsentas);
            _valorIcmsOutras.Value = movimentoAgrupado.Sum(c => c.ValorIcmsOutras);
            AppendLine(stringBuilder);
        }
    }
}
