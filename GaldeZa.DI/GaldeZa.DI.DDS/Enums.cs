/// <summary>
/// Enumeradores com constantes utilizadas nas declarações DDS
/// </summary>
namespace GaldeZa.DI.DDS
{
    /// <summary>
    /// Values start at 1, so a default value of 0 matches no member.
    /// </summary>
    public enum DdsTipoEnum
    {
        Normal = 1,
        Retificadora = 2
    }

    /// <summary>
    /// Values 1 to 6 have no gaps; zero is not a member.
    /// </summary>
    public enum DdsTipoServicoEnum
    {
        ServicosEmGeralIss = 1,
        IssComAutorizacaoEspecifica = 2,
        InstituicaoFinanceira = 3,
        EmpresasEducacao = 4,
        RegimeDeEstimativa = 5,
        ServicosTomados = 6
    }

    /// <summary>
    /// A informação das notas fiscais por alíquotas e tipo de serviços identifica se a
    /// empresa utiliza o modelo Com Movimento (2) ou Sem Movimento (1).
    /// </summary>
    public enum DDSIndicacaoMovimentoEnum
    {
        Sem = 1,
        Com = 2,
    }
}
