/*
 * Component contracts for writing DESIF text: a block holds records and appends itself, and each
 * record holds fields and nested records and can leave out the line delimiter. AppendLine also
 * takes a callback that runs against the builder before the line is written.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DES_IF.Layout
{
    #region Interfaces de componentes

    public interface IBlocoDesIf : IBlocoArquivo
    {
        IList<IRegistroDesIf> Registros { get; set; }
        void AppendBlock(IStringBuilder stringBuilder);
    }

    public interface IRegistroDesIf
    {
        IList<ICampo> Campos { get; set; }
        IList<IRegistroDesIf> Registros { get; set; }
        bool NotIncludeLineDelimiter { get; set; }
        void Append(IStringBuilder stringBuilder);
        void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore);
    }

    public interface IRegistroMovimentoDesIf : IRegistroDesIf
    {
        void Append(IStringBuilder stringBuilder, List<DesIfPeriodo> movimento);
    }
    #endregion
}
