/*
 * Writes record 1975 lines as children of a 1970 item. The override takes the parent item from the
 * first chaveRegistroSuperior value and passes its RegistrosSpedFiscal1975 to the overload below,
 * which writes one line per entry.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1975 : Registro, IRegistroFilho
    {
        private readonly Numerico ALIQ_IMP_BASE = new Numerico("ALIQ_IMP_BASE", 18, true, false, 2);
        private readonly Numerico G3_10 = new Numerico("G3_10", 18, true, false, 2);
        private readonly Numerico G3_11 = new Numerico("G3_11", 18, true, false, 2);
        private readonly Numerico G3_12 = new Numerico("G3_12", 18, true, false, 2);

        public Registro1975() : base("1975")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(ALIQ_IMP_BASE);
            AddField(G3_10);
            AddField(G3_11);
            AddField(G3_12);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The as-cast yields null when no key is passed or the first key is not a
            // SpedFiscal1970, and the method then writes nothing.
            var spedFiscal1970 = chaveRegistroSuperior.FirstOrDefault() as SpedFiscalGIAF.SpedFiscal1970;
            if(spedFiscal1970==null)return;
            Append(stringBuilder,spedFiscal1970.RegistrosSpedFiscal1975);
        }

        /// <summary>
        /// Entries are dynamic, so the four member names are bound at run time. An entry missing
        /// one of them throws RuntimeBinderException when it is read, rather than failing at
        /// compile time.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<dynamic> spedFiscal1975List)
        {
            foreach (var item in spedFiscal1975List)
            {
                ALIQ_IMP_BASE.Value = item.AliquotaIncidenteSobreImportacoesBase;
                G3_10.Value = item.SaidasIncentivadasPI;
                G3_11.Value = item.ImportacoesBaseCreditoPresumido;
                G3_12.Value = item.CreditoPresumidoSaidasInternas;
                AppendLine(stringBuilder);
            }
        }
    }
}
