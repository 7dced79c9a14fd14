using Renrotix;
using System;
using Settings = GaldeZa.DI.PisCofins.Settings;


namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class CalcularCreditosServico
    {
        /// <summary>
        /// Cria objeto PisCofinsM115 com valores de crédito decorrente de ajuste, 
        /// onde há uso efetivo do crédito por período de apuração
        /// </summary>
        /// <param name="movimentoAjuste"></param>
        /// <returns></returns>
        private PisCofins.Settings.PisCofinsM115 ObterRegistroM115DoMovimento(dynamic movimentoAjuste)
        {
            var movimentoAjusteItem = DBTaxOne.CreateObject<PisCofins.Settings.PisCofinsM115>();

            // Credit is BasePIS times AliqPIS as a percentage, rounded to cents with ties going to
            // the even digit. For example, base 1000.00 at 1.65 gives 16.50.
            movimentoAjusteItem.DetalhamentoValorCredito = (decimal)Math.Round(movimentoAjuste.BasePIS * (movimentoAjuste.AliqPIS / 100), 2);

            movimentoAjusteItem.CST = ObterCodigoCSTPIS(movimentoAjuste);
            // These casts are bound at runtime, so a missing or non-convertible value on the
            // movement throws here instead of failing to compile.
            movimentoAjusteItem.DetalhamentoBaseCalculo = (decimal)movimentoAjuste.BasePIS;
            movimentoAjusteItem.Aliquota = (decimal)movimentoAjuste.AliqPIS;
            movimentoAjusteItem.DataOperacaoAjuste = (DateTime)movimentoAjuste.DataEntradaSaida;
            movimentoAjusteItem.ContaContabil = (string)movimentoAjuste.AccountCode;
            movimentoAjusteItem.DescricaoAjuste = (string)movimentoAjuste.Comments;

            return movimentoAjusteItem;
        }
    }

}
