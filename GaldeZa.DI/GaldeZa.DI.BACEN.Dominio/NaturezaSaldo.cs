using GaldeZa.DI.BACEN.Dominio.Enumeradores;

namespace GaldeZa.DI.BACEN.Dominio
{
    /// <summary>A natureza do saldo das contas do balanço patrimonial (NaturezaConta): devedora nas contas do ativo, credora nas do passivo.</summary>
    public enum NaturezaSaldo
    {
        DEVEDORA = NaturezaContaEnum.ContaDoAtivo,
        CREDORA = NaturezaContaEnum.ContaDoPassivo
    }
}
