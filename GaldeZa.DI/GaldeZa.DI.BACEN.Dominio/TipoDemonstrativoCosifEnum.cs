/*
 * Five statement kinds numbered 1 to 5, each with a Portuguese Description label for display.
 * Member spellings such as DEMOSTRACAO are part of the identifiers and stay as written.
 */
namespace GaldeZa.DI.BACEN.Dominio
{
    public enum TipoDemonstrativoCosifEnum
    {
        [System.ComponentModel.Description("Balanço Patrimonial")]
        BALANCO_PATRIMONIAL = 1,

        [System.ComponentModel.Description("Demonstrativo de Resultado")]
        DEMONSTRACAO_RESULTADO = 2,

        [System.ComponentModel.Description("Demonstrativo de Resultado Abrangente")]
        DEMONSTRACAO_RESULTADO_ABRANGENTE = 3,

        /// <summary>
        /// Code that reads display text gets the Description label, not the member name.
        /// </summary>
        [System.ComponentModel.Description("Demonstração dos Fluxos de Caixa")]
        DEMOSTRACAO_FLUXO_CAIXA = 4,

        [System.ComponentModel.Description("Demonstração das Mutações do Patrimônio")]
        DEMOSTRACAO_DAS_MUTACOES_DO_PATRIMONIO = 5
    }
}
