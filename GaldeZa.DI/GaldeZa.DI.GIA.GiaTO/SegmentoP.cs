/*
 * Writes P segment lines from a list of movements. The list is filtered to interstate entries,
 * grouped by GIA state code and highlighted ICMS rate, and sorted by state code. Each group whose
 * summed ValorICMSDif is positive yields one line. Header fields come from the IGiaToStore and are
 * set once per call. The per-group fields are overwritten before each AppendLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class SegmentoP : RegistroGiaTo, IRegistroMovimentoGia
    {
        /// <summary>
        /// Supplies the entity and the reference period; it is read on every Append call rather
        /// than copied at construction.
        /// </summary>
        private readonly IGiaToStore _giaToStore;

        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9, false);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2, false);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno", true, "MMyyyy");
        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true, 0);
        private readonly AlphaGiaSp _domicilioFiscal = new AlphaGiaSp("Domicilo", 1);
        private readonly NumericoGiaSp _uf = new NumericoGiaSp("UF", 2, true, true, 0);
        private readonly NumericoGiaSp _valorContabil = new NumericoGiaSp("Contabil", 14, true, true, 2);
        private readonly NumericoGiaSp _baseIcms = new NumericoGiaSp("BaseIcms", 14, true, true, 2);
        private readonly NumericoGiaSp _diferencialAliquota = new NumericoGiaSp("DiferencialAliquota", 14, true, true, 2);
        private readonly NumericoGiaSp _Aliquota = new NumericoGiaSp("Aliquota", 4, true, true, 2);

        /// <summary>
        /// Static, so all SegmentoP instances share one repository that maps a movement's state
        /// abbreviation to its GIA code.
        /// </summary>
        private static readonly EstadoGiaRepositorio EstadoGiaRepositorio = new EstadoGiaRepositorio();

        public SegmentoP(IGiaToStore giaToStore) : base("P")
        {
            _giaToStore = giaToStore;

            AddFields();
        }

        /// <summary>
        /// Registers the fields with the base record in this sequence; adding, removing or
        /// reordering a call changes the record's field set.
        /// </summary>
        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_vazio);
            AddField(_peridoReferencia);
            AddField(_retificacao);
            AddField(_domicilioFiscal);
            AddField(_uf);
            AddField(_valorContabil);
            AddField(_baseIcms);
            AddField(_diferencialAliquota);
            AddField(_Aliquota);
        }

        /// <summary>
        /// A P line cannot be built without movements, so callers must use the overload that takes
        /// a movement list.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var entidade = _giaToStore.Entidade;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = (string)String.Empty;
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            _retificacao.Value = (decimal)0;
            _domicilioFiscal.Value = "A";

            // The anonymous key compares both members, so movements from one state at rates 12 and
            // 7 form two groups and two lines.
            var movementsGroup =
                movimentos
                    .SomenteEntradasInterestaduais()
                    .GroupBy(c => new { codigoEstadoGia = EstadoGiaRepositorio.GetBySigla(c.Estado).Codigo, c.AliqIcmsDestacado })
                    .OrderBy(c => c.Key.codigoEstadoGia).ToList();
            // Fallback written to the rate field when a group's highlighted rate is zero or
            // negative.
            int AliqDefault = 7;

            foreach (var movementGroup in movementsGroup)
            {
                var difalIcms = movementGroup.Sum(c => c.ValorICMSDif);

                // Entries of 10 and -10 in one group sum to 0, so that group writes nothing.
                if (difalIcms <= 0) continue;

                _uf.Value = movementGroup.Key.codigoEstadoGia;
                _valorContabil.Value = movementGroup.Sum(c => c.ValorContabil);
                _baseIcms.Value = movementGroup.Sum(c => c.BaseIcmsDestacado);
                _diferencialAliquota.Value = difalIcms;
                // Example: a group keyed with rate 0 writes 7, while one keyed with 12 writes 12.
                _Aliquota.Value = (movementGroup.Key.AliqIcmsDestacado > 0) ? movementGroup.Key.AliqIcmsDestacado : AliqDefault;

                // The header fields keep the values set before the loop, so each line repeats them
                // next to this group's sums.
                AppendLine(stringBuilder);
            }
        }
    }
}
