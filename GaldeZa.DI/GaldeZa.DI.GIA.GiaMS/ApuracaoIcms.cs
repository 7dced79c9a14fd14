/*
 * Builds the record with code "02" from the values in ParametroGiaMs.ApuracaoIcms. Append copies
 * most fields straight across and computes total debits and total credits from those same inputs.
 * Their difference decides whether the period ends with a debtor or a creditor balance.
 * Deductions, tax to pay and credit to carry are taken as supplied rather than recomputed from
 * that balance.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class ApuracaoIcms : RegistroGiaMs
    {
        public ApuracaoIcms() : base("02")
        {
            AddFields();
        }

        #region Campos
        private readonly NumericoGiaMs _valorDebitoMovFiscal = new NumericoGiaMs("Gia_ValorDebitoMovFiscal", 15, true, true, 2);
        private readonly NumericoGiaMs _valorAjusteDebito = new NumericoGiaMs("Gia_ValorAjusteDebito", 15, true, true, 2);
        private readonly NumericoGiaMs _valorAjusteDebitoDocFiscal = new NumericoGiaMs("Gia_ValorAjusteDebitoDocFiscal", 15, true, true, 2);
        private readonly NumericoGiaMs _valorEstornoCredito = new NumericoGiaMs("Gia_ValorEstornoCredito", 15, true, true, 2);
        private readonly NumericoGiaMs _valorTotalDebitos = new NumericoGiaMs("Gia_ValorTotalDebitos", 15, true, true, 2);
        private readonly NumericoGiaMs _valorCreditoMovFiscal = new NumericoGiaMs("Gia_ValorCreditoMovFiscal", 15, true, true, 2);
        private readonly NumericoGiaMs _valorSaldoCredorAnterior = new NumericoGiaMs("Gia_ValorSaldoCredorAnterior", 15, true, true, 2);
        private readonly NumericoGiaMs _valorOutrosCreditos = new NumericoGiaMs("Gia_ValorOutrosCreditos", 15, true, true, 2);
        private readonly NumericoGiaMs _valorEstornoDebito = new NumericoGiaMs("Gia_ValorEstornoDebito", 15, true, true, 2);
        private readonly NumericoGiaMs _valorTotalCreditos = new NumericoGiaMs("Gia_ValorTotalCreditos", 15, true, true, 2);
        private readonly NumericoGiaMs _valorSaldoDevedor = new NumericoGiaMs("Gia_ValorSaldoDevedor", 15, true, true, 2);
        private readonly NumericoGiaMs _valorSaldoCredor = new NumericoGiaMs("Gia_ValorSaldoCredor", 15, true, true, 2);
        private readonly NumericoGiaMs _valorDeducoes = new NumericoGiaMs("Gia_ValorDeducoes", 15, true, true, 2);
        private readonly NumericoGiaMs _valorImpostoRecolher = new NumericoGiaMs("Gia_ValorImpostoRecolher", 15, true, true, 2);
        private readonly NumericoGiaMs _valorSaldoCredorTransportar = new NumericoGiaMs("Gia_ValorSaldoCredorTransportar", 15, true, true, 2);
        private readonly NumericoGiaMs _valorSaldoCredorTransferir = new NumericoGiaMs("Gia_ValorSaldoCredorTransferir", 15, true, true, 2);

        private void AddFields()
        {
            AddField(_valorDebitoMovFiscal);
            AddField(_valorAjusteDebito);
            AddField(_valorAjusteDebitoDocFiscal);
            AddField(_valorEstornoCredito);
            AddField(_valorTotalDebitos);
            AddField(_valorCreditoMovFiscal);
            AddField(_valorSaldoCredorAnterior);
            AddField(_valorOutrosCreditos);
            AddField(_valorEstornoDebito);
            AddField(_valorTotalCreditos);
            AddField(_valorSaldoDevedor);
            AddField(_valorSaldoCredor);
            AddField(_valorDeducoes);
            AddField(_valorImpostoRecolher);
            AddField(_valorSaldoCredorTransportar);
            AddField(_valorSaldoCredorTransferir);
        }
        #endregion

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            _valorDebitoMovFiscal.Value = ParametroGiaMs.ApuracaoIcms.ValorDebitoMovFiscal;
            _valorAjusteDebito.Value = ParametroGiaMs.ApuracaoIcms.ValorAjusteDebito;
            _valorEstornoCredito.Value = ParametroGiaMs.ApuracaoIcms.ValorEstornoCredito;
            // The document-based debit adjustment is written to its own field but is not one of
            // the three terms of _valorTotalDebitos below.
            _valorAjusteDebitoDocFiscal.Value = ParametroGiaMs.ApuracaoIcms.ValorAjusteDebitoDocFiscal;
            // _valorEstornoDebito is written here and is also counted among the credits in
            // _valorTotalCreditos.
            _valorEstornoDebito.Value = ParametroGiaMs.ApuracaoIcms.ValorEstornoDebito;

            // Total debits are movement debits plus credit reversals plus debit adjustments, e.g.
            // 1000 + 50 + 20 = 1070.
            _valorTotalDebitos.Value = ParametroGiaMs.ApuracaoIcms.ValorDebitoMovFiscal +
                ParametroGiaMs.ApuracaoIcms.ValorEstornoCredito + ParametroGiaMs.ApuracaoIcms.ValorAjusteDebito;

            _valorCreditoMovFiscal.Value = ParametroGiaMs.ApuracaoIcms.ValorCreditoMovFiscal;
            _valorSaldoCredorAnterior.Value = ParametroGiaMs.ApuracaoIcms.ValorSaldoCredorAnterior;
            _valorOutrosCreditos.Value = ParametroGiaMs.ApuracaoIcms.ValorAjusteCredito;

            // Total credits add four inputs, including the debit reversal and the
            // ValorAjusteCredito also shown as _valorOutrosCreditos, e.g. 900 + 300 + 10 + 40 =
            // 1250.
            _valorTotalCreditos.Value = ParametroGiaMs.ApuracaoIcms.ValorCreditoMovFiscal +
                ParametroGiaMs.ApuracaoIcms.ValorSaldoCredorAnterior + ParametroGiaMs.ApuracaoIcms.ValorEstornoDebito +
                ParametroGiaMs.ApuracaoIcms.ValorAjusteCredito;

            // The totals are read back from the fields through To<decimal>(), so the balance is
            // computed from exactly the values just assigned.
            var saldoDevedorCalculado = _valorTotalDebitos.Value.To<decimal>() - _valorTotalCreditos.Value.To<decimal>();

            // Only one of the two balance fields is assigned per call. With 1070 debits and 1250
            // credits the difference is -180, so the else branch runs.
            if (saldoDevedorCalculado > 0)
            {
                _valorSaldoDevedor.Value = saldoDevedorCalculado;
            }
            else
            {
                // This is recomputed as credits minus debits, giving 1250 - 1070 = 180. An exact
                // tie also lands here and writes 0.
                _valorSaldoCredor.Value = _valorTotalCreditos.Value.To<decimal>() - _valorTotalDebitos.Value.To<decimal>();
            }

            // These three come directly from the input, so nothing checks them against the debtor
            // or creditor balance computed above.
            _valorDeducoes.Value = ParametroGiaMs.ApuracaoIcms.ValorDeducoesApuracao;
            _valorImpostoRecolher.Value = ParametroGiaMs.ApuracaoIcms.ValorImpostoRecolher;
            _valorSaldoCredorTransportar.Value = ParametroGiaMs.ApuracaoIcms.ValorSaldoCredorTransp;
            // The credit-to-transfer field is always zero in this record.
            _valorSaldoCredorTransferir.Value = 0;

            AppendLine(stringBuilder);
        }
    }
}
