using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
	/// <summary>
	/// Built from the store's ICMS summary rather than the movements argument; each call writes
	/// exactly one line.
	/// </summary>
	public class Registro8560 : Sped.Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;

        private readonly Numerico _valorCreditoIcmsEntradas = new Numerico("VL_01", 1, isFixed: false,
            scale: 2);

        private readonly Numerico _valorOutrosCreditos = new Numerico("VL_05", 1, isFixed: false, scale: 2);
        private readonly Numerico _valorEstornoDebito = new Numerico("VL_06", 1, isFixed: false, scale: 2);
        private readonly Numerico _valorSaldoCredorAnterior = new Numerico("VL_07", 1, isFixed: false, scale: 2);
        private readonly Numerico _valorTotalCreditos = new Numerico("VL_08", 1, isFixed: false, scale: 2);
        private readonly Numerico _valorDebitoIcmsSaida = new Numerico("VL_09", 1, isFixed: false, scale: 2);
        private readonly Numerico _outrosDebitos = new Numerico("VL_10", 1, isFixed: false, scale: 2);
        private readonly Numerico _estornoCredito = new Numerico("VL_11", 1, isFixed: false, scale: 2);
        private readonly Numerico _valorTotalDebitos = new Numerico("VL_12", 1, isFixed: false, scale: 2);
        private readonly Numerico _saldoCredorTransportar = new Numerico("VL_13", 1, isFixed: false, scale: 2);

        private readonly Numerico _saldoDevedor =
            new Numerico("VL_14", 1, isFixed: false, scale: 2);

        public Registro8560(IStoreSef storeSef) : base("8560")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            #region Do arquivo EFD
            // 01 - REG texto - - Texto fixo contendo "8560"
            // 02 - VL_01 número(1-11) 2 Créditos do ICMS oriundos de operações próprias (VL_01), conforme tabela indicada no item 5.1.1, a seguir.
            // 03 - VL_05 número(1-11) 2 Outros créditos (VL_05), conforme tabela indicada no item 5.1.1, a seguir.
            // 04 - VL_06 número(1-11) 2 Estorno de débitos (VL_06), conforme tabela indicada no item 5.1.1, a seguir.
            // 05 - VL_07 número(1-11) 2 Saldo credor do mês anterior (VL_07), conforme tabela indicada no item 5.1.1, a seguir.
            // 06 - VL_08 número(1-11) 2 Total de créditos (VL_08), conforme tabela indicada no item 5.1.1, a seguir.
            // 07 - VL_09 número(1-11) 2  Débitos do ICMS (VL_09), conforme tabela indicada no item 5.1.1, a seguir.
            // 08 - VL_10 número(1-11) 2 Outros débitos do ICMS (VL_10), conforme tabela indicada no item 5.1.1, a seguir.
            // 09 - VL_11 número(1-11) 2 Estorno de créditos – débitos do ICMS (VL_11).
            // 10 - VL_12 número(1-11) 2 Total débitos do ICMS (VL_12), conforme tabela indicada no item 5.1.1, a seguir.
            // 11 - VL_13 número(1-11) 2 Saldo credor (VL_13), conforme tabela indicada no item 5.1.1, a seguir.
            // 12 - VL_14 número(1-11) 2 Saldo devedor (VL_14), conforme tabela indicada no item 5.1.1, a seguir. Observar que os campos VL_13 e VL_14 para efeito de Lançamento Fiscal são mutuamente excludentes, ou seja, somente um de cada par será preenchido
            #endregion

            AddField(_valorCreditoIcmsEntradas);
            // The layout has no VL_02 to VL_04, so VL_05 follows VL_01 directly.
            AddField(_valorOutrosCreditos);
            AddField(_valorEstornoDebito);
            AddField(_valorSaldoCredorAnterior);
            AddField(_valorTotalCreditos);
            AddField(_valorDebitoIcmsSaida);
            AddField(_outrosDebitos);
            AddField(_estornoCredito);
            AddField(_valorTotalDebitos);
            AddField(_saldoCredorTransportar);
            AddField(_saldoDevedor);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _valorCreditoIcmsEntradas.Value = _storeSef.ResumoApuracaoIcms.ValorCreditoMovFiscal;
            // Other credits are always 0, so they add nothing to VL_08.
            _valorOutrosCreditos.Value = 0m;
            _valorEstornoDebito.Value = _storeSef.ResumoApuracaoIcms.ValorEstornoDebito;
            _valorSaldoCredorAnterior.Value = _storeSef.ResumoApuracaoIcms.ValorSaldoCredorAnterior;
            // VL_08 = VL_01 + VL_06 + VL_07. E.g. 1,000.00 + 50.00 + 200.00 = 1,250.00.
            _valorTotalCreditos.Value = _storeSef.ResumoApuracaoIcms.ValorCreditoMovFiscal + _storeSef.ResumoApuracaoIcms.ValorEstornoDebito + _storeSef.ResumoApuracaoIcms.ValorSaldoCredorAnterior;
            _valorDebitoIcmsSaida.Value = _storeSef.ResumoApuracaoIcms.ValorDebitoMovFiscal;
            // Other debits are always 0 and are left out of VL_12.
            _outrosDebitos.Value = 0m;
            _estornoCredito.Value = _storeSef.ResumoApuracaoIcms.ValorEstornoCredito;
            // VL_12 = VL_09 + VL_11. E.g. 1,400.00 + 100.00 = 1,500.00.
            _valorTotalDebitos.Value = _storeSef.ResumoApuracaoIcms.ValorDebitoMovFiscal + _storeSef.ResumoApuracaoIcms.ValorEstornoCredito;
            // Both balances read back the two totals set above, so those assignments must come
            // first.
            var valorTotalSaldoDevedor = ((decimal)_valorTotalDebitos.Value - (decimal)_valorTotalCreditos.Value);
            // At most one of VL_13 and VL_14 is positive; equal totals leave both at 0. With the
            // figures above, VL_14 is 250.00 and VL_13 is 0.
            _saldoDevedor.Value = valorTotalSaldoDevedor > 0 ? valorTotalSaldoDevedor : 0;
            var saldoCredorTransportar = ((decimal)_valorTotalCreditos.Value - (decimal)_valorTotalDebitos.Value);
            _saldoCredorTransportar.Value = saldoCredorTransportar > 0 ? saldoCredorTransportar : 0;

            AppendLine(stringBuilder);
        }
    }
}
