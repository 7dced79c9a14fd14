/*
 * Minimal contract for anything that a file writes as a block into a shared IStringBuilder.
 */
using GaldeZa.DI.Sintegra;

namespace GaldeZa.DI.Sped
{
    public interface IBlocoArquivo
    {
        void AppendBlock(IStringBuilder stringBuilder);
    }
}
