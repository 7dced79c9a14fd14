/*
 * Builds the "49" lines from the store's entry movements: one line per state with summed values,
 * then a "TT" line with the same sums over every entry. Nothing is written when the store reports
 * no movement. As in the other registers, the field objects are shared across lines and
 * overwritten before each AppendLine.
 */
using System.Linq;
using FileHelpers;
using GaldeZa.DI.DIME;
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;
using System.Collections.Generic;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro49 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;

        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true);
        private readonly AlphaGiaSp _sigla = new AlphaGiaSp("sigla", 2);
        private readonly NumericoGiaSp _valorContabil = new NumericoGiaSp("ValorContabil", 17, false, true, 2);
        private readonly NumericoGiaSp _baseCalculo = new NumericoGiaSp("BaseCalculo", 17, false, true, 2);
        private readonly NumericoGiaSp _valorOutras = new NumericoGiaSp("ValorOutras", 17, false, true, 2);
        private readonly NumericoGiaSp _valorIcmsStEnergia = new NumericoGiaSp("ValorIcmsEnergia", 17, false, true, 2);
        private readonly NumericoGiaSp _valorIcmsStOutros = new NumericoGiaSp("ValorIcmsStOutros", 17, false, true, 2);

        public Registro49(IDimeStore dimeStore) : base("49")
        {
            _dimeStore = dimeStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_quadro);
            AddField(_sigla);
            AddField(_valorContabil);
            AddField(_baseCalculo);
            AddField(_valorOutras);
            AddField(_valorIcmsStEnergia);
            AddField(_valorIcmsStOutros);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            if (_dimeStore.NaoPossuiMovimento())
            {
                return;
            }

            // ToList evaluates the filtered entries once, since they are both grouped and summed
            // again for the TT line.
            var movimentosEntradas = _dimeStore.Movimentos.SomenteEntradas().ToList();

            // Groups keep the order in which each state first appears among the entries, so lines
            // follow that order rather than an alphabetical one.
            foreach (var group in movimentosEntradas.GroupBy(c => new { c.Estado }))
            {
                _quadro.Value = "49";
                _sigla.Value = group.Key.Estado;
                _valorContabil.Value = group.Sum(c => c.ValorContabil);
                _baseCalculo.Value = group.Sum(c => c.BaseIcms);
                // Outras combines ValorIcmsOutras and ValorIcsmIsentas of every movement in the
                // state.
                _valorOutras.Value = group.Sum(c => c.ValorIcmsOutras + c.ValorIcsmIsentas);
                _valorIcmsStEnergia.Value = group.SomenteEnergiaEletrica().Sum(c => c.ValorIcmsSt);
                // The ST column is split in two, with energy-only ST in one field and the rest in
                // the other: a group ST of 100, of which 30 is energy, gives 30 and 70, and the
                // two fields always add up to the group's ST.
                _valorIcmsStOutros.Value = group.Sum(c => c.ValorIcmsSt) - group.SomenteEnergiaEletrica().Sum(c => c.ValorIcmsSt);

                AppendLine(stringBuilder);
            }

            // The TT line appears only when the total ValorContabil of the entries is positive;
            // entries that sum to zero or less still produce state lines but no TT line.
            if (movimentosEntradas.Sum(c => c.ValorContabil) > 0)
            {
                _quadro.Value = "49";
                _sigla.Value = "TT";
                _valorContabil.Value = movimentosEntradas.Sum(c => c.ValorContabil);
                _baseCalculo.Value = movimentosEntradas.Sum(c => c.BaseIcms);
                _valorOutras.Value = movimentosEntradas.Sum(c => c.ValorIcmsOutras + c.ValorIcsmIsentas);
                _valorIcmsStEnergia.Value = movimentosEntradas.SomenteEnergiaEletrica().Sum(c => c.ValorIcmsSt);
                _valorIcmsStOutros.Value = movimentosEntradas.Sum(c => c.ValorIcmsSt) - movimentosEntradas.SomenteEnergiaEletrica().Sum(c => c.ValorIcmsSt);

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {

        }
    }
}
