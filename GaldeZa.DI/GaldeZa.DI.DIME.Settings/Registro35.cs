/*
 * Writes the lines of record "35" for quadro 14 of the DIME: one line per entry in
 * _registro35Quadro14Enum, carrying quadro "14", the entry's numeric ID and a value. The values
 * come from the presumed-credit totals on IDimeStore. Some lines copy a stored total only when it
 * is positive. Others are derived from the month's debit balance and the import credit. The whole
 * record is skipped when the store reports no movement or no presumed credit.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.DIME.Settings.Enuns;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIME.Settings
{
    internal class Registro35 : RegistroDime, IRegistroMovimentoDime
    {
        private IDimeStore _dimeStore;
        private readonly GaldeZa.DI.Sped.Campos.Alpha _quadro;
        private readonly NumericoCodigoIdentificacaoDmaBa _item;
        private readonly NumericoGiaSp _valor;

        /// <summary>
        /// Pairs each quadro 14 entry with its integer value, which becomes the item field; the
        /// list order sets the order of the output lines.
        /// </summary>
        private List<object> _registro35Quadro14Enum = new List<object>
        {
            new {registro = Registro35Quadro14Enum.ValorDaBaseDeCalculodasSaidasComCreditoPresumido, ID = Registro35Quadro14Enum.ValorDaBaseDeCalculodasSaidasComCreditoPresumido.To<int>()},
            new {registro = Registro35Quadro14Enum.DebitosRelativosAsSaidasComCreditoPresumidoEmSubstituicaoAosCreditosPelasEntradas, ID = Registro35Quadro14Enum.DebitosRelativosAsSaidasComCreditoPresumidoEmSubstituicaoAosCreditosPelasEntradas.To<int>()},
            new {registro = Registro35Quadro14Enum.CreditoPresumidoUtilizadoEmSubstituicaoAosCreditosPelasEntradas, ID = Registro35Quadro14Enum.CreditoPresumidoUtilizadoEmSubstituicaoAosCreditosPelasEntradas.To<int>()},
            new {registro = Registro35Quadro14Enum.CreditoPermitidosACompensarComDebitoNaUtilizacao, ID = Registro35Quadro14Enum.CreditoPermitidosACompensarComDebitoNaUtilizacao.To<int>()},
            new {registro = Registro35Quadro14Enum.SaldoDevedorApuradoPelaApropriacaoDoCreditoPresumidoNoMes, ID = Registro35Quadro14Enum.SaldoDevedorApuradoPelaApropriacaoDoCreditoPresumidoNoMes.To<int>()},
            new {registro = Registro35Quadro14Enum.CreditoDecorrentePagamentoAntecipadoICMSDevidoSaidaSubsequenteImportacao, ID = Registro35Quadro14Enum.CreditoDecorrentePagamentoAntecipadoICMSDevidoSaidaSubsequenteImportacao.To<int>()},
            new {registro = Registro35Quadro14Enum.TotalAntecipacoes, ID = Registro35Quadro14Enum.TotalAntecipacoes.To<int>()},
            new {registro = Registro35Quadro14Enum.SaldoCredorDasAntecipacoesParaOMesSeguinte, ID = Registro35Quadro14Enum.SaldoCredorDasAntecipacoesParaOMesSeguinte.To<int>()},
            new {registro = Registro35Quadro14Enum.ImpostoARecolherPelaUtilizacaoDoCreditoPresumido, ID = Registro35Quadro14Enum.ImpostoARecolherPelaUtilizacaoDoCreditoPresumido.To<int>()},

        };

        public Registro35(IDimeStore dimeStore) : base("35")
        {
            _dimeStore = dimeStore;
            _quadro = new GaldeZa.DI.Sped.Campos.Alpha("Quadro", 2);
            _item = new NumericoCodigoIdentificacaoDmaBa("Quadro", 3, true);
            _valor = new NumericoGiaSp("BaseDeCalculo", 17, true, true, 2);
            // Fields are registered in quadro, item, value order, so the formatted line follows
            // that order.
            AdicionarCampos();
        }

        private void AdicionarCampos()
        {
            AddField<GaldeZa.DI.Sped.Campos.Alpha>(_quadro);
            AddField<NumericoCodigoIdentificacaoDmaBa>(_item);
            AddField<NumericoGiaSp>(_valor);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Nothing is written at all unless there is movement and presumed credit, so a period
            // without them produces no record 35 lines.
            if (_dimeStore.NaoPossuiMovimento() || !_dimeStore.PossuiCreditoPresumido)
            {
                return;
            }

            foreach (dynamic quadro14 in _registro35Quadro14Enum)
            {
                _quadro.Value = "14";
                _item.Value = quadro14.ID;
                // The value is reset on every pass so that a line whose condition fails is emitted
                // with a null value instead of the previous line's amount.
                _valor.Value = null;

                var baseDeCalculoCreditoPresumido = _dimeStore.BaseDeCalculoCreditoPresumido;
                var debitosRelativos = _dimeStore.DebitoSaidaCreditoPresumido;
                var creditoPresumidoUtilizado = _dimeStore.CreditoPresumido;
                var creditoPermitidoCompensar = _dimeStore.CreditoPresumidoCompensar;

                // Example: debits 1000, presumed credit used 600 and compensable credit 100 give a
                // month balance of 300; a result below zero is clamped to 0 on the next lines.
                var saldoDevedorApuradoMes = debitosRelativos - creditoPresumidoUtilizado - creditoPermitidoCompensar;
                var creditoDecorrenteOperacaoImportacao = _dimeStore.DebitoOperacaoImportacao;
                var saldoDevedor = saldoDevedorApuradoMes > 0 ? saldoDevedorApuradoMes : 0;

                // Continuing the example, an import credit of 500 gives 300 - 500 = -200. That
                // makes the carried-forward credit 200 and the tax to pay 0.
                var totalAntecipacoes = saldoDevedor - creditoDecorrenteOperacaoImportacao;
                var imposto = totalAntecipacoes > 0 ? totalAntecipacoes : 0;

                switch (quadro14.registro)
                {
                    case Registro35Quadro14Enum.ValorDaBaseDeCalculodasSaidasComCreditoPresumido:
                        if (baseDeCalculoCreditoPresumido > 0) _valor.Value = baseDeCalculoCreditoPresumido;
                        break;
                    case Registro35Quadro14Enum.DebitosRelativosAsSaidasComCreditoPresumidoEmSubstituicaoAosCreditosPelasEntradas:
                        if (debitosRelativos > 0) _valor.Value = debitosRelativos;
                        break;
                    case Registro35Quadro14Enum.CreditoPresumidoUtilizadoEmSubstituicaoAosCreditosPelasEntradas:
                        if (creditoPresumidoUtilizado > 0) _valor.Value = creditoPresumidoUtilizado;
                        break;
                    case Registro35Quadro14Enum.CreditoPermitidosACompensarComDebitoNaUtilizacao:
                        if (creditoPermitidoCompensar > 0) _valor.Value = creditoPermitidoCompensar;
                        break;
                    case Registro35Quadro14Enum.SaldoDevedorApuradoPelaApropriacaoDoCreditoPresumidoNoMes:
                        _valor.Value = saldoDevedor;
                        break;
                    case Registro35Quadro14Enum.CreditoDecorrentePagamentoAntecipadoICMSDevidoSaidaSubsequenteImportacao:
                    // Both the import-credit entry and the total-advances entry print the same
                    // import credit amount.
                    case Registro35Quadro14Enum.TotalAntecipacoes:
                        if (creditoDecorrenteOperacaoImportacao > 0) _valor.Value = creditoDecorrenteOperacaoImportacao;
                        break;
                    case Registro35Quadro14Enum.SaldoCredorDasAntecipacoesParaOMesSeguinte:
                        // Only a negative total of advances yields a credit carried to the next
                        // month, printed as a positive amount.
                        if (totalAntecipacoes < 0) _valor.Value = Math.Abs(totalAntecipacoes);
                        break;
                    case Registro35Quadro14Enum.ImpostoARecolherPelaUtilizacaoDoCreditoPresumido:
                        _valor.Value = Math.Abs(imposto);
                        break;
                }

                // Emits one line with the current quadro, item and value, so the loop produces one
                // line per list entry.
                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
