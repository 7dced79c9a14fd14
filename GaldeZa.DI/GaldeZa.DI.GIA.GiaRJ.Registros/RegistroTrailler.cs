/*
 * Builds the closing record with code "9999" for a GIA-RJ file. Append works out its values only
 * at write time. It counts lines across every block of the file it was given and adds up a money
 * total from the store's movements and credit adjustments. It then fills the four fields and
 * writes the line.
 */
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroTrailler : RegistroGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;
        private readonly IArquivo _arquivo;
        public RegistroTrailler(IGiaRjStore giaRjStore, IArquivo arquivo)
             : base("9999")
        {
            _giaRjStore = giaRjStore;
            _arquivo = arquivo;
            AddFields();
        }
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 25, true, true, 2);
        private readonly NumericoGiaSp _totalDeclaracoes = new NumericoGiaSp("totalDeclaracoes", 5, true, true);
        private readonly NumericoGiaSp _totalRegistros = new NumericoGiaSp("totalRegistros", 5, true, true);
        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 806);

        private void AddFields()
        {
            AddField(_valor);
            AddField(_totalDeclaracoes);
            AddField(_totalRegistros);
            AddField(_filler);

        }
        public override void Append(IStringBuilder stringBuilder)
        {

            // Holds a count of lines, not money; it ends up in the record-count field.
            var valorTotalBlocos = 0L;

            foreach (var bloco in _arquivo.Blocos)
            {
                valorTotalBlocos += GetCountSum(bloco as IBlocoGia);
            }

            // Entries and exits each sum seven value columns. The interstate totals below add only
            // three or four of those columns.
            var valorTotalMovimentos = _giaRjStore.Movimentos.SomenteEntradas().Sum(c => c.ValorContabil + c.BaseIcms + c.ValorIcms + c.ValorIcsmIsentas + c.ValorIcmsOutras + c.ValorIcmsSt + c.BaseIcmsSt);

            var valorTotalSaidas = _giaRjStore.Movimentos.SomenteSaidas().Sum(c => c.ValorContabil + c.BaseIcms + c.ValorIcms + c.ValorIcsmIsentas + c.ValorIcmsOutras + c.ValorIcmsSt + c.BaseIcmsSt);

            var valorTotalEntradasInterestaduais = _giaRjStore.Movimentos.SomenteEntradasInterestaduais().Sum(c => c.ValorContabil + c.BaseIcms + c.ValorIcmsOutras);

            var valorTotalSaidasInterestaduais = _giaRjStore.Movimentos.SomenteSaidasInterestaduais().Sum(c => c.ValorContabil + c.BaseIcms + c.ValorIcmsOutras + c.ValorIcmsSt);

            // Joins adjustments to their UF rows by adjustment id, then to apuração rows whose
            // sequential number, as text, equals the UF row's Gia value. Grouping by sequential
            // number and Valor keeps one entry per distinct pair. If two joined rows both have
            // sequential 1 and Valor 10, only 10 is added.
            var valorTotalCreditos = _giaRjStore.AjusteApuracaoIcms.Join(_giaRjStore.AjusteApuracaoUfs, (t0) => t0.AjusteApuracao, (t1) => t1.AjusteApuracaoID, (t0, t1) => new { t0, t1 }).Join(_giaRjStore.ApuracaoGiaRio, (a) => a.t1.Gia, (t2) => t2.SequencialCorrencia.ToString(), (a, t2) => new { a, t2 }).GroupBy(a => new { a.t2.SequencialCorrencia, a.a.t0.Valor }, a => a.t2).Select(credito => new
            {
                credito
            }).Sum(v => v.credito.Key.Valor);

                        // The value field receives the sum of all five totals.
                        _valor.Value = (valorTotalMovimentos + valorTotalSaidas + valorTotalEntradasInterestaduais + valorTotalSaidasInterestaduais + valorTotalCreditos);
            // The declaration count is fixed at 1.
            _totalDeclaracoes.Value = 1;
            _totalRegistros.Value = valorTotalBlocos;
            AppendLine(stringBuilder);
        }
        /// <summary>
        /// Adds one line for the block's own header to what its records report. A block whose
        /// records report 3 and 4 gives 1 + 3 + 4 = 8.
        /// </summary>
        private long GetCountSum(IBlocoGia bloco)
        {
            // 1 para linha do header do Bloco
            return 1 + bloco.Registros.Sum(registro => registro.GetSum());
        }

    }
}
