/*
 * Record contract shared by the SP and RJ GIAs; it matches the RS and ST records but adds GetSum
 * returning an Int64. Its two sub-contracts add Append overloads taking a movement list or a
 * sub-item code, and implementers must still supply the base Append(IStringBuilder).
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaSP
{
    public interface IRegistroGia
    {
        IList<ICampo> Campos { get; set; }
        IList<IRegistroGia> Registros { get; set; }
        int Count { get; set; }

        void Append(IStringBuilder stringBuilder);
        void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore);

        String RecordName { get; }
        Int64 GetSum();
    }

    public interface IRegistroMovimentoGia : IRegistroGia
    {
        void Append(IStringBuilder stringBuilder, List<Movimento> movimentos);
    }

    public interface IRegistroSubItemGia : IRegistroGia
    {
        void Append(IStringBuilder stringBuilder, int pCodigoSubItem);
    }
}
