/*
 * RS GIA record contract: fields, child records of the same type, a count, a name, and two output
 * methods writing to an IStringBuilder. Unlike the SP record, it has no GetSum.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRS
{
    #region | Interface |

    public interface IRegistroGiaRS
    {
        IList<ICampo> Campos { get; set; }
        IList<IRegistroGiaRS> Registros { get; set; }
        int Count { get; set; }

        void Append(IStringBuilder stringBuilder);
        void AppendLine(IStringBuilder stringBuilder, System.Action<IStringBuilder> executeBefore);
        string RecordName { get; }
    }

    #endregion
}
