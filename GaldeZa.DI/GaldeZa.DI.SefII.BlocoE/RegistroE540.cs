/*
 * Computes and writes a single E540 IPI settlement line from the movement list and the store's IPI
 * summary. Credit amounts VL_001 to VL_005 are summed into VL_006, and VL_006 plus the prior
 * credit balance gives VL_008. Debit amounts VL_009 to VL_012 are summed into VL_013. The two
 * totals are then compared to set either a debit balance (VL_016) or a credit balance (VL_017).
 * Later steps read back Values assigned earlier, so the assignments must keep this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Campos.@base;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE540 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Supplies ResumoApuracaoIpi, from which the debit reversal, credit reversal and prior
        /// credit balance are taken.
        /// </summary>
        private readonly IStoreSef _storeSef;

        private readonly Numerico _valorCreditoEntradaMercadoNacional = new Numerico("VL_001", 1);
        private readonly Numerico _valorCreditoEntradaMercadoExterno = new Numerico("VL_002", 1);
        private readonly Numerico _valorCreditoSaidaMercadoExterno = new Numerico("VL_003", 1);
        private readonly Numerico _valorEstornoDebito = new Numerico("VL_004", 1);
        private readonly Numerico _valorOutrosCreditos = new Numerico("VL_005", 1);
        private readonly Numerico _valorSubTotal = new Numerico("VL_006", 1);
        private readonly Numerico _valorSaldoCredorPeriodoAnterior = new Numerico("VL_007", 1);
        private readonly Numerico _valorDebitoSaidaMercadoNacional = new Numerico("VL_009", 1);
        private readonly Numerico _valorEstornoCredito = new Numerico("VL_010", 1);
        private readonly Numerico _valorRessarcimentoCredito = new Numerico("VL_011", 1);
        private readonly Numerico _valorOutrosDebitos = new Numerico("VL_012", 1);
        private readonly Numerico _valorDebitoTotal = new Numerico("VL_013", 1);
        private readonly Numerico _valorCreditoTotal = new Numerico("VL_008", 1);
        private readonly Numerico _valorSaldoDevedor = new Numerico("VL_016", 1);
        private readonly Numerico _valorSaldoCredor = new Numerico("VL_017", 1);

        public RegistroE540(IStoreSef storeSef) : base("E540")
        {
            _storeSef = storeSef;
            AddField();
        }

        private void AddField()
        {
            AddField(_valorCreditoEntradaMercadoNacional);
            AddField(_valorCreditoEntradaMercadoExterno);
            AddField(_valorCreditoSaidaMercadoExterno);
            AddField(_valorEstornoDebito);
            AddField(_valorOutrosCreditos);
            AddField(_valorSubTotal);
            AddField(_valorSaldoCredorPeriodoAnterior);
            AddField(_valorDebitoSaidaMercadoNacional);
            AddField(_valorEstornoCredito);
            AddField(_valorRessarcimentoCredito);
            AddField(_valorOutrosDebitos);
            AddField(_valorDebitoTotal);
            AddField(_valorCreditoTotal);
            AddField(_valorSaldoDevedor);
            AddField(_valorSaldoCredor);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotImplementedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // These two subsets feed VL_005 (other credits) and VL_012 (other debits)
            // respectively.
            var somenteCredito = movimentos.SomenteCredito();
            var somenteContribuicaoSocial = movimentos.SomenteContribuicaoSocial();

            _valorCreditoEntradaMercadoNacional.Value =
                movimentos.SomenteNaoImportados()
                    .SomenteEntradas()
                    .Sum(c => c.ValorIpi);

            _valorCreditoEntradaMercadoExterno.Value =
                movimentos.SomenteImportacao().Sum(c => c.ValorIpi);

            _valorCreditoSaidaMercadoExterno.Value =
                movimentos.SomenteExtrangeiros().Sum(c => c.ValorIpi);

            _valorEstornoDebito.Value = _storeSef.ResumoApuracaoIpi.ValorEstornoDebito;

            _valorOutrosCreditos.Value = somenteCredito.Sum(c => c.ValorIpiOutras);

            // This step reads back the five credit values assigned just above and casts each Value
            // to decimal, so it must run after all five are set.
            _valorSubTotal.Value =
                (decimal)_valorCreditoEntradaMercadoNacional.Value +
                (decimal)_valorCreditoEntradaMercadoExterno.Value +
                (decimal)_valorCreditoSaidaMercadoExterno.Value +
                (decimal)_valorEstornoDebito.Value +
                (decimal)_valorOutrosCreditos.Value;

            _valorSaldoCredorPeriodoAnterior.Value = _storeSef.ResumoApuracaoIpi.ValorSaldoCredorAnterior;

            // Outgoing movements marked foreign are excluded here; their IPI goes to VL_003
            // instead.
            _valorDebitoSaidaMercadoNacional.Value =
                movimentos.SomenteSaidas().Where(c => !c.IsExtrangeiro()).Sum(c => c.ValorIpi);

            _valorEstornoCredito.Value = _storeSef.ResumoApuracaoIpi.ValorEstornoCredito;

            // Ressarcimento is fixed at zero, so it contributes nothing to VL_013.
            _valorRessarcimentoCredito.Value = 0m;

            _valorOutrosDebitos.Value = somenteContribuicaoSocial.SomenteSaidas().Sum(c => c.ValorIpiOutras);

            // The debit total adds the four debit components assigned above and must follow all of
            // them.
            _valorDebitoTotal.Value =
                 (decimal)_valorDebitoSaidaMercadoNacional.Value +
                 (decimal)_valorEstornoCredito.Value +
                 (decimal)_valorRessarcimentoCredito.Value +
                 (decimal)_valorOutrosDebitos.Value;

            // The credit total adds the prior-period credit balance to the current subtotal.
            _valorCreditoTotal.Value =
                (decimal)_valorSubTotal.Value +
                (decimal)_valorSaldoCredorPeriodoAnterior.Value;

            // At most one of the two balances is positive: with a credit total of 350 and a debit
            // total of 500, VL_016 is 150 and VL_017 is 0; when the totals are equal, both are 0.
            _valorSaldoDevedor.Value = Math.Max(0m,
                (decimal)_valorDebitoTotal.Value - (decimal)_valorCreditoTotal.Value);

            _valorSaldoCredor.Value = Math.Max(0m,
                (decimal)_valorCreditoTotal.Value - (decimal)_valorDebitoTotal.Value);


            AppendLine(stringBuilder);
        }
    }
}
