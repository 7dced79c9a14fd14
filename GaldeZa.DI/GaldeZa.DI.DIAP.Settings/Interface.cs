/*
 * Contracts for writing DIAP text, in the same shape as the DESIF pair. A block holds records, and
 * a record holds fields and child records and can skip the line delimiter. A movement record can
 * also append from a list of movements.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIAP.Settings
{
    public interface IBlocoDiap : IBlocoArquivo
    {
        IList<IRegistroDiap> Registros { get; set; }
        void AppendBlock(IStringBuilder stringBuilder);
    }

    public interface IRegistroDiap
    {
        IList<ICampo> Campos { get; set; }
        IList<IRegistroDiap> Registros { get; set; }
        bool NotIncludeLineDelimiter { get; set; }
        void Append(IStringBuilder stringBuilder);
        void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore);
    }

    public interface IRegistroMovimentoDiap : IRegistroDiap
    {
        void Append(IStringBuilder stringBuilder, List<Movimento> movimentos);
    }
}
