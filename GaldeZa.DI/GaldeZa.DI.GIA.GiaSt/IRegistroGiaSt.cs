/*
 * ST GIA record contract, shaped like the RS one: fields, child records, a count, a name, two
 * output methods, and no GetSum. The movement sub-contract adds an Append overload taking a
 * Movimento list alongside the base one.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaSt
{
    #region | Interface |
    public interface IRegistroGiaSt
    {
        IList<ICampo> Campos { get; set; }
        IList<IRegistroGiaSt> Registros { get; set; }
        int Count { get; set; }

        void Append(IStringBuilder stringBuilder);
        void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore);
        
        String RecordName { get; }
    }

    public interface IRegistroMovimentoGiaSt : IRegistroGiaSt
    {
        void Append(IStringBuilder stringBuilder, List<Movimento> movimentos);
    }

    #endregion
}
