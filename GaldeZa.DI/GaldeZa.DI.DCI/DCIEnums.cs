/*
 * DCI option codes: declaration kind, reduction document, entry document type, correction reason
 * and item type.
 */
namespace GaldeZa.DI.DCI
{
    public enum TipoDCI
    {
        Ambos = 0,
        Individual = 1,
        Mensal = 2
    }

    public enum DocumentoReducao
    {
        DCR = 0,
        DCRE = 1
    }

    public enum DCITipoDocumentoEntrada
    {
        DI = 0,
        NF = 1,
        DSI = 2
    }

    public enum MandadoRetificacao
    {
        MandadoJudicial = 0,
        Retificacao = 1
    }
    /// <summary>
    /// Unlike the enums above, it starts at 1, so default 0 is not a member.
    /// </summary>
    public enum TipoItemEnum
    {
        ProdutoEstrangeiro = 1,
        PIComPPB = 2,
        PISemPPB = 3,
        Nacional = 4
    }
}
