/*
 * A DAI SP record writes itself into a string builder, optionally given a DaiSpDetalhe.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo
{
    public interface IRegistroDaiSp
    {
        void Append(IStringBuilder stringBuilder, DaiSpDetalhe daiSpDetalhe = null);
    }
}
