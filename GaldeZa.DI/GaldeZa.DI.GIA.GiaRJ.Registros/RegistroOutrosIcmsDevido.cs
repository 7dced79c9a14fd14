/*
 * Writes "0200" lines from ICMS apportionment adjustments whose sequence has 35 as its highest
 * SubTipo in ApuracaoGiaRio. It follows the same path as the other-debits record: the constructor
 * registers the fields and pins the identifier, then Append joins the adjustment tables to the
 * per-sequence SubTipo maxima and aggregates per sequence. It assigns one group's values to the
 * shared field objects before each AppendLine call. Only the record code and the SubTipo filter
 * separate the two records.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroOutrosIcmsDevido : RegistroGiaRj, IRegistroMovimentoGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;
        private readonly NumericoGiaSp _identificador = new NumericoGiaSp("identificador", 15, true, true);
        private readonly NumericoGiaSp _seqOcorrencia = new NumericoGiaSp("Seqüencial da Ocorrência", 5, true, true);
        private readonly NumericoGiaSp _valorLancamento = new NumericoGiaSp("valorLancamento", 15, true, true, 2);
        private readonly AlphaGiaSp _descricao = new AlphaGiaSp("Descricao", 150);
        private readonly AlphaGiaSp _valorComplementar1 = new AlphaGiaSp("valorComplementar1", 120);
        private readonly AlphaGiaSp _valorComplementar2 = new AlphaGiaSp("valorComplementar2", 120);
        private readonly AlphaGiaSp _valorComplementar3 = new AlphaGiaSp("valorComplementar3", 120);
        private readonly AlphaGiaSp _valorComplementar4 = new AlphaGiaSp("valorComplementar4", 120);
        private readonly AlphaGiaSp _valorComplementar5 = new AlphaGiaSp("valorComplementar5", 120);
        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 56);

        /// <summary>
        /// Passes record code "0200" to the base. The identifier stays 2 because Append never
        /// assigns it.
        /// </summary>
        public RegistroOutrosIcmsDevido(IGiaRjStore giaRjStore) : base("0200")
        {
            _giaRjStore = giaRjStore;
            AddFields();
            _identificador.Value = 2;
        }

        /// <summary>
        /// AddField is called in the declaration order of the fields. Reordering these calls
        /// changes the order in which the base receives them.
        /// </summary>
        private void AddFields()
        {
            AddField(_identificador);
            AddField(_seqOcorrencia);
            AddField(_valorLancamento);
            AddField(_descricao);
            AddField(_valorComplementar1);
            AddField(_valorComplementar2);
            AddField(_valorComplementar3);
            AddField(_valorComplementar4);
            AddField(_valorComplementar5);
            AddField(_filler);
        }


        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {

            // Keeps only each sequence's maximum SubTipo. A sequence whose rows have SubTipos 35
            // and 40 reduces to 40, so it fails the filter below even though one of its rows is
            // 35.
            var ultimoRegistroGiaRJ = _giaRjStore.ApuracaoGiaRio.GroupBy(giaRj => giaRj.SequencialCorrencia)
                .Select(gdGia => new { SequencialCorrencia = gdGia.Key, SubTipo = gdGia.Max(c => c.SubTipo) })
                .ToList();

            // An adjustment survives only if its AjusteApuracao matches an AjusteApuracaoID and
            // its Gia text equals the sequence's ToString. For example, "12" matches 12.
            var selectApuracaoAjustes = from t0 in _giaRjStore.AjusteApuracaoIcms
                                        join t1 in _giaRjStore.AjusteApuracaoUfs on t0.AjusteApuracao equals t1.AjusteApuracaoID
                                        select new { t0, t1 }
                into a
                    join t2 in ultimoRegistroGiaRJ on a.t1.Gia equals t2.SequencialCorrencia.ToString()
                    select new { a, t2}
                into a
                    where a.t2.SubTipo == 35
                    select new { a.t2.SequencialCorrencia, a.a.t0.Valor, Descricao1 = a.a.t0.Complemento, a.a.t0.TipoDado1, a.a.t0.TipoDado2, a.a.t0.TipoDado3}
                into md
                    group md by md.SequencialCorrencia
                into gd
                    select new
                    {
                        // Groups collapse to one row per sequence: two adjustments of 3.00 and
                        // 7.25 give 10.25. Each description keeps its greatest string by default
                        // comparison.
                        SequencialCorrencia = gd.Key,
                        Valor = gd.Sum(c => c.Valor),
                        Descricao1 = gd.Max(c => c.Descricao1),
                        Descricao2 = gd.Max(c => c.TipoDado1),
                        Descricao3 = gd.Max(c => c.TipoDado2),
                        Descricao4 = gd.Max(c => c.TipoDado3)
                    };


            // Evaluation is deferred until this loop. If no sequence passes the filter, nothing is
            // appended.
            foreach (var ajusteApuracao in selectApuracaoAjustes)
            {
                _seqOcorrencia.Value = ajusteApuracao.SequencialCorrencia;
                _valorLancamento.Value = ajusteApuracao.Valor;
                _descricao.Value = ajusteApuracao.Descricao1;
                _valorComplementar1.Value = ajusteApuracao.Descricao2;
                _valorComplementar2.Value = ajusteApuracao.Descricao3;
                _valorComplementar3.Value = ajusteApuracao.Descricao4;

                AppendLine(stringBuilder);

            }
        }
    }

}
