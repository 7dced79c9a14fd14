/*
 * Writes one fixed-layout record of type 0160 for each GIA-RJ occurrence sequence whose highest
 * assessment subtype is 7, carrying the summed value of the ICMS assessment adjustments linked to
 * it. Append first reduces the store's assessment rows to one maximum subtype per sequence. It
 * then joins the adjustments through their UF adjustments to those sequences, groups by sequence
 * and aggregates. For each group it overwrites the sequence, value, description and first three
 * complementary fields and calls AppendLine, reusing the same field objects, while the constructor
 * sets the identifier to 2.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroOutrosCreditos : RegistroGiaRj, IRegistroMovimentoGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;
        private readonly NumericoGiaSp _identificador = new NumericoGiaSp("identificador", 15);
        private readonly NumericoGiaSp _seqOcorrencia = new NumericoGiaSp("Seqüencial da Ocorrência", 5);
        private readonly NumericoGiaSp _valorOutroCredito = new NumericoGiaSp("valorOutroCredito", 15, true, true, 2);
        private readonly AlphaGiaSp _descricao = new AlphaGiaSp("Descricao", 150);
        private readonly AlphaGiaSp _valorComplementar1 = new AlphaGiaSp("valorComplementar1", 120);
        private readonly AlphaGiaSp _valorComplementar2 = new AlphaGiaSp("valorComplementar2", 120);
        private readonly AlphaGiaSp _valorComplementar3 = new AlphaGiaSp("valorComplementar3", 120);
        private readonly AlphaGiaSp _valorComplementar4 = new AlphaGiaSp("valorComplementar4", 120);
        private readonly AlphaGiaSp _valorComplementar5 = new AlphaGiaSp("valorComplementar5", 120);
        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 56);

        public RegistroOutrosCreditos(IGiaRjStore giaRjStore) : base("0160")
        {
            _giaRjStore = giaRjStore;
            AddFields();

            // This is set once here and never changed, so every line this instance writes carries
            // identifier 2.
            _identificador.Value = 2;
        }

        private void AddFields()
        {
            AddField(_identificador);
            AddField(_seqOcorrencia);
            AddField(_valorOutroCredito);
            AddField(_descricao);
            AddField(_valorComplementar1);
            AddField(_valorComplementar2);
            AddField(_valorComplementar3);
            AddField(_valorComplementar4);
            AddField(_valorComplementar5);
            AddField(_filler);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Delegates to the two-argument overload with an empty movement list, so the lines
            // come from the store query.
            Append(stringBuilder, new List<Movimento>());
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Only the highest subtype per sequence is kept, so a sequence with rows of subtypes 7
            // and 30 gets 30 here and is excluded by the filter below, while one with only subtype
            // 7 rows passes.
            var subTipos = _giaRjStore.ApuracaoGiaRio.GroupBy(giaRj => giaRj.SequencialCorrencia)
                .Select(gdGia => new
                {
                    gdGia.Key,
                    SubTipos = gdGia.Max(c => c.SubTipo)
                }).ToList();

            // The join compares the UF adjustment's Gia text with the sequence number converted to
            // text, and adjustments with no match on either join are dropped. Within each sequence
            // the values are summed and each text field takes its greatest string: adjustments of
            // 10.00 and 25.50 for sequence 5 give one line with 35.50. The query is not
            // materialized, so it runs when the loop enumerates it.
            var outrosCreditos =
                (from ajusteApuracaoIcms in _giaRjStore.AjusteApuracaoIcms
                    join ajusteApuracaoUf in _giaRjStore.AjusteApuracaoUfs on ajusteApuracaoIcms.AjusteApuracao equals ajusteApuracaoUf.AjusteApuracaoID
                    join subTipo in subTipos on ajusteApuracaoUf.Gia equals subTipo.Key.ToString()

                    where subTipo.SubTipos == 7
                    select new {subTipo.Key,
                        ajusteApuracaoIcms.Valor,
                        ajusteApuracaoIcms.Complemento,
                        ajusteApuracaoIcms.TipoDado1,
                        ajusteApuracaoIcms.TipoDado2,
                        ajusteApuracaoIcms.TipoDado3})
                .GroupBy(md => md.Key).Select(gd=>new {Key = gd.Key, Valor = gd.Sum(c=>c.Valor), Complemento = gd.Max(c=>c.Complemento), TipoDado1 = gd.Max(c=>c.TipoDado1), TipoDado2 = gd.Max(c=>c.TipoDado2), TipoDado3 = gd.Max(c=>c.TipoDado3)});

            // Complementary fields 4 and 5 and the filler are never assigned, so they keep their
            // constructed values on every line.
            foreach (var ocorrencia in outrosCreditos)
            {
                _seqOcorrencia.Value = ocorrencia.Key;
                _valorOutroCredito.Value = ocorrencia.Valor;
                _descricao.Value = ocorrencia.Complemento;
                _valorComplementar1.Value = ocorrencia.TipoDado1;
                _valorComplementar2.Value = ocorrencia.TipoDado2;
                _valorComplementar3.Value = ocorrencia.TipoDado3;

                AppendLine(stringBuilder);
            }
        }
    }
}
