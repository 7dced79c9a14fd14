/*
 * Writes 0210 lines for one item from block K production data. For each component consumed in
 * making the item, it emits the quantity consumed per unit produced. Own production is used first,
 * and third-party production is used only when the item has none. The caller supplies the item
 * through the three-argument Append; the params overload just writes the current field values
 * once.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal.BlocoKImport;
using VersaoLayoutSpedFiscalEnum = GaldeZa.DI.SpedFiscal.VersaoLayoutEnum;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0210 : Registro, IRegistroItem
    {
        private readonly IFiscalStore _storeFiscal;

        /// <summary>
        /// Item types, compared as strings, for which component lines are produced. A TipoItem
        /// whose string form is "10" matches, and any form not listed does not.
        /// </summary>
        private static readonly string[] TipoItemProducao = new[] { "0", "1", "2", "3", "4", "5", "10" };

        private readonly Alpha _codigoComponente = new Alpha("COD_ITEM_COMP", 60, false, true);
        private readonly Numerico _qtdComponente = new Numerico("QTD_COMP", 18, true, false, 6);
        private readonly Numerico _qtdPerda = new Numerico("QTD_PERDA", 18, true, false, 4);

        public Registro0210(IFiscalStore storeFiscal) : base("0210")
        {
            _storeFiscal = storeFiscal;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoComponente);
            AddField(_qtdComponente);
            AddField(_qtdPerda);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento, Item item)
        {
            // Lines are written only for layouts before v_017 and for the listed item types;
            // otherwise the call writes nothing.
            if (_storeFiscal.VersaoLayoutEnum < VersaoLayoutSpedFiscalEnum.v_017 && TipoItemProducao.Contains(item.TipoItem.ToString()))
            {
                // Filtering by item.Codigo before grouping leaves at most one group, whose
                // Quantidade is the item's total finished production across all entries. The query
                // is deferred, so Any and foreach each enumerate it again.
                var itensProduzidosAgrupados = _storeFiscal.BlocoKPeriodo.ItensProduzidos.Where(c => c.CodigoItem == item.Codigo).GroupBy(x => x.CodigoItem).Select(x => new
                {
                    CodigoItem = x.Key,
                    Quantidade = x.Sum(d => d.QuantidadeProducaoAcabada),
                    InsumosConsumidos = x.SelectMany(d => d.InsumosConsumidos)
                });

                var itensTerceirizadosAgrupados = _storeFiscal.BlocoKPeriodo.IndTerItensProduzidos.Where(c => c.CodigoItem == item.Codigo).GroupBy(x => x.CodigoItem).Select(x => new
                {
                    CodigoItem = x.Key,
                    Quantidade = x.Sum(d => d.QuantidadeProduzida),
                    InsumosConsumidos = x.SelectMany(d => d.InsumosConsumidos)
                });
                

                if (itensProduzidosAgrupados.Any())
                {
                    foreach (var itemProducaoAgrupado in itensProduzidosAgrupados)
                    {
                        foreach (var componentes in itemProducaoAgrupado.InsumosConsumidos.GroupBy(c => c.CodigoItem))
                        {
                            _codigoComponente.Value = componentes.Key;
                            // QTD_COMP is component consumption per unit produced: 250 consumed
                            // against 100 produced gives 2.5. A zero or negative production total
                            // gives zero instead of dividing.
                            var qtdComp = itemProducaoAgrupado.Quantidade > decimal.Zero ? componentes.Sum(c => c.QuantidadeConsumida) / itemProducaoAgrupado.Quantidade : decimal.Zero;
                            _qtdComponente.Value = qtdComp;
                            // QTD_PERDA is set to zero on every line written by this method.
                            _qtdPerda.Value = decimal.Zero;

                            AppendLine(stringBuilder);
                        }
                    }
                }

                // Third-party production is used only when the item has no own production, so an
                // item never gets lines from both sources. Its consumption is summed from
                // QuantidadeConsumo and divided by QuantidadeProduzida, with the same zero guard.
                if(!itensProduzidosAgrupados.Any() && itensTerceirizadosAgrupados.Any())
                {
                    foreach (var itemProducaoAgrupao in itensTerceirizadosAgrupados)
                    {
                        foreach (var componentes in itemProducaoAgrupao.InsumosConsumidos.GroupBy(c => c.CodigoItem))
                        {
                            _codigoComponente.Value = componentes.Key;
                            var qtdComp = itemProducaoAgrupao.Quantidade > decimal.Zero ? componentes.Sum(c => c.QuantidadeConsumo) / itemProducaoAgrupao.Quantidade : decimal.Zero;
                            _qtdComponente.Value = qtdComp;
                            _qtdPerda.Value = decimal.Zero;

                            AppendLine(stringBuilder);
                        }
                    }
                }
            }
        }
    }
}
