/*
 * Gives names to the codes of the social contribution table, in numeric groups: 1 to 4
 * non-cumulative, 31 and 32 substitution, 51 to 54 cumulative, 71 and 72 incidence, and 99
 * payroll. None is zero.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Código da contribuição social apurada da EFD Contribuições (tabela 4.3.5), descrito em ContribuicaoSocialApurada.
    /// </summary>
    public enum ContribuicaoSocialApuradaEnum
    {
        None = 0,
        NaoCumulativaAliquotaBasica = 1,
        NaoCumulativaAliquotaDiferenciada = 2,
        NaoCumulativaUnidadeMedida = 3,
        NaoCumulativaAtivididadeImobiliaria = 4,
        SubstituicaoTributaria = 31,
        SubstituicaoTributariaZonaFranca = 32,
        CumulativaAliquotaBasica = 51,
        CumulativaAliquotaDiferenciada = 52,
        CumulativaUnidadeMedida = 53,
        CumulativaAtividadeImobiliaria = 54,
        IncidenciaNaoCumulativa = 71,
        IncidenciaCumulativa = 72,
        FolhaSalarios = 99
    }
}
