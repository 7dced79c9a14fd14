namespace GaldeZa.Dominio.ProcessoReferenciadoFiltros
{
    /// <summary>
    /// Por onde um processo referenciado filtra os documentos: CFOP, CST ou utilização do documento
    /// (gravado em ProcessoReferenciadoFiltros.TipoFiltroId).
    /// </summary>
    public enum TipoFiltroEnum
    {
        CFOP = 1,
        CST = 2,
        UtilizacaoDocumentoId = 3
    }
}
