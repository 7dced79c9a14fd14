/*
 * Values run from 1 to 6 and then jump to 9. None is 0, so an unset field holds an unnamed value.
 */
namespace GaldeZa.DI.GIA.GiaRS
{
    public enum CodigoNatureza
    {
        Transporte = 1,
        EnergiaEletricaDistribuicao = 2,
        Comunicacao = 3,
        Agua = 4,
        VendasForaEstabelecimento = 5,
        EnergiaEletricaGeracao = 6,
        RegimeEspecial = 9
    }
}
