/*
 * Writes the closing "9" line, whose total is counted across every block of the file. Each block
 * contributes one plus the sum of GetSum over its records. The blank filler is reset before every
 * write.
 */
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesNovaLimaMg.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DES.DesNovaLimaMg.Registros.IssVersao102
{
    public class RegistroTrailler : RegistroDesNovaLimaMg
    {
        private readonly IDesNovaLimaMgStore _desNovaLimaMgStore;
        private readonly IArquivo _arquivo;

        private readonly AlphaDes _brancos = new AlphaDes("Brancos", 294);
        private readonly NumericoDes _totalRegistros = new NumericoDes("totalRegistros", 5);

        public RegistroTrailler(IDesNovaLimaMgStore desNovaLimaMgStore, IArquivo arquivo) : base("9")
        {
            _desNovaLimaMgStore = desNovaLimaMgStore;
            _arquivo = arquivo;

            AddFields();
            SetCamposFixos();
        }

        private void SetCamposFixos()
        {
            _brancos.Value = string.Empty;
        }

        private void AddFields()
        {
            AddField(_brancos);
            AddField(_totalRegistros);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // A long accumulator is used for a total that goes into a 5-digit numeric field.
            var countSum = 0L;

            foreach (var bloco in _arquivo.Blocos)
            {
                countSum += GetCountSum(bloco as IBlocoGia);
            }

            _totalRegistros.Value = countSum;
            _brancos.Value = string.Empty;

            this.AppendLine(stringBuilder);
        }

        /// <summary>
        /// Each block is read as IBlocoGia. One block whose records report 4, 3 and 5 yields 1 + 12
        /// = 13.
        /// </summary>
        private long GetCountSum(IBlocoGia bloco)
        {
            return 1 //Este 1 Representa a contagem do Registro Trailler
             + bloco.Registros.Sum(registro => registro.GetSum());
        }
    }
}
