/*
 * Entry detail types. The exterior members reuse 1 to 6, so ComprasExterior equals Compras and
 * AtivoExterior equals EnergiaEletrica; printing or parsing cannot tell the two groups apart.
 */
namespace GaldeZa.DI.DmaBA
{
    public enum TipoDetalhamentoEntradaEnum
    {
        Compras = 1,
        Transferencias = 2,
        DevolucoesAnulacoes = 3,
        EnergiaEletrica = 4,
        Comunicacoes = 5,
        Transportes = 6,
        AtivoImobilizado = 7,
        MatParaUsoConsumo = 8,
        Outras = 9,
        /// <summary>
        /// Totalizador is 99, outside both numbered ranges.
        /// </summary>
        Totalizador = 99,

        ComprasExterior = 1,
        DevolucoesExterior = 2,
        ComunicacoesExterior = 3,
        AtivoExterior = 4,
        UsoConsumoExterior = 5,
        OutrasExterior = 6,
    }
}
