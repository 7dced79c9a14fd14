/*
 * Defines a SEF II record that writes inventory child lines into an IStringBuilder from a list of
 * inventory items.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.SefII
{
    public interface IRegistroFilhoInventario : IRegistro
    {
        void Append(IStringBuilder stringBuilder, List<InventarioFiscalItem> inventarios);
    }
}
