/*
 * Builds one G420 record of ICMS assessment totals from the store's ResumoApuracaoIcms and
 * ResumoApuracaoIcmsSt summaries and writes it as a single line. The constructor keeps the store
 * and registers the Numerico fields. Append then sets the fields from the summaries, works out the
 * credit and debit totals and the balance, sums ICMS-ST over the passed movements, and calls
 * AppendLine once. The field objects are instance state that is reused, so each Append overwrites
 * the values it sets before writing.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoG
{
    public class RegistroG420 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// The summaries are read when Append runs, not at construction, so they must be filled
        /// before Append is called.
        /// </summary>
        private readonly IStoreSef _storeSef;
        private readonly Numerico _valorCreditoIcmsEntradas = new Numerico("VL_01", 1, false, false, 2);
        private readonly Numerico _valorCreditoStEntradas = new Numerico("VL_02", 1, false, false, 2);
        private readonly Numerico _valorCreditoStFonte = new Numerico("VL_03", 1, false, false, 2);
        private readonly Numerico _valorIcmsAntecipacaoEntradas = new Numerico("VL_04", 1, false, false, 2);
        private readonly Numerico _valorOutrosCreditos = new Numerico("VL_05", 1, false, false, 2);
        private readonly Numerico _valoEstornoDebito = new Numerico("VL_06", 1, false, false, 2);
        private readonly Numerico _valorSaldoCredorPerAnterior = new Numerico("VL_07", 1, false, false, 2);
        private readonly Numerico _valorTotalCreditos = new Numerico("VL_08", 1, false, false, 2);
        private readonly Numerico _valorDebitoSaidasIcms = new Numerico("VL_09", 1, false, false, 2);
        private readonly Numerico _valorOutrosDebitos = new Numerico("VL_10", 1, false, false, 2);
        private readonly Numerico _valorEstornoCredito = new Numerico("VL_11", 1, false, false, 2);
        private readonly Numerico _valorTotalDebitos = new Numerico("VL_12", 1, false, false, 2);
        private readonly Numerico _valorSaldoCredorTransportar = new Numerico("VL_13", 1, false, false, 2);
        private readonly Numerico _valorSaldoDevedor = new Numerico("VL_14", 1, false, false, 2);
        private readonly Numerico _valorDeducao = new Numerico("VL_15", 1, false, false, 2);
        private readonly Numerico _valorIcmsNormalRecolher = new Numerico("VL_16", 1, false, false, 2);
        private readonly Numerico _valorStEntradas = new Numerico("VL_17", 1, false, false, 2);
        private readonly Numerico _valorIcmsEntradas = new Numerico("VL_118", 1, false, false, 2);
        private readonly Numerico _valorStSaidas = new Numerico("VL_19", 1, false, false, 2);
        private readonly Numerico _valorIcmsImportacao = new Numerico("VL_20", 1, false, false, 2);
        private readonly Numerico _valorIcmsOutras = new Numerico("VL_21", 1, false, false, 2);
        private readonly Numerico _valorTotalIcmsRecolher = new Numerico("VL_22", 1, false, false, 2);

        /// <summary>
        /// This is the only G420 value taken from the movimentos argument rather than from the
        /// store.
        /// </summary>
        private readonly Numerico _valorStSaidasOutrosEstados = new Numerico("VL_99", 1, false, false, 2);

        public RegistroG420(IStoreSef storeSef) : base("G420")
        {
            _storeSef = storeSef;
            // Registering the fields in the constructor fixes the record's field set before the
            // first Append.
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorCreditoIcmsEntradas);
            AddField(_valorCreditoStEntradas);
            AddField(_valorCreditoStFonte);
            AddField(_valorIcmsAntecipacaoEntradas);
            AddField(_valorOutrosCreditos);
            AddField(_valoEstornoDebito);
            AddField(_valorSaldoCredorPerAnterior);
            AddField(_valorTotalCreditos);
            AddField(_valorDebitoSaidasIcms);
            AddField(_valorOutrosDebitos);
            AddField(_valorEstornoCredito);
            AddField(_valorTotalDebitos);
            AddField(_valorSaldoCredorTransportar);
            AddField(_valorSaldoDevedor);
            AddField(_valorDeducao);
            AddField(_valorIcmsNormalRecolher);
            AddField(_valorStEntradas);
            AddField(_valorIcmsEntradas);
            AddField(_valorStSaidas);
            AddField(_valorIcmsImportacao);
            AddField(_valorIcmsOutras);
            AddField(_valorTotalIcmsRecolher);
            AddField(_valorStSaidasOutrosEstados);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // ICMS and ICMS-ST credits go into separate fields here, and both are added again into
            // the VL_08 total below.
            _valorCreditoIcmsEntradas.Value = _storeSef.ResumoApuracaoIcms.ValorCreditoMovFiscal;
            _valorCreditoStEntradas.Value = _storeSef.ResumoApuracaoIcmsSt.ValorCreditoMovFiscal;
            // Credit at source, anticipation and other credits are always written as zero.
            _valorCreditoStFonte.Value = 0m;
            _valorIcmsAntecipacaoEntradas.Value = 0m;
            _valorOutrosCreditos.Value = 0m;
            // Debit reversals from both summaries are combined into one field.
            _valoEstornoDebito.Value = _storeSef.ResumoApuracaoIcms.ValorEstornoDebito + _storeSef.ResumoApuracaoIcmsSt.ValorEstornoDebito;
            _valorSaldoCredorPerAnterior.Value = _storeSef.ResumoApuracaoIcms.ValorSaldoCredorAnterior;
            // Total credits are the ICMS credit plus the ST credit plus both debit reversals plus
            // the prior credit balance, e.g. 500 + 100 + 20 + 0 + 80 = 700; the zero-valued fields
            // are not included.
            _valorTotalCreditos.Value = _storeSef.ResumoApuracaoIcms.ValorCreditoMovFiscal + _storeSef.ResumoApuracaoIcmsSt.ValorCreditoMovFiscal +
                _storeSef.ResumoApuracaoIcms.ValorEstornoDebito + _storeSef.ResumoApuracaoIcmsSt.ValorEstornoDebito + _storeSef.ResumoApuracaoIcms.ValorSaldoCredorAnterior;
            _valorDebitoSaidasIcms.Value = _storeSef.ResumoApuracaoIcms.ValorDebitoMovFiscal;
            _valorOutrosDebitos.Value = 0m;
            _valorEstornoCredito.Value = _storeSef.ResumoApuracaoIcms.ValorEstornoCredito;
            // Total debits come only from the ICMS summary: the outgoing debit plus the credit
            // reversal, e.g. 600 + 50 = 650; ST debits are not part of this total.
            _valorTotalDebitos.Value = _storeSef.ResumoApuracaoIcms.ValorDebitoMovFiscal + _storeSef.ResumoApuracaoIcms.ValorEstornoCredito;

            // The casts expect Value to hold the decimals assigned above. A positive result means
            // debits exceed credits; with the example numbers, 650 - 700 gives -50.
            var debitos = (decimal)_valorTotalDebitos.Value - (decimal)_valorTotalCreditos.Value;

            // Only one of VL_13 and VL_14 is assigned on each call. A zero difference takes the
            // else branch and writes 0 as the credit carried forward. In the example, -50 sends
            // VL_13 = 700 - 650 = 50.
            if (debitos > 0)
            {
                _valorSaldoDevedor.Value = debitos;
            }
            else
            {
                _valorSaldoCredorTransportar.Value = (decimal)_valorTotalCreditos.Value - (decimal)_valorTotalDebitos.Value;
            }

            // Deductions and the amount payable are copied from the ICMS summary as they are, not
            // worked out from VL_14 and VL_15.
            _valorDeducao.Value = _storeSef.ResumoApuracaoIcms.ValorDeducoesApuracao;
            _valorIcmsNormalRecolher.Value = _storeSef.ResumoApuracaoIcms.ValorImpostoRecolher;
            // VL_17 repeats the ST credit from VL_02, and the next field repeats the ICMS credit
            // from VL_01, which VL_21 also repeats below.
            _valorStEntradas.Value = _storeSef.ResumoApuracaoIcmsSt.ValorCreditoMovFiscal;
            _valorIcmsEntradas.Value = _storeSef.ResumoApuracaoIcms.ValorCreditoMovFiscal;
            _valorStSaidas.Value = _storeSef.ResumoApuracaoIcmsSt.ValorDebitoMovFiscal;
            _valorIcmsImportacao.Value = 0m;
            _valorIcmsOutras.Value = _storeSef.ResumoApuracaoIcms.ValorCreditoMovFiscal;
            // VL_22 is the sum of the six values assigned just above, e.g. 30 + 100 + 500 + 40 + 0
            // + 500 = 1170.
            _valorTotalIcmsRecolher.Value = (decimal)_valorIcmsNormalRecolher.Value + (decimal)_valorStEntradas.Value + (decimal)_valorIcmsEntradas.Value + (decimal)_valorStSaidas.Value + (decimal)_valorIcmsImportacao.Value + (decimal)_valorIcmsOutras.Value;

            // Only non-cancelled interstate outgoing movements count. An empty list, or an empty
            // result after filtering, sums to 0.
            _valorStSaidasOutrosEstados.Value = movimentos.SomenteNaoCancelados().SomenteSaidasInterestaduais().Sum(c => c.ValorIcmsSt);

            // Writes the single line after all fields for this call are set.
            AppendLine(stringBuilder);
        }
    }
}
