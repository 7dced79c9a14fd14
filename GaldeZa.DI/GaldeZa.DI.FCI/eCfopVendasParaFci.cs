namespace GaldeZa.DI.FCI
{
    /// <summary>O primeiro dígito do CFOP das vendas que a FCI lê (FciQueryService filtra por ele quando é maior que zero): todas, as internas (5) ou as interestaduais (6).</summary>
    public enum eCfopVendasParaFci
    {
        Todos = 0,
        Estadual = 5,
        Interestadual = 6
    }
}
