/*
 * Gives names to the credit base codes 1 to 18. Zero has three names: Nenhum, NaoDefinido and
 * SemCalculoContribuicao.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Código da base de cálculo do crédito da EFD Contribuições (tabela 4.3.7), descrito em BaseCalculoCredito.
    /// </summary>
    public enum BaseCalculoCreditoEnum
    {
        Nenhum = 0,
        /// <summary>
        /// NaoDefinido and SemCalculoContribuicao are aliases of zero, so ToString on a zero value
        /// may return any of the three names. Code that compares names instead of values can
        /// therefore fail.
        /// </summary>
        NaoDefinido = Nenhum,
        SemCalculoContribuicao = Nenhum,
        AquisicaoBensRevenda = 1,
        AquisicaoBensInsumo = 2,
        AquisicaoServico = 3,
        EnergiaEletrica = 4,
        AluguelPredio = 5,
        AluguelMaquina = 6,
        Armazenagem = 7,
        ArrendamentoMercantil = 8,
        CreditoEncargoDepreciacao = 9,
        CreditoBaseValorAquisicao = 10,
        AmortizacaoBenfeitoriasImovel = 11,
        DevolucaoNaoCumulativa = 12,
        OutrosDireitoCredito = 13,
        TransporteSubContratacao = 14,
        UnidadeImobiliaria = 15,
        UnidadeImobiliariaNaoConcluida = 16,
        LimpezaConservacao = 17,
        EstoqueAberturaBens = 18
    }
}
