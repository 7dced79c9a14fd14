/*
 * Lists credit types as three-digit codes.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// For every member except None, value / 100 gives the group and value % 100 gives the subtype.
    /// The groups are 1 for domestic, 2 for untaxed and 3 for export, and subtype 99 means other.
    /// For example, 208 gives group 2 and subtype 8.
    /// </summary>
    public enum TipoCreditoEnum
    {
        None = 0,
        InternoAliquotaBasica = 101,
        InternoAliquotaDiferenciada = 102,
        InternoUnidadeProduto = 103,
        InternoEstoqueAbertura = 104,
        InternoEmbalagemRevenda = 105,
        InternoPresumido = 106,
        InternoOutrosCreditosPresumido = 107,
        InternoImportatacao = 108,
        InternoAtividadeImobiliaria = 109,
        InternoOutros = 199,

        NaoTributadaAliquotaBasica = 201,
        NaoTributadaAliquotaDiferenciada = 202,
        NaoTributadaUnidadeProduto = 203,
        NaoTributadaEstoqueAbertura = 204,
        NaoTributadaEmbalagemRevenda = 205,
        NaoTributadaPresumido = 206,
        NaoTributadaPresumidoAgroIndustria = 207,
        NaoTributadaImportacao = 208,
        NaoTributadaOutros = 299,

        ExportacaoAliquotaBasica = 301,
        ExportacaoAliquotaDiferenciada = 302,
        ExportacaoUnidadeProduto = 303,
        ExportacaoEstoqueAbertura = 304,
        ExportacaoEmbalagemRevenda = 305,
        ExportacaoPresumido = 306,
        ExportacaoImportacao = 308,
        ExportacaoOutros = 399,
        /// <summary>
        /// This member is declared after 399 but its value is 307. Enum.GetValues returns members
        /// sorted by value, so it comes before 308 there.
        /// </summary>
        ExportacaoOutrosCreditosPresumidos = 307,
    }
}
