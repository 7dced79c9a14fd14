/*
 * Writes one fixed-layout record of type 0190 for each distinct combination of occurrence
 * sequence, value and complement. The data comes from ICMS assessment adjustments linked to GIA-RJ
 * assessment rows of subtype 30. The constructor registers the fields and sets the identifier to
 * 2. Append then queries the store, overwrites the sequence, value and description fields for each
 * group, and calls AppendLine. One instance therefore reuses the same field objects for every line
 * it writes.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroMovOperPrazoEspecial : RegistroGiaRj, IRegistroMovimentoGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;
        private readonly NumericoGiaSp _identificador = new NumericoGiaSp("identificador", 15);
        private readonly NumericoGiaSp _seqOcorrencia = new NumericoGiaSp("Seqüencial da Ocorrência", 5);
        private readonly NumericoGiaSp _valorDePrazoEspecial = new NumericoGiaSp("valorDePrazoEspecial", 15, true, true, 2);
        private readonly AlphaGiaSp _descricao = new AlphaGiaSp("Descricao", 150);
        private readonly AlphaGiaSp _valorComplementar1 = new AlphaGiaSp("valorComplementar1", 120);
        private readonly AlphaGiaSp _valorComplementar2 = new AlphaGiaSp("valorComplementar2", 120);
        private readonly AlphaGiaSp _valorComplementar3 = new AlphaGiaSp("valorComplementar3", 120);
        private readonly AlphaGiaSp _valorComplementar4 = new AlphaGiaSp("valorComplementar4", 120);
        private readonly AlphaGiaSp _valorComplementar5 = new AlphaGiaSp("valorComplementar5", 120);
        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 56);

        public RegistroMovOperPrazoEspecial(IGiaRjStore giaRjStore) : base("0190")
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
            AddField(_valorDePrazoEspecial);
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
            // The inner joins drop any adjustment that has no matching UF adjustment, or no
            // subtype-30 assessment whose sequence, converted to text, equals the UF adjustment's
            // Gia value. Grouping by sequence, value and complement collapses repeated matches:
            // two adjustments for sequence 3 with value 100 and complement "X" give one line,
            // while values 100 and 150 give two lines, and the values are not summed.
            var outrosEspeciais =
                (from ajusteApuracaoIcms in _giaRjStore.AjusteApuracaoIcms
                 join ajusteApuracaoUf in _giaRjStore.AjusteApuracaoUfs on ajusteApuracaoIcms.AjusteApuracao equals ajusteApuracaoUf.AjusteApuracaoID
                 join apuracaoGiaRj in _giaRjStore.ApuracaoGiaRio on ajusteApuracaoUf.Gia equals apuracaoGiaRj.SequencialCorrencia.ToString()
                 where apuracaoGiaRj.SubTipo == 30
                 select new {apuracaoGiaRj.SequencialCorrencia, ajusteApuracaoIcms.Valor, ajusteApuracaoIcms.Complemento, apuracaoGiaRj})
                .GroupBy(g => new { g.SequencialCorrencia, g.Valor, g.Complemento }, g => g.apuracaoGiaRj).
                  Select(especial=> new {especial}).ToList();

            // Fields not assigned in this loop keep their earlier values, so the five
            // complementary fields and the filler stay as constructed on every line.
            foreach (var valorAncd in outrosEspeciais)
            {
                _seqOcorrencia.Value = valorAncd.especial.Key.SequencialCorrencia;
                _valorDePrazoEspecial.Value = valorAncd.especial.Key.Valor;
                _descricao.Value = valorAncd.especial.Key.Complemento;

                AppendLine(stringBuilder);
            }
        }
    }
}
