/*
 * Writes credit-control lines of type 1200 from the store's SpedFiscal1200S list. Each line is
 * followed by its child records' output for that entry's Registros1210. Nothing is written unless
 * the store's Registro1200 flag is set. The child list is kept for writing and is also added to
 * the inherited Registros collection. Six fields are registered in column order and reused for
 * every line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1200 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly List<IRegistroFilho> _registrosFilhos;

        private readonly Alpha _codigoAjuste = new Alpha("COD_AJ_APUR", 8);
        private readonly Numerico _saldoCreditoAnterior = new Numerico("SLD_CRED", 18, false, false, 2);
        private readonly Numerico _totalCreditoApropriadoMes = new Numerico("CRÉD_APR", 18, false, false, 2);
        private readonly Numerico _totalCreditoRecebidoTransferencia = new Numerico("CRED_RECEB", 18, false, false, 2);
        private readonly Numerico _totalCreditoUtilizado = new Numerico("CRED_UTIL", 18, false, false, 2);
        private readonly Numerico _saldoCreditoFiscalTransp = new Numerico("SLD_CRED_FIM", 18, false, false, 2);

        public Registro1200(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos) : base("1200")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registrosFilhos;
            // Each child is cast to IRegistro, so a child that does not implement it throws
            // InvalidCastException here.
            registrosFilhos.ForEach(c => Registros.Add((IRegistro)c));
            AddFields();
        }
        
        private void AddFields()
        {
            AddField(_codigoAjuste);
            AddField(_saldoCreditoAnterior);
            AddField(_totalCreditoApropriadoMes);
            AddField(_totalCreditoRecebidoTransferencia);
            AddField(_totalCreditoUtilizado);
            AddField(_saldoCreditoFiscalTransp);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (!_fiscalStore.Registro1200)
                return;

            foreach (var spedFiscal1200 in _fiscalStore.SpedFiscal1200S)
            {
                // Pairs the stored entries with every state adjustment. Only the current entry's
                // pairs whose adjustment ids match are kept, yielding their Sefaz codes.
                var ajuste = _fiscalStore.SpedFiscal1200S
                    .SelectMany(s => _fiscalStore.AjusteApuracaoUfs, (s, a) => new { s, a })
                    .Where(a => a.s == spedFiscal1200 && a.s.AjusteApuracaoId == a.a.AjusteApuracaoID)
                    .Select(a => new { a.a.Sefaz });

                // When several adjustments match, the last Sefaz code wins. When none match, the
                // field keeps whatever value it held before.
                foreach (var j in ajuste)
                {
                    _codigoAjuste.Value = j.Sefaz;
                }


                _saldoCreditoAnterior.Value = spedFiscal1200.SaldoCreditoFiscalPeriodoAnterior;
                _totalCreditoApropriadoMes.Value = spedFiscal1200.TotalCreditoApropriadoMes;
                _totalCreditoRecebidoTransferencia.Value = spedFiscal1200.TotalCreditoRecebidoTransferencia;
                _totalCreditoUtilizado.Value = spedFiscal1200.TotalCreditoUtilizadoPeriodo;
                _saldoCreditoFiscalTransp.Value = spedFiscal1200.SaldoCreditoFiscalTransportar;

                AppendLine(stringBuilder);
                // Children run after the parent's AppendLine, so their lines follow the parent
                // line directly in the output.
                foreach (var registroFilho in _registrosFilhos)
                {
                    registroFilho.Append(stringBuilder, spedFiscal1200.Registros1210);
                }
            }
        }
    }
}
