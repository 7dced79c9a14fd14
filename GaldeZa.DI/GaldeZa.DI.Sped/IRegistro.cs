/*
 * Defines a record of the output file: a register number, fields, nested records, a flag to skip
 * the line delimiter, per-key totals from GetCountSum, and Append, which writes into an
 * IStringBuilder given the parent record's key values. Three sub-interfaces add Append overloads
 * for an ECF device, a sequence of child objects and a Z reduction.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.Sped
{
    public interface IRegistro
    {
        /// <summary>
        /// Read-only, so the register number is fixed by the implementation.
        /// </summary>
        string NumeroRegistro { get; }

        IList<ICampo> Campos { get; set; }

        IList<IRegistro> Registros { get; set; }

        bool NotIncludeLineDelimiter { get; set; }

        /// <summary>
        /// Returns totals as long values keyed by string.
        /// </summary>
        Dictionary<string, long> GetCountSum();

        /// <summary>
        /// Because chaveDoRegistroSuperior is params, a top-level record can be appended with no
        /// parent keys.
        /// </summary>
        void Append(IStringBuilder stringBuilder, params object[] chaveDoRegistroSuperior);
    }

    public interface IRegistroEquipamentoEcf : IRegistro
    {
        void Append(IStringBuilder stringBuilder, EquipamentoEcf equipamentoEcf);
    }

    public interface IRegistroFilho : IRegistro
    {
        void Append(IStringBuilder stringBuilder, IEnumerable<object> registros);
    }

    public interface IRegistroReducaoZ : IRegistro
    {
        void Append(IStringBuilder stringBuilder, ReducaoZ reducaoZ);
    }
}
