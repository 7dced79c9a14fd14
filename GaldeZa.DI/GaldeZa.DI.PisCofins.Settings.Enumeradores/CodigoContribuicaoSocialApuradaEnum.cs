/*
 * Lists the codes for the type of social contribution calculated, each with a Portuguese display
 * text in a System.ComponentModel Description attribute.
 */
using System.ComponentModel;

namespace GaldeZa.DI.PisCofins.Settings.Enumeradores
{
    /// <summary>
    /// The values fall into three groups: non-cumulative 1–4, tax substitution 31–32 and cumulative
    /// 51–54. Nothing lies in between, so code must not assume a dense range or loop from 1 to a
    /// count.
    /// </summary>
    public enum CodigoContribuicaoSocialApuradaEnum
    {
        [Description("Contribuição não-cumulativa apurada a alíquota básica")]
        ContribuicaoNaocumulativaAliquotaBasica = 1,
        [Description("Contribuição não-cumulativa apurada a alíquotas diferenciadas")]
        ContribuicaoNaocumulativaAliquotaDiferenciadas = 2,
        [Description("Contribuição não-cumulativa apurada a alíquota por unidade de medida de produto")]
        ContribuicaoNaocumulativaAliquotaUnidadeMedida = 3,
        [Description("Contribuição não-cumulativa apurada a alíquota básica - Atividade Imobiliária")]
        ContribuicaoNaocumulativaAliquotaBasicaAtividadeImobiliaria = 4,
        /// <summary>
        /// The substitution group starts at 31, not 5, so 5 through 30 are not valid members of
        /// this enum.
        /// </summary>
        [Description("Contribuição apurada por substituição tributária")]
        ContribuicaoApuradaSubstituicaoTributaria = 31,
        [Description("Contribuição apurada por substituição tributária – Vendas à Zona Franca de Manaus")]
        ContribuicaoApuradaSubstituicaoTributariaManaus = 32,
        /// <summary>
        /// The cumulative values 51–54 follow the same order as the non-cumulative 1–4. Each is the
        /// matching non-cumulative value plus 50.
        /// </summary>
        [Description("Contribuição cumulativa apurada a alíquota básica")]
        ContribuicaoAcumulativaAliquotaBasica = 51,
        [Description("Contribuição cumulativa apurada a alíquotas diferenciadas")]
        ContribuicaoAcumulativaAliquotaDiferenciada = 52,
        [Description("Contribuição cumulativa apurada a alíquota por unidade de medida de produto")]
        ContribuicaoAcumulativaAliquotaUnidadeMedidaProduto = 53,
        [Description("Contribuição cumulativa apurada a alíquota básica - Atividade Imobiliária")]
        ContribuicaoAcumulativaAliquotaBasicaImobiliaria = 54
    }
}
