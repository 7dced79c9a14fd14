/*
 * Writes one H060 line per NCM in the inventory list, carrying the sum of VlTotal over that NCM's
 * rows.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.SefII.BlocoH
{
    public class RegistroH060 : Registro, IRegistroFilhoInventario
    {
        private readonly NumericoCodigoIdentificacao _codigoNcm = new NumericoCodigoIdentificacao("COD_NCM", 8, true);
        private readonly Numerico _valorSubtotalNcm = new Numerico("VL_SUB_NCM", 1, false, false, 2);

        public RegistroH060() : base("H060")
        {
            AddField();
        }

        private void AddField()
        {
            AddField(_codigoNcm);
            AddField(_valorSubtotalNcm);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<InventarioFiscalItem> inventarios)
        {
            foreach (var ncms in inventarios.GroupBy(c => c.Ncm))
            {
                // Each pass sets the same NCM and the same group total, so after the loop the
                // fields hold the group's key and its sum.
                foreach (var inventario in ncms)
                {
                    _codigoNcm.Value = inventario.Ncm;
                    _valorSubtotalNcm.Value = ncms.Sum(c => c.VlTotal);
                }

                // Example: two rows with one NCM, worth 10 and 20, produce a single line totalling
                // 30.
                AppendLine(stringBuilder);
            }
        }
    }
}
