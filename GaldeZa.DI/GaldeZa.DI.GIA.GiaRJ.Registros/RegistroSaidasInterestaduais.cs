/*
 * Builds record type 0220, writing one line per destination state for the interstate exits held in
 * the store, with contributor and non-contributor amounts in separate columns. The constructor
 * sets the identifier to 2 and registers the fields in layout order. Append groups the store's
 * movements by state, converts each state through EstadoGiaRj.GetCodigoEstado, and overwrites
 * every varying field before each AppendLine.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroSaidasInterestaduais : RegistroGiaRj, IRegistroMovimentoGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;

        private readonly NumericoGiaSp _identificador = new NumericoGiaSp("identificador", 15, true);
        private readonly NumericoGiaSp _estado = new NumericoGiaSp("estado", 3, true);
        private readonly NumericoGiaSp _valorContabilNaoContribuinte = new NumericoGiaSp("Valor_Contábil_2", 15, true, true, 2);
        private readonly NumericoGiaSp _valorContabilContribuinte = new NumericoGiaSp("Valor_Contábil_1", 15, true, true, 2);
        private readonly NumericoGiaSp _valorBaseCalculoNaoContribuinte = new NumericoGiaSp("BaseCálculo_2", 15, true, true, 2);
        private readonly NumericoGiaSp _valorBaseCalculoContribuinte = new NumericoGiaSp("BaseCálculo_1", 15, true, true, 2);
        private readonly NumericoGiaSp _outrosValores = new NumericoGiaSp("Outras", 15, true, true, 2);
        private readonly NumericoGiaSp _valorImpostoSt = new NumericoGiaSp("ImpostoSt", 15, true, true, 2);
        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 733);

        public RegistroSaidasInterestaduais(IGiaRjStore giaRjStore) : base("0220")
        {
            _giaRjStore = giaRjStore;
            AddFields();

            _identificador.Value = 2;
        }

        private void AddFields()
        {
            AddField(_identificador);
            AddField(_estado);
            // The layout puts the non-contributor column before the contributor one for both valor
            // contábil and base, so keep this order when adding or moving fields.
            AddField(_valorContabilNaoContribuinte);
            AddField(_valorContabilContribuinte);
            AddField(_valorBaseCalculoNaoContribuinte);
            AddField(_valorBaseCalculoContribuinte);
            AddField(_outrosValores);
            AddField(_valorImpostoSt);

            AddField(_filler);
        }

        /// <summary>
        /// Takes interstate exits from the store and ignores the movimentos argument; when no
        /// movement matches, no line is written.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var ultimosMovimentos = _giaRjStore.Movimentos.SomenteSaidasInterestaduais();
            // The anonymous-type key compares by its Estado value, so each state yields exactly
            // one line.
            var movimentoPorEstado = ultimosMovimentos.GroupBy(c => new { c.Estado });

            foreach (var movimentos2 in movimentoPorEstado)
            {
                _estado.Value = EstadoGiaRj.GetCodigoEstado(movimentos2.Key.Estado);
                // Each state's group is split twice. For a state with a contributor exit of 100.00
                // and a non-contributor exit of 40.00, Valor_Contábil_1 gets 100.00 and
                // Valor_Contábil_2 gets 40.00; the same split feeds the two base columns.
                _valorContabilNaoContribuinte.Value = movimentos2.SomenteNaoContribuintes().Sum(c => c.ValorContabil);
                _valorContabilContribuinte.Value = movimentos2.SomenteContribuintes().Sum(c => c.ValorContabil);
                _valorBaseCalculoNaoContribuinte.Value = movimentos2.SomenteNaoContribuintes().Sum(c => c.BaseIcms);
                _valorBaseCalculoContribuinte.Value = movimentos2.SomenteContribuintes().Sum(c => c.BaseIcms);
                // Outras and ST are summed over the whole state group, without the contributor
                // split.
                _outrosValores.Value = movimentos2.Sum(c => c.ValorIcmsOutras);
                _valorImpostoSt.Value = movimentos2.Sum(c => c.ValorIcmsSt);

                AppendLine(stringBuilder, null);
            }
        }
    }
}
