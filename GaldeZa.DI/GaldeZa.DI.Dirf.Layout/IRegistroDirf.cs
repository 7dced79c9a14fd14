/*
 * A DIRF record holding its fields and child records, written into an IStringBuilder. AppendLine
 * takes an Action<IStringBuilder> named executeBefore. The params overload accepts any number of
 * extra arguments, including none.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dirf.Layout
{
    public interface IRegistroDirf
    {
        IList<ICampo> Campos { get; set; }
        IList<IRegistroDirf> Registros { get; set; }
        bool NotIncludeLineDelimiter { get; set; }

        void Append(IStringBuilder stringBuilder);

        void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore);

        void Append(IStringBuilder stringBuilder, params object[] parametro);
    }
}
