/*
 * Writes one E340 line that summarizes the ICMS apportionment for the period and then has the
 * child registers write their lines. Most values come from _storeSef's ResumoApuracaoIcms and
 * ResumoApuracaoIcmsSt rather than from the movements. The movement list only feeds VL_23 and is
 * passed on unchanged to RegistroFilhos. Some fields are fixed at zero, others are derived from
 * fields set earlier in the same call, and the balance goes to either the amount owed or the
 * credit carried forward. RegistroFilhos is a public property that this class never assigns, so it
 * must be set before Append is called.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE340 : Registro, IRegistroMovimentoFilho, IRegistroMovimentoPai
    {
        private readonly IStoreSef _storeSef;

        private readonly Numerico _valorCreditoIcmsEntrada = new Numerico("VL_01", 1, false, false, 2);
        private readonly Numerico _valorCreditoIcmsStEntrada = new Numerico("VL_02", 1, false, false, 2);
        private readonly Numerico _valorCreditoIcmsStRetido = new Numerico("VL_03", 1, false, false, 2);
        private readonly Numerico _valorCreditoIcmsAtEntrada = new Numerico("VL_04", 1, false, false, 2);
        private readonly Numerico _valorOutrosCreditos = new Numerico("VL_05", 1, false, false, 2);
        private readonly Numerico _valorEstornosDebito = new Numerico("VL_06", 1, false, false, 2);
        private readonly Numerico _valorSaldoCredorPeriodoAnterior = new Numerico("VL_07", 1, false, false, 2);
        private readonly Numerico _valorTotalCreditos = new Numerico("VL_08", 1, false, false, 2);
        private readonly Numerico _valorDebitoIcmsSaida = new Numerico("VL_09", 1, false, false, 2);
        private readonly Numerico _valorOutrosDebitos = new Numerico("VL_10", 1, false, false, 2);
        private readonly Numerico _valorEstornosCredito = new Numerico("VL_11", 1, false, false, 2);
        private readonly Numerico _valorTotalDebitos = new Numerico("VL_12", 1, false, false, 2);
        private readonly Numerico _valorSaldoCredorTransportar = new Numerico("VL_13", 1, false, false, 2);
        private readonly Numerico _valorSaldoDevedor = new Numerico("VL_14", 1, false, false, 2);
        private readonly Numerico _valorDeducoes = new Numerico("VL_15", 1, false, false, 2);
        private readonly Numerico _valorIcmsRecolher = new Numerico("VL_16", 1, false, false, 2);
        private readonly Numerico _valorIcmsStEntrada = new Numerico("VL_17", 1, false, false, 2);
        private readonly Numerico _valorIcmsAtEntrada = new Numerico("VL_18", 1, false, false, 2);
        private readonly Numerico _valorIcmsStSaida = new Numerico("VL_19", 1, false, false, 2);
        private readonly Numerico _valorIcmsImportacao = new Numerico("VL_20", 1, false, false, 2);
        private readonly Numerico _valorOutrasObrigacoesRecolher = new Numerico("VL_21", 1, false, false, 2);
        private readonly Numerico _valorTotalObrigacoesRecolher = new Numerico("VL_22", 1, false, false, 2);
        private readonly Numerico _valorTotalIcmsStSaida = new Numerico("VL_23", 1, false, false, 2);

        /// <summary>
        /// The store is only kept here and is first read in Append, so a null store fails there,
        /// not at construction.
        /// </summary>
        public RegistroE340(IStoreSef storeSef) : base("E340")
        {
            _storeSef = storeSef;
            AddField();
        }

        private void AddField()
        {
            AddField(_valorCreditoIcmsEntrada);
            AddField(_valorCreditoIcmsStEntrada);
            AddField(_valorCreditoIcmsStRetido);
            AddField(_valorCreditoIcmsAtEntrada);
            AddField(_valorOutrosCreditos);
            AddField(_valorEstornosDebito);
            AddField(_valorSaldoCredorPeriodoAnterior);
            AddField(_valorTotalCreditos);
            AddField(_valorDebitoIcmsSaida);
            AddField(_valorOutrosDebitos);
            AddField(_valorEstornosCredito);
            AddField(_valorTotalDebitos);
            AddField(_valorSaldoCredorTransportar);
            AddField(_valorSaldoDevedor);
            AddField(_valorDeducoes);
            AddField(_valorIcmsRecolher);
            AddField(_valorIcmsStEntrada);
            AddField(_valorIcmsAtEntrada);
            AddField(_valorIcmsStSaida);
            AddField(_valorIcmsImportacao);
            AddField(_valorOutrasObrigacoesRecolher);
            AddField(_valorTotalObrigacoesRecolher);
            AddField(_valorTotalIcmsStSaida);
        }

        /// <summary>
        /// Child registers that write after this line, each receiving the same movement list; E330
        /// and E350 implement the element type.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        /// <summary>
        /// Throws because this line needs the store and a movement list that this overload can't
        /// supply.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _valorCreditoIcmsEntrada.Value = _storeSef.ResumoApuracaoIcms.ValorCreditoMovFiscal;
            _valorCreditoIcmsStEntrada.Value = _storeSef.ResumoApuracaoIcmsSt.ValorCreditoMovFiscal;
            _valorCreditoIcmsStRetido.Value = 0m;
            _valorCreditoIcmsAtEntrada.Value = 0m;
            _valorOutrosCreditos.Value = 0m;
            // VL_06 adds the debit reversals of both the ICMS and the ICMS ST summaries.
            _valorEstornosDebito.Value = _storeSef.ResumoApuracaoIcms.ValorEstornoDebito + _storeSef.ResumoApuracaoIcmsSt.ValorEstornoDebito;
            _valorSaldoCredorPeriodoAnterior.Value = _storeSef.ResumoApuracaoIcms.ValorSaldoCredorAnterior;
            // VL_08 adds four values from the ICMS summary only: for example, credit 1000 plus
            // prior balance 200 plus debit reversal 50 plus credit adjustment 30 gives 1280.
            _valorTotalCreditos.Value = _storeSef.ResumoApuracaoIcms.ValorCreditoMovFiscal + _storeSef.ResumoApuracaoIcms.ValorSaldoCredorAnterior + _storeSef.ResumoApuracaoIcms.ValorEstornoDebito + _storeSef.ResumoApuracaoIcms.ValorAjusteCredito;
            _valorDebitoIcmsSaida.Value = _storeSef.ResumoApuracaoIcms.ValorDebitoMovFiscal;
            _valorOutrosDebitos.Value = 0m;
            _valorEstornosCredito.Value = _storeSef.ResumoApuracaoIcms.ValorEstornoCredito;
            // VL_12 is the ICMS debit plus the ICMS credit reversal, and it is read back just
            // below for the balance.
            _valorTotalDebitos.Value = _storeSef.ResumoApuracaoIcms.ValorDebitoMovFiscal + _storeSef.ResumoApuracaoIcms.ValorEstornoCredito;
            // The field values are cast to decimal before subtracting. Example: with VL_12 = 1500
            // and VL_08 = 1280 the result is 220, so VL_14 = 220; with VL_12 = 1000 the result is
            // -280, so the else branch sets VL_13 = 280. A difference of exactly zero takes the
            // else branch and gives VL_13 = 0. Only one of VL_13 and VL_14 is assigned on each
            // call.
            decimal saldoPositivo = (decimal)_valorTotalDebitos.Value - (decimal)_valorTotalCreditos.Value;
            if (saldoPositivo > 0)
            {
                _valorSaldoDevedor.Value = saldoPositivo;
            }
            else
            {
                _valorSaldoCredorTransportar.Value = (decimal)_valorTotalCreditos.Value - (decimal)_valorTotalDebitos.Value;
            }
            _valorDeducoes.Value = _storeSef.ResumoApuracaoIcms.ValorDeducoesApuracao;
            _valorIcmsRecolher.Value = _storeSef.ResumoApuracaoIcms.ValorImpostoRecolher;
            // VL_17 repeats the ICMS ST entry credit already written to VL_02.
            _valorIcmsStEntrada.Value = _storeSef.ResumoApuracaoIcmsSt.ValorCreditoMovFiscal;
            _valorIcmsAtEntrada.Value = 0m;
            _valorIcmsStSaida.Value = _storeSef.ResumoApuracaoIcmsSt.ValorDebitoMovFiscal;
            _valorIcmsImportacao.Value = 0m;
            _valorOutrasObrigacoesRecolher.Value = 0m;
            // VL_22 sums VL_16 through VL_21 as set just above. Because VL_18, VL_20 and VL_21 are
            // zero, it equals VL_16 + VL_17 + VL_19; for example 220 + 40 + 60 = 320. It must
            // therefore stay after those assignments.
            _valorTotalObrigacoesRecolher.Value = (decimal)_valorIcmsRecolher.Value + (decimal)_valorIcmsStEntrada.Value + (decimal)_valorIcmsAtEntrada.Value + (decimal)_valorIcmsStSaida.Value + (decimal)_valorIcmsImportacao.Value + (decimal)_valorOutrasObrigacoesRecolher.Value;
            // This is the only field computed from the movements themselves, as the ICMS ST total
            // of interstate exits.
            _valorTotalIcmsStSaida.Value = movimentos.SomenteSaidasInterestaduais().Sum(c => c.ValorIcmsSt);

            // The parent line is written first, so the child lines follow it in the output.
            AppendLine(stringBuilder);
            RegistroFilhos.Append(stringBuilder, movimentos);
        }
    }
}
