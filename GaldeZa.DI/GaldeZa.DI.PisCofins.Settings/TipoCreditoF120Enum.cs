/*
 * F120 credit type: none (0), amortisation (1) or depreciation (2).
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public enum TipoCreditoF120Enum
    {
        Nenhum = 0,
        Amortizacao = 1,
        Depreciacao = 2
    }
}
