/*
 * Rule for generating NFCOM records. Desativar is an alias for Nenhum = 0.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public enum RegraGeracaoRegistrosNFCOMEnum
    {
        Nenhum = 0,
        Desativar = Nenhum,
        ModFiscalSerieDtEmissãoDoc = 1,
    }
}
