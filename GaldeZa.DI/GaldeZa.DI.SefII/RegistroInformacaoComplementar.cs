/*
 * Defines an internal SEF II record that writes a supplementary-information line for a given norm
 * text.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SefII
{
    internal interface IRegistroInformacaoComplementar : IRegistro
    {
        void AppendNorma(IStringBuilder stringBuilder, string norma);
    }
}
