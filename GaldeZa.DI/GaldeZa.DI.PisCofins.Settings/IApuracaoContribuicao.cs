namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Um lançamento que entra na apuração das contribuições (F100, F120, F130, documentos).</summary>
    public interface IApuracaoContribuicao
    {
        string Registro { get; }
        string Cst { get; }
        string Cfop { get; }
        int Utilizacao { get; }
        int EntidadeId { get; }
        int BensGrupoId { get; }
        decimal AliqPis { get; }
        decimal AliqCofins { get; }
    }
}
