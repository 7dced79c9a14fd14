namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Indicador da condição da pessoa jurídica declarante (registro F600, IND_DEC).</summary>
    public enum CondicaoPjDeclaranteEnum
    {
        BeneficiariaRetencaoRecolhimento = 0,
        ResponsavelRetencaoRecolhimento = 1
    }
}
