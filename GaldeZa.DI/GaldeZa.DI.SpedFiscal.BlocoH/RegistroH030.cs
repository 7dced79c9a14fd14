/*
 * Writes H030 lines, but only when the highest inventory id among the items belongs to a main or
 * additional store inventory with MotivoId 6. Items are grouped by inventory id and item. A group
 * whose ICMS ST and quantity both sum above zero gets a line with its summed ICMS, ST base and ST
 * value, FCP set to zero, and then passes its items to the child records. Any other group gets an
 * all-zero line with no children when the entity's UF is exactly "MG", and no line otherwise.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoH
{
    public class RegistroH030 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Campos.Numerico _valormediounitarioIcms = new Campos.Numerico("VL_ICMS_OP", 18, scale: 6);
        private readonly Campos.Numerico _valormediounitariobaseIcmsSt = new Campos.Numerico("VL_BC_ICMS_ST", 18, scale: 6);
        private readonly Campos.Numerico _valormediounitarioIcmsSt = new Campos.Numerico("VL_ICMS_ST", 18, scale: 6);
        private readonly Campos.Numerico _valormediounitarioFcpSt = new Campos.Numerico("VL_FCP", 18, scale: 6);
        
        public RegistroH030(IFiscalStore fiscalStore) : base("H030")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }
        private void AddFields()
        {
            AddField(_valormediounitarioIcms);
            AddField(_valormediounitariobaseIcmsSt);
            AddField(_valormediounitarioIcmsSt);
            AddField(_valormediounitarioFcpSt);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var inventarios = chaveRegistroSuperior.Select(x => x as InventarioFiscalItem).GroupBy(x => new
            {
                x.InventarioFiscalId,
                x.Item
            })
            .ToList();
            var inventarioId = inventarios.Max(c => c.Key.InventarioFiscalId);
            if (!(_fiscalStore.Inventario.Concat(_fiscalStore.InventarioAdicional).Where(c => c.Id == inventarioId && c.MotivoId == 6).IsEmpty()))
            {
                foreach (var inventario in inventarios)
                {
                    if (inventario.Sum(c => c.ValorIcmsSt) > 0)
                    {
                        if (inventario.Sum(c => c.Qtd) > 0)
                        {
                            // The fields receive plain group sums, not values divided by quantity.
                            // Quantity only decides whether the line is written.
                            var vlIcmsOperacao = inventario.Sum(c => c.ValorIcms);
                            var baseIcmsSt = inventario.Sum(c => c.BaseIcmsSt);
                            var valorIcmsSt = inventario.Sum(c => c.ValorIcmsSt);
                            _valormediounitarioIcms.Value = vlIcmsOperacao;
                            _valormediounitariobaseIcmsSt.Value = baseIcmsSt;
                            _valormediounitarioIcmsSt.Value = valorIcmsSt;
                            _valormediounitarioFcpSt.Value = 0;
                            AppendLine(stringBuilder);
                            AppendFilhos(stringBuilder, inventario);
                            // Skipping ahead means a group never gets both its data line and the
                            // MG zero line.
                            continue;
                        }
                    }
                    // This is reached when the ST sum or the quantity sum is zero or less. The
                    // comparison is an exact, case-sensitive string match.
                    if (_fiscalStore.Entidade.UF.Equals("MG"))
                    {
                        _valormediounitarioIcms.Value = 0;
                        _valormediounitariobaseIcmsSt.Value = 0;
                        _valormediounitarioIcmsSt.Value = 0;
                        _valormediounitarioFcpSt.Value = 0;
                        AppendLine(stringBuilder);
                    }
                }
            }            
        }
    }
}
