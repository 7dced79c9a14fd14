/*
 * Mode of service supply, with the values 1 to 4.
 */
namespace GaldeZa.DI.SISCOSERV
{
    public enum ModoPrestacaoEnum
    {
        Transfronteirico = 1,
        ConsumoNoBrasil = 2,
        PresencaComercialExterior = 3,
        MovimentoTemporarioDePessoasFisicas = 4
    }
}
