/*
 * Writes the GIA-TO segment L lines for ICMS apuração adjustments. It joins the store's ICMS
 * adjustment values, their adjustment definitions and their per-UF rows, keeps group "4" entries
 * with a positive value tagged for TO, and writes one line per Gia code. The header fields are
 * filled once from the store and reused on every line, while the code and amount fields are
 * overwritten for each group before AppendLine is called.
 */
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaTO
{

    public class SegmentoL : RegistroGiaTo, IRegistroMovimentoGia
    {
        private readonly IGiaToStore _giaToStore;

        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno", true, "MMyyyy");
        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true, 0);

        private readonly AlphaGiaSp _codigoBaseLegal = new AlphaGiaSp("BaseLegal", 2);
        private readonly NumericoGiaSp _valorIcmsDevido = new NumericoGiaSp("IcmsDevido", 14, true, true, 2);
        private readonly NumericoGiaSp _mediaIcms = new NumericoGiaSp("MediaIcms", 14, true, true, 2);
        private readonly NumericoGiaSp _valorDeducao = new NumericoGiaSp("ValorDeducao", 14, true, true, 2);



        public SegmentoL(IGiaToStore giaToStore) : base("L")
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
            AddField(_valorIcmsDevido);
            AddField(_mediaIcms);
            AddField(_valorDeducao);
        }

        /// <summary>
        /// Only the overload that takes the movement list produces output; calling this one throws,
        /// so callers go through IRegistroMovimentoGia.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            var entidade = _giaToStore.Entidade;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = "";
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            _retificacao.Value = 0m;

            // These are inner joins: an adjustment value with no matching definition or no UF row
            // is dropped. One value yields one tuple per matching UF row, so it is counted once
            // for each such row.
            var ajustes = from t in _giaToStore.AjusteApuracaoIcms
                          join j in _giaToStore.AjusteApuracao on t.AjusteApuracao equals j.ID
                          join a in _giaToStore.AjusteApuracaoUfs on j.ID equals a.AjusteApuracaoID
                          where j.Grupo == "4" && t.Valor > 0 && a.UF == "TO"
                          select new { a, t, j };

            // The grouping key is the UF row's Gia code, which is written as the base legal code,
            // so one line is written per distinct code.
            var meses = from a in ajustes
                        group a by a.a.Gia;

            foreach (var mes in meses)
            {
                _codigoBaseLegal.Value = mes.Key;
                _valorIcmsDevido.Value = 0m;
                _mediaIcms.Value = 0m;

                if (!mes.Key.IsEmpty())
                {
                    // Only codes "01" and "02" carry an ICMS devido total, and any other non-empty
                    // code keeps the zero set above. For example, key "01" with devido values of
                    // 300 and 200 writes 500.
                    if (mes.Key == "01" || mes.Key == "02")
                    {
                        _valorIcmsDevido.Value = mes.Sum(c => c.t.ValorIcmsDevido);
                        _mediaIcms.Value = 0m;
                    }
                }
                else
                {
                    _valorIcmsDevido.Value = 0m;
                    _mediaIcms.Value = 0m;
                }

                // The deduction is written for every code, the empty one included: values of 100
                // and 50 give 150.
                _valorDeducao.Value = mes.Sum(c => c.t.Valor);

                AppendLine(stringBuilder);
            }

        }

    }
}
