/*
 * Writes GIA-TO segment "E" lines, one for each ICMS amount to be paid. Append sets the header
 * fields from the shared IGiaToStore. It then emits a line for each ResumoApuracaoIcmsDetalhe
 * entry whose obligation code is "000" or "003". When there are no detail entries, it writes a
 * single line built from the summary total instead. The parameterless Append override throws.
 */
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;
using System.Collections.Generic;
using System;
using System.Linq;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class SegmentoE : RegistroGiaTo, IRegistroMovimentoGia
    {
        private readonly IGiaToStore _giaToStore;

        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9, false);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2, false);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno");
        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true, 0);
        private readonly AlphaGiaSp _tipoIcms = new AlphaGiaSp("TipoIcms", 1, false);
        private readonly NumericoDataGiaRS _dataVencimento = new NumericoDataGiaRS("Data");
        private readonly NumericoGiaSp _valorIcmsRecolher = new NumericoGiaSp("ValorIcms", 14, true, true, 2);

        public SegmentoE(IGiaToStore giaToStore) : base("E")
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
            AddField(_tipoIcms);
            AddField(_dataVencimento);
            AddField(_valorIcmsRecolher);
        }

        /// <summary>
        /// Not supported; only the two-argument Append writes E lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var entidade = _giaToStore.Entidade;

            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = string.Empty;
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            _retificacao.Value = 0m;

            // The Simples GIA type writes no E line at all, after the header fields are set.
            if(_giaToStore.TipoGiaToEnum == TipoGiaToEnum.Simples)
            {
                return;
            }

            foreach (var item in _giaToStore.ResumoApuracaoIcmsDetalhe)
            {
                // Code "000" is written as ICMS type "N" and "003" as "D"; entries with any other
                // code produce no line.
                if(item.CodigoObrigacao == "000")
                {
                    _tipoIcms.Value = "N";
                    _dataVencimento.Value = item.DataVencimentoObrigacao;
                    _valorIcmsRecolher.Value = item.ValorRecolher;

                    AppendLine(stringBuilder);
                }

                if (item.CodigoObrigacao == "003")
                {
                    _tipoIcms.Value = "D";
                    _dataVencimento.Value = item.DataVencimentoObrigacao;
                    _valorIcmsRecolher.Value = item.ValorRecolher;
                    AppendLine(stringBuilder);
                }
            }

            // This fallback runs only when the detail list is empty and the summary total is
            // positive. If detail entries exist but none has code 000 or 003, nothing is written
            // here either.
            if (_giaToStore.ResumoApuracaoIcms.ValorImpostoRecolher > 0 && !_giaToStore.ResumoApuracaoIcmsDetalhe.Any())
            {
                _tipoIcms.Value = "N";
                // The due date is the same day one month after the reference date. AddMonths
                // clamps the day, so day 31 before a 30-day month becomes day 30.
                _dataVencimento.Value = _giaToStore.DataReferencia.Date.AddMonths(1);
                _valorIcmsRecolher.Value = _giaToStore.ResumoApuracaoIcms.ValorImpostoRecolher;

                AppendLine(stringBuilder);
            }
        }
    }
}
