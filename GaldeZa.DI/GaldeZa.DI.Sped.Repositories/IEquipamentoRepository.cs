using System.Collections.Generic;

namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>Equipamentos emissores de cupom fiscal (ECF) dos estabelecimentos; a implementação é EquipamentoRepository.</summary>
    public interface IEquipamentoRepository
    {
        List<EquipamentoEcf> GetBy(string modeloCupomFiscalEmitidoPorEcf, params int[] codigoDoEstablecimentos);

        EquipamentoEcf GetById(int codigo);
    }
}
