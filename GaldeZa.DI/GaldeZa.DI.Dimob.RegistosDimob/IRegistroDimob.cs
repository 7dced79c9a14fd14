/*
 * A DIMOB record that writes itself into a shared IStringBuilder.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dimob.RegistosDimob
{
    public interface IRegistroDimob
    {
        void Append(IStringBuilder stringBuilder);
    }
}
