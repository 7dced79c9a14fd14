/*
 * Writes GIA-RJ record 0180, one line per deduction occurrence. It first finds each occurrence's
 * highest subtype, then joins ICMS adjustments through their UF links to the occurrences whose
 * subtype is 14. The values are grouped per occurrence before the shared field objects are filled
 * and appended line by line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    /// <summary>
    /// Registro 0180 da GIA-RJ, entre o 0170 (estornos de débito) e o 0190: as deduções da apuração, uma linha por ocorrência
    /// da tabela da GIA (ApuracaoGiaRio) de subtipo 14, a das deduções, com a soma dos ajustes ligados a ela, como os seus vizinhos.
    /// </summary>
    public class RegistroDeducoes : RegistroGiaRj, IRegistroMovimentoGiaRj
    {
        /// <summary>
        /// Subtype that marks an occurrence as a deduction; it is compared with the highest subtype
        /// recorded for each sequential.
        /// </summary>
        private const int SubTipoDeducoes = 14;

        private readonly IGiaRjStore _giaRjStore;
        /// <summary>
        /// The identifier is set to 2 once in the constructor and is never changed during Append,
        /// so every 0180 line carries it.
        /// </summary>
        private readonly NumericoGiaSp _identificador = new NumericoGiaSp("identificador", 15, true, true);
        private readonly NumericoGiaSp _seqOcorrencia = new NumericoGiaSp("Seqüencial da Ocorrência", 5, true, true);
        private readonly NumericoGiaSp _valorDeducao = new NumericoGiaSp("valorDeducao", 15, true, true, 2);
        private readonly AlphaGiaSp _descricao = new AlphaGiaSp("Descricao", 150);
        private readonly AlphaGiaSp _valorComplementar1 = new AlphaGiaSp("valorComplementar1", 120);
        private readonly AlphaGiaSp _valorComplementar2 = new AlphaGiaSp("valorComplementar2", 120);
        private readonly AlphaGiaSp _valorComplementar3 = new AlphaGiaSp("valorComplementar3", 120);
        private readonly AlphaGiaSp _valorComplementar4 = new AlphaGiaSp("valorComplementar4", 120);
        private readonly AlphaGiaSp _valorComplementar5 = new AlphaGiaSp("valorComplementar5", 120);
        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 56);

        public RegistroDeducoes(IGiaRjStore giaRjStore) : base("0180")
        {
            _giaRjStore = giaRjStore;
            AddField(_identificador);
            AddField(_seqOcorrencia);
            AddField(_valorDeducao);
            AddField(_descricao);
            AddField(_valorComplementar1);
            AddField(_valorComplementar2);
            AddField(_valorComplementar3);
            AddField(_valorComplementar4);
            AddField(_valorComplementar5);
            AddField(_filler);
            // The field order in the constructor gives the column order of the positional line, so
            // moving an AddField call shifts the layout.
            _identificador.Value = 2;
        }

        public override void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // An occurrence whose rows carry several subtypes is classed only by its highest one,
            // so an occurrence with subtypes 3 and 14 counts as a deduction.
            var subTipos = _giaRjStore.ApuracaoGiaRio.GroupBy(g => g.SequencialCorrencia).Select(g => new { Sequencial = g.Key, SubTipo = g.Max(c => c.SubTipo) });
            // Gia is text while Sequencial is numeric, so the join compares Sequencial.ToString()
            // with it. Adjustments of 100.00 and 50.00 on occurrence 3 give one line with sequence
            // 3 and value 150.00. Text columns take the greatest value in the group.
            var deducoes = from ajuste in _giaRjStore.AjusteApuracaoIcms
                           join uf in _giaRjStore.AjusteApuracaoUfs on ajuste.AjusteApuracao equals uf.AjusteApuracaoID
                           join ocorrencia in subTipos on uf.Gia equals ocorrencia.Sequencial.ToString()
                           where ocorrencia.SubTipo == SubTipoDeducoes
                           group ajuste by ocorrencia.Sequencial into g
                           select new { Sequencial = g.Key, Valor = g.Sum(c => c.Valor), Complemento = g.Max(c => c.Complemento), TipoDado1 = g.Max(c => c.TipoDado1), TipoDado2 = g.Max(c => c.TipoDado2), TipoDado3 = g.Max(c => c.TipoDado3) };

            // The same field objects are reused for every line. Fields not assigned here, such as
            // complements 4 and 5 and the filler, keep whatever they already held. When there are
            // no deductions, no line is written.
            foreach (var deducao in deducoes)
            {
                _seqOcorrencia.Value = deducao.Sequencial;
                _valorDeducao.Value = deducao.Valor;
                _descricao.Value = deducao.Complemento;
                _valorComplementar1.Value = deducao.TipoDado1;
                _valorComplementar2.Value = deducao.TipoDado2;
                _valorComplementar3.Value = deducao.TipoDado3;
                AppendLine(stringBuilder);
            }
        }
    }
}
