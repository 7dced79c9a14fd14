using System.Collections.Generic;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>Plano de contas de um estabelecimento; a implementação é PlanoContaRepository.</summary>
    public interface IPlanoContaRepository
    {
        List<PlanoConta> GetAll(int estabelecimentoId);

        Dictionary<string, string> ObterDeParaContaSegmentada(int estabelecimentoId);
    }
}
