namespace GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor
{
    /// <summary>Em que ponto está o download do movimento de uma integração com o PDV (IntegracaoPdvStatus).</summary>
    public enum IntegracaoPdvStatusEnum
    {
        Nenhum = 0,
        ConsultaUrl = 1,
        DownloadRealizado = 2,
        NaoEncontradoMovimento = 3,
        ErroInterno = 4
    }

    /// <summary>O período consultado: o mês inteiro (anoMes) ou um dia (data), como o serviço da API os envia.</summary>
    public enum IntegracaoPdvPeriodoEnum
    {
        Mes = 0,
        Dia = 1
    }

    /// <summary>As notas pedidas ao PDV (SituacaoIntegracaoPdv).</summary>
    public enum SituacaoIntegracaoPdvEnum
    {
        Todas = 0,
        Autorizadas = 1,
        Canceladas = 2
    }
}
