namespace GaldeZa.DI.DES_IF
{
    /// <summary>
    /// Conforme HELP DES WEB.PDF - PREENCHIMENTO DO ARQUIVO DA DESIF 2017
    /// Pág. 37
    /// </summary>
    public enum DesIfClassificacaoEnum
    {
        /// <summary>
        /// (1) - Valores dos Créditos com Incidência do ISSQN: 201701001
        /// </summary>
        ValorCreditoMensal = 1,

        /// <summary>
        /// (2) - Valor dos Débitos: 201701002
        /// </summary>
        ValorDebitoMensal = 2,

        /// <summary>
        /// (3) - Valor da Receita Bruta Total ou Receita Bancária Tributável: 201701003
        /// </summary>
        ValorReceitaTributavel = 3,

        /// <summary>
        /// (4) - Valor das Despesas dedutíveis da Base de Cálculo do ISSQN: 201701004
        /// </summary>
        ValorDeducao = 4,

        /// <summary>
        /// (5) - Valor da Base de Cálculo do ISSQN: 201701005
        /// </summary>
        ValorBaseCalculo = 5,

        /// <summary>
        /// (6) - Valor da Alíquota do ISSQN: 201701006
        /// </summary>
        ValorAliquotaIsssqn = 6,

        /// <summary>
        /// (7) - Valor do Incentivo Fiscal do ISSQN: 201701007
        /// </summary>
        ValorIncentivoFiscal = 7,

        /// <summary>
        /// (8) - Valor do ISSQN Retido: 201701008
        /// </summary>
        ValorIssqnReitdo = 8
    }
}
