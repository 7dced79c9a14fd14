/*
 * Adds a write overload that takes the MovimentoDirf list.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Dirf.Layout
{
    public interface IRegistroMovimentoDirf : IRegistroDirf
    {
        void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas);
    }
}
