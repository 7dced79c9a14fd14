/*
 * Writes the trailer line of record type 900. It holds a record count gathered from the file's
 * blocks and the combined accounting value of all entry and exit movements.
 */
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DES.DesBarueri.Registros
{
    public class RegistroTipo900 : RegistroDesBarueri
    {
        private readonly IDesBarueriRepository _desBarueriStore;
        private readonly IArquivo _arquivo;
        private readonly NumericoDes _tipoDoRegistro = new NumericoDes("TipoDoRegristro", 3, true, true);
        private readonly NumericoDes _totalRegistros = new NumericoDes("totalRegistros", 7, true, true);
        private readonly NumericoDes _valorTotalServicos = new NumericoDes("ValorTotalServicos", 15, true, true);
        private readonly NumericoDes _valorTotalValoresNaoInclusos = new NumericoDes("ValorTotalValoresNaoInclusos", 15, true, true);

        public RegistroTipo900(IDesBarueriRepository desBarueriStore, IArquivo arquivo) : base("900")
        {
            _desBarueriStore = desBarueriStore;
            _arquivo = arquivo;
            AddFields();
        }
        private void AddFields()
        {
            AddField(_totalRegistros);
            AddField(_valorTotalServicos);
            AddField(_valorTotalValoresNaoInclusos);
        }
        public override void Append(IStringBuilder stringBuilder)
        {
            long contagem = 0;
            // Each block is read through IBlocoGia, and its count is added to the running total.
            foreach (var bloco in _arquivo.Blocos)
            {
                contagem += GetCountSum(bloco as IBlocoGia);
            }

            var entradas = _desBarueriStore.Movimentos.SomenteEntradas();
            var saidas = _desBarueriStore.Movimentos.SomenteSaidas();

            // These totals use ValorContabil, while record 299 uses ValorMercadoria.
            decimal valorMovimentoEntrada = entradas.Sum(c => c.ValorContabil);
            decimal valorMovimentoSaida = saidas.Sum(c => c.ValorContabil);

            
            _totalRegistros.Value = contagem;
            
            // Example: exits of 2000.00 plus entries of 500.00 give 2500.00.
            _valorTotalServicos.Value = (valorMovimentoSaida + valorMovimentoEntrada);
            // A fixed string of fifteen zeros fills the whole 15-wide field.
            _valorTotalValoresNaoInclusos.Value = "000000000000000";
            AppendLine(stringBuilder);
        }

        private long GetCountSum(IBlocoGia bloco)
        {
            // Counts the block itself as 1 plus each record's GetSum, so records returning 3 and 2
            // give 6.
            return 1 + bloco.Registros.Sum(registro => { return registro.GetSum(); });
        }
    }
}
