namespace GaldeZa.DI.Modelo21_22
{
    /// <summary>O que foi feito com a nota modelo 21/22 (NotaModelo22Hist.Status): o erro ou a ação que o serviço das notas registra (e-mail, impressão,
    /// PDF, pré-visualização), e que os filtros das notas procuram no histórico.</summary>
    public enum StatusHistEnum
    {
        Erro,
        Enviado,
        Impresso,
        Gerado,
        Visualizado
    }
}
