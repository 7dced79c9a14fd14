/*
 * Writes one "8525" line for each distinct item among a list of movements, filling the fields from
 * the item catalogue held by the injected store. The six field objects are reused: each group
 * overwrites their values and then AppendLine emits them, so values must be set before each
 * AppendLine call. Only the list-based Append works, and the key-based override throws.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
    /// <summary>
    /// Itens Incentivados
    /// </summary>
    public class Registro8525 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 28);
        private readonly Alpha _descricaoItem = new Alpha("DESCR_ITEM", 80);
        private readonly Alpha _codItemIncentivado = new Alpha("NBMSH", 10);
        private readonly Alpha _unidade = new Alpha("UNID", 10);
        private readonly Numerico _percentual = new Numerico("PCT_BF", 2, true, false, 0);
        private readonly Numerico _prazo = new Numerico("PRZ_BF", 4, true, false, 0);

        public Registro8525(IStoreSef storeSef) : base("8525")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codItem);
            AddField(_descricaoItem);
            AddField(_codItemIncentivado);
            AddField(_unidade);
            AddField(_percentual);
            AddField(_prazo);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Callers must use the overload taking a movement list.
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Grouping merges movements with the same item, so three movements covering two items
            // give two lines.
            var basePaiera = movimentos.GroupBy(c => new { c.Item });

            foreach (var movimento in basePaiera)
            {
                // An item missing from the catalogue falls back to a new Item, so a line is still
                // written.
                var item = _storeSef.Items.FirstOrDefault(c => c.Codigo == movimento.Key.Item) ?? new Item();

                _codItem.Value = item.Codigo;
                _descricaoItem.Value = item.Descricao;
                _codItemIncentivado.Value = item.CodigoNcm;
                _unidade.Value = item.Unidade;
                // Percentage and term are always written as zero.
                _percentual.Value = decimal.Zero;
                _prazo.Value = decimal.Zero;

                AppendLine(stringBuilder);
            }
        }
    }
}
