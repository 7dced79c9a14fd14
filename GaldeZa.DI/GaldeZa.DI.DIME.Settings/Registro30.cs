/*
 * Builds the lines of record code "30" under quadro 09, one for each tax calculation item in a
 * fixed list, and only when the store reports movement. For every item it reads the same figures
 * from IDimeStore and sums them into a debit subtotal and a credit subtotal. From these it derives
 * the balance, the amount to pay and the credit balance, and then a switch picks the figure that
 * belongs to the current item. The three fields quadro, item and valor total are instance members
 * reused for every line, so each pass resets the value before filling it and then calls
 * AppendLine. Items whose case is missing, or whose figure fails its threshold, still produce a
 * line, with a null value.
 */
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.Sped;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro30 : RegistroDime, IRegistroMovimentoDime
    {
        /// <summary>
        /// Source of every figure; Append dereferences it first, so it must be non-null before any
        /// output is built.
        /// </summary>
        private readonly IDimeStore _dimeStore;
        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false);
        private readonly NumericoCodigoIdentificacaoDmaBa _item = new NumericoCodigoIdentificacaoDmaBa("item", 3, true);
        /// <summary>
        /// Cleared to null at the start of each item, because the field is shared across all lines
        /// of the loop.
        /// </summary>
        private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 17, false, true, 2);

        /// <summary>
        /// Each member's number is what goes into the item field. Output order comes from the list
        /// in Append, not from these numbers, so 999 and 998 are written after 150 and before 160.
        /// </summary>
        public enum CalculoImpostoPagar
        {
            SubtotalDebitos = 10,
            ComplementoDebitoMudançaRegimeApuracao = 11,
            SaldoDevedoresRecebidosEstabelecimentosConsolidados = 20,
            DebitoReservaCreditoAcumulado = 30,
            SegregacaoDoCreditoPresumido = 36,
            SegrecacaoCreditoDecorrentePagamentoAntecimento = 37,
            SegregacaoDoCreditoPresumidoPermitidos = 38,
            TotalDebitos = 40,
            SubtotalCreditos = 50,
            SaldoCredoreRecebidosEstabelecimentosConsolidados = 60,
            CreditosRecebidosTransferenciaOutrosContribuintes = 70,
            CreditosDeclaradosDCIP = 75,
            SegregacaoDosDebitosRelativosAsSaidasComCreditoPresumido = 76,
            TotalCreditos = 80,
            ImpostoPrimeiroDecendio = 90,
            ImpostoSegundoDecendio = 100,
            AntecipacoesCombustiveisLiquidos = 105,
            TotalAjustesApuracaoDecendial = 110,
            SaldoDevedor = 120,
            SaldoDevedorTransferidoEstabelecimentoConsolidador = 130,
            ImpostoRecolher = 999,
            SaldoCredor = 140,
            SaldoCredorTransferidoEstabelecimentoConsolidador = 150,
            SaldoCredorPeriodoSeguinte = 998,
            SaldoCredorTransferivelRelativoExportacao = 160,
            SaldoCredorTransferivelRelativoSaidasIsentas = 170,
            SaldoCredorTransferivelRelativoSaidasDiferidas = 180,
            SaldoCredorRelativoOutrosCreditos = 190,
        }

        /// <summary>
        /// Passes record code "30" to the base and registers the three fields once; Append only
        /// changes their values afterwards.
        /// </summary>
        public Registro30(IDimeStore dimeStore) : base("30")
        {
            _dimeStore = dimeStore;
            AddFields();
        }

        /// <summary>
        /// Registration order is quadro, item, valor total, matching the order in which Append
        /// fills them.
        /// </summary>
        private void AddFields()
        {
            AddField(_quadro);
            AddField(_item);
            AddField(_valorTotal);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // With no movement nothing is written at all, not even lines with empty values.
            if (_dimeStore.NaoPossuiMovimento()) return;

            // The wrapper array holds one entry whose inner list is not empty, so FirstOrDefault
            // returns that entry and the null check below passes; the inner list order is the line
            // order.
            var detalhamentos =
                new[] {
                        new
                        {
                            Detalhamentos =  new[]
                                            {
                                                new { TipoValor = CalculoImpostoPagar.SubtotalDebitos},
                                                new { TipoValor = CalculoImpostoPagar.ComplementoDebitoMudançaRegimeApuracao},
                                                new { TipoValor = CalculoImpostoPagar.SaldoDevedoresRecebidosEstabelecimentosConsolidados},
                                                new { TipoValor = CalculoImpostoPagar.DebitoReservaCreditoAcumulado},
                                                new { TipoValor = CalculoImpostoPagar.SegregacaoDoCreditoPresumido},
                                                new { TipoValor = CalculoImpostoPagar.SegrecacaoCreditoDecorrentePagamentoAntecimento},
                                                new { TipoValor = CalculoImpostoPagar.SegregacaoDoCreditoPresumidoPermitidos},
                                                new { TipoValor = CalculoImpostoPagar.TotalDebitos},
                                                new { TipoValor = CalculoImpostoPagar.SubtotalCreditos},
                                                new { TipoValor = CalculoImpostoPagar.SaldoCredoreRecebidosEstabelecimentosConsolidados},
                                                new { TipoValor = CalculoImpostoPagar.CreditosRecebidosTransferenciaOutrosContribuintes},
                                                new { TipoValor = CalculoImpostoPagar.CreditosDeclaradosDCIP},
                                                new { TipoValor = CalculoImpostoPagar.SegregacaoDosDebitosRelativosAsSaidasComCreditoPresumido},
                                                new { TipoValor = CalculoImpostoPagar.TotalCreditos},
                                                new { TipoValor = CalculoImpostoPagar.ImpostoPrimeiroDecendio},
                                                new { TipoValor = CalculoImpostoPagar.ImpostoSegundoDecendio},
                                                new { TipoValor = CalculoImpostoPagar.AntecipacoesCombustiveisLiquidos},
                                                new { TipoValor = CalculoImpostoPagar.TotalAjustesApuracaoDecendial},
                                                new { TipoValor = CalculoImpostoPagar.SaldoDevedor},
                                                new { TipoValor = CalculoImpostoPagar.SaldoDevedorTransferidoEstabelecimentoConsolidador},
                                                new { TipoValor = CalculoImpostoPagar.SaldoCredor},
                                                new { TipoValor = CalculoImpostoPagar.SaldoCredorTransferidoEstabelecimentoConsolidador},
                                                new { TipoValor = CalculoImpostoPagar.ImpostoRecolher},
                                                new { TipoValor = CalculoImpostoPagar.SaldoCredorPeriodoSeguinte},
                                                new { TipoValor = CalculoImpostoPagar.SaldoCredorTransferivelRelativoExportacao},
                                                new { TipoValor = CalculoImpostoPagar.SaldoCredorTransferivelRelativoSaidasIsentas},
                                                new { TipoValor = CalculoImpostoPagar.SaldoCredorTransferivelRelativoSaidasDiferidas},
                                                new { TipoValor = CalculoImpostoPagar.SaldoCredorRelativoOutrosCreditos},
                                            }
                        }
                }.FirstOrDefault(x => x.Detalhamentos.Count() != 0);

            if (detalhamentos != null)
            {
                foreach (var item in detalhamentos.Detalhamentos)
                {
                    _quadro.Value = "09";
                    // The enum member's numeric value becomes the item code, e.g. TotalDebitos
                    // writes 40.
                    _item.Value = item.TipoValor;
                    // Without this reset, an item that sets no value would repeat the figure of
                    // the item before it.
                    _valorTotal.Value = null;

                    var valor20SaldoDevedorRecebidoOutrosConsolidados = (decimal)0;

                    // The figures below do not depend on the current item, so every line sees the
                    // same totals.
                    var valor20 = _dimeStore.ObterValorSaldosDevedoresRecebidosEstabelecimentosConsolidados();
                    var saldoDevedor40 = (decimal)0;

                    var creditoPresumido30 = _dimeStore.CreditoPresumido;
                    var debitoImportacao = _dimeStore.DebitoOperacaoImportacao;
                    var valor37CreditoPresumidoComDebito = _dimeStore.CreditoPresumidoCompensar;
                    var valor25 = _dimeStore.ValorCampo990Registro25;

                    // Debit subtotal (item 40): the record 25 value plus amounts received from
                    // consolidated establishments, presumed credit, import debit and presumed
                    // credit to offset.
                    var subtotalDebitos40 = valor25 + valor20SaldoDevedorRecebidoOutrosConsolidados + valor20 + saldoDevedor40 + creditoPresumido30 + debitoImportacao + valor37CreditoPresumidoComDebito;
                    // Credit subtotal 50 is movement credits plus the previous credit balance plus
                    // the CIAP credit.
                    var subtotalCreditos50 = _dimeStore.ResumoApuracaoIcms.ValorCreditoMovFiscal + _dimeStore.ResumoApuracaoIcms.ValorSaldoCredorAnterior + _dimeStore.ValorCreditoCIAP;
                    var valor70CreditosRecebidosTransferencia = _dimeStore.ObterCreditosAutorizacaoEspeciais(TipoCreditoAutorizacaoEspecial.CreditoTransferencia);
                    var valor60SaldoCredorTransferido = _dimeStore.ObterValorCreditosPagamentoIndevidoPeriodoAnterior();
                    // Item 70 is the sum of all special authorization credits of the transfer
                    // type; an empty set gives 0.
                    var valor70 = valor70CreditosRecebidosTransferencia.Sum(c => c.Valor);
                    var creditoDCIP75 = _dimeStore.ValorCreditoDCIP;
                    var debitoPresumido76 = _dimeStore.DebitoSaidaCreditoPresumido;
                    // Total credits (item 80) adds items 60, 70, 75 and 76 to subtotal 50.
                    var subtotalCreditos = subtotalCreditos50 + valor60SaldoCredorTransferido + valor70 + creditoDCIP75 + debitoPresumido76;
                    // A positive result is a debit balance and a negative one a credit balance;
                    // e.g. 1000 of debits and 1500 of credits give -500.
                    var saldoAntesAjustesApuracao = subtotalDebitos40 - subtotalCreditos;

                    // Item 120 takes the raw balance, with its sign, so a credit balance makes it
                    // negative.
                    var saldoDevedor120 = saldoAntesAjustesApuracao;
                    var saldo130 = _dimeStore.ObterValor130SaldoDevedorTransferidoEstabelecimentoConsolidador();
                    var saldo150 = _dimeStore.ObterValor150SaldoCredorTransferidoEstabelecimentoConsolidador();
                    // Always zero or more; see ObterImpostoRecolher999.
                    var valorImpostoRecolher999 = ObterImpostoRecolher999(saldoDevedor120, saldo130);
                    // A credit balance is the size of a negative 120: -500 gives 500, while a zero
                    // or positive 120 gives 0.
                    var valorSaldoCredor140 = saldoDevedor120 < 0 ? Math.Abs(saldoDevedor120) : 0;
                    var saldoCredorAberto998 = _dimeStore.ResumoApuracaoIcms.ValorSaldoCredorTransp;

                    // Only the listed cases set a value; items 11, 30, 90, 100, 105, 110, 160, 170
                    // and 180 have no case and keep null.
                    switch (item.TipoValor)
                    {
                        case CalculoImpostoPagar.SubtotalDebitos:
                            // Item 10 shows the record 25 value alone, not the full debit
                            // subtotal, which goes to item 40.
                            if (valor25 > 0) _valorTotal.Value = valor25;
                            break;
                        case CalculoImpostoPagar.SaldoDevedoresRecebidosEstabelecimentosConsolidados:
                            if (valor20 > 0) _valorTotal.Value = valor20;
                            break;
                        case CalculoImpostoPagar.SegrecacaoCreditoDecorrentePagamentoAntecimento:
                            if (_dimeStore.DebitoOperacaoImportacao > 0) _valorTotal.Value = debitoImportacao;
                            break;
                        case CalculoImpostoPagar.SegregacaoDoCreditoPresumidoPermitidos:
                            if (valor37CreditoPresumidoComDebito > 0) _valorTotal.Value = valor37CreditoPresumidoComDebito;
                            break;
                        case CalculoImpostoPagar.TotalDebitos:
                            var total40 = subtotalDebitos40;
                            if (total40 > 0) _valorTotal.Value = total40;
                            break;
                        case CalculoImpostoPagar.SubtotalCreditos:
                            var total50 = subtotalCreditos50;
                            if (total50 > 0) _valorTotal.Value = total50;
                            break;
                        case CalculoImpostoPagar.SaldoCredoreRecebidosEstabelecimentosConsolidados:
                            if (valor60SaldoCredorTransferido > 0) _valorTotal.Value = valor60SaldoCredorTransferido;
                            break;
                        case CalculoImpostoPagar.CreditosRecebidosTransferenciaOutrosContribuintes:
                            if (valor70 > 0) _valorTotal.Value = valor70;
                            break;
                        case CalculoImpostoPagar.CreditosDeclaradosDCIP:
                            if (creditoDCIP75 > 0) _valorTotal.Value = creditoDCIP75;
                            break;
                        case CalculoImpostoPagar.SegregacaoDosDebitosRelativosAsSaidasComCreditoPresumido:
                            if (debitoPresumido76 > 0) _valorTotal.Value = debitoPresumido76;
                            break;
                        case CalculoImpostoPagar.SegregacaoDoCreditoPresumido:
                            if (creditoPresumido30 > 0) _valorTotal.Value = creditoPresumido30;
                            break;
                        case CalculoImpostoPagar.TotalCreditos:
                            var total80 = subtotalCreditos;
                            if (total80 > 0) _valorTotal.Value = total80;
                            break;
                        case CalculoImpostoPagar.SaldoDevedor:
                            // Uses >= 0, unlike most cases, so a zero balance writes 0 while a
                            // negative balance leaves the value null and shows up in item 140
                            // instead.
                            if (saldoDevedor120 >= 0) _valorTotal.Value = saldoDevedor120;
                            break;
                        case CalculoImpostoPagar.SaldoDevedorTransferidoEstabelecimentoConsolidador:
                            if (saldo130 > 0) _valorTotal.Value = saldo130;
                            break;
                        case CalculoImpostoPagar.ImpostoRecolher:
                            // The helper never returns a negative number, so this test always
                            // passes and item 999 always carries a value, 0 included.
                            if (valorImpostoRecolher999 >= 0) _valorTotal.Value = valorImpostoRecolher999;
                            break;
                        case CalculoImpostoPagar.SaldoCredor:
                            // For the -500 example this writes 500; for a debit balance the value
                            // stays null.
                            if (valorSaldoCredor140 > 0) _valorTotal.Value = valorSaldoCredor140;
                            break;
                        case CalculoImpostoPagar.SaldoCredorTransferidoEstabelecimentoConsolidador:
                            if (saldo150 > 0) _valorTotal.Value = saldo150;
                            break;
                        case CalculoImpostoPagar.SaldoCredorPeriodoSeguinte:
                            if (saldoCredorAberto998 > 0) _valorTotal.Value = saldoCredorAberto998;
                            break;
                        // Item 190 takes the same figure as item 998, so both lines carry the same
                        // amount when it is positive.
                        case CalculoImpostoPagar.SaldoCredorRelativoOutrosCreditos:
                            if (saldoCredorAberto998 > 0) _valorTotal.Value = saldoCredorAberto998;
                            break;
                    }
                    // Runs for every item, whether or not a value was set above.
                    AppendLine(stringBuilder);
                }
            }
        }

        /// <summary>
        /// Amount to pay is balance 120 minus amount 130, floored at zero: 800 and 300 give 500,
        /// while 800 and 900 give 0 rather than -100.
        /// </summary>
        private static decimal ObterImpostoRecolher999(decimal saldoDevedor120, decimal saldo130)
        {
            var calculoImportoRecolher = saldoDevedor120 - saldo130;

            return calculoImportoRecolher > 0 ? calculoImportoRecolher : 0;
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
