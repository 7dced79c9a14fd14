namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Indicador da composição da receita recebida no período (registro F525, IND_REC).</summary>
    public enum IndicadorComposicaoReceitaEnum
    {
        Clientes = 1,
        DocumentoFiscal = 4,
        ItemVendido = 5,
        Outros = 99
    }
}
