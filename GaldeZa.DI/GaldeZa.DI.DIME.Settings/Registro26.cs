/*
 * Builds the credit lines of quadro 05. When the store has movement, Append walks item codes 10 to
 * 990 in order, fills the shared quadro, item and total fields for each and writes one line.
 * Amounts come from the ICMS summary and the store's CIAP credit, and a total that is not positive
 * stays null. The 990 subtotal adds the previous balance, the entry credits and the CIAP credit.
 */
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro26 : RegistroDime, IRegistroMovimentoDime
    {
        #region Public Enums
        /// <summary>
        /// Each value is the three-digit item code placed in _item, and 990 is the subtotal line.
        /// </summary>
        public enum ApuracaoCreditos
        {
            SaldoCredorPeriodoAnterior = 10,

            CreditoEntradas = 20,

            CreditoAtivoPermanente = 30,

            CreditoDiferencialAliquotaMaterialUsoConsumo = 40,            

            CreditoIcmsRetidoSt = 50,

            SubTotalCreditos = 990
        }
        #endregion

        #region Variaveis Privadas

        private readonly IDimeStore _dimeStore;

        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true);
        private readonly DmaBA.Campos.NumericoCodigoIdentificacaoDmaBa _item = new DmaBA.Campos.NumericoCodigoIdentificacaoDmaBa("item", 3);
        private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 17, false, true, 2);

        #endregion

        public Registro26(IDimeStore dimeStore) : base("26")
        {
            _dimeStore = dimeStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_quadro);
            AddField(_item);
            AddField(_valorTotal);
        }

        /// <summary>
        /// This overload writes nothing; all output comes from the single-argument Append.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos) { }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Without movement no line of this register is written.
            if (_dimeStore.NaoPossuiMovimento())
            {
                return;
            }            

            // The order of Detalhamentos is the output order of lines: 10, 20, 30, 40, 50, 990.
            var detalhamentos = new[]
            {
                new
                {
                    Detalhamentos = new[]
                    {
                        new { TipoValor = ApuracaoCreditos.SaldoCredorPeriodoAnterior },
                        new { TipoValor = ApuracaoCreditos.CreditoEntradas },
                        new { TipoValor = ApuracaoCreditos.CreditoAtivoPermanente },
                        new { TipoValor = ApuracaoCreditos.CreditoDiferencialAliquotaMaterialUsoConsumo },
                        new { TipoValor = ApuracaoCreditos.CreditoIcmsRetidoSt },
                        new { TipoValor = ApuracaoCreditos.SubTotalCreditos }
                    }
                }
            }.FirstOrDefault();

            if (detalhamentos != null)
            {
                foreach (var objeto in detalhamentos.Detalhamentos)
                {
                    _quadro.Value = "05";
                    _item.Value = objeto.TipoValor;

                    //padrão se não encher algum deve ficar em "" 
                    _valorTotal.Value = null;

                    // Items 40 and 50 have no case, so their lines go out with a null total.
                    switch (objeto.TipoValor)
                    {
                        case ApuracaoCreditos.SaldoCredorPeriodoAnterior:
                            if (_dimeStore.ResumoApuracaoIcms.ValorSaldoCredorAnterior > 0)
                            {
                                _valorTotal.Value = _dimeStore.ResumoApuracaoIcms.ValorSaldoCredorAnterior;
                            }
                            break;

                        case ApuracaoCreditos.CreditoEntradas:
                            if (_dimeStore.ResumoApuracaoIcms.ValorCreditoMovFiscal > 0)
                            {
                                _valorTotal.Value = _dimeStore.ResumoApuracaoIcms.ValorCreditoMovFiscal;
                            }
                            break;

                        case ApuracaoCreditos.CreditoAtivoPermanente:
                            if (_dimeStore.ValorCreditoCIAP > 0)
                            {
                                _valorTotal.Value = _dimeStore.ValorCreditoCIAP;
                            }
                            break;

                        case ApuracaoCreditos.SubTotalCreditos:
                            // For example, entry credits 300 + CIAP 50 + previous balance 100 =
                            // 450. A negative part lowers the sum even though its own line stays
                            // blank.
                            var valorTotal = _dimeStore.ResumoApuracaoIcms.ValorCreditoMovFiscal + _dimeStore.ValorCreditoCIAP+ _dimeStore.ResumoApuracaoIcms.ValorSaldoCredorAnterior;

                            if (valorTotal > 0)
                            {
                                _valorTotal.Value = valorTotal;
                            }
                            break;
                    }

                    // One line is written for every item, whether or not a total was set.
                    AppendLine(stringBuilder);
                }
            }
        }
    }
}
