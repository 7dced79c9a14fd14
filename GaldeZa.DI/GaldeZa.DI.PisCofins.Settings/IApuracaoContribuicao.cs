namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// O que um registro da EFD Contribuições (F100, F120, M-, ...) entrega à base de apuração do PIS/COFINS.
    /// </summary>
    public interface IApuracaoContribuicao
    {
        int EntidadeId { get; }

        string Registro { get; }

        decimal AliqPis { get; }

        decimal AliqCofins { get; }

        string Cst { get; }

        int BensGrupoId { get; }

        string Cfop { get; }

        int Utilizacao { get; }
    }
}
