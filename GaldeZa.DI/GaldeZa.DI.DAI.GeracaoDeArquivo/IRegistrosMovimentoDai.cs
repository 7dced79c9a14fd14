namespace GaldeZa.DI.DAI.GeracaoDeArquivo
{
    /// <summary>Registro da DAI-SP escrito pelo registro que o contém (o detalhe pelo 00, o IPTU secundário pelo detalhe).</summary>
    public interface IRegistrosMovimentoDai : IRegistroDaiSp
    {
    }
}
