/*
 * Writes the type "12" stock lines of the DMA-BA output, but only for a February reference date
 * and only when both an initial and a final inventory id are set. Append groups the initial
 * inventory items by item type, sums their four amounts, and writes one line per type with status
 * "I". It then writes a type "99" line holding the sum over all types. The final inventory follows
 * with status "F". Every line is produced by filling the same shared field objects and then
 * calling AppendLine, so all fields must be set before each call.
 */
using System;
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.SpedFiscal;
using TaxOne.Tipos;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo12_Estoque : RegistroDmaBaWithDefaults
    {
        /// <summary>
        /// The status field takes "I" for initial or "F" for final inventory. The two-character
        /// nature field takes the item type, or "99" on a totals line.
        /// </summary>
        private readonly AlphaDmaBa _statusEstoque = new AlphaDmaBa("STATUS_ESTQ", 1);
        private readonly AlphaDmaBa _tipoNaturezaEstoque = new AlphaDmaBa("TIPO_NAT_ESTQ", 2);
        /// <summary>
        /// The four amount fields are mandatory, 12 positions with scale 2. Each line overwrites
        /// them with the sums for one group, or with the running totals.
        /// </summary>
        private readonly NumericoZeroEsquerda _valorTributadasEstoque = new NumericoZeroEsquerda("VL_TRIBUTADAS_ESTQ", 12, scale: 2, isMandatory: true);
        private readonly NumericoZeroEsquerda _valorIsentasOuNaoTributadasEstoque = new NumericoZeroEsquerda("VL_ISENTAS_OU_NAO_TRIB_ESTQ", 12, scale: 2, isMandatory: true);
        private readonly NumericoZeroEsquerda _valorOutrasEstoque = new NumericoZeroEsquerda("VL_OUTRAS_ESTQ", 12, scale: 2, isMandatory: true);
        private readonly NumericoZeroEsquerda _valorTotalEstoque = new NumericoZeroEsquerda("VL_TOTAL_ESTQ", 12, scale: 2, isMandatory: true);

        /// <summary>
        /// "12" is the record type handed to the base class. The fields are registered once here so
        /// that every later AppendLine call includes them.
        /// </summary>
        public Tipo12_Estoque() : base("12")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_statusEstoque);
            AddField(_tipoNaturezaEstoque);
            AddField(_valorTributadasEstoque);
            AddField(_valorIsentasOuNaoTributadasEstoque);
            AddField(_valorOutrasEstoque);
            AddField(_valorTotalEstoque);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Nothing is written unless a reference date is set, its month is February (Month ==
            // 2), and both inventory ids are neither zero nor null.
            if (ParametroDmaBa.DataReferencia == DateTime.MinValue)
                return;

            if (ParametroDmaBa.DataReferencia.Month != 2)
                return;

            if (ParametroDmaBa.InventarioFiscalIdInicial.IsZeroOrNull())
                return;

            if (ParametroDmaBa.InventarioFiscalIdFinal.IsZeroOrNull())
                return;

            // Both totals accumulators start at zero with type "99". If an inventory list is
            // empty, its totals line is still written, with all amounts zero.
            var listaInventarioFiscalItemInicialTotal = new InventarioFiscalItem
            {
                TipoItem = "99",
                BaseIcms = 0,
                BaseIcmsIsentas = 0,
                BaseIcmsOutras = 0,
                VlTotal = 0
            };

            var listaInventarioFiscalItemFinalTotal = new InventarioFiscalItem
            {
                TipoItem = "99",
                BaseIcms = 0,
                BaseIcmsIsentas = 0,
                BaseIcmsOutras = 0,
                VlTotal = 0
            };

            // Items are summed per TipoItem. For example, two type "01" items with BaseIcms 100
            // and 50 plus one type "02" item with 30 give lines "01" = 150 and "02" = 30. The
            // totals line then gets 180.
            var listaInventarioFiscalItemInicial = ParametroDmaBa.InventarioItensInicial.GroupBy(g => new { g.TipoItem }).Select(s => new InventarioFiscalItem 
            {
                TipoItem = s.Key.TipoItem,
                BaseIcms = s.Sum(x => x.BaseIcms),
                BaseIcmsIsentas = s.Sum(x => x.BaseIcmsIsentas),
                BaseIcmsOutras = s.Sum(x => x.BaseIcmsOutras),
                VlTotal = s.Sum(x => x.VlTotal),                                           
            }).ToList();

            foreach (var item in listaInventarioFiscalItemInicial)
            {
                // The year and month are refilled from the reference date on every line.
                // _anoReferencia and _mesReferencia are not declared in this class, so they come
                // from the base class.
                _statusEstoque.Value = "I";
                _tipoNaturezaEstoque.Value = item.TipoItem;
                _anoReferencia.Value = ParametroDmaBa.DataReferencia.ToString("yyyy");
                _mesReferencia.Value = ParametroDmaBa.DataReferencia.ToString("MM");
                _valorTributadasEstoque.Value = item.BaseIcms;
                _valorIsentasOuNaoTributadasEstoque.Value = item.BaseIcmsIsentas;
                _valorOutrasEstoque.Value = item.BaseIcmsOutras;
                _valorTotalEstoque.Value = item.VlTotal;

                // The running totals are built from the already-grouped sums. This makes the "99"
                // line equal to the sum of the lines written above it.
                listaInventarioFiscalItemInicialTotal.BaseIcms = listaInventarioFiscalItemInicialTotal.BaseIcms + item.BaseIcms;
                listaInventarioFiscalItemInicialTotal.BaseIcmsIsentas = listaInventarioFiscalItemInicialTotal.BaseIcmsIsentas + item.BaseIcmsIsentas;
                listaInventarioFiscalItemInicialTotal.BaseIcmsOutras = listaInventarioFiscalItemInicialTotal.BaseIcmsOutras + item.BaseIcmsOutras;
                listaInventarioFiscalItemInicialTotal.VlTotal = listaInventarioFiscalItemInicialTotal.VlTotal + item.VlTotal;

                // AppendLine writes whatever the shared fields hold at this moment. It must
                // therefore come after all of them are assigned for this group.
                AppendLine(stringBuilder);
            }
            // The initial totals line is always written once the checks above pass. It reuses the
            // same fields, now filled from the accumulator.
            _statusEstoque.Value = "I";
            _tipoNaturezaEstoque.Value = listaInventarioFiscalItemInicialTotal.TipoItem;
            _anoReferencia.Value = ParametroDmaBa.DataReferencia.ToString("yyyy");
            _mesReferencia.Value = ParametroDmaBa.DataReferencia.ToString("MM");
            _valorTributadasEstoque.Value = listaInventarioFiscalItemInicialTotal.BaseIcms;
            _valorIsentasOuNaoTributadasEstoque.Value = listaInventarioFiscalItemInicialTotal.BaseIcmsIsentas;
            _valorOutrasEstoque.Value = listaInventarioFiscalItemInicialTotal.BaseIcmsOutras;
            _valorTotalEstoque.Value = listaInventarioFiscalItemInicialTotal.VlTotal;

            AppendLine(stringBuilder);

            // The final inventory goes through the same grouping and summing as the initial one.
            // Its lines come after the initial totals line, because it is processed second.
            var listaInventarioFiscalItemFinal = ParametroDmaBa.InventarioItensFinal.GroupBy(g => new { g.TipoItem }).Select(s => new InventarioFiscalItem
            {
                TipoItem = s.Key.TipoItem,
                BaseIcms = s.Sum(x => x.BaseIcms),
                BaseIcmsIsentas = s.Sum(x => x.BaseIcmsIsentas),
                BaseIcmsOutras = s.Sum(x => x.BaseIcmsOutras),
                VlTotal = s.Sum(x => x.VlTotal),
            }).ToList();

            foreach (var item in listaInventarioFiscalItemFinal)
            {
                // The status is set to "F" on every line so no value left over from the initial
                // section survives.
                _statusEstoque.Value = "F";
                _tipoNaturezaEstoque.Value = item.TipoItem;
                _anoReferencia.Value = ParametroDmaBa.DataReferencia.ToString("yyyy");
                _mesReferencia.Value = ParametroDmaBa.DataReferencia.ToString("MM");
                _valorTributadasEstoque.Value = item.BaseIcms;
                _valorIsentasOuNaoTributadasEstoque.Value = item.BaseIcmsIsentas;
                _valorOutrasEstoque.Value = item.BaseIcmsOutras;
                _valorTotalEstoque.Value = item.VlTotal;

                listaInventarioFiscalItemFinalTotal.BaseIcms = listaInventarioFiscalItemFinalTotal.BaseIcms + item.BaseIcms;
                listaInventarioFiscalItemFinalTotal.BaseIcmsIsentas = listaInventarioFiscalItemFinalTotal.BaseIcmsIsentas + item.BaseIcmsIsentas;
                listaInventarioFiscalItemFinalTotal.BaseIcmsOutras = listaInventarioFiscalItemFinalTotal.BaseIcmsOutras + item.BaseIcmsOutras;
                listaInventarioFiscalItemFinalTotal.VlTotal = listaInventarioFiscalItemFinalTotal.VlTotal + item.VlTotal;

                AppendLine(stringBuilder);

            }

            // The final "99" totals line closes the record's output. Its amounts are the sums of
            // the final per-type lines.
            _statusEstoque.Value = "F";
            _tipoNaturezaEstoque.Value = listaInventarioFiscalItemFinalTotal.TipoItem;
            _anoReferencia.Value = ParametroDmaBa.DataReferencia.ToString("yyyy");
            _mesReferencia.Value = ParametroDmaBa.DataReferencia.ToString("MM");
            _valorTributadasEstoque.Value = listaInventarioFiscalItemFinalTotal.BaseIcms;
            _valorIsentasOuNaoTributadasEstoque.Value = listaInventarioFiscalItemFinalTotal.BaseIcmsIsentas;
            _valorOutrasEstoque.Value = listaInventarioFiscalItemFinalTotal.BaseIcmsOutras;
            _valorTotalEstoque.Value = listaInventarioFiscalItemFinalTotal.VlTotal;

            AppendLine(stringBuilder);


        }
    }
}
