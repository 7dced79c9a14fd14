/*
 * Writes the single closing Z line. Its last field is a total built from every block of the
 * IArquivo given at construction, adding GetSum of each record in each block. The header fields
 * come from the IGiaToStore as in the other segments. The total is read when Append runs, so it
 * reflects what the records report at that moment.
 */
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class SegmentoZ : RegistroGiaTo
    {
        private readonly IGiaToStore _giaToStore;
        private readonly IArquivo _arquivo;

        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9, false);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2, false);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno", true, "MMyyyy");
        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true, 0);
        private readonly NumericoGiaSp _totalRegistros = new NumericoGiaSp("Total", 3, true, true, 0);

        public SegmentoZ(IGiaToStore giaToStore, IArquivo arquivo) : base("Z")
        {
            _giaToStore = giaToStore;
            _arquivo = arquivo;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_vazio);
            AddField(_peridoReferencia);
            AddField(_retificacao);
            AddField(_totalRegistros);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            long totalRegistros = 0;

            foreach (var bloco in _arquivo.Blocos)
            {
                // Each block is cast with as IBlocoGia and passed straight to GetCountSum, which
                // reads its Registros, so every block in the file is expected to implement
                // IBlocoGia.
                totalRegistros += GetCountSum(bloco as IBlocoGia);
            }

            var entidade = _giaToStore.Entidade;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = (string)string.Empty;
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            _retificacao.Value = (decimal)0;
            _totalRegistros.Value = totalRegistros;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Adds up GetSum over the block's records; a block with no records contributes 0.
        /// </summary>
        private long GetCountSum(IBlocoGia bloco)
        {
            long total = 0;

            foreach (IRegistroGia registro in bloco.Registros)
            {
                total += registro.GetSum();
            }

            return total;
        }
    }
}
