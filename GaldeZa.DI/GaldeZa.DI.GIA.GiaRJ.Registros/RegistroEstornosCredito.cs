/*
 * Builds the 0150 credit reversal lines of the GIA-RJ file from adjustment data held in the store.
 * ICMS adjustments are linked to their UF adjustments and then to GIA-Rio apportionment rows. Only
 * rows of the "other reversals" subtype are kept, and each distinct combination of sequence, value
 * and complement becomes one fixed-width line. The field objects are shared and are overwritten
 * before each AppendLine.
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
    public class RegistroEstornosCredito : RegistroGiaRj, IRegistroMovimentoGiaRj
    {
        private readonly IGiaRjStore _giaRjStore;

        private readonly NumericoGiaSp _identificador = new NumericoGiaSp("identificador", 15, true, true);

        private readonly NumericoGiaSp _seqOcorrencia = new NumericoGiaSp("Seqüencial da Ocorrência", 5, true, true);

        private readonly NumericoGiaSp _valorEstornoCredito = new NumericoGiaSp("valorEstornoCredito", 15, true, true,
            2);

        private readonly AlphaGiaSp _descricao = new AlphaGiaSp("Descricao", 150);

        private readonly AlphaGiaSp _valorComplementar1 = new AlphaGiaSp("valorComplementar1", 120);

        private readonly AlphaGiaSp _valorComplementar2 = new AlphaGiaSp("valorComplementar2", 120);

        private readonly AlphaGiaSp _valorComplementar3 = new AlphaGiaSp("valorComplementar3", 120);

        private readonly AlphaGiaSp _valorComplementar4 = new AlphaGiaSp("valorComplementar4", 120);

        private readonly AlphaGiaSp _valorComplementar5 = new AlphaGiaSp("valorComplementar5", 120);

        private readonly AlphaGiaSp _filler = new AlphaGiaSp("Filler", 56);

        /// <summary>
        /// The identifier is fixed at 2 for every line written by this instance.
        /// </summary>
        public RegistroEstornosCredito(IGiaRjStore giaRjStore) : base("0150")
        {
            _giaRjStore = giaRjStore;
            AddFields();
            _identificador.Value = 2;
        }

        private void AddFields()
        {
            AddField(_identificador);
            AddField(_seqOcorrencia);
            AddField(_valorEstornoCredito);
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
            // The second join compares the UF adjustment's Gia text with the sequence number
            // rendered through ToString, so the two must match as strings.
            var estornosCreditos = _giaRjStore.AjusteApuracaoIcms.Join(_giaRjStore.AjusteApuracaoUfs,
                    t0 => t0.AjusteApuracao,
                    t1 => t1.AjusteApuracaoID, (t0, t1) => new {t0, t1})
                .Join(_giaRjStore.ApuracaoGiaRio, a => a.t1.Gia,
                    t2 => t2.SequencialCorrencia.ToString(), (a, t2) => new {a, t2})
                .Where(a => a.t2.SubTipo == Riosan_CR_SubTipo._03_Outros_Estornos)
                .Select(a => new {Grupo = new {Sequencial = a.t2.SequencialCorrencia, Valor = a.a.t0.Valor, Complemento = a.a.t0.Complemento}, apuracao = a.t2})
                .GroupBy(estCred => estCred.Grupo)
                .ToList();

            foreach (var estCred in estornosCreditos)
            {
                // Only the sequence, value and description are set for each line, and all three
                // come from the group key.
                _seqOcorrencia.Value = estCred.Key.Sequencial;
                _valorEstornoCredito.Value = estCred.Key.Valor;
                _descricao.Value = estCred.Key.Complemento;
                AppendLine(stringBuilder);
            }
        }
    }
}
