/*
 * DAPI codes for in-state entry values and operation types.
 */
namespace GaldeZa.DI.DAPI
{
    /// <summary>
    /// Value columns numbered 1 to 11.
    /// </summary>
    public enum ValorFiscalEntradaDentroEstado
    {
        ValorContabil = 1,
        BaseCalculo = 2,
        ImpostoCreditado = 3,
        ImpostoSemAproveitamentoCredito = 4,
        Isentas = 5,
        NaoTributadas = 6,
        Reduzida = 7,
        Diferidas = 8,
        Suspensas = 9,
        Substituicao = 10,
        Outras = 11
    }

    /// <summary>
    /// Operation rows start at 16 and end with TotalizadorDentro at 25, so they never overlap the
    /// 1–11 value codes; 0 names nothing here.
    /// </summary>
    public enum TipoOreracaoEntradaDentroEstado
    {
        ComprasDentro = 16,
        TransferenciasDentro = 17,
        DevolucaoDentro = 18,
        EnergiaEletricaDentro = 19,
        ComunicacaoDentro = 20,
        TransporteDentro = 21,
        AtivoPermanenteDentro = 22,
        UsoConsumoDentro = 23,
        OutrasDentro = 24,
        TotalizadorDentro = 25
    }
}
