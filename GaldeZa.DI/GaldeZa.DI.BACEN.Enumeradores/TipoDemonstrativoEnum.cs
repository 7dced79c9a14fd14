/*
 * Five statement kinds where only the first is numbered explicitly, so they take 1 to 5, the same
 * numbers as TipoDemonstrativoCosifEnum. Casting between the two enums therefore keeps the
 * statement kind.
 */
using System.ComponentModel;

namespace GaldeZa.DI.BACEN.Enumeradores
{
    public enum TipoDemonstrativoEnum
    {
        [Description("Balanço Patriomonial")]
        BalancoPatriomonial = 1,
        /// <summary>
        /// Unnumbered members continue from 1, so this one is 2 and
        /// DemonstrativoMutuacoesPatrimonio is 5.
        /// </summary>
        [Description("Demonstrativo Resultado")]
        DemonstrativoResultado,
        [Description("Demonstrativo Resultado Abrangente")]
        DemonstrativoResultadoAbrangente,
        [Description("Demonstrativo dos Fluxos de Caixa")]
        DemonstrativoFluxosCaixa,
        [Description("Demonstrativo das Mutuações do Patrimônio")]
        DemonstrativoMutuacoesPatrimonio
    }
}
