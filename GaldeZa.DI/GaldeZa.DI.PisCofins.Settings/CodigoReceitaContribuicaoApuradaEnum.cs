namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Código de receita da contribuição previdenciária apurada (registro P200, COD_REC).</summary>
    public enum CodigoReceitaContribuicaoApuradaEnum
    {
        None = 0
    }
}
