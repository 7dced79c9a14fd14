namespace GaldeZa.DI.Nfse
{
    /// <summary>Situação da sincronização da NFS-e com o cliente web, na ordem da tabela StatusWebClientNfse.</summary>
    public enum StatusWebClientNfseEnum
    {
        Nenhum, PendenteAutorizacao, PendenteCancelamento, SincronizadoAutorizacao, SincronizadoCancelamento, Erro
    }
}
