/*
 * Writes a single E520 line holding the period's IPI settlement totals, read straight from the
 * store's IPI summary; it ignores the parent key and writes no child records.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE520 : Registro, IRegistroMovimentoPai
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Numerico _saldoCredorAnteriorIpi = new Numerico("VL_SD_ANT_IPI", 18, false, false, 2);
        private readonly Numerico _valorTotalDebitos = new Numerico("VL_DEB_IPI", 18, false, false, 2);
        private readonly Numerico _valorTotalCreditos = new Numerico("VL_CRED_IPI", 18, false, false, 2);
        private readonly Numerico _valorOutrosDebitosIpi = new Numerico("VL_OD_IPI", 18, false, false, 2);
        private readonly Numerico _valorOutrosCreditosIpi = new Numerico("VL_OC_IPI", 18, false, false, 2);
        private readonly Numerico _valorSaldoCredorIpi = new Numerico("VL_SC_IPI", 18, false, false, 2);
        private readonly Numerico _valorSaldoDevedorIpi = new Numerico("VL_SD_IPI", 18, false, false, 2);
        /// <summary>
        /// Registers the seven fields once; Append only refreshes their values before writing.
        /// </summary>
        public RegistroE520(IFiscalStore fiscalStore) : base("E520")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_saldoCredorAnteriorIpi);
            AddField(_valorTotalDebitos);
            AddField(_valorTotalCreditos);
            AddField(_valorOutrosDebitosIpi);
            AddField(_valorOutrosCreditosIpi);
            AddField(_valorSaldoCredorIpi);
            AddField(_valorSaldoDevedorIpi);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Opening credit balance, and debits and credits from fiscal movements, map one to one
            // from the summary.
            _saldoCredorAnteriorIpi.Value = _fiscalStore.ResumoApuracaoIpi.ValorSaldoCredorAnterior;
            _valorTotalDebitos.Value = _fiscalStore.ResumoApuracaoIpi.ValorDebitoMovFiscal;
            _valorTotalCreditos.Value = _fiscalStore.ResumoApuracaoIpi.ValorCreditoMovFiscal;
            // Other debits add debit adjustments to credit reversals, and other credits add credit
            // adjustments to debit reversals. Example: debit adjustment 100 and credit reversal 20
            // give VL_OD_IPI 120.
            _valorOutrosDebitosIpi.Value = _fiscalStore.ResumoApuracaoIpi.ValorAjusteDebito + _fiscalStore.ResumoApuracaoIpi.ValorEstornoCredito;
            _valorOutrosCreditosIpi.Value = _fiscalStore.ResumoApuracaoIpi.ValorAjusteCredito + _fiscalStore.ResumoApuracaoIpi.ValorEstornoDebito;
            // The closing credit balance is the amount carried forward, and the debit balance is
            // the tax to collect.
            _valorSaldoCredorIpi.Value = _fiscalStore.ResumoApuracaoIpi.ValorSaldoCredorTransp;
            _valorSaldoDevedorIpi.Value = _fiscalStore.ResumoApuracaoIpi.ValorImpostoRecolher;

            AppendLine(stringBuilder);
        }
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
