/// <summary>
/// Apportionment kinds, where 0 means undefined and 1 to 4 are revenue categories.
/// </summary>
public enum TipoRateioEnum
{
    NaoDefinido = 0,
    TributadaMercadoInterno = 1,
    NaoTributadaMercadoInterno = 2,
    Exportacao = 3,
    Cumulativa = 4,
    /// <summary>
    /// The values 5 to 8 pair debit and credit for PIS, then for Cofins; ConfinsCreditoRecuperar
    /// keeps its spelling as written.
    /// </summary>
    PisDebitoRecolher = 5,
    PisCreditoRecuperar = 6,
    CofinsDebitoRecolher = 7,
    ConfinsCreditoRecuperar = 8
}
