/*
 * Account nature codes 1 to 5 plus 9, each carrying a Portuguese display label in a Description
 * attribute. Code that reads DescriptionAttribute through reflection shows that label instead of
 * the member name.
 */
namespace GaldeZa.DI.BACEN.Dominio.Enumeradores
{
    public enum NaturezaContaEnum
    {
        [System.ComponentModel.Description("Conta Do Ativo")]
        ContaDoAtivo = 1,

        [System.ComponentModel.Description("Conta Do Passivo")]
        ContaDoPassivo = 2,

        [System.ComponentModel.Description("Patrimônio Líquido")]
        PatrimonioLiquido = 3,

        [System.ComponentModel.Description("Contas De Resultado")]
        ContasDeResultado = 4,

        [System.ComponentModel.Description("Contas De Compensação")]
        ContasDeCompensacao = 5,

        /// <summary>
        /// Outras is 9, leaving 6 to 8 unused, so values cast from stored integers in that range
        /// match no member.
        /// </summary>
        [System.ComponentModel.Description("Outras")]
        Outras = 9
    }
}
