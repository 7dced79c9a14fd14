/*
 * Writes one G450 line per document for the store's movements of models "01", "04" and "55",
 * grouping them by ObjType and DocEntry. For each group the operation indicator comes from the
 * first movement, and the amounts are sums over the group. Accounting value and ICMS base are
 * split by GIA contributor status through the SomenteContribuinteGia and SomenteNaoContribuinteGia
 * filters. The movimentos argument is not used; rows come from _storeSef.Movimentos instead.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoG
{
    public class RegistroG450 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;
        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, true, false, 0);
        private readonly Numerico _valorContabilNaocontribuinte = new Numerico("VL_CONT_NC", 1, false, false, 2);
        private readonly Numerico _valorContabilContribuite = new Numerico("VL_CONT_C", 1, false, false, 2);
        private readonly Numerico _valorIss = new Numerico("VL_OP_ISS", 1, false, false, 2);
        private readonly Numerico _valorBaseIcmsNaoContribuinte = new Numerico("VL_BC_ICMS_NC", 1, false, false, 2);
        private readonly Numerico _valorBaseIcmsContribuinte = new Numerico("VL_BC_ICMS_C", 1, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 1, false, false, 2);
        private readonly Numerico _valorIcmsCombustiveis = new Numerico("VL_ICMS_PETR", 1, false, false, 2);
        private readonly Numerico _valorIcmsEnergia = new Numerico("VL_ICMS_EEL", 1, false, false, 2);
        private readonly Numerico _valorStOutras = new Numerico("VL_ICMS_ST_OUT", 1, false, false, 2);
        private readonly Numerico _valorIcmsAntecipacao = new Numerico("VL_AT", 1, false, false, 2);
        private readonly Numerico _valorIcmsIsentas = new Numerico("VL_ISNT_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcmsOutras = new Numerico("VL_OUT_ICMS", 1, false, false, 2);

        public RegistroG450(IStoreSef storeSef) : base("G450")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_indicadorOperacao);
            AddField(_valorContabilNaocontribuinte);
            AddField(_valorContabilContribuite);
            AddField(_valorIss);
            AddField(_valorBaseIcmsNaoContribuinte);
            AddField(_valorBaseIcmsContribuinte);
            AddField(_valorIcms);
            AddField(_valorIcmsSt);
            AddField(_valorIcmsCombustiveis);
            AddField(_valorIcmsEnergia);
            AddField(_valorStOutras);
            AddField(_valorIcmsAntecipacao);
            AddField(_valorIcmsIsentas);
            AddField(_valorIcmsOutras);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The anonymous-type key compares both members by value, so movements that share
            // ObjType and DocEntry form one line, while the same DocEntry under another ObjType
            // forms a separate line. Groups follow first-appearance order.
            foreach (var grupoMovimentos in ObterMovimentosRegistro().GroupBy(c => new { c.ObjType, c.DocEntry }))
            {
                // GroupBy never yields an empty group, so First cannot throw. Only the first
                // movement's IndicadorOperacao is written, so other values within the same
                // document do not appear.
                var primeiroItem = grupoMovimentos.First();

                _indicadorOperacao.Value = primeiroItem.IndicadorOperacao;
                // The two filters split the accounting value, e.g. contributor movements of 100
                // and 50 and a non-contributor movement of 30 give VL_CONT_C 150 and VL_CONT_NC
                // 30.
                _valorContabilNaocontribuinte.Value = grupoMovimentos.SomenteNaoContribuinteGia().Sum(c => c.ValorContabil);
                _valorContabilContribuite.Value = grupoMovimentos.SomenteContribuinteGia().Sum(c => c.ValorContabil);
                // ISS, ICMS and ICMS-ST are summed over the whole group with no contributor split.
                _valorIss.Value = grupoMovimentos.Sum(c => c.ValorIss);
                _valorBaseIcmsNaoContribuinte.Value = grupoMovimentos.SomenteNaoContribuinteGia().Sum(c => c.BaseIcms);
                _valorBaseIcmsContribuinte.Value = grupoMovimentos.SomenteContribuinteGia().Sum(c => c.BaseIcms);
                _valorIcms.Value = grupoMovimentos.Sum(c => c.ValorIcms);
                _valorIcmsSt.Value = grupoMovimentos.Sum(c => c.ValorIcmsSt);
                // Fuel ICMS, other ST and anticipation are always written as zero.
                _valorIcmsCombustiveis.Value = 0m;
                // Only movements that pass SomenteEnergiaEletrica count here, so this amount is
                // also part of VL_ICMS above.
                _valorIcmsEnergia.Value = grupoMovimentos.SomenteEnergiaEletrica().Sum(c => c.ValorIcms);
                _valorStOutras.Value = 0m;
                _valorIcmsAntecipacao.Value = 0m;
                _valorIcmsIsentas.Value = grupoMovimentos.Sum(c => c.ValorIcsmIsentas);
                _valorIcmsOutras.Value = grupoMovimentos.Sum(c => c.ValorIcmsOutras);

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Movements of these model codes are the only ones that produce G450 lines. The array is
        /// static, so all instances share it.
        /// </summary>
        private static readonly string[] ModelosRegistro = new[] { "01", "04", "55" };

        /// <summary>
        /// Reads the store's current Movimentos again on each Append call.
        /// </summary>
        private IEnumerable<Movimento> ObterMovimentosRegistro() => _storeSef.Movimentos.SomenteModelos(ModelosRegistro);
    }
}
