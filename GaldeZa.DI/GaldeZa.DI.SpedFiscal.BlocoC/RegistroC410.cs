/*
 * Writes C410 lines under a Z reduction, summing PIS and COFINS for each MovEcfId group of that
 * reduction's items; nothing is written under profile C.
 */
using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using System.Linq;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC410 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Campos.Numerico _valorPis = new Campos.Numerico("VL_PIS", 18, false, false, 2);
        private readonly Campos.Numerico _valorCofins = new Campos.Numerico("VL_COFINS", 18, false, false, 2);

        public RegistroC410(IFiscalStore fiscalStore) : base("C410")
        {
            this._fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(this._valorPis);
            AddField(this._valorCofins);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Under the perfilC profile no C410 line is produced, whatever the key.
            if (_fiscalStore.PerfilSpedFiscalEnum == PerfilSpedFiscalEnum.perfilC)
                return;

            if (!(chaveRegistroSuperior.FirstOrDefault() is ReducaoZ reducao))
                return;

            // Items are narrowed by SomenteReducaoZ and SomenteComPisOuCofins, then one line is
            // written for each distinct MovEcfId. For example, two items sharing a MovEcfId with
            // ValorPis 1.50 and 2.25 give one line with VL_PIS 3.75.
            foreach (var itensAgrupadoPorRazao in _fiscalStore.ItensDaReducao.SomenteReducaoZ(reducao).SomenteComPisOuCofins().GroupBy(c => c.MovEcfId))
            {
                this._valorPis.Value = itensAgrupadoPorRazao.Sum(c => c.ValorPis);
                this._valorCofins.Value = itensAgrupadoPorRazao.Sum(c => c.ValorCofins);

                AppendLine(stringBuilder);
            }
        }
    }
}
