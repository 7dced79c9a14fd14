/*
 * Presentation kinds numbered 1 to 5; a default of 0 names no member.
 */
namespace GaldeZa.DI.DotES.Dominio.Configuracoes
{
    public enum ApresentacaoDotEsEnum
    {
        NormalDentroPrazo =1,
        NormalForaPrazo =2,
        PorRetificacao=3,
        PedidoBaixaInscricao=4,
        PorTransferenciaMuniciopio=5
    }
}
