/*
 * Builds the debit lines of quadro 04. When the store has movement, Append walks a fixed list of
 * item codes in order. For each code it fills the shared quadro, item and total fields and writes
 * one line, leaving the total null when the amount is not positive. Amounts come from the store's
 * ICMS summary and from adjustment sums that BuscaAjustesPorCodigoSefaz gathers by joining the
 * store's adjustment tables for SC codes. The 990 subtotal is also written back to the store's
 * ValorCampo990Registro25, so that value is set only after Append has run.
 */
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro25 : RegistroDime, IRegistroMovimentoDime
    {
        #region Public Enums
        /// <summary>
        /// Each value is the three-digit item code placed in _item, and 990 is the subtotal line.
        /// </summary>
        public enum ApuracaoDebitos
        {
            DebitoSaidas = 10,

            DebitoDiferencialAliquotaAtivoPermanente = 20,

            DebitoDiferencialAliquotaMaterialUsoConsumo = 30,

            DebitoMaquinasEquipamentosImportadosAtivoPermanente = 40,

            DiferencialDeAliquota = 45,

            EstornoCredito = 50,

            OutrosEstornosCredito = 60,

            EstornoCreditoEntradaCreditoPresumido = 65,

            OutrosDebitos = 70,

            SubTotalDebitos = 990,
        }
        #endregion

        #region Variaveis Privadas

        /// <summary>
        /// Supplies the ICMS summary, the adjustment tables and the movement check, and receives
        /// the 990 subtotal; Append dereferences it without a null check.
        /// </summary>
        private readonly IDimeStore _dimeStore;

        /// <summary>
        /// The three fields are reused for every line, and each loop pass overwrites all of them
        /// before AppendLine, so no value carries over from the previous item.
        /// </summary>
        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true);
        private readonly DmaBA.Campos.NumericoCodigoIdentificacaoDmaBa _item = new DmaBA.Campos.NumericoCodigoIdentificacaoDmaBa("item", 3);
        private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 17, false, true, 2);

        #endregion

        public Registro25(IDimeStore dimeStore) : base("25")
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
        /// This overload writes nothing; all output of the register comes from the single-argument
        /// Append.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos) { }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Without movement no line of this register is written, not even 990, and
            // ValorCampo990Registro25 is left untouched.
            if (_dimeStore.NaoPossuiMovimento())
            {
                return;
            }            

            // The order of Detalhamentos is the output order of lines: 10, 20, 30, 40, 45, 50, 60,
            // 65, 70, 990.
            var detalhamentos = new[]
            {
                new
                {
                    Detalhamentos = new[]
                    {
                        new { TipoValor = ApuracaoDebitos.DebitoSaidas },
                        new { TipoValor = ApuracaoDebitos.DebitoDiferencialAliquotaAtivoPermanente },
                        new { TipoValor = ApuracaoDebitos.DebitoDiferencialAliquotaMaterialUsoConsumo },
                        new { TipoValor = ApuracaoDebitos.DebitoMaquinasEquipamentosImportadosAtivoPermanente },
                        new { TipoValor = ApuracaoDebitos.DiferencialDeAliquota },
                        new { TipoValor = ApuracaoDebitos.EstornoCredito },
                        new { TipoValor = ApuracaoDebitos.OutrosEstornosCredito },
                        new { TipoValor = ApuracaoDebitos.EstornoCreditoEntradaCreditoPresumido },
                        new { TipoValor = ApuracaoDebitos.OutrosDebitos },
                        new { TipoValor = ApuracaoDebitos.SubTotalDebitos }
                    }
                }
            }.FirstOrDefault();

            // grupo and st are compared with the adjustment's Grupo in BuscaAjustesPorCodigoSefaz,
            // so codes looked up with st only match adjustments of group "1".
            string grupo = "0";
            string st = "1";

            string[] codigoSefazDiferencialAtivoPermanente = { "SC40000002", "SC000007" };
            // Sums both codes under group "0"; for example, 100.00 under the first and 50.00 under
            // the second gives 150.00.
            decimal valorDoDebitoDiferencialAtivoPermanente = ObterAjustesDosSefaz(codigoSefazDiferencialAtivoPermanente, grupo);

            var codigoSefazDiferencialMaterialUsoConsumo = "SC40000003";
            decimal valorDiferencialMaterialUsoConsumo = BuscaAjustesPorCodigoSefaz(codigoSefazDiferencialMaterialUsoConsumo, grupo);

            var valorIncentivoFomentarAjustesDebito = "SC50000002";
            decimal valorDiferencialCreditoPresumido = BuscaAjustesPorCodigoSefaz(valorIncentivoFomentarAjustesDebito, grupo);

            var codigoSefazEstornoCreditoEntradaCreditoIndevidamente = "SC010007";
            decimal valorEstornoCreditoEntradaCreditoPresumido = BuscaAjustesPorCodigoSefaz(codigoSefazEstornoCreditoEntradaCreditoIndevidamente, st);

            decimal valorPresumido = _dimeStore.CreditoPresumido;
            decimal creditoPresumidoCompensar = _dimeStore.CreditoPresumidoCompensar;

            var valor150SaldoCredorTransferidoEstabelecimentoConsolidador = _dimeStore.ObterValor150SaldoCredorTransferidoEstabelecimentoConsolidador();

            // Other debits are the summary's debit adjustments minus the parts that go elsewhere.
            // For example, 1,000 + 200 - 100 presumed - 50 to offset - 150 asset - 30 material -
            // 20 SC50000002 - 0 transferred = 850. A negative result leaves item 70 blank but
            // still enters the subtotal.
            var valorOutroDebito = _dimeStore.ResumoApuracaoIcms.ValorAjusteDebito + _dimeStore.ResumoApuracaoIcms.ValorAjusteDebitoDocFiscal
                - valorPresumido - creditoPresumidoCompensar - valorDoDebitoDiferencialAtivoPermanente - valorDiferencialMaterialUsoConsumo
                - valorDiferencialCreditoPresumido - valor150SaldoCredorTransferidoEstabelecimentoConsolidador;

            var codigoSefazEstornoCreditoIndevidamente = "SC50000055";
            var valorEstornoCreditoIndevidamente = BuscaAjustesPorCodigoSefaz(codigoSefazEstornoCreditoIndevidamente, st);

            // For example, a summary credit reversal of 500 minus 80 under SC50000055 and 20 under
            // SC010007 gives 400.
            var valorEstornoCredito = _dimeStore.ResumoApuracaoIcms.ValorEstornoCredito - valorEstornoCreditoIndevidamente - valorEstornoCreditoEntradaCreditoPresumido;
            // Item 60 reuses the SC50000002 sum, which was also subtracted from valorOutroDebito,
            // so that amount moves from item 70 to item 60.
            var OtrosEstornosCredito = valorDiferencialCreditoPresumido;

            if (detalhamentos != null)
            {
                foreach (var detalhamento in detalhamentos.Detalhamentos)
                {
                    _quadro.Value = "04";
                    _item.Value = detalhamento.TipoValor;

                    //padrão se não encher algum deve ficar em "" 
                    _valorTotal.Value = null;

                    var diferencialAliquota = 0.000m;

                    // Each case writes its amount only when it is above zero. Items with no case,
                    // such as 40, keep the null total and go out blank.
                    switch (detalhamento.TipoValor)
                    {
                        case ApuracaoDebitos.DebitoSaidas:
                            if (_dimeStore.ResumoApuracaoIcms.ValorDebitoMovFiscal > 0)
                            {
                                _valorTotal.Value = _dimeStore.ResumoApuracaoIcms.ValorDebitoMovFiscal;
                            }
                            break;

                        case ApuracaoDebitos.DebitoDiferencialAliquotaAtivoPermanente:
                            if (valorDoDebitoDiferencialAtivoPermanente > 0)
                            {
                                _valorTotal.Value = valorDoDebitoDiferencialAtivoPermanente;
                            }
                            break;

                        case ApuracaoDebitos.DebitoDiferencialAliquotaMaterialUsoConsumo:
                            if (valorDiferencialMaterialUsoConsumo > 0)
                            {
                                _valorTotal.Value = valorDiferencialMaterialUsoConsumo;
                            }
                            break;

                        case ApuracaoDebitos.DiferencialDeAliquota:
                            if (diferencialAliquota > 0)
                            {
                                _valorTotal.Value = diferencialAliquota;
                            }
                            break;

                        case ApuracaoDebitos.EstornoCredito:
                            if (valorEstornoCredito > 0)
                            {
                                _valorTotal.Value = valorEstornoCredito;
                            }
                            break;

                        case ApuracaoDebitos.OutrosEstornosCredito:
                            if (OtrosEstornosCredito > 0)
                            {
                                _valorTotal.Value = OtrosEstornosCredito;
                            }
                            break;

                        case ApuracaoDebitos.EstornoCreditoEntradaCreditoPresumido:
                            if (valorEstornoCreditoIndevidamente > 0)
                            {
                                _valorTotal.Value = valorEstornoCreditoIndevidamente;
                            }
                            break;

                        case ApuracaoDebitos.OutrosDebitos:                            

                            if (valorOutroDebito > 0)
                            {
                                _valorTotal.Value = valorOutroDebito;
                               
                            }
                            break;
                        case ApuracaoDebitos.SubTotalDebitos:
                            // Adds the raw amounts, including negative ones that stayed blank on
                            // their own lines. For example, 1,000 + 400 + 20 + 80 + (-50) + 150 +
                            // 30 = 1,630.
                            decimal valorTotal = _dimeStore.ResumoApuracaoIcms.ValorDebitoMovFiscal + valorEstornoCredito + OtrosEstornosCredito + valorEstornoCreditoIndevidamente
                                + valorOutroDebito + valorDoDebitoDiferencialAtivoPermanente + valorDiferencialMaterialUsoConsumo;

                            // Stored before the positivity check, so the store receives the sum
                            // even when it is zero or negative.
                            _dimeStore.ValorCampo990Registro25 = valorTotal;


                            if (valorTotal > 0)
                            {                                
                                _valorTotal.Value = valorTotal;
                                
                            }
                            break;
                    }

                    // One line is written for every item, including those whose total stayed null.
                    AppendLine(stringBuilder);
                }
            }
        }

        /// <summary>
        /// Adds BuscaAjustesPorCodigoSefaz for each code within the same group; an empty array
        /// returns 0.
        /// </summary>
        private decimal ObterAjustesDosSefaz(string[] codigoSefazDiferencialAtivoPermanente, string grupo)
        {
            // Starting at 0.000m keeps the nullable filled through every +=, so .Value has a value
            // at the end.
            decimal? valorDoDebitoDiferencialAtivoPermanente = 0.000m;

            foreach (var codigoSefaz in codigoSefazDiferencialAtivoPermanente)
            {
                valorDoDebitoDiferencialAtivoPermanente += BuscaAjustesPorCodigoSefaz(codigoSefaz, grupo);
            }
            return valorDoDebitoDiferencialAtivoPermanente.Value;
        }

        /// <summary>
        /// Joins adjustment movements to taxes, adjustment definitions and their UF mappings. It
        /// keeps rows whose group matches, whose tax Tipo is 1, whose UF is "SC" and whose SefazID
        /// equals the code, and sums Valor. A movement counts once for each UF row that matches it.
        /// </summary>
        private decimal BuscaAjustesPorCodigoSefaz(string codigoSefaz, string GrupoApuracao)
        {
            var estadoSantaCatarina = "SC";

            var ajustesApuracao = from ajm in _dimeStore.AjusteDaApuracaoMov
                                  join i in _dimeStore.Impostos on ajm.Imposto equals i.ID
                                  join aj in _dimeStore.AjusteDaApuracao on ajm.AjusteApuracao equals aj.ID
                                  join ajUf in _dimeStore.AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
                                  where aj.Grupo == GrupoApuracao && i.Tipo == 1 && ajUf.UF == estadoSantaCatarina && ajUf.SefazID == codigoSefaz
                                  select new
                                  {
                                      ajm.ID,
                                      ajUf.Sefaz,
                                      ajm.Complemento,
                                      ajm.Valor,
                                      ajm.NumeroDocumento,
                                      ajm.NumeroDeclaracao
                                  };

            var ajusteApuracaoFiltro = ajustesApuracao.Select(e => e.Valor).Sum();
            return ajusteApuracaoFiltro;
        }
    }
}
