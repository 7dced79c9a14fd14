/*
 * Declares record contracts whose Append receives more context than the writer alone: the
 * establishment, plus a participant or an item, or a list of movements. A parent movement record
 * exposes its child records, which are the ones whose Append takes that movement list.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.Sped
{
    public interface IRegistroEstabelecimento : IRegistro
    {
        void Append(IStringBuilder stringBuilder, Models.Estabelecimento estabelecimento);
    }

    public interface IRegistroIParticipante : IRegistro
    {
        void Append(IStringBuilder stringBuilder, Models.Estabelecimento estabelecimento, Participante participante);
    }

    public interface IRegistroItem : IRegistro
    {
        void Append(IStringBuilder stringBuilder, Models.Estabelecimento estabelecimento, Item item);
    }

    public interface IRegistroMovimentoFilho : IRegistro
    {
        void Append(IStringBuilder stringBuilder, List<Movimento> movimentos);
    }

    public interface IRegistroMovimentoPai : IRegistro
    {
        IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
