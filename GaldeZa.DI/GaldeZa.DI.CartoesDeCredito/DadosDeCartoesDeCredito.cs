namespace GaldeZa.DI.CartoesDeCredito
{
    /// <summary>
    /// Tipo de Integração.
    /// </summary>
    public enum CartoesCreditoTipoIntegracaoEnum
    {
        /// <summary>
        /// Não definido.
        /// </summary>
        NaoDefinido = 0,
        /// <summary>
        /// Pagamento integradaoa sistema da empresa.
        /// </summary>
        PagamentoIntegradoSistemaEmpresa = 1,
        /// <summary>
        /// Pagamento não integrado ao sistema da empresa.
        /// </summary>
        PagamentoNaoIntegradoSistemaEmpresa = 2,
    }

    /// <summary>
    /// Indica o tipo de operação: Se a venda foi realizada através débito ou crédito
    /// </summary>
    public enum CartoesCreditoModalidadeEnum
    {
        /// <summary>
        /// Nenhum
        /// </summary>
        Nenhum = 0,
        /// <summary>
        /// Débito
        /// </summary>
        Debito = 1,
        /// <summary>
        /// Crédito.
        /// </summary>
        Credito = 2
    }

    /// <summary>
    /// Bandeiras de Cartões de crédito
    /// </summary>
    public enum CartoesCreditoBandeiraEnum
    {
        /// <summary>
        /// Não definido.
        /// </summary>
        NaoDefinido = 0,
        /// <summary>
        /// Alias of NaoDefinido with the same value 0. Both names parse to 0, and formatting 0 may
        /// give either name, so ToString is not a reliable way to tell them apart.
        /// </summary>
        None = NaoDefinido,
        /// <summary>
        /// Visa.
        /// </summary>
        Visa = 1,
        /// <summary>
        /// MasterCard.
        /// </summary>
        MasterCard = 2,
        /// <summary>
        /// AmericanExpress.
        /// </summary>
        AmericanExpress = 3,
        /// <summary>
        /// Sorocred.
        /// </summary>
        Sorocred = 4,
        /// <summary>
        /// Diners Club.
        /// </summary>
        DinersClub = 5,
        /// <summary>
        /// Elo.
        /// </summary>
        Elo = 6,
        /// <summary>
        /// Hipercard.
        /// </summary>
        Hipercard = 7,
        /// <summary>
        /// Aura.
        /// </summary>
        Aura = 8,
        /// <summary>
        /// Cabal.
        /// </summary>
        Cabal = 9,
        /// <summary>
        /// Alelo
        /// </summary>
        Alelo = 10,
        /// <summary>
        /// Banescard
        /// </summary>
        BanesCard = 11,
        /// <summary>
        /// CalCard
        /// </summary>
        CalCard = 12,
        /// <summary>
        /// Credz
        /// </summary>
        Credz = 13,
        /// <summary>
        /// Discover
        /// </summary>
        Discover = 14,
        /// <summary>
        /// GoodCard
        /// </summary>
        GoodCard = 15,
        /// <summary>
        /// GreenCard
        /// </summary>
        GreenCard = 16,
        /// <summary>
        /// hiper
        /// </summary>
        Hiper = 17,
        /// <summary>
        /// jcb
        /// </summary>
        JcB = 18,
        /// <summary>
        /// mais
        /// </summary>
        Mais = 19,
        /// <summary>
        /// MaxVan
        /// </summary>
        MaxVan = 20,
        /// <summary>
        /// Policard
        /// </summary>
        Policard = 21,
        /// <summary>
        /// RedeCompras
        /// </summary>
        RedeCompras = 22,
        /// <summary>
        /// Sodexo
        /// </summary>
        Sodexo = 23,
        /// <summary>
        /// ValeCard
        /// </summary>
        ValeCard = 24,
        /// <summary>
        /// Verocheque
        /// </summary>
        Verocheque = 25,
        /// <summary>
        /// VR
        /// </summary>
        VR = 26,
        /// <summary>
        /// Ticket
        /// </summary>
        Ticket = 27,
        /// <summary>
        /// Outros.
        /// </summary>
        Outros = 99,
    }
    
    /// <summary>
    /// Meio de Pagamento
    /// </summary>
    public enum TipoDeOperacaoEnum
    {
        /// <summary>
        /// Zero is what an unset field of this type holds. The members below take implicit values
        /// by position: ValeAlimentacao 1, ValeRefeicao 2, ValePresente 3, ValeCombustivel 4.
        /// Inserting or reordering a member renumbers every member after it.
        /// </summary>
        NaoDefinido = 0,
        ValeAlimentacao,
        ValeRefeicao,
        ValePresente,
        ValeCombustivel,
        /// <summary>
        /// Pix is 5 only because of its position; a member added after it would get 6.
        /// </summary>
        Pix
    }
}
