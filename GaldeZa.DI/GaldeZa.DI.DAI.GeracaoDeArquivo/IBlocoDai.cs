using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo
{
    /// <summary>Bloco do arquivo da DAI-SP: o registro 00 do declarante com os detalhes que ele escreve.</summary>
    public interface IBlocoDai : IBlocoArquivo
    {
    }
}
