/*
 * Declaration module codes: 0 means not defined, and 1 to 4 name the modules.
 */
namespace GaldeZa.DI.DES_IF
{
    public enum DesIfModulodaDeclaracaoEnum
    {
        NaoDefinido = 0,
        DemonstrativoContabil = 1,
        ApuracaoMensaldoISSQN = 2,
        InformacoesComunsAosMunicipios = 3,
        PartidasdosLancamentosContabeis = 4
    }
}
