/*
 * Exit detail types. VendasExterior to OutrasExterior reuse 1 to 4, so OutrasExterior equals
 * EnergiaEletrica and ToString may show either name.
 */
namespace GaldeZa.DI.DmaBA
{
    public enum TipoDetalhamentoSaidaEnum
    {
        Vendas = 1,
        Transferencias = 2,
        DevolucoesAnulacoes = 3,
        EnergiaEletrica = 4,
        Comunicacoes = 5,
        Transportes = 6,
        Outras = 7,
        Totalizador = 99,

        VendasExterior = 1,
        DevolucoesExterior = 2,
        ComunicacoesExterior = 3,
        OutrasExterior = 4,
    }
}
