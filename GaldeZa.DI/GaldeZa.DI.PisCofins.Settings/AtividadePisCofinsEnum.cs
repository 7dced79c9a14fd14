namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Indicador de tipo de atividade preponderante (registro 0000, IND_ATIV).</summary>
    public enum AtividadePisCofinsEnum
    {
        IndustrialOuEquiparado = 0,
        PrestadorServico = 1,
        Comercio = 2,
        Financeira = 3,
        Imobiliaria = 4,
        Outros = 9
    }
}
