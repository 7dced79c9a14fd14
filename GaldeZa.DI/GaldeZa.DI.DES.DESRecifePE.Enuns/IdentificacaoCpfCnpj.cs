/*
 * CPF is 1, so CNPJ becomes 2 and NaoInformado 3.
 */
namespace GaldeZa.DI.DES.DESRecifePE.Enuns
{
    public enum IdentificacaoCpfCnpj
    {
        CPF = 1,
        CNPJ,
        NaoInformado
    }
}
