/*
 * Writes a single type "199" line carrying two totals computed from all the repository's
 * movements. The first total is ValorContabil summed over movements kept by SomenteEntradas plus
 * those kept by SomenteSaidas. The second total uses only SomenteSaidas movements: the gap between
 * ValorMercadoria and ValorBaseIss, plus ValorDesconto where DescontoCondicionado is "Y".
 */
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DES.DesBarueri.Registros
{
    public class RegistroTipo199 : RegistroDesBarueri
    {
        private readonly IDesBarueriRepository _desBarueriStore;
        private readonly IArquivo _arquivo;
        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegristro", 3, true, true);
        private readonly NumericoDes _valorTotalServicos = new NumericoDes("ValorTotalServicos", 15, true, true);
        private readonly NumericoDes _valorTotalNaoInclusoBase = new NumericoDes("ValorTotalNaoInclusoBase", 15, true, true);

        public RegistroTipo199(IDesBarueriRepository desBarueriStore, IArquivo arquivo) : base("199")
        {
            _desBarueriStore = desBarueriStore;
            _arquivo = arquivo;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorTotalServicos);
            AddField(_valorTotalNaoInclusoBase);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var registrosEntrada = _desBarueriStore.Movimentos.SomenteEntradas();
            var valorTotalEntrada = registrosEntrada.Sum(c => c.ValorContabil);

            var registrosSaida = _desBarueriStore.Movimentos.SomenteSaidas();
            var valorTotalSaida = registrosSaida.Sum(c => c.ValorContabil);
            var totalDescontosNaoPagosNaNF = registrosSaida.Sum(c => c.ValorMercadoria - c.ValorBaseIss);
            // Only the exact string "Y" counts; any other value adds 0. Example: ValorMercadoria
            // 100 and 80 with ValorBaseIss 90 and 80 give a gap of 10 + 0. If one of them is
            // flagged "Y" with ValorDesconto 5, the second total is 15.
            var totalDescontoCondicionado = registrosSaida.Sum(c => c.DescontoCondicionado == "Y" ? c.ValorDesconto : 0);

            // Both totals are assigned just before AppendLine, so the line reflects the
            // repository's movements at the moment of this call.
            _valorTotalServicos.Value = valorTotalSaida + valorTotalEntrada;
            _valorTotalNaoInclusoBase.Value = totalDescontosNaoPagosNaNF + totalDescontoCondicionado;
            AppendLine(stringBuilder);
        }
        /// <summary>
        /// Returns one plus the sum of GetSum over the block's records, so a block with no records
        /// yields 1.
        /// </summary>
        private long GetCountSum(IBlocoGia bloco)
        {
            return 1 + bloco.Registros.Sum(registro => registro.GetSum());
        }
    }
}
