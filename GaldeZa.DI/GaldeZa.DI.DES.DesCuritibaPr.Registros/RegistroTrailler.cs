/*
 * Builds the closing "T" line of the DES file. It counts the lines already produced in each block
 * of the file and totals the non-cancelled movements into outgoing and incoming values. It then
 * writes those numbers, zero deductions, blank filler and a closing "." character. Because it
 * reads the line counters of the other records, it must append after them, and BlocoDesPr adds it
 * after the header.
 */
using System.Linq;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesCuritibaPr.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DES.DesCuritibaPr.Registros
{
    public class RegistroTrailler : RegistroDesPr
    {
        private readonly IDesPrStore _desPrStore;
        private readonly IArquivo _arquivo;
        private const string CodigoIbgeCuritiba = "4106902";

        /// <summary>
        /// Columns are written in the order AddFields registers them, after the REG value "T" that
        /// the base constructor sets.
        /// </summary>
        private readonly NumericoDes _totalRegistros = new NumericoDes("totalRegistros", 8, true, true, 0); //Numérico. Inteiro. Obrigatório. 0008
        private readonly NumericoDes _valorTotalDocumentosEmitidos = new NumericoDes("ValorTotalDocumentosEmitidos", 15, true, true, 2);
        private readonly NumericoDes _valorTotalDeducoesEmitidos = new NumericoDes("ValorTotalDeducoes", 15, true, true, 2);
        private readonly NumericoDes _valorTotalRecebidos = new NumericoDes("ValorTotalRecebidos", 15, true, true, 2);
        private readonly NumericoDes _valorTotalDeducoesRecebidos = new NumericoDes("ValorTotalRecebidos", 15, true, true, 2);
        private readonly AlphaDes _brancos = new AlphaDes("Brancos", 326, false, false); //Alfabético. Caractere-Branco. Facultativo. TAMANHO MÁXIMO 326.
        private const string CaracterFixoEncerramento = ".";
        private readonly AlphaDes _caracterFixo = new AlphaDes("CaracterFixo ", 1, false, false);

        public RegistroTrailler(IDesPrStore giaRjStore, IArquivo arquivo)
            : base("T")
        {
            _desPrStore = giaRjStore;
            _arquivo = arquivo;
            AddFields();
            SetCamposFixos();
        }

        private void SetCamposFixos()
        {
            _brancos.Value = string.Empty;
            _caracterFixo.Value = CaracterFixoEncerramento;
        }

        private void AddFields()
        {
            AddField(_totalRegistros);
            AddField(_valorTotalDocumentosEmitidos);
            AddField(_valorTotalDeducoesEmitidos);
            AddField(_valorTotalRecebidos);
            AddField(_valorTotalDeducoesRecebidos);
            AddField(_brancos);
            AddField(_caracterFixo);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Cancelled movements are left out of both totals.
            var notasSaida = _desPrStore.Movimentos.Where(mov => !mov.IsCancelado);

            // When the store flag is set, movements whose CodIBGE equals CodigoIbgeCuritiba are
            // also dropped from both the outgoing and the incoming sum.
            if (_desPrStore.DesconsiderarNotasDeCuritiba)
                notasSaida = notasSaida.Where(mov => mov.CodIBGE != CodigoIbgeCuritiba);

            // The same filtered sequence is split by the SomenteSaidas and SomenteEntradas
            // extensions. The query is lazy, so Movimentos is enumerated once per sum and must
            // already be loaded. DesPrArquivo.CreateFile calls LoadMovimento before writing for
            // this reason.
            var totalNotasSaida = notasSaida.SomenteSaidas().Sum(mov => mov.ValorContabil);
            var totalNotasEntrada = notasSaida.SomenteEntradas().Sum(mov => mov.ValorContabil);

            var registros = 0L;

            // Each block is cast to IBlocoGia, so every block in the file is expected to implement
            // it.
            foreach (var bloco in _arquivo.Blocos)
            {
                registros += GetCountSum(bloco as IBlocoGia);
            }

            _totalRegistros.Value = registros;
            _valorTotalDocumentosEmitidos.Value = totalNotasSaida;
            // Both deduction totals are written as zero.
            _valorTotalDeducoesEmitidos.Value = 0m;
            _valorTotalRecebidos.Value = totalNotasEntrada;
            _valorTotalDeducoesRecebidos.Value = 0m;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Adds 1 for the block to the GetSum of each of its records. For example, take a header
        /// appended once (Count 1) whose Registros hold children with Count 2 and 5, plus this
        /// trailer still at Count 0. The result is 1 + (2 + 5 + 1) + 0 = 9.
        /// </summary>
        private long GetCountSum(IBlocoGia bloco)
        {
            return 1 + bloco.Registros.Sum(registro => registro.GetSum());
        }
    }
}
