namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat
{
    /// <summary>Modelo do documento fiscal importado de XML (tabela de modelos do SPED): dele vem a origem da importação do cupom.</summary>
    public enum ModeloDocumento
    {
        CFe = 59,
        CFeECF = 60,
        Nfce = 65
    }
}
