namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Indicador da origem do bem incorporado ao ativo imobilizado (registro F130, IND_ORIG_CRED): 0 mercado interno, 1 importação.</summary>
    public enum AquisicoesGrupoEnum
    {
        Nenhum = -1,
        AquisicaoMercadoInterno = 0,
        AquisicaoMercadoExterno = 1
    }
}
