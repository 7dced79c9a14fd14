/*
 * Writes the K segment of the GIA-TO output as credit lines built from the store's ICMS apuração
 * adjustments. Adjustment movements are joined to their adjustment definitions and to those
 * definitions' UF rows. They are kept when the definition's Grupo is "2", the movement value is
 * positive and the UF row is for "TO", then grouped by the UF row's Gia code. Each group becomes
 * one line whose base legal code is that Gia value and whose credit is the group's summed Valor.
 */
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.Tipos;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class SegmentoK : RegistroGiaTo, IRegistroMovimentoGia
    {
        private readonly IGiaToStore _giaToStore;
        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno", true, "MMyyyy");
        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true);
        private readonly AlphaGiaSp _codigoBaseLegal = new AlphaGiaSp("BaseLegal", 2);
        private readonly NumericoGiaSp _valorCredito = new NumericoGiaSp("ValorCred", 14, true, true, 2);

        public SegmentoK(IGiaToStore giaToStore) : base("K")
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
            AddField(_valorCredito);
        }
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var entidade = _giaToStore.Entidade;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = string.Empty;
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            _retificacao.Value = 0m;

                // Both joins are inner joins. A movement with no matching adjustment or no UF row
                // is dropped, and one matched by two TO rows is counted once per row, in each
                // row's Gia group. With no matching data the loop writes nothing.
                foreach (var g in from ajustesApuracaoMovimentos in _giaToStore.AjusteApuracaoIcms
                                  join ajusteApuracao in _giaToStore.AjusteApuracao on ajustesApuracaoMovimentos.AjusteApuracao equals ajusteApuracao.ID
                                  select new { ajustesApuracaoMovimentos, ajusteApuracao }
                                  into b
                                  join ajusteApuracaoUf in _giaToStore.AjusteApuracaoUfs on b.ajusteApuracao.ID equals ajusteApuracaoUf.AjusteApuracaoID
                                  select new { ajusteApuracaoUf, b }
                                  into a
                                  where a.b.ajusteApuracao.Grupo == "2" && a.b.ajustesApuracaoMovimentos.Valor > 0 && a.ajusteApuracaoUf.UF == "TO"
                                  select new { uf = a.ajusteApuracaoUf, ajusteApuracaoMovimentos = a.b.ajustesApuracaoMovimentos, ajusteApuracao = a.b.ajusteApuracao }
                                  into c
                                  group c by c.uf.Gia)
                {
                    _codigoBaseLegal.Value = g.Key;
                    // For example, movements of 100.00 and 50.00 whose adjustments map to the same
                    // Gia code give one line with a ValorCred of 150.00.
                    _valorCredito.Value = g.Sum(c => c.ajusteApuracaoMovimentos.Valor);

                    AppendLine(stringBuilder);
                }
            
        }
    }
}
