/*
 * Fills one E110 line from the store's ICMS period summary and then writes the child records
 * attached by BlocoE. The line carries fourteen amounts, each 18 digits with 2 decimals. Nothing
 * is calculated here: totals and balances such as VL_SLD_APURADO and VL_ICMS_RECOLHER are copied
 * as already computed in ApuracaoPeriodoResumo. The fields are filled on every Append, so the
 * output depends on the summary at write time.
 */
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE110 : Registro
    {
        /// <summary>
        /// All amount fields share precision 18 and scale 2, so each value is written with two
        /// decimal places.
        /// </summary>
        private readonly Numerico _valorTotalDebitos = new Numerico("VL_TOT_DEBITOS", 18, scale: 2);
        private readonly Numerico _valorAjusteDebitos = new Numerico("VL_AJ_DEBITOS", 18, scale: 2);
        private readonly Numerico _valorTotalAjusteDebitos = new Numerico("VL_TOT_AJ_DEBITOS", 18, scale: 2);
        private readonly Numerico _valorEstornoCredito = new Numerico("VL_ESTORNOS_CRED", 18, scale: 2);
        private readonly Numerico _valorTotalCredito = new Numerico("VL_TOT_CREDITOS", 18, scale: 2);
        private readonly Numerico _valoAjusteCredito = new Numerico("VL_AJ_CREDITOS", 18, scale: 2);
        private readonly Numerico _valorTotalAjusteCredito = new Numerico("VL_TOT_AJ_CREDITOS", 18, scale: 2);
        private readonly Numerico _valorEstornoDebito = new Numerico("VL_ESTORNOS_DEB", 18, scale: 2);
        private readonly Numerico _saldoCredorAnterior = new Numerico("VL_SLD_CREDOR_ANT", 18, scale: 2);
        private readonly Numerico _saldoDevedorApurado = new Numerico("VL_SLD_APURADO", 18, scale: 2);
        private readonly Numerico _valorTotalDeducoes = new Numerico("VL_TOT_DED", 18, scale: 2);
        private readonly Numerico _valorIcmsRecolher = new Numerico("VL_ICMS_RECOLHER", 18, scale: 2);
        private readonly Numerico _saldoCredorTransportar = new Numerico("VL_SLD_CREDOR_TRANSPORTAR", 18, scale: 2);
        private readonly Numerico _valorDebitoEspecial = new Numerico("DEB_ESP", 18, scale: 2);
        private readonly IFiscalStore _fiscalStore;

        public RegistroE110(IFiscalStore fiscalStore) : base("E110")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        /// <summary>
        /// Fields are registered in the E110 layout order from VL_TOT_DEBITOS to DEB_ESP. Changing
        /// a call's position moves that value to another column.
        /// </summary>
        private void AddFields()
        {
            AddField(_valorTotalDebitos);
            AddField(_valorAjusteDebitos);
            AddField(_valorTotalAjusteDebitos);
            AddField(_valorEstornoCredito);
            AddField(_valorTotalCredito);
            AddField(_valoAjusteCredito);
            AddField(_valorTotalAjusteCredito);
            AddField(_valorEstornoDebito);
            AddField(_saldoCredorAnterior);
            AddField(_saldoDevedorApurado);
            AddField(_valorTotalDeducoes);
            AddField(_valorIcmsRecolher);
            AddField(_saldoCredorTransportar);
            AddField(_valorDebitoEspecial);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The summary is read once per Append, and each field takes one property. If
            // ResumoApuracaoIcms is null, the first assignment below fails.
            ApuracaoPeriodoResumo resumo = _fiscalStore.ResumoApuracaoIcms;
            _valorTotalDebitos.Value = resumo.ValorDebitoMovFiscal;
            _valorAjusteDebitos.Value = resumo.ValorAjusteDebitoDocFiscal;
            _valorTotalAjusteDebitos.Value = resumo.ValorAjusteDebito;
            _valorEstornoCredito.Value = resumo.ValorEstornoCredito;
            _valorTotalCredito.Value = resumo.ValorCreditoMovFiscal;
            _valoAjusteCredito.Value = resumo.ValorAjusteCreditoDocFiscal;
            _valorTotalAjusteCredito.Value = resumo.ValorAjusteCredito;
            _valorEstornoDebito.Value = resumo.ValorEstornoDebito;
            _saldoCredorAnterior.Value = resumo.ValorSaldoCredorAnterior;
            // VL_SLD_APURADO takes ValorSaldoApuracao directly. Its sign or sense is not checked
            // here.
            _saldoDevedorApurado.Value = resumo.ValorSaldoApuracao;
            _valorTotalDeducoes.Value = resumo.ValorDeducoesApuracao;
            _valorIcmsRecolher.Value = resumo.ValorImpostoRecolher;
            _saldoCredorTransportar.Value = resumo.ValorSaldoCredorTransp;
            _valorDebitoEspecial.Value = resumo.ValorDebitoEspecial;

            // The E110 line is written before its children, so E111, E115 and E116 lines appear
            // below it.
            AppendLine(stringBuilder);
            AppendFilhos(stringBuilder);
        }
    }
}
