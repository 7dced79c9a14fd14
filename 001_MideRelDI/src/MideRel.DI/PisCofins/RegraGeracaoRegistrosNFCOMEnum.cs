namespace GaldeZa.DI.PisCofins.Settings
{
    public enum RegraGeracaoRegistrosNFCOMEnum
    {
        Nenhum = 0,
        ModFiscalSerieDtEmissãoDoc = 1,
    }
}
