/*
 * A DMED record with fields, child records and a line-delimiter flag. It mirrors IRegistroDirf but
 * has no params object[] Append overload.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dmed.Layout
{
    public interface IRegistroDmed
    {
        IList<ICampo> Campos { get; set; }
        IList<IRegistroDmed> Registros { get; set; }
        bool NotIncludeLineDelimiter { get; set; }

        void Append(IStringBuilder stringBuilder);

        void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore);
    }
}
