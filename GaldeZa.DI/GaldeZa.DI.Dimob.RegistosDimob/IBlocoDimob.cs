using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dimob.RegistosDimob
{
    /// <summary>O bloco do arquivo da Dimob: o header com os registros de movimento e o trailer T9.</summary>
    public interface IBlocoDimob : IBlocoArquivo
    {
    }
}
