/*
 * Extends IRegistroDime with an Append overload that also receives a Movimento list.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
namespace GaldeZa.DI.DIME
{
    public interface IRegistroMovimentoDime : IRegistroDime
    {
        void Append(IStringBuilder stringBuilder, List<Movimento> movimentos);
    }
}
