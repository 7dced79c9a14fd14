namespace GaldeZa.DI.RessarcimentoICMSCat42
{
    /// <summary>
    /// O enquadramento legal da saída (o CodLegal do documento, tomado do CFOP de saída), como o cálculo da CAT 42 o confronta:
    /// não informado (-1, sem confronto); crédito da operação própria e das aquisições (o ICMS médio das entradas anteriores);
    /// devoluções de entrada (a base, ou o valor das mercadorias, pela alíquota interna). O 0, operação que não enseja ressarcimento, fica sem confronto.
    /// </summary>
    public enum RessarcimentoICMSCat42LegalEnum
    {
        NaoInformado = -1,
        CreditoOperacaoPropria = 1,
        CreditoAquisicoes = 2,
        DevolucaoEntradasNaoConsideradas = 3,
        DevolucaoEntradasConsideradas = 4
    }
}
