namespace GaldeZa.DI.ImpressoraFiscal
{
    /// <summary>Meio de pagamento do cupom ou da nota: o valor é o código tPag da NF-e/CF-e.</summary>
    public enum MovEcfTipoPagamentoEnum
    {
        None = 0,
        Dinheiro = 1,
        Cheque = 2,
        CartaoDeCredito = 3,
        CartaoDeDebito = 4,
        CreditoLoja = 5,
        ValeAlimentacao = 10,
        ValeRefeicao = 11,
        ValePresente = 12,
        ValeCombustivel = 13,
        DuplicataMercantil = 14,
        BoletoBancario = 15,
        DepositoBancario = 16,
        PixDinamico = 17,
        TransferenciaBancariaCarteiraDigital = 18,
        ProgramaFidelidade = 19,
        PixEstatico = 20,
        CreditoEmLoja = 21,
        PagametnoEletronicoNaoInformado = 22,
        SemPagamento = 90,
        Outros = 99
    }
}
