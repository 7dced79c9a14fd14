/*
 * Marks an inventory parent record, an IRegistro that also holds a settable list of child
 * inventory records.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.SefII
{
    public interface IRegistroPaiInventario : GaldeZa.DI.Sped.IRegistro
    {
        List<IRegistroFilhoInventario> RegistroFilhos { get; set; }
    }
}
