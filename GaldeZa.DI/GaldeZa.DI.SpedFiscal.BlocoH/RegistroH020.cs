/*
 * Writes H020 lines, one for each group of inventory items that share CST and inventory id.
 * Nothing is written unless the highest inventory id among the items belongs to a main or
 * additional store inventory whose MotivoId is from 1 to 5. Groups with an empty CST or a
 * non-positive quantity are skipped, and each line that is written passes its group's items on to
 * the child records.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoH
{
    public class RegistroH020 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Campos.NumericoCodigoIdentificacao _cstIcms = new Campos.NumericoCodigoIdentificacao("CST_ICMS", 3, true);
        private readonly Campos.Numerico _baseIcms = new Campos.Numerico("BC_ICMS", 18);
        private readonly Campos.Numerico _valorIcms = new Campos.Numerico("VL_ICMS", 18);

        public RegistroH020(IFiscalStore fiscalStore) : base("H020")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }
        private void AddFields()
        {
            AddField(_cstIcms);
            AddField(_baseIcms);
            AddField(_valorIcms);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var inventarios = chaveRegistroSuperior.Select(x => x as InventarioFiscalItem).GroupBy(x => new { x.CstIcms, x.InventarioFiscalId }).ToList();
            var inventarioId = inventarios.Max(c => c.Key.InventarioFiscalId);

            // Both inventory lists are searched, and the motive check applies once for all groups,
            // not per group.
            if ((_fiscalStore.Inventario.Concat(_fiscalStore.InventarioAdicional).Where(c => c.Id == inventarioId && c.MotivoId > 0 && c.MotivoId <= 5).IsEmpty()))
                return;

            foreach (var inventario in inventarios)
            {
                if (!string.IsNullOrEmpty(inventario.Key.CstIcms))
                {
                    var qtdTotal = inventario.Sum(c => c.Qtd);
                    var vlTotal = inventario.Sum(c => c.VlTotal);
                    if (qtdTotal > 0)
                    {
                        var valorMedioUnitario = vlTotal / qtdTotal;
                        // This cuts the average unit value to two decimals without rounding. For
                        // example, 100 / 3 = 33.333… becomes 33.33.
                        var truncado = Math.Truncate(valorMedioUnitario * 100) / 100;
                        _cstIcms.Value = inventario.Key.CstIcms;
                        // The summed base and tax are used when positive. Otherwise the base falls
                        // back to the truncated average, and the tax to the untruncated average
                        // times the first item's rate as a percentage. For example, 33.333… at
                        // rate 18 gives about 6.00.
                        _baseIcms.Value = inventario.Sum(x => x.BaseIcms) > 0 ? inventario.Sum(x => x.BaseIcms) : truncado;
                        _valorIcms.Value = inventario.Sum(x => x.ValorIcms) > 0 ? inventario.Sum(x => x.ValorIcms) : valorMedioUnitario * (inventario.FirstOrDefault().AliquotaIcms / 100m);

                        AppendLine(stringBuilder);
                        AppendFilhos(stringBuilder, inventario);
                    }
                }
            }
        }
    }
}
