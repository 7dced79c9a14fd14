/*
 * CAT 15 records form a tree of fields and child records; each appends its text, taking a hash,
 * and reports counts as a string-to-long dictionary.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Cat15Text
{
    /// <summary>
    /// Interface de Registro do CAT 15
    /// </summary>
    public interface IRegistroCat15
    {
        IList<ICampo> Campos { get; set; }
        IList<IRegistroCat15> Registros { get; set; }
        int Count { get; set; }
        Dictionary<string, long> GetCountSum();
        void Append(IStringBuilder stringBuilder, string hash);
        void AppendLine(IStringBuilder stringBuilder);
    }
}
