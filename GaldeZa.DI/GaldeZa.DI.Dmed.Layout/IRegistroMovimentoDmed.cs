/*
 * Adds a write overload that takes the MovimentoDmed list.
 */
using System.Collections.Generic;
using GaldeZa.DI.Dmed.Repositorio;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dmed.Layout
{
    public interface IRegistroMovimentoDmed:IRegistroDmed
    {
        void Append(IStringBuilder stringBuilder,List<MovimentoDmed> movimento);
    }
}
