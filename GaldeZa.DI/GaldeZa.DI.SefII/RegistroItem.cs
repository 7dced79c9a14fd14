/*
 * Defines a SEF II record that writes one line for a single Item into an IStringBuilder.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SefII
{
    public interface IRegistroItem : IRegistro
    {
        void Append(IStringBuilder stringBuilder, Item item);
    }
}
