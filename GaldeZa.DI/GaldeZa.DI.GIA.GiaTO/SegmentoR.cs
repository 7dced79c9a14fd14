/*
 * Writes R segment lines from ICMS apportionment adjustments held in the IGiaToStore. Each
 * adjustment value is joined to its adjustment definition and to that definition's per-state rows.
 * The rows are filtered and grouped by the state row's Gia code. Each group yields one line with
 * that code and the summed value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class SegmentoR : RegistroGiaTo, IRegistroMovimentoGia
    {
        private readonly IGiaToStore _giaToStore;

        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9, false);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2, false);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno", true, "MMyyyy");
        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true, 0);
        private readonly AlphaGiaSp _codigoBaseLegal = new AlphaGiaSp("BaseLegal", 2);
        private readonly NumericoGiaSp _valorDebito = new NumericoGiaSp("ValorDebito", 14, true, true, 2);

        public SegmentoR(IGiaToStore giaToStore) : base("R")
        {
            _giaToStore = giaToStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_vazio);
            AddField(_peridoReferencia);
            AddField(_retificacao);
            AddField(_codigoBaseLegal);
            AddField(_valorDebito);
        }

        /// <summary>
        /// Throws because R lines are only produced through the overload taking a movement list.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var entidade = _giaToStore.Entidade;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = (string)string.Empty;
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            _retificacao.Value = decimal.Zero;

            // The first join pairs each value t with its definition j by ID. The second produces
            // one row per UF row of that definition. The filter keeps group "0", strictly positive
            // values and UF "TO". ToList runs before GroupBy, so the grouping happens in memory.
            var listAjustes = (from t in _giaToStore.AjusteApuracaoIcms
                               join j in _giaToStore.AjusteApuracao on t.AjusteApuracao equals j.ID
                               select new { t, j })
                .Join(_giaToStore.AjusteApuracaoUfs, a => a.j.ID, a => a.AjusteApuracaoID,
                    (b, a) => new { b, a })
                .Where(a => a.b.j.Grupo == "0" && a.b.t.Valor > decimal.Zero && a.a.UF == "TO")
                .Select(a => new { a.a, t = a.b.t, a.b.j }).ToList().GroupBy(c => c.a.Gia).ToList();

            // Groups come out in first-seen order, unsorted. Example: values 100 and 50 under the
            // same Gia code give one line with debit 150.
            foreach (var li in listAjustes)
            {
                _codigoBaseLegal.Value = li.Key;
                _valorDebito.Value = li.Sum(t => t.t.Valor);

                AppendLine(stringBuilder);
            }
        }
    }
}
