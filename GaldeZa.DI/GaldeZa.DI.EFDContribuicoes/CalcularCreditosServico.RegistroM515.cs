/*
 * Builds a COFINS credit detail record from a dynamic adjustment movement by copying its base,
 * rate, date, account and comments and computing the credit value from base and rate.
 */
using System;

namespace GaldeZa.DI.EFDContribuicoes
{
	public partial class CalcularCreditosServico
	{
		private GaldeZa.DI.PisCofins.Settings.PisCofinsM515 ObterRegistroM515DoMovimento(dynamic movimentoAjuste)
		{
				var detM515 = DBTaxOne.CreateObject<GaldeZa.DI.PisCofins.Settings.PisCofinsM515>();
				// The rate is a percentage, so it is divided by 100; base 1000 at rate 7.6 gives
				// 76.00, rounded to two decimals.
				detM515.DetalhamentoValorCredito = Math.Round(movimentoAjuste.BaseCofins * (movimentoAjuste.AliqCofins / 100), 2);
				detM515.CST = ObterCodigoCSTCOFINS(movimentoAjuste);

				detM515.DetalhamentoBaseCalculo = movimentoAjuste.BaseCofins;
				detM515.Aliquota = movimentoAjuste.AliqCofins;

				detM515.DataOperacaoAjuste = movimentoAjuste.DataEntradaSaida;
				detM515.ContaContabil = movimentoAjuste.AccountCode;
				detM515.DescricaoAjuste = movimentoAjuste.Comments;

				return detM515;
		}
	}
}
