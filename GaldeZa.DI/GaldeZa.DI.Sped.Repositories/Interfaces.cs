using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>Equipamentos ECF das entidades (registros C400 e afins); implementado por EquipamentoRepository.</summary>
    public interface IEquipamentoRepository
    {
        List<EquipamentoEcf> GetBy(string modeloCupomFiscalEmitidoPorEcf, params int[] codigoDoEstablecimentos);
        EquipamentoEcf GetById(int codigo);
    }

    /// <summary>Plano de contas de uma entidade (registro 0500); implementado por PlanoContaRepository.</summary>
    public interface IPlanoContaRepository
    {
        List<PlanoConta> GetAll(int estabelecimentoId);
    }

    /// <summary>Municípios de uma entidade; implementado por MunicipioRepository.</summary>
    public interface IMunicipioRepository
    {
        List<Municipio> GetAll(int estabelecimento);
    }

    /// <summary>Itens de uma entidade (registro 0200); implementado por ItemRepository.</summary>
    public interface IItemRepository
    {
        void AtualizarItens(int[] estabelecimentos, Entidade entidade);
        List<Item> GetAll(int estabelecimento);
        List<Item> GetItensDeEstoque(int estabelecimento);
    }
}
