/*
 * Writes type 0170 lines, one for each distinct estorno-de-débito entry found in the store. The
 * two-argument Append joins ICMS adjustment rows to their UF rows and then to GIA-Rio apuração
 * rows, and keeps only the rows with SubTipo 8. It groups those rows and copies each group's
 * sequence, value and complement into the fields before writing a line. The parameterless override
 * writes nothing, so output comes only through the overload.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRJ.Registros
{
    public class RegistroEstornosDebito : RegistroGiaRj, IRegistroMovimentoGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;

        private readonly NumericoGiaSp _identificador = new NumericoGiaSp("identificador", 15, true, true);
        private readonly NumericoGiaSp _seqOcorrencia = new NumericoGiaSp("Seqüencial da Ocorrência", 5, true, true);
        private readonly NumericoGiaSp _valorEstornoDebito = new NumericoGiaSp("valorEstornoDebito",15,true,true,2);
        private readonly AlphaGiaSp _descricao = new AlphaGiaSp("Descricao", 150);
        private readonly AlphaGiaSp _valorComplementar1 = new AlphaGiaSp("valorComplementar1", 120);
        private readonly AlphaGiaSp _valorComplementar2 = new AlphaGiaSp("valorComplementar2", 120);
        private readonly AlphaGiaSp _valorComplementar3 = new AlphaGiaSp("valorComplementar3", 120);
        private readonly AlphaGiaSp _valorComplementar4 = new AlphaGiaSp("valorComplementar4", 120);
        private readonly AlphaGiaSp _valorComplementar5 = new AlphaGiaSp("valorComplementar5", 120);
        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 56);

        public RegistroEstornosDebito(IGiaRjStore giaRjStore) : base("0170")
        {
            _giaRjStore = giaRjStore;
            AddFields();

            // Set once, after the fields are registered, and Append never changes it, so every
            // line carries 2 here.
            _identificador.Value = 2;
        }

        private void AddFields()
        {
            AddField(_identificador);
            AddField(_seqOcorrencia);
            AddField(_valorEstornoDebito);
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
        }
   
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The second join compares the UF row's Gia text with SequencialCorrencia turned into
            // text, so a Gia of "7" pairs with 7 but "07" does not. Grouping on sequence, value
            // and complement merges duplicates: two joined rows that both have sequence 3, value
            // 100.00 and the same complement give one line.
            var outrosDebitosEstorno = _giaRjStore.AjusteApuracaoIcms
                .Join(_giaRjStore.AjusteApuracaoUfs, a => a.AjusteApuracao, t => t.AjusteApuracaoID, (t0, t1) => new {t0, t1})
                .Join(_giaRjStore.ApuracaoGiaRio, a => a.t1.Gia, t => t.SequencialCorrencia.ToString(), (a, t2) => new {@estLuzEletrica = a, t2})
                .Where(a => a.t2.SubTipo == 8)
                .Select(a => new {seqCorrenvia = a.t2.SequencialCorrencia, valor = a.estLuzEletrica.t0.Valor, a.estLuzEletrica.t0.Complemento, a.t2})
                .GroupBy(a => new { a.seqCorrenvia, a.valor, a.Complemento }, a => a.t2);

            // ToList runs the query once before the loop, and with no matching rows nothing is
            // written.
            foreach (var estDebito in outrosDebitosEstorno.ToList())
            {
                _seqOcorrencia.Value = estDebito.Key.seqCorrenvia;
                _valorEstornoDebito.Value = estDebito.Key.valor;
                _descricao.Value = estDebito.Key.Complemento;
                
                // The fields are overwritten for each group, so each line holds only the current
                // group's key values.
                AppendLine(stringBuilder);
            }
        }
    }
}
