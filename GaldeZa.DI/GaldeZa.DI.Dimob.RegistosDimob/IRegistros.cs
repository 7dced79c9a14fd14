/*
 * An internal record contract that adds a settable Contador and is visible only inside this
 * assembly.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dimob.RegistosDimob
{
    internal interface IRegistros : IRegistroDimob
    {
        int Contador { get; set; }
    }
}
