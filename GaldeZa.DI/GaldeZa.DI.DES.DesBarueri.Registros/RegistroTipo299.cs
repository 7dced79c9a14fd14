/*
 * Writes the single line of record type 299, with totals for the entry movements: the value of
 * services taken and the part of it that is not in the ISS base.
 */
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DES.DesBarueri.Registros
{
    public class RegistroTipo299 : RegistroDesBarueri
    {
        private readonly IDesBarueriRepository _desBarueriStore;
        private readonly IArquivo _arquivo;
        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegristro", 3, true, true);
        private readonly NumericoDes _valorTotalServicosTomados = new NumericoDes("ValorTotalServicosTomados", 15, true, true);
        private readonly NumericoDes _valorTotalNaoInclusoBase = new NumericoDes("ValorTotalNaoInclusoBase", 15, true, true);
        public RegistroTipo299(IDesBarueriRepository desBarueriStore, IArquivo arquivo) : base("299")
        {
            _desBarueriStore = desBarueriStore;
            _arquivo = arquivo;
            AddFields();
        }
        private void AddFields()
        {
            AddField(_valorTotalServicosTomados);
            AddField(_valorTotalNaoInclusoBase);
        }
        public override void Append(IStringBuilder stringBuilder)
        {

            var entradas = _desBarueriStore.Movimentos.SomenteEntradas();
            // The base total uses a separate filter over all repository movements, not only over
            // the entries.
            var valorBase_ISS = _desBarueriStore.Movimentos.SomenteValorBaseISS();

            // Sum over an empty sequence gives 0, so a period with no entries writes zero totals.
            decimal valorEntrada = entradas.Sum(c => c.ValorMercadoria);

            decimal valorBaseiss = valorBase_ISS.Sum(vbiss => vbiss.ValorBaseIss);
            
            _valorTotalServicosTomados.Value = valorEntrada;
            
            // Example: entries worth 1500.00 with a base total of 1200.00 give 300.00.
            _valorTotalNaoInclusoBase.Value = valorEntrada - valorBaseiss;
            AppendLine(stringBuilder);
        }

    }
}
