/*
 * Fills record 1920 with twelve amounts taken one to one from ApuracaoPeriodoResumo rows. It has
 * two entry points that map the same properties to the same fields. The base Append writes a line
 * for every row in the store's ResumoApuracaoSubApuracao, with no filter. The IRegistroFilho
 * overload writes lines only for the rows a parent hands it; under Registro1900 these are the rows
 * of one UF and indicator pair with some positive amount. A mapping change has to be made in both
 * loops to keep the two outputs alike.
 */
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1920 : Registro, IRegistroFilho
    {
        #region Propriedades

        private readonly IFiscalStore _fiscalStore;

        /// <summary>
        /// All twelve fields are 18 wide with 2 decimals. The AddField calls below register them in
        /// this sequence, and both mapping loops assign them in the same sequence.
        /// </summary>
        private readonly Numerico _valorTotalDebitosSaidas = new Numerico("VL_TOT_TRANSF_DEBITOS_OA", 18, false, false, 2);
        private readonly Numerico _totalAjusteDebitos = new Numerico("VL_TOT_AJ_DEBITOS_OA", 18, false, false, 2);
        private readonly Numerico _totalAjusteEstornoCredito = new Numerico("VL_ESTORNOS_CRED_OA", 18, false, false, 2);
        private readonly Numerico _totalCreditosEntradas = new Numerico("VL_TOT_TRANSF_CREDITOS_OA", 18, false, false, 2);
        private readonly Numerico _totalAjusteCredito = new Numerico("VL_TOT_AJ_CREDITOS_OA", 18, false, false, 2);
        private readonly Numerico _totalAjusteEstornoDebito = new Numerico("VL_ESTORNOS_DEB_OA", 18, false, false, 2);
        private readonly Numerico _saldoCredorAnterior = new Numerico("VL_SLD_CREDOR_ANT_OA", 18, false, false, 2);
        private readonly Numerico _saldoDevedorApurado = new Numerico("VL_SLD_APURADO_OA", 18, false, false, 2);
        private readonly Numerico _totalDeducoes = new Numerico("VL_TOT_DED", 18, false, false, 2);
        private readonly Numerico _totalIcmsRecolher = new Numerico("VL_ICMS_RECOLHER_OA", 18, false, false, 2);
        private readonly Numerico _saldoCredorTransportar = new Numerico("VL_SLD_CREDOR_TRANSP_OA", 18, false, false, 2);
        /// <summary>
        /// DEB_ESP_OA is filled from ValorDebitoEspecial, one of the twelve values Registro1900
        /// tests for being positive.
        /// </summary>
        private readonly Numerico _valorRecolhido = new Numerico("DEB_ESP_OA", 18, false, false, 2);

        #endregion

        /// <summary>
        /// The store is read only by the base Append; the child overload uses just the rows it is
        /// given.
        /// </summary>
        public Registro1920(IFiscalStore fiscalStore) : base("1920")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorTotalDebitosSaidas);
            AddField(_totalAjusteDebitos);
            AddField(_totalAjusteEstornoCredito);
            AddField(_totalCreditosEntradas);
            AddField(_totalAjusteCredito);
            AddField(_totalAjusteEstornoDebito);
            AddField(_saldoCredorAnterior);
            AddField(_saldoDevedorApurado);
            AddField(_totalDeducoes);
            AddField(_totalIcmsRecolher);
            AddField(_saldoCredorTransportar);
            AddField(_valorRecolhido);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // No filter here: rows whose twelve amounts are all zero still get a line, unlike in
            // the child path.
            foreach (ApuracaoPeriodoResumo periodoResumo in _fiscalStore.ResumoApuracaoSubApuracao)
            {
                _valorTotalDebitosSaidas.Value = periodoResumo.ValorDebitoMovFiscal;
                _totalAjusteDebitos.Value = periodoResumo.ValorAjusteDebito;
                _totalAjusteEstornoCredito.Value = periodoResumo.ValorEstornoCredito;
                _totalCreditosEntradas.Value = periodoResumo.ValorCreditoMovFiscal;
                _totalAjusteCredito.Value = periodoResumo.ValorAjusteCredito;
                _totalAjusteEstornoDebito.Value = periodoResumo.ValorEstornoDebito;
                _saldoCredorAnterior.Value = periodoResumo.ValorSaldoCredorAnterior;
                // VL_SLD_APURADO_OA takes ValorSaldoApuracao, and VL_TOT_DED on the next line
                // takes ValorDeducoesApuracao.
                _saldoDevedorApurado.Value = periodoResumo.ValorSaldoApuracao;
                _totalDeducoes.Value = periodoResumo.ValorDeducoesApuracao;
                _totalIcmsRecolher.Value = periodoResumo.ValorImpostoRecolher;
                _saldoCredorTransportar.Value = periodoResumo.ValorSaldoCredorTransp;
                _valorRecolhido.Value = periodoResumo.ValorDebitoEspecial;

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // The foreach casts each element to ApuracaoPeriodoResumo, so an element of any other
            // type throws InvalidCastException. An empty sequence writes nothing.
            foreach (ApuracaoPeriodoResumo periodoResumo in registros)
            {
                _valorTotalDebitosSaidas.Value = periodoResumo.ValorDebitoMovFiscal;
                _totalAjusteDebitos.Value = periodoResumo.ValorAjusteDebito;
                _totalAjusteEstornoCredito.Value = periodoResumo.ValorEstornoCredito;
                _totalCreditosEntradas.Value = periodoResumo.ValorCreditoMovFiscal;
                _totalAjusteCredito.Value = periodoResumo.ValorAjusteCredito;
                _totalAjusteEstornoDebito.Value = periodoResumo.ValorEstornoDebito;
                _saldoCredorAnterior.Value = periodoResumo.ValorSaldoCredorAnterior;
                _saldoDevedorApurado.Value = periodoResumo.ValorSaldoApuracao;
                _totalDeducoes.Value = periodoResumo.ValorDeducoesApuracao;
                _totalIcmsRecolher.Value = periodoResumo.ValorImpostoRecolher;
                _saldoCredorTransportar.Value = periodoResumo.ValorSaldoCredorTransp;
                _valorRecolhido.Value = periodoResumo.ValorDebitoEspecial;

                // Each line is appended right after the row's values are set, because the field
                // objects are shared and the next row overwrites them. Example: two rows from
                // Registro1900 give two 1920 lines under that parent, after its 1910 line when the
                // 1910 child comes first in the list.
                AppendLine(stringBuilder);
            }
        }
    }
}
