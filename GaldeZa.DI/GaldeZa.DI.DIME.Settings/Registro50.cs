/*
 * Builds the "50" lines from the store's exit movements, mirroring the entry register: one line
 * per state, then a "TT" line over all exits when their ValorContabil sum is positive. Accounting
 * value and ICMS base are each split into contribuinte and non-contribuinte columns, while Outras
 * and ICMS ST are summed over the whole group. Nothing is written when the store reports no
 * movement.
 */
using System.Collections.Generic;
using System.Linq;
using FileHelpers;
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro50 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;

        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true);
        private readonly AlphaGiaSp _sigla = new AlphaGiaSp("sigla", 2);
        private readonly NumericoGiaSp _valorContabilNaoContribuinte = new NumericoGiaSp("ValorContabilNaoContribuinte", 17, false, true, 2);
        private readonly NumericoGiaSp _valorContabilContribuinte = new NumericoGiaSp("ValorContabilContribuinte", 17, false, true, 2);
        private readonly NumericoGiaSp _baseCalculoNaoContribuinte = new NumericoGiaSp("BaseCalculoNaoContribuinte", 17, false, true, 2);
        private readonly NumericoGiaSp _baseCalculoContribuinte = new NumericoGiaSp("BaseCalculoContribuinte", 17, false, true, 2);
        private readonly NumericoGiaSp _outras = new NumericoGiaSp("Outras", 17, false, true, 2);
        private readonly NumericoGiaSp _valorIcmsSt = new NumericoGiaSp("ValorIcmsSt", 17, false, true, 2);

        public Registro50(IDimeStore dimeStore) : base("50")
        {
            _dimeStore = dimeStore;

            AddFields();
        }

        private void AddFields()
        {
            // The non-contribuinte fields are registered ahead of the contribuinte ones, which is
            // the reverse of the order in which Append assigns them.
            AddField(_quadro);
            AddField(_sigla);
            AddField(_valorContabilNaoContribuinte);
            AddField(_valorContabilContribuinte);
            AddField(_baseCalculoNaoContribuinte);
            AddField(_baseCalculoContribuinte);
            AddField(_outras);
            AddField(_valorIcmsSt);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            if (_dimeStore.NaoPossuiMovimento())
            {
                return;
            }

            var movimentosSaidas = _dimeStore.Movimentos.SomenteSaidas().ToList();

            // As with entries, groups follow the first appearance of each state among the exits.
            foreach (var group in movimentosSaidas.GroupBy(c => new { c.Estado }))
            {
                _quadro.Value = "50";
                _sigla.Value = group.Key.Estado;
                // Each group is filtered twice per side, once for ValorContabil and once for
                // BaseIcms. For a state with contribuinte exits of 1000 and non-contribuinte exits
                // of 200, the accounting columns get 1000 and 200.
                _valorContabilContribuinte.Value = group.SomenteContribuintes().Sum(c => c.ValorContabil);
                _baseCalculoContribuinte.Value = group.SomenteContribuintes().Sum(c => c.BaseIcms);
                _valorContabilNaoContribuinte.Value = group.SomenteNaoContribuintes().Sum(c => c.ValorContabil);
                _baseCalculoNaoContribuinte.Value = group.SomenteNaoContribuintes().Sum(c => c.BaseIcms);
                // Outras and ICMS ST are not split by contribuinte status, so they cover every
                // exit in the state.
                _outras.Value = group.Sum(c => c.ValorIcmsOutras + c.ValorIcsmIsentas);
                _valorIcmsSt.Value = group.Sum(c => c.ValorIcmsSt);

                AppendLine(stringBuilder);
            }

            // Without a positive total, state lines may still be written but the TT line is
            // skipped.
            if (movimentosSaidas.Sum(c => c.ValorContabil) > 0)
            {
                _quadro.Value = "50";
                _sigla.Value = "TT";
                _valorContabilContribuinte.Value = movimentosSaidas.SomenteContribuintes().Sum(c => c.ValorContabil);
                _baseCalculoContribuinte.Value = movimentosSaidas.SomenteContribuintes().Sum(c => c.BaseIcms);
                _valorContabilNaoContribuinte.Value = movimentosSaidas.SomenteNaoContribuintes().Sum(c => c.ValorContabil);
                _baseCalculoNaoContribuinte.Value = movimentosSaidas.SomenteNaoContribuintes().Sum(c => c.BaseIcms);
                _outras.Value = movimentosSaidas.Sum(c => c.ValorIcmsOutras + c.ValorIcsmIsentas);
                _valorIcmsSt.Value = movimentosSaidas.Sum(c => c.ValorIcmsSt);

                AppendLine(stringBuilder);
            }

        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {

        }
    }
}
