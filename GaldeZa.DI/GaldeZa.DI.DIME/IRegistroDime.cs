/*
 * Contract for one output record that owns its fields and child records, writes itself to an
 * IStringBuilder, and keeps a Count that GetCountSum totals.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME
{
    public interface IRegistroDime
    {
        IList<ICampo> Campos { get; set; }
        IList<IRegistroDime> Registros { get; set; }
        int Count { get; set; }
        void Append(IStringBuilder stringBuilder);
        void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore);
        string RecordName { get; }
        long GetCountSum();
    }
}
