/*
 * DCTF records form a tree of fields and child records; each appends its text, keeps a count and
 * reports a long sum.
 */
using System.Collections.Generic;
using GaldeZa.DI.DCTF.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DCTF.Layout
{
    public interface IRegistroDctf
    {
        IList<ICampo> Campos { get; set; }
        IList<IRegistroDctf> Registros { get; set; }
        void Append(IStringBuilder stringBuilder);
        void AppendLine(IStringBuilder stringBuilder);
        long GetSum();
        int Count { get; set; }
    }

    /// <summary>
    /// Adds an Append overload that takes monthly MovDctfRegistro revenues; the base Append without
    /// them must still be implemented.
    /// </summary>
    public interface IRegistroMovimentoDctf : IRegistroDctf
    {
        void Append(IStringBuilder stringBuilder, List<MovDctfRegistro> receitas);
    }

    /// <summary>
    /// Same idea as the monthly overload, taking quarterly MovDctfRegistroTrim revenues.
    /// </summary>
    public interface IRegistroMovimentoDctfTrim : IRegistroDctf
    {
        void Append(IStringBuilder stringBuilder, List<MovDctfRegistroTrim> receitas);
    }
}
