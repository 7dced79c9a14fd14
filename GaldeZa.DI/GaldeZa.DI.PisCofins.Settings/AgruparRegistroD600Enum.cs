namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Como a entidade agrupa os documentos no registro D600, na ordem da tabela AgruparRegistroD600.</summary>
    public enum AgruparRegistroD600Enum
    {
        MunicipioSerieSubserie = 0,
        IndicadorTipoDeReceita = 1
    }
}
