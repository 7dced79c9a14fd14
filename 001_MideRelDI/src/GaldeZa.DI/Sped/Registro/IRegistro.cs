using System.Collections.Generic;

namespace GaldeZa.DI.Sped
{
    public interface IRegistro
    {
        string NumeroRegistro { get; }

        IList<ICampo> Campos { get; set; }

        IList<IRegistro> Registros { get; set; }

        bool NotIncludeLineDelimiter { get; set; }

        Dictionary<string, long> GetCountSum();

        void Append(IStringBuilder stringBuilder, params object[] chaveDoRegistroSuperior);
    }

    public interface IRegistroEquipamentoEcf : IRegistro
    {
        void Append(IStringBuilder stringBuilder, EquipamentoEcf equipamentoEcf);
    }

    public interface IRegistroEstabelecimento : IRegistro
    {
        void Append(IStringBuilder stringBuilder, Models.Estabelecimento estabelecimento);
    }

    public interface IRegistroFilho : IRegistro
    {
        void Append(IStringBuilder stringBuilder, IEnumerable<object> registros);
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

    public interface IRegistroReducaoZ : IRegistro
    {
        void Append(IStringBuilder stringBuilder, ReducaoZ reducaoZ);
    }
}
