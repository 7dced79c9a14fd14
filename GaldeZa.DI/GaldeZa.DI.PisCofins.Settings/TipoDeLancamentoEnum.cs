/*
 * Says how an account balance is read: as an absolute value (1), as a credit balance (2) or as a
 * debit balance (3).
 */
using System.ComponentModel;

namespace GaldeZa.DI.PisCofins.Settings
{
    public enum TipoDeLancamentoEnum
    {
        [Description("Considerar Valor Absoluto")]
        ConsiderarValorAbsoluto = 1,
        [Description("Saldo Credor")]
        SaldoCredor = 2,
        [Description("Saldo Devedor")]
        SaldoDevedor = 3
    }
}
